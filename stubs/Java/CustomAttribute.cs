// Stand-in for the messaging SDK's Java class jp.co.geniee.sdk.messaging.CustomAttribute: the custom
// attributes of the user that the plugin sends, kept by key.
using System.Collections.Generic;
using System.Linq;
using java.util;

namespace jp.co.geniee.sdk.messaging
{
	public class CustomAttribute
	{
		public readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public void setString(string key, string value)
		{
			values[key] = value;
		}

		public void setInteger(string key, int value)
		{
			values[key] = value;
		}

		public void setBoolean(string key, bool value)
		{
			values[key] = value;
		}

		public void setDate(string key, int year, int month, int day)
		{
			values[key] = year + "-" + month + "-" + day;
		}

		public void setTime(string key, long time)
		{
			values[key] = time;
		}

		public void setStringArray(string key, ArrayList value)
		{
			values[key] = value;
		}

		public override string ToString()
		{
			return string.Join(", ", values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
