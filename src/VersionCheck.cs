/*
 * Reads the app's Android version name by going from Unity's current activity to its context,
 * package manager and package info over JNI.
 */
using UnityEngine;

public class VersionCheck 
{
	public static string GetAppVersionName_Android()
	{
		using AndroidJavaObject obj = GetPackageInfo();
		return obj.Get<string>("versionName");
	}
	
	/// <summary>
	/// The package info is left undisposed and returned, so the caller owns it, as
	/// GetAppVersionName_Android shows with its using.
	/// </summary>
	public static AndroidJavaObject GetPackageInfo()
	{
		using AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using var actObj = cls.GetStatic<AndroidJavaObject>("currentActivity");
		
		
		using AndroidJavaObject context = actObj.Call<AndroidJavaObject>("getApplicationContext");
		
		using AndroidJavaObject pm = context.Call<AndroidJavaObject>("getPackageManager");
		
		AndroidJavaObject pkgInfo = pm.Call<AndroidJavaObject>("getPackageInfo", context.Call<string>("getPackageName"), pm.GetStatic<int>("GET_ACTIVITIES"));
		
		return pkgInfo;
	}
}
