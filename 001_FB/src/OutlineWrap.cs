/*
 * Exposes UnityEngine.UI.Outline to Lua: Register installs four callbacks under that name, and
 * each callback reads its arguments from the Lua stack and returns how many values it pushed.
 */
using System;
using LuaInterface;
using UnityEngine.UI;

public class OutlineWrap {
	public OutlineWrap() {}

	public static void Register(IntPtr L) {
		LuaMethod[] a = new LuaMethod[]{
			new LuaMethod("ModifyMesh", ModifyMesh), new LuaMethod("New", _CreateOutline),
			new LuaMethod("GetClassType", GetClassType), new LuaMethod("__eq", Lua_Eq)};
		LuaField[] b = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Outline", typeof(UnityEngine.UI.Outline), a, b, typeof(Shadow));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateOutline(IntPtr L) {
		// Lua scripts cannot create an Outline; luaL_error raises a Lua error and does not return
		// normally.
		LuaInterface.LuaDLL.luaL_error(L, "Outline class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ModifyMesh(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Argument 1 is the Outline and argument 2 the VertexHelper it edits in place, so nothing
		// is pushed back.
		UnityEngine.UI.Outline a = (UnityEngine.UI.Outline)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Outline");
		UnityEngine.UI.VertexHelper b = (UnityEngine.UI.VertexHelper)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.UI.VertexHelper));
		a.ModifyMesh(b);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object a = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object b = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Non-Unity arguments become null through the as cast, so any two of them compare equal.
		bool c = a == b;
		LuaScriptMgr.Push(L, c);
		return 1;
	}

	private static Type classType = typeof(UnityEngine.UI.Outline);
}
