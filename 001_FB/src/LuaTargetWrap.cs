/*
 * Exposes the LuaTarget component to Lua by pairing each exported name with a static callback that
 * reads arguments off the Lua stack, calls the matching LuaTarget member and pushes any result
 * back. Register must run once per Lua state before scripts can use the "LuaTarget" table; it
 * hands one method table and one field-accessor table to LuaScriptMgr.RegisterLib, with
 * MonoBehaviour named as the base type. Every callback returns how many values it left on the
 * stack for Lua to receive. Instance callbacks take the LuaTarget from stack slot 1, while static
 * ones ignore the stack. The only state the class holds is the cached classType.
 */
using System;
using LuaInterface;

public class LuaTargetWrap {
    /// <summary>
    /// Cached Type handed back by GetClassType, so Lua gets the same Type object on every call.
    /// </summary>
    static Type classType = typeof(LuaTarget);

	public LuaTargetWrap(){}

	//导出入口
	public static void Register(IntPtr L) {
        // Each entry binds a Lua-visible name to a callback; "New" goes to a callback that only
        // raises an error, and "__eq" is the equality metamethod, so == between two LuaTarget
        // values in Lua runs Lua_Eq.
        LuaMethod[] regs = new LuaMethod[]{
        //注册导出函数
		new LuaMethod("Preload", Preload),
		new LuaMethod("GetLuaContentFromAssetBundle", GetLuaContentFromAssetBundle),
		new LuaMethod("InvokeLuaAction", InvokeLuaAction),
		new LuaMethod("HasMethod", HasMethod),
		new LuaMethod("InvokeLuaMethod", InvokeLuaMethod),
		new LuaMethod("PushSelfTable", PushSelfTable),
		new LuaMethod("GetLuaValue", GetLuaValue),
		new LuaMethod("GetTypeInternal", GetTypeInternal),
		new LuaMethod("ManualInitLua", ManualInitLua),
		new LuaMethod("Reload", Reload),
		new LuaMethod("DestroyRefs", DestroyRefs),
		new LuaMethod("AddClick", AddClick),
		new LuaMethod("RegisterClick", RegisterClick),
		new LuaMethod("RemoveClick", RemoveClick),
		new LuaMethod("ClearClick", ClearClick),
		new LuaMethod("New", _CreateLuaTarget),
		new LuaMethod("GetClassType", GetClassType),
		new LuaMethod("__eq", Lua_Eq),
		};

        // Each entry is name, getter, setter; a null setter leaves that field read-only from Lua.
        // Only luaFileName, methodFlags and valueMap get setters here.
        LuaField[] fields = new LuaField[]{
        //注册导出字段
		new LuaField("ArgsName", get_ArgsName, null),
		new LuaField("EventsName", get_EventsName, null),
		new LuaField("ArrayName", get_ArrayName, null),
		new LuaField("NumberName", get_NumberName, null),
		new LuaField("StringName", get_StringName, null),
		new LuaField("BooleanName", get_BooleanName, null),
		new LuaField("ArrayMark", get_ArrayMark, null),
		new LuaField("StyleName", get_StyleName, null),
		new LuaField("MinName", get_MinName, null),
		new LuaField("MaxName", get_MaxName, null),
		new LuaField("ReorderableListName", get_ReorderableListName, null),
		new LuaField("DestroyRefsName", get_DestroyRefsName, null),
		new LuaField("LuaFolder", get_LuaFolder, null),
		new LuaField("LuaJITFolder", get_LuaJITFolder, null),
		new LuaField("AssetBundleName", get_AssetBundleName, null),
		new LuaField("AssetBundlePath", get_AssetBundlePath, null),
		new LuaField("AfterFix", get_AfterFix, null),
		new LuaField("DotLua", get_DotLua, null),
		new LuaField("DotBD", get_DotBD, null),
		new LuaField("FinalFix", get_FinalFix, null),
		new LuaField("Dot", get_Dot, null),
		new LuaField("Separator", get_Separator, null),
		new LuaField("JITAfterFix", get_JITAfterFix, null),
		new LuaField("RefName", get_RefName, null),
		new LuaField("useAssetBundle", get_useAssetBundle, null),
		new LuaField("SupportUnityEngineObjectIndex", get_SupportUnityEngineObjectIndex, null),
		new LuaField("SupportEnumIndex", get_SupportEnumIndex, null),
		new LuaField("SupportArrayIndex", get_SupportArrayIndex, null),
		new LuaField("luaFileName", get_luaFileName, set_luaFileName),
		new LuaField("SupportTypes", get_SupportTypes, null),
		new LuaField("methodFlags", get_methodFlags, set_methodFlags),
		new LuaField("RegistryIndex", get_RegistryIndex, null),
		new LuaField("luaState", get_luaState, null),
		new LuaField("L", get_L, null),
		new LuaField("EverInit", get_EverInit, null),
		new LuaField("translator", get_translator, null),
		new LuaField("tableRef", get_tableRef, null),
		new LuaField("luaSuccess", get_luaSuccess, null),
		new LuaField("valueMap", get_valueMap, set_valueMap),
		new LuaField("unityAssembly", get_unityAssembly, null),
		new LuaField("unityUIAssembly", get_unityUIAssembly, null),
		new LuaField("unityNameSpaceName", get_unityNameSpaceName, null),
		new LuaField("unityNameSpaceDotName", get_unityNameSpaceDotName, null),
		new LuaField("unityUINameSpaceName", get_unityUINameSpaceName, null),
		new LuaField("unityUINameSpaceDotName", get_unityUINameSpaceDotName, null),
		new LuaField("methodNames", get_methodNames, null),
		new LuaField("luaTable", get_luaTable, null),
		};

        // Registration publishes both tables under the global name "LuaTarget" and declares
        // MonoBehaviour as the base type.
        LuaScriptMgr.RegisterLib(L, "LuaTarget", typeof(LuaTarget), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLuaTarget(IntPtr L) {
		// LuaTarget objects cannot be built from Lua, so a call to LuaTarget.New raises a Lua
		// error here; luaL_error does not return normally.
		LuaDLL.luaL_error(L, "LuaTarget class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		// Pushes the cached Type and returns 1, the count of values handed back to Lua.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	#region Lua宏定义取值函数
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ArgsName(IntPtr L) {
		// Class-level getters like this one read a static LuaTarget member, so they never look at
		// slot 1 and work the same whether Lua indexes the class table or an instance.
		LuaScriptMgr.Push(L, LuaTarget.ArgsName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EventsName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.EventsName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ArrayName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.ArrayName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NumberName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.NumberName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StringName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.StringName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BooleanName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.BooleanName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ArrayMark(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.ArrayMark);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StyleName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.StyleName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MinName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.MinName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MaxName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.MaxName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ReorderableListName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.ReorderableListName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DestroyRefsName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.DestroyRefsName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LuaFolder(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.LuaFolder);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LuaJITFolder(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.LuaJITFolder);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AssetBundleName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.AssetBundleName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AssetBundlePath(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.AssetBundlePath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterFix(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.AfterFix);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DotLua(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.DotLua);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DotBD(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.DotBD);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FinalFix(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.FinalFix);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Dot(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.Dot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Separator(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.Separator);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_JITAfterFix(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.JITAfterFix);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RefName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.RefName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_useAssetBundle(IntPtr L) {
		// Pushed as a plain Lua value, so a script sees the value current at the time of the read,
		// not a live link to it.
		LuaScriptMgr.Push(L, LuaTarget.useAssetBundle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SupportUnityEngineObjectIndex(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.SupportUnityEngineObjectIndex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SupportEnumIndex(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.SupportEnumIndex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SupportArrayIndex(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.SupportArrayIndex);
		return 1;
	}
	#endregion

	#region 运行时变量取值函数
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_luaFileName(IntPtr L) {
		// Instance getters read the owning object from stack slot 1, which is the table or
		// userdata being indexed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		// A null result means slot 1 was not a LuaTarget: a table there means the script asked a
		// plain table for this name, anything else is treated as indexing nil. luaL_error raises
		// the Lua error, so the push below is only reached with a valid object.
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name luaFileName");
			} else {
				LuaDLL.luaL_error(L, "attempt to index luaFileName on a nil value");
			}
		}
		// The string is pushed as a Lua string value, so later changes in Lua do not reach the
		// component without going through set_luaFileName.
		LuaScriptMgr.Push(L, obj.luaFileName);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SupportTypes(IntPtr L) {
		// PushArray sends the whole static array in one push; the Lua side receives it as a single
		// value, hence the return of 1.
		LuaScriptMgr.PushArray(L, LuaTarget.SupportTypes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_methodFlags(IntPtr L) {
		// Reads the static array, so the result is the same for every LuaTarget; set_methodFlags
		// below replaces it for all of them.
		LuaScriptMgr.PushArray(L, LuaTarget.methodFlags);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RegistryIndex(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.RegistryIndex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_luaState(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name luaState");
			} else {
				LuaDLL.luaL_error(L, "attempt to index luaState on a nil value");
			}
		}
		// PushObject is used rather than Push because the value is a .NET object handed to Lua as
		// a reference, not converted to a Lua primitive.
		LuaScriptMgr.PushObject(L, obj.luaState);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_L(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name L");
			} else {
				LuaDLL.luaL_error(L, "attempt to index L on a nil value");
			}
		}
		// Same slot-1 check as the other instance getters; the value pushed is the object's own L
		// member, not the state this callback was called with.
		LuaScriptMgr.Push(L, obj.L);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EverInit(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name EverInit");
			} else {
				LuaDLL.luaL_error(L, "attempt to index EverInit on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.EverInit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_translator(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name translator");
			} else {
				LuaDLL.luaL_error(L, "attempt to index translator on a nil value");
			}
		}
		// The translator is exposed as an object reference, so Lua code calling into it acts on
		// the component's own instance.
		LuaScriptMgr.PushObject(L, obj.translator);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_tableRef(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name tableRef");
			} else {
				LuaDLL.luaL_error(L, "attempt to index tableRef on a nil value");
			}
		}
		// tableRef is pushed as a plain value; the reference it names stays owned by the
		// component.
		LuaScriptMgr.Push(L, obj.tableRef);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_luaSuccess(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name luaSuccess");
			} else {
				LuaDLL.luaL_error(L, "attempt to index luaSuccess on a nil value");
			}
		}
		// Reads the object's luaSuccess flag after the usual slot-1 check, so calling it on a
		// non-LuaTarget raises an error instead of returning false.
		LuaScriptMgr.Push(L, obj.luaSuccess);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_valueMap(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name valueMap");
			} else {
				LuaDLL.luaL_error(L, "attempt to index valueMap on a nil value");
			}
		}
		// The dictionary is pushed by reference through PushObject, so edits made from Lua act on
		// the component's own map.
		LuaScriptMgr.PushObject(L, obj.valueMap);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unityAssembly(IntPtr L) {
		// Static member, so no slot-1 lookup; the assembly object is passed as a reference.
		LuaScriptMgr.PushObject(L, LuaTarget.unityAssembly);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unityUIAssembly(IntPtr L) {
		LuaScriptMgr.PushObject(L, LuaTarget.unityUIAssembly);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unityNameSpaceName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.unityNameSpaceName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unityNameSpaceDotName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.unityNameSpaceDotName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unityUINameSpaceName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.unityUINameSpaceName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unityUINameSpaceDotName(IntPtr L) {
		LuaScriptMgr.Push(L, LuaTarget.unityUINameSpaceDotName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_methodNames(IntPtr L) {
		// Like SupportTypes and methodFlags, this class-wide array is sent with PushArray and
		// returns one value.
		LuaScriptMgr.PushArray(L, LuaTarget.methodNames);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_luaTable(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name luaTable");
			} else {
				LuaDLL.luaL_error(L, "attempt to index luaTable on a nil value");
			}
		}
		// Last of the instance getters; it follows the same pattern of slot-1 lookup, error on a
		// non-LuaTarget, then one pushed value.
		LuaScriptMgr.Push(L, obj.luaTable);
		return 1;
	}
	#endregion

	#region 运行时变量赋值函数
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_luaFileName(IntPtr L) {
		// Setters use the Lua __newindex stack layout: slot 1 is the object, slot 2 the field name
		// and slot 3 the new value, which is why only slots 1 and 3 are read.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name luaFileName");
			} else {
				LuaDLL.luaL_error(L, "attempt to index luaFileName on a nil value");
			}
		}
		// The string from slot 3 replaces the field; the return of 0 tells Lua that nothing was
		// pushed.
		obj.luaFileName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_methodFlags(IntPtr L) {
		// Static field, so slot 1 is never checked; the array in slot 3 is converted element by
		// element to ulong and replaces the shared array for every LuaTarget.
		LuaTarget.methodFlags = LuaScriptMgr.GetArrayNumber<ulong>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_valueMap(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTarget obj = (LuaTarget)o;
		if(obj == null){
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name valueMap");
			} else {
				LuaDLL.luaL_error(L, "attempt to index valueMap on a nil value");
			}
		}
		// GetNetObject is asked for a Dictionary<string, object> from slot 3, and the result is
		// cast and stored as the object's whole valueMap.
		obj.valueMap = (System.Collections.Generic.Dictionary<string, object>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, object>));
		return 0;
	}
	#endregion

	#region Lua函数包装实现
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Preload(IntPtr L) {
		// Exactly one argument is required; CheckArgsCount is expected to raise a Lua error on any
		// other count before the string is read.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		LuaTarget.Preload(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLuaContentFromAssetBundle(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The bytes come back from LuaTarget as an array and are pushed as one array value, giving
		// Lua one result.
		byte[] o = LuaTarget.GetLuaContentFromAssetBundle(arg0);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InvokeLuaAction(IntPtr L) {
		// The overload is chosen by stack size, which counts self: obj:InvokeLuaAction("a") gives
		// 2 and calls the one-string form, obj:InvokeLuaAction("a", "b") gives 3 and calls the
		// two-string form.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.InvokeLuaAction(arg0);
			return 0;
		}
		else if (count == 3)
		{
			LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			obj.InvokeLuaAction(arg0,arg1);
			return 0;
		}
		// Any other count, such as 1 (no action name) or 4, matches neither branch and raises this
		// error.
		LuaDLL.luaL_error(L, "invalid arguments to method: LuaTarget.InvokeLuaAction");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasMethod(IntPtr L) {
		// Two slots: the LuaTarget itself and the method name. The bool result is pushed and
		// reported as one value.
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.HasMethod(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InvokeLuaMethod(IntPtr L) {
		// The argument count is read first because everything after the name is collected as
		// variadic parameters.
		int count = LuaDLL.lua_gettop(L);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Parameters start at slot 3 and number count - 2, leaving out self and the method name.
		// For obj:InvokeLuaMethod("f", 1, 2) the count is 4, so 2 values are taken from slots 3
		// and 4.
		System.Object[] arg1 = LuaScriptMgr.GetParamsObject(L, 3, count - 2);
		System.Object[] o = obj.InvokeLuaMethod(arg0,arg1);
		// Whatever the method returns comes back as a single array value, not spread out as
		// separate Lua results.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PushSelfTable(IntPtr L) {
		// Only self is expected; the bool result is pushed as one value for Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		bool o = obj.PushSelfTable();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLuaValue(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 holds a number that is widened to long and then turned into an IntPtr. Lua
		// numbers are doubles, so values above 2^53 do not survive the trip exactly.
		IntPtr arg0 = (IntPtr)(long)LuaScriptMgr.GetNumber(L, 1);
		LuaTarget.Descriptor[] arg1 = null;
		// The out array is filled by GetLuaValue alongside the returned value.
		System.Object o = LuaTarget.GetLuaValue(arg0,out arg1);
		LuaScriptMgr.PushVarObject(L, o);
		LuaScriptMgr.PushArray(L, arg1);
		// Two values go back: first the value pushed through PushVarObject, which picks the push
		// by runtime type, then the Descriptor array.
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTypeInternal(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Looks up a Type by the string in slot 1 and pushes the result as one value.
		Type o = LuaTarget.GetTypeInternal(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ManualInitLua(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		// Takes only self and gives nothing back; any outcome is visible only through the
		// component's fields, such as EverInit or luaSuccess.
		obj.ManualInitLua();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reload(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		// Same self-only shape as ManualInitLua, returning no values to Lua.
		obj.Reload();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyRefs(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		// Self-only call; any clean-up is done inside LuaTarget and nothing is returned to Lua.
		obj.DestroyRefs();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddClick(IntPtr L) {
		// Three slots: self, the GameObject and the Lua function. GetUnityObject checks slot 2
		// against GameObject before the cast below.
		LuaScriptMgr.CheckArgsCount(L, 3);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		// The Lua function is wrapped as a LuaFunction and handed to the component along with the
		// GameObject.
		LuaFunction arg1 = LuaScriptMgr.GetLuaFunction(L, 3);
		obj.AddClick(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterClick(IntPtr L) {
		// Same argument shape as AddClick; both read a GameObject from slot 2 and a Lua function
		// from slot 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		LuaFunction arg1 = LuaScriptMgr.GetLuaFunction(L, 3);
		obj.RegisterClick(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveClick(IntPtr L) {
		// Only self and the GameObject; no function is needed to remove a handler.
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.RemoveClick(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearClick(IntPtr L) {
		// Self-only; the component drops its handlers without taking any GameObject.
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaTarget obj = (LuaTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LuaTarget");
		obj.ClearClick();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both sides are cast with as, so any value that is not a UnityEngine.Object becomes null.
		// Two non-Unity values therefore compare equal.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, which treats a destroyed object as equal
		// to null, so a destroyed LuaTarget compares equal to nil-like values.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	#endregion
}
