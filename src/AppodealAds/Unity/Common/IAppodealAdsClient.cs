namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// The platform's ad client: initialises the SDK, shows ads and asks for permissions.
    /// </summary>
    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);

        bool show(int adTypes);

        void requestAndroidMPermissions(IPermissionGrantedListener listener);
    }
}
