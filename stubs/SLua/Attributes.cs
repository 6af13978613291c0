// Stand-in for the SLua attributes the game marks its classes with ([Hotfix], [DoNotToLua]); they only mark.
using System;

namespace SLua
{
	[AttributeUsage(AttributeTargets.All)]
	public class HotfixAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class DoNotToLuaAttribute : Attribute
	{
	}
}
