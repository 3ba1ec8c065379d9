using UnityEngine;

public class NativeStorage
{
	const string ANDROID_UNITY_PLAYER_NAME = "com.unity3d.player.UnityPlayer";
	const string ANDROID_ACTIVITY_NAME = "currentActivity";
	const string ANDROID_CONTEXT_GET = "getApplicationContext";

	public static string GetInternalStoragePath()
	{
		string _result = string.Empty;

#if UNITY_ANDROID && !UNITY_EDITOR
		using AndroidJavaClass _unityClass = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
		using AndroidJavaObject _unityActivity = _unityClass.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);

		using AndroidJavaObject _controlObject = new AndroidJavaObject("com.plugin.util.stragecontrol.FileControlManager");

		_result = _controlObject.CallStatic<string>("GetFileDirPath", _unityActivity);
#endif

		return _result;
	}

	public static void CheckStoragePath()
	{
	#if UNITY_ANDROID && !UNITY_EDITOR
		using AndroidJavaClass _unityClass = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
		using AndroidJavaObject _unityActivity = _unityClass.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);

		using AndroidJavaObject _controlObject = new AndroidJavaObject("com.plugin.util.stragecontrol.FileControlManager");

		string _path = _controlObject.CallStatic<string>("GetFileDirPath", _unityActivity);

		Debug.Log(_path);
	#endif
	}

	public static void CheckStorageList()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		using AndroidJavaClass _unityClass = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
		using AndroidJavaObject _unityActivity = _unityClass.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);

		using AndroidJavaObject _controlObject = new AndroidJavaObject("com.plugin.util.stragecontrol.FileControlManager");

		string _list = _controlObject.CallStatic<string>("GetFileDirList", _unityActivity);

		Debug.Log(_list);
		#endif
	}

	public static void CheckStorageList(string _path )
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		if( !string.IsNullOrEmpty( _path ) )
		{
			using AndroidJavaClass _unityClass = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			using AndroidJavaObject _unityActivity = _unityClass.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);

			using AndroidJavaObject _controlObject = new AndroidJavaObject("com.plugin.util.stragecontrol.FileControlManager");

			string _result = _controlObject.CallStatic<string>("GetFileDirListTarget", _unityActivity, _path);

			Debug.Log(_result);
		}
		#endif
	}

	public static void DeleteStorage()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		using AndroidJavaClass _unityClass = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
		using AndroidJavaObject _unityActivity = _unityClass.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);

		using AndroidJavaObject _controlObject = new AndroidJavaObject("com.plugin.util.stragecontrol.FileControlManager");

		_controlObject.CallStatic("DeleteFileDir", _unityActivity);
		#endif
	}

	public static void DeleteStorage( string _path )
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		using AndroidJavaClass _unityClass = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
		using AndroidJavaObject _unityActivity = _unityClass.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);

		using AndroidJavaObject _controlObject = new AndroidJavaObject("com.plugin.util.stragecontrol.FileControlManager");

		_controlObject.CallStatic("DeleteFileDirTarget", _unityActivity, _path);
		#endif
	}

	//check android version
	public static int GetAndroidVersion()
	{
		int _version = 0;
		#if UNITY_ANDROID && !UNITY_EDITOR
		using AndroidJavaClass _versionClass = new AndroidJavaClass("android.os.Build$VERSION");
		_version = _versionClass.GetStatic<int>("SDK_INT");
		#endif
		return _version;
	}

	public static bool CopyFile( string _basePath, string _resultPath )
	{
		bool _result = false;

		#if UNITY_ANDROID && !UNITY_EDITOR
		using AndroidJavaClass _unityClass = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);

		using AndroidJavaObject _controlObject = new AndroidJavaObject("com.plugin.util.stragecontrol.FileControlManager");

		_result = _controlObject.CallStatic<bool>( "CopyFile", _basePath, _resultPath );

		#endif
		return _result;
	}
}
