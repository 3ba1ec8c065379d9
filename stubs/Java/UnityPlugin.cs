// Stand-in for the push and tracking SDK's Unity plugin (Java class jp.co.geniee.sdk.majin.unityplugin.UnityPlugin),
// which the MAJIN component makes in Awake. No push server stands behind it: it keeps what it is given,
// prints one line a call as the device would log it, and the last one made is in lastMade for tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using jp.co.geniee.sdk.messaging;

namespace jp.co.geniee.sdk.majin.unityplugin
{
	public class UnityPlugin
	{
		/// <summary>
		/// The plugin made last.
		/// </summary>
		public static UnityPlugin lastMade;

		public bool sandboxMode;
		public string notificationTitle;
		public string notificationIcon;
		public int notificationOption;
		public bool notificationPopupEnabled;
		public string projectNumber;
		public bool initialized;
		public string registrationId;
		public int focusCount;
		public bool disposed;
		public readonly Dictionary<string, KeyValuePair<string, long>> localNotifications = new Dictionary<string, KeyValuePair<string, long>>();
		public bool notificationsEnabled = true;
		/// <summary>
		/// Page views, events and purchases, in the order they came.
		/// </summary>
		public readonly List<string> tracked = new List<string>();
		public bool linkInBrowser;
		public bool overlayPermission;
		public CustomAttribute customAttribute;

		public UnityPlugin()
		{
			lastMade = this;
		}

		public void setSandboxMode(bool sandboxMode)
		{
			this.sandboxMode = sandboxMode;
			Console.WriteLine("UnityPlugin setSandboxMode: " + sandboxMode);
		}

		public void setNotificationTitle(string title)
		{
			notificationTitle = title;
			Console.WriteLine("UnityPlugin setNotificationTitle: " + title);
		}

		public void setNotificationIcon(string icon)
		{
			notificationIcon = icon;
			Console.WriteLine("UnityPlugin setNotificationIcon: " + icon);
		}

		public void setNotificationOption(int option)
		{
			notificationOption = option;
			Console.WriteLine("UnityPlugin setNotificationOption: " + option);
		}

		public void setNotificationPopupEnabled(bool enabled)
		{
			notificationPopupEnabled = enabled;
			Console.WriteLine("UnityPlugin setNotificationPopupEnabled: " + enabled);
		}

		/// <summary>
		/// Starts the plugin with the project number and gives it a registration id made at this moment.
		/// </summary>
		public void initialize(string projectNumber)
		{
			this.projectNumber = projectNumber;
			initialized = true;
			registrationId = Guid.NewGuid().ToString("N");
			Console.WriteLine("UnityPlugin initialize: project " + projectNumber + ", registration id " + registrationId);
		}

		public void focus()
		{
			focusCount++;
			Console.WriteLine("UnityPlugin focus: " + focusCount);
		}

		public void dispose()
		{
			disposed = true;
			Console.WriteLine("UnityPlugin dispose");
		}

		/// <summary>
		/// Keeps one notification a label; a later one with the same label replaces it.
		/// </summary>
		public void scheduleLocalNotification(string text, long unixtime, string label)
		{
			localNotifications[label] = new KeyValuePair<string, long>(text, unixtime);
			string date = DateTimeOffset.FromUnixTimeSeconds(unixtime).UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
			Console.WriteLine("UnityPlugin scheduleLocalNotification: " + label + " \"" + text + "\" at " + unixtime + " (" + date + ")");
		}

		public void cancelLocalNotification(string label)
		{
			bool removed = localNotifications.Remove(label);
			Console.WriteLine("UnityPlugin cancelLocalNotification: " + label + (removed ? " removed" : " none was scheduled"));
		}

		public void setNotificationsEnabled(bool enabled)
		{
			notificationsEnabled = enabled;
			Console.WriteLine("UnityPlugin setNotificationsEnabled: " + enabled);
		}

		public bool isNotificationsEnabled()
		{
			return notificationsEnabled;
		}

		public void sendPageView(string screenName)
		{
			Track("sendPageView " + screenName);
		}

		public void pushEvent(string eventName)
		{
			Track("pushEvent " + eventName);
		}

		/// <summary>
		/// The attributes come as alternating keys and values.
		/// </summary>
		public void pushEvent(string eventName, string[] keysAndValues)
		{
			string line = "pushEvent " + eventName;
			for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			{
				line += " " + keysAndValues[i] + "=" + keysAndValues[i + 1];
			}
			Track(line);
		}

		public void pushPurchase(string productId, float price, string currency)
		{
			Track("pushPurchase " + productId + " " + price.ToString(CultureInfo.InvariantCulture) + " " + currency);
		}

		private void Track(string line)
		{
			tracked.Add(line);
			Console.WriteLine("UnityPlugin " + line);
		}

		public string getRegistrationId()
		{
			return registrationId;
		}

		public void openLinkInBrowser(bool openLinkInBrowser)
		{
			linkInBrowser = openLinkInBrowser;
			Console.WriteLine("UnityPlugin openLinkInBrowser: " + openLinkInBrowser);
		}

		/// <summary>
		/// The stand-in device grants the permission.
		/// </summary>
		public void requestOverlayPermission(bool showDescription)
		{
			overlayPermission = true;
			Console.WriteLine("UnityPlugin requestOverlayPermission: granted, description shown: " + showDescription);
		}

		public bool hasOverlayPermission()
		{
			return overlayPermission;
		}

		public void sendCustom(CustomAttribute attribute)
		{
			customAttribute = attribute;
			Console.WriteLine("UnityPlugin sendCustom: " + attribute);
		}
	}
}
