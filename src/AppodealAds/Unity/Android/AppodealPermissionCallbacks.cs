/*
 * Bridges the Java permission callback interface to a C# listener. The Java side calls each
 * response method by name, and each one forwards its integer result unchanged to the listener
 * passed in at construction.
 */
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Android
{
	public class AppodealPermissionCallbacks : AndroidJavaProxy
	{
		IPermissionGrantedListener listener;

		internal AppodealPermissionCallbacks(IPermissionGrantedListener listener) : base("com.appodeal.ads.utils.PermissionsHelper$AppodealPermissionCallbacks")
		{
			this.listener = listener;
		}

		void writeExternalStorageResponse(int result)
		{
			listener.writeExternalStorageResponse(result);
		}

		void accessCoarseLocationResponse(int result)
		{
			listener.accessCoarseLocationResponse(result);
		}
	}
}
