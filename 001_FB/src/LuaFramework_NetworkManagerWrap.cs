/// <summary>
/// Exposes LuaFramework.NetworkManager to Lua scripts. Register builds a table of name-to-callback
/// entries and hands it to LuaScriptMgr.RegisterLib under the name LuaFramework.NetworkManager,
/// together with typeof(Manager). Each callback follows the Lua C function convention. It reads its
/// arguments from the stack of L, where index 1 is the instance for method-style calls, converts
/// them to C# values and calls the matching NetworkManager member. It then returns how many values
/// it pushed back. Register must run on a state before scripts can reach these callbacks, and the
/// callbacks keep no state of their own beyond the cached class type.
/// </summary>
public class LuaFramework_NetworkManagerWrap
{
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnInit", OnInit),
			new LuaMethod("Unload", Unload),
			new LuaMethod("CallMethod", CallMethod),
			new LuaMethod("AddEvent", AddEvent),
			new LuaMethod("SendConnect", SendConnect),
			new LuaMethod("SendMessage", SendMessage),
			new LuaMethod("SocketGet", SocketGet),
			new LuaMethod("GetBackinto", GetBackinto),
			new LuaMethod("GetBackinfoAfter", GetBackinfoAfter),
			new LuaMethod("New", _CreateLuaFramework_NetworkManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// No properties or fields are exposed, so scripts reach NetworkManager only through the
		// methods listed above.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "LuaFramework.NetworkManager", typeof(LuaFramework.NetworkManager), regs, fields, typeof(Manager));
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLuaFramework_NetworkManager(System.IntPtr L)
	{
		// New is routed here so that script code cannot create a NetworkManager; calling it raises
		// a Lua error instead of producing an instance.
		LuaInterface.LuaDLL.luaL_error(L, "LuaFramework.NetworkManager class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Computed once and pushed by GetClassType, so Lua receives the System.Type itself rather than
	/// an instance.
	/// </summary>
	static System.Type classType = typeof(LuaFramework.NetworkManager);

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnInit(System.IntPtr L)
	{
		// Exactly one stack slot, the instance, is accepted; any other count fails this check
		// before obj is read.
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
		obj.OnInit();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Unload(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
		obj.Unload();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CallMethod(System.IntPtr L)
	{
		// The number of stack slots decides how many trailing arguments are gathered, so no count
		// check is made. For obj:CallMethod("f", a, b), count is 4, the name sits at index 2, and
		// 4 - 2 = 2 values are read starting at index 3.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		object[] objs0 = LuaScriptMgr.GetParamsObject(L, 3, count - 2);
		object[] o = obj.CallMethod(arg0,objs0);
		// The whole result array is pushed as a single Lua value, which is why the method returns
		// 1.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddEvent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// AddEvent is static, so there is no instance slot: index 1 holds the number and index 2
		// the buffer. The cast to int truncates toward zero, so 3.7 becomes 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.ByteBuffer arg1 = (LuaFramework.ByteBuffer)LuaScriptMgr.GetNetObject(L, 2, typeof(LuaFramework.ByteBuffer));
		LuaFramework.NetworkManager.AddEvent(arg0, arg1);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SendConnect(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
		obj.SendConnect();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SendMessage(System.IntPtr L)
	{
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// The overload is chosen by argument count alone, with the instance included. A count of 2
		// means a ByteBuffer send, and 4 means a string plus two Lua functions.
		if (count == 2)
		{
			LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
			LuaFramework.ByteBuffer arg0 = (LuaFramework.ByteBuffer)LuaScriptMgr.GetNetObject(L, 2, typeof(LuaFramework.ByteBuffer));
			obj.SendMessage(arg0);
			return 0;
		}
		else if (count == 4)
		{
			LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			LuaInterface.LuaFunction arg1 = LuaScriptMgr.GetLuaFunction(L, 3);
			LuaInterface.LuaFunction arg2 = LuaScriptMgr.GetLuaFunction(L, 4);
			obj.SendMessage(arg0, arg1, arg2);
			return 0;
		}
		// Any other count, such as 3, ends here with a Lua error.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: LuaFramework.NetworkManager.SendMessage");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SocketGet(System.IntPtr L)
	{
		// Expects the instance, a string and two Lua functions, the same shape as the four-slot
		// SendMessage overload.
		LuaScriptMgr.CheckArgsCount(L, 4);
		LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		LuaInterface.LuaFunction arg1 = LuaScriptMgr.GetLuaFunction(L, 3);
		LuaInterface.LuaFunction arg2 = LuaScriptMgr.GetLuaFunction(L, 4);
		obj.SocketGet(arg0, arg1, arg2);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBackinto(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.GetBackinto(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBackinfoAfter(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFramework.NetworkManager obj = (LuaFramework.NetworkManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaFramework.NetworkManager");
		obj.GetBackinfoAfter();
		return 0;
	}

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Lua_Eq(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The as casts turn any value that is not a UnityEngine.Object into null. The == below is
        // UnityEngine.Object's overloaded operator, so a destroyed object compares equal to null.
        UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
