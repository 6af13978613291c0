/*
 * Exposes Unity UI's BaseMeshEffect component to Lua scripts through LuaInterface. Register binds
 * Lua names to the static callbacks below and registers the library with UIBehaviour as its base
 * type, so it must run before scripts use the type. Each callback reads its arguments from the Lua
 * stack and returns how many values it pushed back. The shared classType field drives both the
 * argument type checks and GetClassType.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BaseMeshEffectWrap
{
	public BaseMeshEffectWrap()
	{
	}

	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("ModifyMesh", new LuaCSFunction(BaseMeshEffectWrap.ModifyMesh)),
			new LuaMethod("New", new LuaCSFunction(BaseMeshEffectWrap._CreateBaseMeshEffect)),
			new LuaMethod("GetClassType", new LuaCSFunction(BaseMeshEffectWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(BaseMeshEffectWrap.Lua_Eq))
		};
		LuaField[] array2 = new LuaField[0];
		// No fields are exposed, so the empty array registers methods only.
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.BaseMeshEffect", typeof(BaseMeshEffect), array, array2, typeof(UIBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateBaseMeshEffect(IntPtr L)
	{
		// Scripts cannot construct this component, so calling New raises a Lua error instead.
		LuaDLL.luaL_error(L, "BaseMeshEffect class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, BaseMeshEffectWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ModifyMesh(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		// The overload is chosen by the type of argument 2: a VertexHelper takes this branch, a
		// Mesh the next one, and anything else reaches the error below.
		if (num == 2 && LuaScriptMgr.CheckTypes(L, 1, BaseMeshEffectWrap.classType, new Type[]
		{
			typeof(VertexHelper)
		}))
		{
			BaseMeshEffect baseMeshEffect = (BaseMeshEffect)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseMeshEffect");
			VertexHelper vh = (VertexHelper)LuaScriptMgr.GetLuaObject(L, 2);
			baseMeshEffect.ModifyMesh(vh);
			return 0;
		}
		if (num == 2 && LuaScriptMgr.CheckTypes(L, 1, BaseMeshEffectWrap.classType, new Type[]
		{
			typeof(Mesh)
		}))
		{
			BaseMeshEffect baseMeshEffect2 = (BaseMeshEffect)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseMeshEffect");
			Mesh mesh = (Mesh)LuaScriptMgr.GetLuaObject(L, 2);
			baseMeshEffect2.ModifyMesh(mesh);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: BaseMeshEffect.ModifyMesh");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object @object = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object object2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's Object equality is used, so a destroyed object equals nil, and a non-Object
		// argument becomes null through the cast.
		bool o = @object == object2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	private static Type classType = typeof(BaseMeshEffect);
}
