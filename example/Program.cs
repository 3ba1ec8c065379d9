/*
 * Runs the MAJIN component from the console. It sets the current activity, attaches MAJIN to a
 * GameObject and sends it Start. It then reads standard input line by line, splits each line into
 * words, and lets Run map the first word to a call on the component, NativeLocale, NativeStorage
 * or VersionCheck. One CustomAttribute lives for the whole session, so attribute commands keep
 * adding to it until json prints it or send hands it over. A failing command prints its
 * exception's message and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using android.app;
using com.unity3d.player;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: starts the app's activity and the MAJIN object, then calls the scripts
/// for the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
	private const string Commands = "commands: pause, resume, message METHOD [PARAM], schedule TEXT DATE LABEL, cancel LABEL, notifications [on|off], pageview SCREEN, token, browser on|off, register, overlay [request], event NAME [KEY=VALUE ...], purchase PRODUCT PRICE CURRENCY, attribute int|string|bool|date|time|strings KEY VALUE..., json, send, login DATE, language, country, storage, check, list [PATH], delete [PATH], copy FROM TO, android, version";

	public static void Main()
	{
		// The activity is set before AddComponent, whose Awake runs at once, so anything reading
		// UnityPlayer.currentActivity from then on finds it.
		UnityPlayer.currentActivity = new Activity("com.example.game", "1.2.0");
		GameObject majinObject = new GameObject("MAJIN");
		MAJIN majin = majinObject.AddComponent<MAJIN>();
		majinObject.SendMessage("Start");
		MAJIN.CustomAttribute attribute = new MAJIN.CustomAttribute();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A quoted run becomes one word without its quotes, and anything else splits on
			// whitespace. For example, schedule "Come back" 2026-12-24T09:00:00Z daily gives four
			// words, the second being Come back; a bare "" gives an empty word.
			string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(match => match.Groups[1].Success ? match.Groups[1].Value : match.Value).ToArray();
			// A blank or whitespace-only line has no words and is skipped, so words[0] in Run
			// always exists.
			if (words.Length == 0)
			{
				continue;
			}
			// Missing words surface as IndexOutOfRangeException from rest[...], and bad numbers or
			// dates as FormatException; either one ends only the current command.
			try
			{
				Run(words, majinObject, majin, attribute);
			}
			catch (Exception exception)
			{
				Console.WriteLine(exception.Message);
			}
		}
		// Reached only at end of input; MajinTests shows OnDestroy making the plugin dispose.
		majinObject.SendMessage("OnDestroy");
	}

	private static void Run(string[] words, GameObject majinObject, MAJIN majin, MAJIN.CustomAttribute attribute)
	{
		string[] rest = words.Skip(1).ToArray();
		switch (words[0])
		{
			case "pause":
				majinObject.SendMessage("OnApplicationPause", true);
				break;
			case "resume":
				majinObject.SendMessage("OnApplicationPause", false);
				break;
			case "message":
				if (rest.Length > 1)
				{
					majinObject.SendMessage(rest[0], rest[1]);
				}
				else
				{
					majinObject.SendMessage(rest[0]);
				}
				break;
			case "schedule":
				majin.ScheduleLocalNotification(rest[0], ParseDate(rest[1]), rest[2]);
				break;
			case "cancel":
				majin.CancelLocalNotification(rest[0]);
				break;
			case "notifications":
				if (rest.Length > 0)
				{
					// Any word other than on turns notifications off, and the resulting state is
					// printed either way.
					majin.SetNotificationsEnabled(rest[0] == "on");
				}
				Console.WriteLine(majin.IsNotificationsEnabled());
				break;
			case "pageview":
				majin.SendPageView(rest[0]);
				break;
			case "token":
				Console.WriteLine(majin.GetDeviceToken());
				break;
			case "browser":
				majin.OpenLinkInBrowser(rest[0] == "on");
				break;
			case "register":
				majin.RegisterForRemoteNotifications();
				break;
			case "overlay":
				if (rest.Length > 0 && rest[0] == "request")
				{
					majin.RequestOverlayPermission(true);
				}
				Console.WriteLine(majin.HasOverlayPermission());
				break;
			case "event":
				if (rest.Length == 1)
				{
					majin.PushEvent(rest[0]);
				}
				else
				{
					// Each word after the name splits at its first '=' only, so a=1 gives a→1 and
					// k=x=y gives k→x=y. A word with no '=' or a repeated key throws, and the
					// event is not pushed.
					majin.PushEventWithAttributes(rest[0], rest.Skip(1).Select(pair => pair.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]));
				}
				break;
			case "purchase":
				// The invariant culture makes 1.99 parse with a dot as the decimal separator
				// whatever the machine's culture is.
				majin.PushPurchase(rest[0], float.Parse(rest[1], CultureInfo.InvariantCulture), rest[2]);
				break;
			case "attribute":
				SetAttribute(attribute, rest[0], rest[1], rest.Skip(2).ToArray());
				break;
			case "json":
				Console.WriteLine(attribute.ConvertToJsonString());
				break;
			case "send":
				majin.SendCustom(attribute);
				break;
			case "login":
				majin.SetCustomAttribute(ParseDate(rest[0]));
				break;
			case "language":
				Console.WriteLine(NativeLocale.GetLanguage());
				break;
			case "country":
				Console.WriteLine(NativeLocale.GetCountry());
				break;
			case "storage":
				Console.WriteLine(NativeStorage.GetInternalStoragePath());
				break;
			case "check":
				NativeStorage.CheckStoragePath();
				break;
			case "list":
				if (rest.Length > 0)
				{
					NativeStorage.CheckStorageList(rest[0]);
				}
				else
				{
					NativeStorage.CheckStorageList();
				}
				break;
			case "delete":
				if (rest.Length > 0)
				{
					NativeStorage.DeleteStorage(rest[0]);
				}
				else
				{
					NativeStorage.DeleteStorage();
				}
				break;
			case "copy":
				Console.WriteLine(NativeStorage.CopyFile(rest[0], rest[1]));
				break;
			case "android":
				Console.WriteLine(NativeStorage.GetAndroidVersion());
				break;
			case "version":
				Console.WriteLine(VersionCheck.GetAppVersionName_Android());
				break;
			default:
				Console.WriteLine(Commands);
				break;
		}
	}

	private static void SetAttribute(MAJIN.CustomAttribute attribute, string kind, string key, string[] values)
	{
		switch (kind)
		{
			case "int":
				attribute.SetInt(key, int.Parse(values[0], CultureInfo.InvariantCulture));
				break;
			case "string":
				attribute.SetString(key, values[0]);
				break;
			case "bool":
				attribute.SetBoolean(key, bool.Parse(values[0]));
				break;
			case "date":
				// date takes three words, year, month and day, as in attribute date born 2001 2 3.
				attribute.SetDate(key, int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2]));
				break;
			case "time":
				attribute.SetTime(key, long.Parse(values[0], CultureInfo.InvariantCulture));
				break;
			case "strings":
				// strings keeps all remaining words, possibly none; MajinTests shows SendCustom
				// logging, rather than sending, an empty array.
				attribute.SetStringArray(key, values);
				break;
			default:
				Console.WriteLine(Commands);
				break;
		}
	}

	/// <summary>
	/// A date in ISO 8601, such as 2026-12-24T09:00:00Z.
	/// </summary>
	private static DateTime ParseDate(string text)
	{
		// RoundtripKind keeps the zone: a trailing Z gives a Utc DateTime, an offset gives a Local
		// one converted to this machine's zone, and no zone gives Unspecified.
		return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}
}
