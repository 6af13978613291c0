/// <summary>
/// Makes LuaFramework.TimerManager usable from Lua scripts through LuaScriptMgr. Register builds a
/// table of static callbacks plus an Interval getter and setter, then registers them under the name
/// "LuaFramework.TimerManager" with Manager passed as the base type. Each callback reads its
/// arguments from the Lua stack: slot 1 is the manager instance, and later slots hold a number or a
/// TimerInfo. It then calls the matching C# member and returns how many values it pushed back to
/// Lua. Creating the type from Lua raises an error, and equality compares the two operands as
/// UnityEngine.Object.
/// </summary>
public class LuaFramework_TimerManagerWrap
{
	public static void Register(System.IntPtr L)
	{
		// Each entry pairs the name Lua code calls with a static callback. "New" maps to a stub
		// that always raises an error, and "__eq" is the metamethod Lua uses for ==.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("StartTimer", StartTimer),
			new LuaMethod("StopTimer", StopTimer),
			new LuaMethod("AddTimerEvent", AddTimerEvent),
			new LuaMethod("AddOrReplaceEvent", AddOrReplaceEvent),
			new LuaMethod("RemoveTimerEvent", RemoveTimerEvent),
			new LuaMethod("StopTimerEvent", StopTimerEvent),
			new LuaMethod("ResumeTimerEvent", ResumeTimerEvent),
			new LuaMethod("New", _CreateLuaFramework_TimerManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Interval is the only property exposed to Lua, and it can be both read and written.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Interval", get_Interval, set_Interval),
		};

		// Registration needs a live Lua state in L, since every callback below receives that same
		// state pointer.
		LuaScriptMgr.RegisterLib(L, "LuaFramework.TimerManager", typeof(LuaFramework.TimerManager), regs, fields, typeof(Manager));
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateLuaFramework_TimerManager(System.IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so the return below is not
		// reached.
		LuaInterface.LuaDLL.luaL_error(L, "LuaFramework.TimerManager class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Pushes the cached Type held in classType at the end of the class, which gives Lua one
		// return value.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Interval(System.IntPtr L)
	{
		// When Lua reads the property, slot 1 holds the object being indexed.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		LuaFramework.TimerManager o = (LuaFramework.TimerManager)obj;

		// A null result produces an error whose message depends on the Lua type in slot 1: a table
		// gets "unknown member", while nil or anything else gets "index on a nil value".
		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name Interval");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index Interval on a nil value");
		}

		LuaScriptMgr.Push(L, o.Interval);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Interval(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		LuaFramework.TimerManager o = (LuaFramework.TimerManager)obj;

		if (o == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name Interval");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index Interval on a nil value");
		}

		// The new value is taken from stack slot 3 and narrowed from a Lua number to float.
		o.Interval = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartTimer(System.IntPtr L)
	{
		// Two arguments means self plus the interval, as in Lua's obj:StartTimer(1.5).
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.TimerManager obj = (LuaFramework.TimerManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.TimerManager");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.StartTimer(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopTimer(System.IntPtr L)
	{
		// Only self is expected here, so any extra arguments fail the count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFramework.TimerManager obj = (LuaFramework.TimerManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.TimerManager");
		obj.StopTimer();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddTimerEvent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.TimerManager obj = (LuaFramework.TimerManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.TimerManager");
		// Slot 2 must hold a wrapped TimerInfo, which GetNetObject fetches by its type. The four
		// callbacks below read their argument the same way.
		LuaFramework.TimerInfo arg0 = (LuaFramework.TimerInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(LuaFramework.TimerInfo));
		obj.AddTimerEvent(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddOrReplaceEvent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.TimerManager obj = (LuaFramework.TimerManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.TimerManager");
		LuaFramework.TimerInfo arg0 = (LuaFramework.TimerInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(LuaFramework.TimerInfo));
		obj.AddOrReplaceEvent(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveTimerEvent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.TimerManager obj = (LuaFramework.TimerManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.TimerManager");
		LuaFramework.TimerInfo arg0 = (LuaFramework.TimerInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(LuaFramework.TimerInfo));
		obj.RemoveTimerEvent(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopTimerEvent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.TimerManager obj = (LuaFramework.TimerManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.TimerManager");
		LuaFramework.TimerInfo arg0 = (LuaFramework.TimerInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(LuaFramework.TimerInfo));
		obj.StopTimerEvent(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ResumeTimerEvent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.TimerManager obj = (LuaFramework.TimerManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.TimerManager");
		LuaFramework.TimerInfo arg0 = (LuaFramework.TimerInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(LuaFramework.TimerInfo));
		obj.ResumeTimerEvent(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// If either operand is not a UnityEngine.Object, the as cast yields null, so two such
		// values compare equal. Unity's overloaded == also treats a destroyed object as equal to
		// null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Stores the Type once so that GetClassType can push it without looking it up again.
	/// </summary>
	static System.Type classType = typeof(LuaFramework.TimerManager);
}
