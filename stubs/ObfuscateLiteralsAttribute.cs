// Stand-in for the obfuscator's marker attribute. It marks a method whose literals the obfuscator
// would hide in a build; here it is a marker that does nothing, and the literals stay as they are.
using System;

namespace Beebyte.Obfuscator
{
	[AttributeUsage(AttributeTargets.All)]
	public class ObfuscateLiteralsAttribute : Attribute
	{
	}
}
