/// <summary>
/// Exposes LuaFramework.PanelManager to Lua using the same registration scheme as the network
/// wrapper. Register lists the callbacks, and each callback reads its arguments from the Lua stack,
/// calls the manager and returns the number of values it pushed.
/// </summary>
public class LuaFramework_PanelManagerWrap
{
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("CreatePanel", CreatePanel),
			new LuaMethod("New", _CreateLuaFramework_PanelManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "LuaFramework.PanelManager", typeof(LuaFramework.PanelManager), regs, fields, typeof(Manager));
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLuaFramework_PanelManager(System.IntPtr L)
	{
		// New raises a Lua error, so scripts have to use an existing PanelManager rather than
		// build one.
		LuaInterface.LuaDLL.luaL_error(L, "LuaFramework.PanelManager class does not have a constructor function");
		return 0;
	}

	static System.Type classType = typeof(LuaFramework.PanelManager);

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreatePanel(System.IntPtr L)
	{
		// Five stack slots are required: the instance, a string, a Lua function and two booleans.
		// They are read in that order and passed straight to CreatePanel, which leaves nothing on
		// the stack.
		LuaScriptMgr.CheckArgsCount(L, 5);
		LuaFramework.PanelManager obj = (LuaFramework.PanelManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.PanelManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		LuaInterface.LuaFunction arg1 = LuaScriptMgr.GetLuaFunction(L, 3);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		bool arg3 = LuaScriptMgr.GetBoolean(L, 5);
		obj.CreatePanel(arg0, arg1, arg2, arg3);
		return 0;
	}

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Lua_Eq(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // Values that are not a UnityEngine.Object become null, and Unity's overloaded == decides
        // equality.
        UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
