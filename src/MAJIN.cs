using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MAJIN native.
/// </summary>
public class MAJIN : MonoBehaviour {
	/// <summary>
	/// CustomAttribute.
	/// </summary>
	public class CustomAttribute
	{
		private Dictionary<string, int> intSets;
		private Dictionary<string, string> stringSets;
		private Dictionary<string, string[]> stringArraySets;
		private Dictionary<string, bool> boolSets;
		private Dictionary<string, int[]> dateSets;
		private Dictionary<string, string> timeSets;

		/// <summary>
		/// The maps must exist before any setter runs, because every setter writes into them
		/// directly.
		/// </summary>
		public CustomAttribute() {
			ClearValues();
		}

		/// <summary>
		/// Sets the int.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public void SetInt(string key, int val)
		{
			// Setting a key that already exists replaces its value, so the last call wins.
			intSets[key] = val;
		}

		/// <summary>
		/// Sets the string.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public void SetString(string key, string val)
		{
			stringSets[key] = val;
		}

		/// <summary>
		/// Sets the boolean.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public void SetBoolean(string key, bool val)
		{
			boolSets[key] = val;
		}

		/// <summary>
		/// Sets the date.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="year">Year.</param>
		/// <param name="month">Month.</param>
		/// <param name="day">Day.</param>
		public void SetDate(string key, int year, int month, int day)
		{
			// Only the three parts are stored here. No check is made that they form a real
			// calendar date.
			int[] val = { year, month, day };
			dateSets[key] = val;
		}

		/// <summary>
		/// Sets the time.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public void SetTime(string key, long val)
		{
			// The value is held as decimal text and parsed back to a long when the Java object is
			// built.
			timeSets[key] = string.Format("{0}", val);
		}

		/// <summary>
		/// Sets the string array.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public void SetStringArray(string key, string[] val)
		{
			// The array is stored by reference, so changing it after this call changes what is
			// later sent.
			stringArraySets[key] = val;
		}

		/// <summary>
		/// Converts to json string.
		/// </summary>
		/// <returns>The to json string.</returns>
		public string ConvertToJsonString()
		{
			// Each map is serialized on its own and then spliced into one outer object.
			string intStr = LitJson.JsonMapper.ToJson(intSets);
			string stringStr = LitJson.JsonMapper.ToJson(stringSets);
			string stringArrayStr = LitJson.JsonMapper.ToJson(stringArraySets);
			string boolStr = LitJson.JsonMapper.ToJson(boolSets);
			string dateStr = LitJson.JsonMapper.ToJson(dateSets);
			string timeStr = LitJson.JsonMapper.ToJson(timeSets);

			// Doubled braces are literal braces under string.Format. An empty map still gives an
			// empty object, so all six keys are always present.
			string json = "{{\"int\": {0}, \"string\": {1}, \"stringArray\": {2}, \"bool\": {3}, \"date\": {4}, \"time\": {5} }}";

			return string.Format(json, new string[] { intStr, stringStr, stringArrayStr, boolStr, dateStr, timeStr });
		}

		/// <summary>
		/// Converts to android java object.
		/// </summary>
		/// <returns>The to android java object.</returns>
		public AndroidJavaObject ConvertToAndroidJavaObject()
		{
			// This builds a fresh Java object on every call. The Dictionary enumeration order
			// decides the order of the setter calls.
			AndroidJavaObject customAttributeObj = new AndroidJavaObject("jp.co.geniee.sdk.messaging.CustomAttribute");

			foreach (KeyValuePair<string, string> valuePair in stringSets)
			{
				customAttributeObj.Call("setString", new object[] { valuePair.Key, valuePair.Value });
			}

			foreach (KeyValuePair<string, int> valuePair in intSets)
			{
				customAttributeObj.Call("setInteger", new object[] { valuePair.Key, valuePair.Value });
			}

			foreach (KeyValuePair<string, bool> valuePair in boolSets)
			{
				customAttributeObj.Call("setBoolean", new object[] { valuePair.Key, valuePair.Value });
			}
			
			foreach (KeyValuePair<string, int[]> valuePair in dateSets)
			{
				// Only arrays of exactly three parts are sent. Anything else is logged and
				// skipped, so one bad date does not stop the others.
				if (valuePair.Value.Length != 3)
				{
					Debug.Log("Too short values in date for custom attribute.");
					continue;
				}

				int year = valuePair.Value[0];
				int month = valuePair.Value[1];
				int day = valuePair.Value[2];
				customAttributeObj.Call("setDate",new object[]{valuePair.Key, year, month, day});
			}

			foreach (KeyValuePair<string, string> valuePair in timeSets)
			{
				// Parse throws if the stored text is not a valid long. Only SetTime writes this
				// map, and it always stores a long's text.
				long time = System.Int64.Parse(valuePair.Value);
				customAttributeObj.Call("setTime", new object[] { valuePair.Key, time });
			}
			foreach (KeyValuePair<string, string[]> valuePair in stringArraySets)
			{
				// An empty array is logged and skipped rather than sent as an empty list.
				if (valuePair.Value.Length <= 0)
				{
					Debug.Log("No value in string array for custom attribute. key:" + valuePair.Key);
					continue;
				}

				// The values are copied into a Java ArrayList, because the Java setter is given a
				// list, not a C# array.
				using AndroidJavaObject stringArray = new AndroidJavaObject("java.util.ArrayList");
				foreach (string val in valuePair.Value)
				{
					stringArray.Call<bool>("add", new object[] { val });
				}
				customAttributeObj.Call("setStringArray", new object[] { valuePair.Key, stringArray });
			}

			return customAttributeObj;
		}

		/// <summary>
		/// Clears the values.
		/// </summary>
		public void ClearValues()
		{
			// New maps replace the old ones rather than being cleared in place, so anything still
			// holding the old maps is not affected.
			intSets = new Dictionary<string, int>();
			stringSets = new Dictionary<string, string>();
			stringArraySets = new Dictionary<string, string[]>();
			boolSets = new Dictionary<string, bool>();
			dateSets = new Dictionary<string, int[]>();
			timeSets = new Dictionary<string, string>();
		}
	}

	private AndroidJavaObject bridgeMessaging;
	private AndroidJavaObject bridgeTracker;

	/// <summary>
	/// The settings are applied before initialize, so they are in place when the plugin starts.
	/// </summary>
	[Beebyte.Obfuscator.ObfuscateLiterals]
	void Awake () {
		bridgeMessaging = new AndroidJavaObject("jp.co.geniee.sdk.majin.unityplugin.UnityPlugin");
		bridgeTracker = bridgeMessaging;
		bridgeMessaging.Call("setSandboxMode", false); // Enable sandbox mode. Turn on to test the sample applciation.
		bridgeMessaging.Call("setNotificationTitle", "リモンのお知らせ");
		bridgeMessaging.Call("setNotificationIcon", "push_icon");
		bridgeMessaging.Call("setNotificationOption", 1); // See Notification.DEFAULT_ALL (-1)

		// Enable push notification. If you want to control the notification yourself, set false and implement onReceiveNotification method.
		bridgeMessaging.Call("setNotificationPopupEnabled", true);
		// The plugin is given its settings first and initialized last.
		bridgeMessaging.Call("initialize", "122"); // Initialize. MajinPush requires [gcm_project_number] on your setup. You can skip it if you don't use MajinPush service.
	}
	void Start () {
	}

	/// <summary>
	/// This runs on both pause and resume, because the pause flag is ignored.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("focus");
		}
	}

	/// <summary>
	/// Native resources are released when this object is destroyed. Calls made after that still
	/// reach the disposed bridge.
	/// </summary>
	void OnDestroy()
	{
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("dispose");
		}
	}

	#region MajinLocalNotification
	/// <summary>
	/// Schedules the local notification.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="date">Date.</param>
	/// <param name="label">Label.</param>
	public void ScheduleLocalNotification(string text, DateTime date, string label)
	{
		// The date is converted to UTC first so the epoch difference does not depend on the device
		// time zone.
		DateTime utc = date.ToUniversalTime();
		// The Unix epoch is taken as Unspecified kind and treated as UTC. For example, 1970-01-02
		// 00:00 UTC gives 86400.
		DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan ts = utc - start;
		// Fractional seconds are cut off toward zero. Dates before 1970 give negative values.
		long unixtime = (long)(ts.TotalSeconds);
		Debug.Log("text:" + text, this.gameObject);
		Debug.Log("unixtime:" + unixtime, this.gameObject);
		Debug.Log("label:" + label, this.gameObject);
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("scheduleLocalNotification", text, unixtime, label);
		}
	}

	/// <summary>
	/// Cancels the local notification.
	/// </summary>
	/// <param name="label">Label.</param>
	public void CancelLocalNotification(string label)
	{
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("cancelLocalNotification", label);
		}
	}
	#endregion

	#region MajinPush
	/// <summary>
	/// Sets the notifications enabled.
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	public void SetNotificationsEnabled(bool enabled)
	{
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("setNotificationsEnabled", enabled);
		}
	}

	/// <summary>
	/// Determines whether this instance is notifications enabled.
	/// </summary>
	/// <returns><c>true</c> if this instance is notifications enabled; otherwise, <c>false</c>.</returns>
	public bool IsNotificationsEnabled()
	{
		if (bridgeMessaging != null)
		{
			return bridgeMessaging.Call<bool>("isNotificationsEnabled");
		}
		// Without a bridge this reports disabled.
		return false;
	}
	#endregion

	#region MajinTracker
	/// <summary>
	/// Sends the page view.
	/// </summary>
	/// <param name="screenName">Screen name.</param>
	public void SendPageView(string screenName)
	{
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("sendPageView", screenName);
		}
	}

	/// <summary>
	/// Gets the device token.
	/// </summary>
	/// <returns>The device token.</returns>
	public string GetDeviceToken()
	{
		if (bridgeMessaging != null)
		{
			return bridgeMessaging.Call<string>("getRegistrationId");
		}
		// Without a bridge this returns an empty string, never null.
		return string.Empty;
	}

	/// <summary>
	/// Opens the link in browser.
	/// </summary>
	/// <param name="openLinkInBrowser">If set to <c>true</c> open link in browser.</param>
	public void OpenLinkInBrowser(bool openLinkInBrowser)
	{
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("openLinkInBrowser", openLinkInBrowser);
		}
	}
	#endregion

	/// <summary>
	/// Not supported in Android.
	/// </summary>
	public void RegisterForRemoteNotifications()
	{
		// Only iOS supports this method.
		Debug.Log("RegisterForRemoteNotifications is not supported in Android.");
	}

	/// <summary>
	/// Requests the overlay permission.
	/// </summary>
	/// <param name="showDescription">If set to <c>true</c> show description.</param>
	public void RequestOverlayPermission(bool showDescription)
	{
		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("requestOverlayPermission", showDescription);
		}
	}

	/// <summary>
	/// Determines whether this instance has overlay permission.
	/// </summary>
	/// <returns><c>true</c> if this instance has overlay permission; otherwise, <c>false</c>.</returns>
	public bool HasOverlayPermission()
	{
		if (bridgeMessaging != null)
		{
			return bridgeMessaging.Call<bool>("hasOverlayPermission");
		}
		// Without a bridge this reports the permission as granted, unlike IsNotificationsEnabled,
		// which reports false.
		return true;
	}

	#region MajinTrackerExtensions
	/// <summary>
	/// Pushs the event.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	public void PushEvent(string eventName)
	{
		if (bridgeTracker != null)
		{
			bridgeTracker.Call("pushEvent", eventName);
		}
	}

	/// <summary>
	/// The map is flattened into alternating key and value entries. For example, {a:1, b:2} becomes
	/// [a, 1, b, 2].
	/// </summary>
	private string[] convertAttributes(Dictionary<string, string> attributes)
	{
		// A null map throws here. An empty map gives an empty array.
		string[] keyArray = new string[attributes.Keys.Count];
		// Keys and Values of one unmodified Dictionary list entries in the same order, so index i
		// pairs each key with its value.
		attributes.Keys.CopyTo(keyArray, 0);
		string[] valueArray = new string[attributes.Values.Count];
		attributes.Values.CopyTo(valueArray, 0);

		string[] array = new string[keyArray.Length + valueArray.Length];
		for (int i = 0; i < keyArray.Length; i++)
		{
			array[i * 2] = keyArray[i];
			array[i * 2 + 1] = valueArray[i];
		}
		return array;
	}

	/// <summary>
	/// Pushs the event with attributes.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	/// <param name="attributes">Attributes.</param>
	public void PushEventWithAttributes(string eventName, Dictionary<string, string> attributes)
	{
		if (bridgeTracker != null)
		{
			string[] array = convertAttributes(attributes);
			bridgeTracker.Call("pushEvent", eventName, array);
		}
	}



	/// <summary>
	/// Pushs the purchase.
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	/// <param name="price">Price.</param>
	/// <param name="currency">Currency.</param>
	public void PushPurchase(string productId, float price, string currency)
	{
		if (bridgeTracker != null)
		{
			bridgeTracker.Call("pushPurchase", productId, price, currency);
		}
	}

	#endregion

	#region MajinCustomAttribute
	/// <summary>
	/// Sends the custom.
	/// </summary>
	/// <param name="customAttribute">Custom attribute.</param>
	public void SendCustom(CustomAttribute customAttribute)
	{
		// The conversion always runs, even when no bridge exists.
		using AndroidJavaObject customAttri = customAttribute.ConvertToAndroidJavaObject();

		if (bridgeMessaging != null)
		{
			bridgeMessaging.Call("sendCustom", customAttri);
		}

		// The caller's object is emptied after every send, whether or not anything was sent, so it
		// can be refilled and reused.
		customAttribute.ClearValues();
	}
	#endregion

	#region Sample source
	/// <summary>
	/// This method will be called when MajinUser registration is done.
	/// You can receive any object type as a message parameter. It called via UnitySendMessage method.
	/// </summary>
	public void onRegisterUser()
	{
		Debug.Log("onRegisterUser called");
	}

	/// <summary>
	/// This method will be called when MajinPush registration is done.
	/// You can receive any object type as a message parameter. It called via UnitySendMessage method.
	/// </summary>
	public void onRegisterPush()
	{
		Debug.Log("onRegisterPush called");
	}

	/// <summary>
	/// This method will be called when receive MajinPush notification.
	/// You can receive any object type as a message parameter. It called via UnitySendMessage method.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void onReceiveNotification(string param)
	{
		Debug.Log("onReceiveNotification:" + param);
	}

	/// <summary>
	/// This method will be called when receive MajinPush notification. It works only on the device in background state.
	/// See http://docs.majin.jp/advanced_push.html.
	/// You can receive any object type as a message parameter. It called via UnitySendMessage method.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void onLaunchFromNotification(string param)
	{
		Debug.Log("onLaunchFromNotification:" + param);
	}
	#endregion

	#region Sample MajinCustomAttribute
	/// <summary>
	/// Sets the custom attribute.
	/// </summary>
	/// <param name="_lastLoginDate">Last login date.</param>
	public void SetCustomAttribute(DateTime _lastLoginDate)
	{
		MAJIN.CustomAttribute customAttribute = new MAJIN.CustomAttribute();
		// Only the year, month and day are sent. The time of day and the time zone are dropped.
		customAttribute.SetDate("last_login_date", _lastLoginDate.Year, _lastLoginDate.Month, _lastLoginDate.Day);
		SendCustom(customAttribute);
	}
	#endregion
}
