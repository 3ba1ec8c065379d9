using UnityEngine;

/// <summary>
/// Reads the device locale through a Java helper class. It works only on Android, where
/// AndroidJavaClass is backed by a Java VM.
/// </summary>
public class NativeLocale {

	private const string ANDROID_UNITY_PLAYER_NAME = "com.unity3d.player.UnityPlayer";
	private const string ANDROID_ACTIVITY_NAME = "currentActivity";
	private const string ANDROID_CONTEXT_GET = "getApplicationContext";
	
	public static string GetLanguage() {
		string language = string.Empty;

		//Get the java class for the Unity player
		using AndroidJavaClass unityPlayerClass = new AndroidJavaClass (ANDROID_UNITY_PLAYER_NAME);
		// Get the localeGet Manager to process
		using AndroidJavaObject localeGetObject = new AndroidJavaObject ("com.plugin.util.getlocale.LocaleGetManager");
		//Call a method in the java class to get the language.
		language = localeGetObject.CallStatic<string> ("GetLanguage");

		// Whatever the Java method returns is passed on unchanged, which may include null.
		return language;
	}

	public static string GetCountry() {
		string country = string.Empty;

		//Get the java class for the Unity player
		using AndroidJavaClass unityPlayerClass = new AndroidJavaClass (ANDROID_UNITY_PLAYER_NAME);
		// Get the localeGet Manager to process
		using AndroidJavaObject localeGetObject = new AndroidJavaObject ("com.plugin.util.getlocale.LocaleGetManager");
		//Call a method in the java class to get the country.
		country = localeGetObject.CallStatic<string> ("GetCountry");

		return country;
	}
}
