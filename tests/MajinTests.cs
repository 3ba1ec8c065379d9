/*
 * Drives MAJIN through its GameObject and reads back what reached the plugin, taken from
 * UnityPlugin.lastMade right after AddComponent. Capture swaps standard output so printed lines
 * can be checked, and AndroidHelperTests reuses it. Because lastMade and Console.Out are shared by
 * the whole process, tests must not run in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using jp.co.geniee.sdk.majin.unityplugin;
using UnityEngine;
using Xunit;

// The stand-ins hold static state (the last plugin made, standard output), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MajinTests
{
	private readonly GameObject majinObject = new GameObject("MAJIN");
	private readonly MAJIN majin;
	private readonly UnityPlugin plugin;

	public MajinTests()
	{
		majin = majinObject.AddComponent<MAJIN>();
		// AddComponent runs Awake, which makes the plugin, so lastMade read at this point is this
		// component's plugin; any component made later replaces it.
		plugin = UnityPlugin.lastMade;
	}

	/// <summary>
	/// What the action prints on standard output.
	/// </summary>
	public static string Capture(Action action)
	{
		TextWriter standardOutput = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			// Restored in finally so that a throwing action does not leave later output going to
			// the StringWriter.
			Console.SetOut(standardOutput);
		}
		return output.ToString();
	}

	[Fact]
	public void AwakeHandsThePluginItsSettingsThenInitializes()
	{
		// A fresh component is made inside Capture so that all of Awake's output is caught.
		string output = Capture(() => new GameObject("MAJIN").AddComponent<MAJIN>());
		UnityPlugin made = UnityPlugin.lastMade;
		Assert.False(made.sandboxMode);
		Assert.Equal("リモンのお知らせ", made.notificationTitle);
		Assert.Equal("push_icon", made.notificationIcon);
		Assert.Equal(1, made.notificationOption);
		Assert.True(made.notificationPopupEnabled);
		Assert.Equal("122", made.projectNumber);
		Assert.True(made.initialized);
		Assert.False(string.IsNullOrEmpty(made.registrationId));
		// The settings must reach the plugin before initialize, and the last printed line is
		// initialize's, which ends in the registration id.
		Assert.True(output.IndexOf("setNotificationPopupEnabled") < output.IndexOf("initialize"));
		Assert.EndsWith(made.registrationId + Environment.NewLine, output);
	}

	[Fact]
	public void PauseAndResumeReachFocusAndDestroyReachesDispose()
	{
		majinObject.SendMessage("OnApplicationPause", true);
		majinObject.SendMessage("OnApplicationPause", false);
		// Pause and resume both count as a focus; only OnDestroy disposes.
		Assert.Equal(2, plugin.focusCount);
		Assert.False(plugin.disposed);
		majinObject.SendMessage("OnDestroy");
		Assert.True(plugin.disposed);
	}

	[Fact]
	public void MessagesFromThePluginReachTheirMethods()
	{
		Assert.Equal("onReceiveNotification:hello" + Environment.NewLine, Capture(() => majinObject.SendMessage("onReceiveNotification", "hello")));
		Assert.Equal("onRegisterPush called" + Environment.NewLine, Capture(() => majinObject.SendMessage("onRegisterPush")));
	}

	[Fact]
	public void LocalNotificationIsScheduledAsUnixTimeAndCancelled()
	{
		majin.ScheduleLocalNotification("Come back", new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc), "daily");
		// 1970-01-02T00:00:00Z is 86400 seconds after the epoch, so the date reaches the plugin as
		// Unix seconds.
		Assert.Equal(new KeyValuePair<string, long>("Come back", 86400), plugin.localNotifications["daily"]);
		majin.CancelLocalNotification("daily");
		Assert.Empty(plugin.localNotifications);
	}

	[Fact]
	public void NotificationsCanBeSwitchedOff()
	{
		Assert.True(majin.IsNotificationsEnabled());
		majin.SetNotificationsEnabled(false);
		Assert.False(majin.IsNotificationsEnabled());
	}

	[Fact]
	public void PageViewsEventsAndPurchasesReachThePlugin()
	{
		majin.SendPageView("title");
		majin.PushEvent("start");
		majin.PushEventWithAttributes("clear", new Dictionary<string, string> { { "a", "1" }, { "b", "2" } });
		majin.PushPurchase("gem_100", 1.99f, "USD");
		// 1.99f appears as 1.99 because the plugin formats the price with the invariant culture.
		Assert.Equal(new[] { "sendPageView title", "pushEvent start", "pushEvent clear a=1 b=2", "pushPurchase gem_100 1.99 USD" }, plugin.tracked);
	}

	[Fact]
	public void DeviceTokenAndOverlayPermissionComeFromThePlugin()
	{
		Assert.Equal(plugin.registrationId, majin.GetDeviceToken());
		Assert.False(majin.HasOverlayPermission());
		majin.RequestOverlayPermission(true);
		Assert.True(majin.HasOverlayPermission());
	}

	[Fact]
	public void CustomAttributeConvertsToJson()
	{
		MAJIN.CustomAttribute attribute = new MAJIN.CustomAttribute();
		// Even when empty, all six groups appear in a fixed order. Time values come out as quoted
		// strings, while dates become [year,month,day] arrays.
		Assert.Equal("{\"int\": {}, \"string\": {}, \"stringArray\": {}, \"bool\": {}, \"date\": {}, \"time\": {} }", attribute.ConvertToJsonString());
		attribute.SetInt("level", 3);
		attribute.SetString("name", "Ann");
		attribute.SetStringArray("tags", new[] { "x", "y" });
		attribute.SetBoolean("vip", true);
		attribute.SetDate("born", 2001, 2, 3);
		attribute.SetTime("seen", 1700000000);
		Assert.Equal("{\"int\": {\"level\":3}, \"string\": {\"name\":\"Ann\"}, \"stringArray\": {\"tags\":[\"x\",\"y\"]}, \"bool\": {\"vip\":true}, \"date\": {\"born\":[2001,2,3]}, \"time\": {\"seen\":\"1700000000\"} }", attribute.ConvertToJsonString());
	}

	[Fact]
	public void SendCustomHandsEveryValueToThePluginAndEmptiesTheAttribute()
	{
		MAJIN.CustomAttribute attribute = new MAJIN.CustomAttribute();
		attribute.SetInt("level", 3);
		attribute.SetString("name", "Ann");
		attribute.SetStringArray("tags", new[] { "x", "y" });
		attribute.SetStringArray("empty", new string[0]);
		attribute.SetBoolean("vip", true);
		attribute.SetDate("born", 2001, 2, 3);
		attribute.SetTime("seen", 1700000000);
		string output = Capture(() => majin.SendCustom(attribute));
		// The empty string array is logged instead of sent, and the other values reach the plugin
		// printed in key order; afterwards the attribute is empty.
		Assert.Contains("No value in string array for custom attribute. key:empty", output);
		Assert.Equal("born=2001-2-3, level=3, name=Ann, seen=1700000000, tags=[x, y], vip=True", plugin.customAttribute.ToString());
		Assert.Equal("{\"int\": {}, \"string\": {}, \"stringArray\": {}, \"bool\": {}, \"date\": {}, \"time\": {} }", attribute.ConvertToJsonString());

		// SetCustomAttribute with a DateTime sends only last_login_date as year-month-day without
		// zero padding, and it replaces the attribute the plugin held before.
		majin.SetCustomAttribute(new DateTime(2026, 3, 4, 23, 0, 0));
		Assert.Equal("last_login_date=2026-3-4", plugin.customAttribute.ToString());
	}
}
