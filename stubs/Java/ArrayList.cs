// Stand-in for Java's java.util.ArrayList, as far as the scripts fill one.
using System.Collections.Generic;

namespace java.util
{
	public class ArrayList
	{
		public readonly List<object> items = new List<object>();

		public bool add(object value)
		{
			items.Add(value);
			return true;
		}

		public override string ToString()
		{
			return "[" + string.Join(", ", items) + "]";
		}
	}
}
