// Stand-in for uLua's LuaScriptMgr: owns the game's LuaState (scripts read from LuaFramework.Util.LuaPath),
// registers the generated *Wrap classes, calls the scripts' Update/LateUpdate/FixedUpdate, and gives the
// wraps their static helpers for reading arguments from and pushing results to the Lua stack.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using KeraLua;

public class LuaScriptMgr
{
	public static LuaScriptMgr Instance { get; private set; }
	public LuaInterface.LuaState lua;
	LuaInterface.LuaFunction updateFunc, lateUpdateFunc, fixedUpdateFunc;
	readonly System.Collections.Generic.HashSet<string> missing = new System.Collections.Generic.HashSet<string>();

	public LuaScriptMgr()
	{
		Instance = this;
		lua = new LuaInterface.LuaState();
		lua.lua.GetGlobal("package");
		lua.lua.PushString(LuaFramework.Util.LuaPath("") + "?.lua;" + LuaFramework.Util.LuaPath("") + "?/init.lua");
		lua.lua.SetField(-2, "path");
		lua.lua.Pop(1);
		Bind();
	}

	/// <summary>Registers the generated *Wrap classes (each has a static Register(IntPtr L)), as uLua's
	/// generated binder does.</summary>
	void Bind()
	{
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic))
			foreach (Type t in a.GetExportedTypes())
			{
				MethodInfo register = t.Name.EndsWith("Wrap") ? t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null) : null;
				if (register != null)
					register.Invoke(null, new object[] { lua.L });
			}
	}

	/// <summary>Picks up the scripts' global Update, LateUpdate and FixedUpdate functions.</summary>
	public void Start()
	{
		updateFunc = GetLuaFunction("Update");
		lateUpdateFunc = GetLuaFunction("LateUpdate");
		fixedUpdateFunc = GetLuaFunction("FixedUpdate");
	}

	public void Update()
	{
		if (updateFunc != null) updateFunc.Call(UnityEngine.Time.deltaTime, UnityEngine.Time.unscaledDeltaTime);
	}

	public void LateUpate()
	{
		if (lateUpdateFunc != null) lateUpdateFunc.Call();
	}

	public void FixedUpdate()
	{
		if (fixedUpdateFunc != null) fixedUpdateFunc.Call(UnityEngine.Time.fixedDeltaTime);
	}

	/// <summary>Runs lua/&lt;fileName&gt;.lua; a script that is not there is reported and gives null.</summary>
	public object[] DoFile(string fileName)
	{
		string path = LuaFramework.Util.LuaPath(fileName.EndsWith(".lua") ? fileName : fileName + ".lua");
		if (!File.Exists(path))
		{
			UnityEngine.Debug.LogError("Lua script not found: " + path);
			return null;
		}
		return lua.DoFile(path);
	}


	public LuaInterface.LuaFunction GetLuaFunction(string name)
	{
		return lua.GetFunction(name);
	}

	public LuaInterface.LuaTable GetLuaTable(string name)
	{
		return lua.GetTable(name);
	}

	/// <summary>Calls a Lua function by its dotted name; null when the scripts do not define it (reported once).</summary>
	public object[] CallLuaFunction(string name, params object[] args)
	{
		LuaInterface.LuaFunction func = GetLuaFunction(name);
		if (func == null && missing.Add(name))
			UnityEngine.Debug.Log("Lua: no function " + name + " in the scripts");
		return func == null ? null : func.Call(args);
	}

	/// <summary>Sends a game event to the scripts' event manager.</summary>
	public void DispatchLuaEvent(string eventName)
	{
		CallLuaFunction("EventManager.SendMessage", eventName);
	}

	/// <summary>Tells the scripts that the asset bundles are loaded.</summary>
	public void OnBundleLoadedClass()
	{
		CallLuaFunction("OnBundleLoadedClass");
	}

	public void LuaGC()
	{
		lua.lua.GarbageCollector(KeraLua.LuaGC.Collect, 0);
	}

	public void PrepareSwitchSceneGC()
	{
		LuaGC();
	}

	public void Destroy()
	{
		updateFunc = lateUpdateFunc = fixedUpdateFunc = null;
		lua.Dispose();
		lua = null;
		if (Instance == this) Instance = null;
	}

	static Lua S(IntPtr L) { return Lua.FromIntPtr(L); }
	static LuaInterface.ObjectTranslator T(IntPtr L) { return LuaInterface.ObjectTranslator.FromState(L); }

	/// <summary>Builds the global table libName (dotted names nest) holding the methods and field accessors.</summary>
	public static void RegisterLib<TMethod>(IntPtr L, string libName, Type t, TMethod[] regs, LuaField[] fields, Type baseType)
	{
		RegisterLib(L, libName, regs);
		Lua l = S(L);
		PushLib(l, libName);
		foreach (LuaField f in fields)
		{
			if (f.getter != null) { l.PushCFunction(LuaInterface.ObjectTranslator.ToNative(f.getter)); l.SetField(-2, "get_" + f.name); }
			if (f.setter != null) { l.PushCFunction(LuaInterface.ObjectTranslator.ToNative(f.setter)); l.SetField(-2, "set_" + f.name); }
		}
		l.Pop(1);
	}

	public static void RegisterLib<TMethod>(IntPtr L, string libName, TMethod[] regs)
	{
		Lua l = S(L);
		PushLib(l, libName);
		FieldInfo name = typeof(TMethod).GetField("name"), func = typeof(TMethod).GetField("func");
		foreach (TMethod m in regs)
		{
			l.PushCFunction(LuaInterface.ObjectTranslator.ToNative((LuaInterface.LuaCSFunction)func.GetValue(m)));
			l.SetField(-2, (string)name.GetValue(m));
		}
		l.Pop(1);
	}

	static void PushLib(Lua l, string libName)
	{
		l.PushGlobalTable();
		foreach (string part in libName.Split('.'))
		{
			if (l.GetField(-1, part) != LuaType.Table)
			{
				l.Pop(1);
				l.NewTable();
				l.PushCopy(-1);
				l.SetField(-3, part);
			}
			l.Remove(-2);
		}
	}

	public static void CheckArgsCount(IntPtr L, int count)
	{
		int n = S(L).GetTop();
		if (n != count)
			LuaInterface.LuaDLL.luaL_error(L, string.Format("no overload takes '{0}' arguments", n));
	}

	public static bool CheckTypes(IntPtr L, int begin, Type type0, Type[] types)
	{
		Type[] all = new Type[types.Length + 1];
		all[0] = type0;
		types.CopyTo(all, 1);
		return CheckTypes(L, begin, all);
	}

	public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
	{
		for (int i = 0; i < types.Length; i++)
		{
			bool ok;
			T(L).GetAsType(S(L), begin + i, types[i], out ok);
			if (!ok) return false;
		}
		return true;
	}

	public static object GetLuaObject(IntPtr L, int stackPos)
	{
		return T(L).GetObject(S(L), stackPos);
	}

	public static object GetNetObject(IntPtr L, int stackPos, Type type)
	{
		bool ok;
		object o = T(L).GetAsType(S(L), stackPos, type, out ok);
		if (!ok) LuaInterface.LuaDLL.luaL_error(L, string.Format("argument {0} is not a {1}", stackPos, type.Name));
		return o;
	}

	public static UnityEngine.Object GetUnityObject(IntPtr L, int stackPos, Type type)
	{
		return (UnityEngine.Object)GetNetObject(L, stackPos, type);
	}

	public static object GetUnityObjectSelf(IntPtr L, int stackPos, string type)
	{
		object o = GetLuaObject(L, stackPos);
		if (o == null) LuaInterface.LuaDLL.luaL_error(L, string.Format("attempt to call a {0} method on a nil value", type));
		return o;
	}

	public static double GetNumber(IntPtr L, int stackPos)
	{
		return S(L).CheckNumber(stackPos);
	}

	public static bool GetBoolean(IntPtr L, int stackPos)
	{
		return S(L).ToBoolean(stackPos);
	}

	public static string GetLuaString(IntPtr L, int stackPos)
	{
		return S(L).IsNil(stackPos) ? null : S(L).ToString(stackPos, false);
	}

	public static string GetString(IntPtr L, int stackPos)
	{
		// A nil argument gives null here; uLua's GetString raises a Lua type error when the value
		// is not a string.
		return GetLuaString(L, stackPos);
	}

	public static LuaInterface.LuaFunction GetLuaFunction(IntPtr L, int stackPos)
	{
		return GetNetObject(L, stackPos, typeof(LuaInterface.LuaFunction)) as LuaInterface.LuaFunction;
	}

	public static UnityEngine.Color GetColor(IntPtr L, int stackPos)
	{
		return (UnityEngine.Color)GetNetObject(L, stackPos, typeof(UnityEngine.Color));
	}

	public static object[] GetParamsObject(IntPtr L, int stackPos, int count)
	{
		object[] args = new object[Math.Max(count, 0)];
		for (int i = 0; i < args.Length; i++)
			args[i] = GetLuaObject(L, stackPos + i);
		return args;
	}

	/// <summary>A number array from a Lua table (1-based) or a C# array.</summary>
	public static T[] GetArrayNumber<T>(IntPtr L, int stackPos)
	{
		Lua l = S(L);
		if (l.Type(stackPos) != LuaType.Table)
			return (T[])GetNetObject(L, stackPos, typeof(T[]));
		int n = l.RawLen(stackPos);
		T[] array = new T[n];
		for (int i = 0; i < n; i++)
		{
			l.RawGetInteger(stackPos, i + 1);
			array[i] = (T)Convert.ChangeType(l.ToNumber(-1), typeof(T));
			l.Pop(1);
		}
		return array;
	}

	public static void Push(IntPtr L, object o)
	{
		T(L).Push(S(L), o);
	}

	public static void PushObject(IntPtr L, object o)
	{
		Push(L, o);
	}

	public static void PushVarObject(IntPtr L, object o)
	{
		Push(L, o);
	}

	public static void PushArray(IntPtr L, Array array)
	{
		Push(L, array);
	}

	/// <summary>Pushes debug.traceback, the error handler for lua_pcall.</summary>
	public static void PushTraceBack(IntPtr L)
	{
		Lua l = S(L);
		l.GetGlobal("debug");
		l.GetField(-1, "traceback");
		l.Remove(-2);
	}
}
