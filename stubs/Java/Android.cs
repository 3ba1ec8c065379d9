// Stand-ins for the Android classes that the scripts reach: the Unity player's current activity
// (com.unity3d.player.UnityPlayer), the activity (android.app.Activity), its package manager and
// package info (android.content.pm) and the device's API level (android.os.Build$VERSION).
// There is no device: the host (the example or a test) makes the activity and sets it current.
using System;
using System.IO;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		/// <summary>
		/// The activity that the player runs in; the host sets it.
		/// </summary>
		public static android.app.Activity currentActivity;
	}
}

namespace android.app
{
	/// <summary>
	/// The app's activity, with the package name and version name that its manifest gives.
	/// </summary>
	public class Activity
	{
		private readonly string packageName;
		public readonly string versionName;

		public Activity(string packageName, string versionName)
		{
			this.packageName = packageName;
			this.versionName = versionName;
		}

		public Activity getApplicationContext()
		{
			return this;
		}

		public android.content.pm.PackageManager getPackageManager()
		{
			return new android.content.pm.PackageManager(this);
		}

		public string getPackageName()
		{
			return packageName;
		}

		/// <summary>
		/// The app's files folder: a real folder under the system's temp folder, one a package name, made on first use.
		/// </summary>
		public string getFilesDir()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), packageName, "files")).FullName;
		}
	}
}

namespace android.content.pm
{
	public class PackageManager
	{
		public const int GET_ACTIVITIES = 1;

		private readonly android.app.Activity activity;

		public PackageManager(android.app.Activity activity)
		{
			this.activity = activity;
		}

		/// <summary>
		/// Only the app's own package is installed on the stand-in device.
		/// </summary>
		public PackageInfo getPackageInfo(string packageName, int flags)
		{
			if (packageName != activity.getPackageName())
			{
				throw new InvalidOperationException("android.content.pm.PackageManager$NameNotFoundException: " + packageName);
			}
			return new PackageInfo { versionName = activity.versionName };
		}
	}

	public class PackageInfo
	{
		public string versionName;
	}
}

namespace android.os
{
	public class Build
	{
		public class VERSION
		{
			/// <summary>
			/// The stand-in device runs API level 34 (Android 14).
			/// </summary>
			public const int SDK_INT = 34;
		}
	}
}
