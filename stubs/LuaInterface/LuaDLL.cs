// Stand-in for the uLua/cstolua LuaInterface runtime: the raw Lua API (LuaDLL) and the small types the
// generated *Wrap.cs files and hotfix hooks name. The Lua work is handed on to KeraLua (Lua 5.4).
using System;
using KeraLua;

namespace LuaInterface
{
	public delegate int LuaCSFunction(IntPtr L);

	public enum LuaTypes
	{
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TBOOLEAN = 1,
		LUA_TLIGHTUSERDATA = 2,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}

	/// <summary>Marks a member that is not exported to Lua.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class NoToLuaAttribute : Attribute
	{
	}

	/// <summary>Marks a class whose methods carry Lua hotfix hooks.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class LuaHotfixAttribute : Attribute
	{
	}

	public class LuaScriptException : Exception
	{
		public LuaScriptException(string message) : base(message)
		{
		}
	}

	/// <summary>The raw Lua C API on a state pointer.</summary>
	public static class LuaDLL
	{
		public const int LUA_MULTRET = -1;

		static Lua S(IntPtr L) { return Lua.FromIntPtr(L); }

		public static int luaL_error(IntPtr L, string message) { Lua l = S(L); l.PushString(message); return l.Error(); }
		public static LuaTypes lua_type(IntPtr L, int index) { return (LuaTypes)S(L).Type(index); }
		public static int lua_gettop(IntPtr L) { return S(L).GetTop(); }
		public static void lua_settop(IntPtr L, int top) { S(L).SetTop(top); }
		public static void lua_pop(IntPtr L, int n) { S(L).Pop(n); }
		public static void lua_getglobal(IntPtr L, string name) { S(L).GetGlobal(name); }
		public static void lua_setglobal(IntPtr L, string name) { S(L).SetGlobal(name); }
		public static void lua_getfield(IntPtr L, int index, string key) { S(L).GetField(index, key); }
		public static void lua_pushvalue(IntPtr L, int index) { S(L).PushCopy(index); }
		public static void lua_pushnil(IntPtr L) { S(L).PushNil(); }
		public static void lua_newtable(IntPtr L) { S(L).NewTable(); }
		public static double lua_tonumber(IntPtr L, int index) { return S(L).ToNumber(index); }
		public static void lua_rawgeti(IntPtr L, int index, int n) { S(L).RawGetInteger(index, n); }
		public static void lua_rawseti(IntPtr L, int index, int n) { S(L).RawSetInteger(index, n); }
		public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc) { return (int)S(L).PCall(nArgs, nResults, errfunc); }
	}
}

/// <summary>A field exported to Lua through its getter and setter.</summary>
public struct LuaField
{
	public string name;
	public LuaInterface.LuaCSFunction getter;
	public LuaInterface.LuaCSFunction setter;

	public LuaField(string str, LuaInterface.LuaCSFunction g, LuaInterface.LuaCSFunction s)
	{
		name = str;
		getter = g;
		setter = s;
	}
}
