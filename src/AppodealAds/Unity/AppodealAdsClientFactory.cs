/*
 * Supplies the ads client, returning a new Android client on every call.
 */
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Android;

namespace AppodealAds.Unity
{
    class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();
        }
    }
}
