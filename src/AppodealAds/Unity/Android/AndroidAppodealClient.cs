using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Android
{
	/// <summary>
	/// Calls the Java class com.appodeal.ads.Appodeal with Unity's current activity.
	/// </summary>
	public class AndroidAppodealClient : IAppodealAdsClient
	{
		AndroidJavaClass appodealClass;
		AndroidJavaObject activity;

		AndroidJavaClass getAppodealClass()
		{
			if (appodealClass == null)
			{
				appodealClass = new AndroidJavaClass("com.appodeal.ads.Appodeal");
			}
			return appodealClass;
		}

		AndroidJavaObject getActivity()
		{
			if (activity == null)
			{
				AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return activity;
		}

		public void initialize(string appKey, int adTypes)
		{
			getAppodealClass().CallStatic("initialize", getActivity(), appKey, adTypes);
		}

		public bool show(int adTypes)
		{
			return getAppodealClass().CallStatic<bool>("show", getActivity(), adTypes);
		}

		public void requestAndroidMPermissions(IPermissionGrantedListener listener)
		{
			getAppodealClass().CallStatic("requestAndroidMPermissions", getActivity(), new AppodealPermissionCallbacks(listener));
		}
	}
}
