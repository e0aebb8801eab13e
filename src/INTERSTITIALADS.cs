using UnityEngine;
using AppodealAds.Unity;
using AppodealAds.Unity.Common;

/// <summary>
/// The game's ad component: initialises the ad client for interstitials at start and shows one
/// when asked.
/// </summary>
public class INTERSTITIALADS : MonoBehaviour {
    public string appKey;
    // The ad SDK's flag for interstitial ads.
    public const int INTERSTITIAL = 3;
    IAppodealAdsClient client;

    void Start () {
        client = AppodealAdsClientFactory.GetAppodealAdsClient();
        client.initialize(appKey, INTERSTITIAL);
    }

    public void Interstitial()
    {
        client.show(INTERSTITIAL);
    }
}
