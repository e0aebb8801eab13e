/*
 * Checks that the factory's Appodeal client forwards initialize, show and the Android permission
 * request, in that order, to the Java Appodeal class with the current activity first, and that
 * results sent back through the proxy reach this class, which records them as the listener.
 */
using System.Collections.Generic;
using System.Linq;
using AppodealAds.Unity;
using AppodealAds.Unity.Common;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests : IPermissionGrantedListener
{
    readonly List<string> results = new List<string>();
    public void writeExternalStorageResponse(int result) => results.Add("storage " + result);
    public void accessCoarseLocationResponse(int result) => results.Add("location " + result);

    [Fact]
    public void ClientReachesAppodealAndPermissionResultsReachTheListener()
    {
        // The static call log is emptied first; parallel tests are off for the assembly, so
        // nothing else writes to it meanwhile.
        AndroidJavaObject.Calls.Clear();
        IAppodealAdsClient client = AppodealAdsClientFactory.GetAppodealAdsClient();
        client.initialize("key", 3);
        client.show(3);
        client.requestAndroidMPermissions(this);

        var appodeal = AndroidJavaObject.Calls.Where(c => c.className == "com.appodeal.ads.Appodeal").ToList();
        Assert.Equal(new[] { "initialize", "show", "requestAndroidMPermissions" }, appodeal.Select(c => c.method));
        Assert.All(appodeal, c => Assert.Equal("com.unity3d.player.UnityPlayer.currentActivity", c.args[0].ToString()));
        Assert.Equal(new object[] { "key", 3 }, appodeal[0].args.Skip(1));
        Assert.Equal(3, appodeal[1].args[1]);

        var proxy = (AndroidJavaProxy)appodeal[2].args[1];
        proxy.Invoke("writeExternalStorageResponse", new object[] { 1 });
        proxy.Invoke("accessCoarseLocationResponse", new object[] { 0 });
        Assert.Equal(new[] { "storage 1", "location 0" }, results);
    }
}
