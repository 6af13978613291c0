/*
 * Runs a Lua script and binds the table it returns to this GameObject, so the script can drive the
 * view. Awake calls ManualInitLua when luaFileName is set. ManualInitLua reads the script bytes,
 * either from the static preload cache or from the Lua folder on disk, runs them in LuaScriptMgr's
 * state, and keeps the first return value as the table. It also registers a reference to the table
 * and stores gameObject and luaTarget in it. C# then calls the table's functions through
 * InvokeLuaMethod. Click callbacks are tracked per button, and OnDestroy queues the table for
 * release before dropping the reference and the clicks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 把界面绑定到它的Lua表：luaFileName 指向的脚本执行后返回一张表，C# 通过 InvokeLuaMethod 调用表中的函数（第一个参数为表本身）。
/// 找不到脚本时只打印日志，C# 逻辑照常进行
/// </summary>
public class LuaTarget : MonoBehaviour
{
    /// <summary>
    /// methodNames comes from Enum.GetNames, which lists these implicitly numbered members in
    /// declaration order. Indexing methodNames by (int)MethodType therefore gives the matching
    /// name, e.g. Start is 1 and maps to "Start".
    /// </summary>
    public enum MethodType
    {
        Awake,
        Start,
        OnEnable,
        OnDisable,
        Update,
        OnDestroy,
    }

    public class Descriptor
    {
    }

    #region 宏定义
    public const string ArgsName = "args";
    public const string EventsName = "events";
    public const string ArrayName = "array";
    public const string NumberName = "number";
    public const string StringName = "string";
    public const string BooleanName = "boolean";
    public const string ArrayMark = "[]";
    public const string StyleName = "style";
    public const string MinName = "min";
    public const string MaxName = "max";
    public const string ReorderableListName = "reorderableList";
    public const string DestroyRefsName = "DestroyRefs";
    public const string LuaFolder = "Lua";
    public const string LuaJITFolder = "LuaJIT";
    public const string AssetBundleName = "lua";
    public const string AssetBundlePath = "assets/fblobby/lua";
    public const string AfterFix = "";
    public const string DotLua = ".lua";
    public const string DotBD = ".bd";
    public const string FinalFix = ".bytes";
    public const string Dot = ".";
    public const string Separator = "/";
    public const string JITAfterFix = "_jit";
    public const string RefName = LuaTargetRef.RefName;
    public const bool useAssetBundle = false;
    public const bool SupportUnityEngineObjectIndex = true;
    public const bool SupportEnumIndex = true;
    public const bool SupportArrayIndex = true;
    public const int RegistryIndex = -10000;
    public const string unityNameSpaceName = "UnityEngine";
    public const string unityNameSpaceDotName = "UnityEngine.";
    public const string unityUINameSpaceName = "UnityEngine.UI";
    public const string unityUINameSpaceDotName = "UnityEngine.UI.";
    #endregion

    public static readonly Type[] SupportTypes = { typeof(int), typeof(float), typeof(string), typeof(bool), typeof(UnityEngine.Object) };
    public static readonly string[] methodNames = Enum.GetNames(typeof(MethodType));
    public static ulong[] methodFlags = new ulong[0];
    public static readonly Assembly unityAssembly = typeof(GameObject).Assembly;
    public static readonly Assembly unityUIAssembly = typeof(Button).Assembly;
    /// <summary>
    /// Script bytes keyed by luaFileName. Preload fills it, GetLuaContentFromAssetBundle checks it
    /// before the disk, and Reload evicts one entry so that file is read again.
    /// </summary>
    static readonly Dictionary<string, byte[]> preloaded = new Dictionary<string, byte[]>();

    public string luaFileName;
    public Dictionary<string, object> valueMap = new Dictionary<string, object>();
    public LuaState luaState;
    public IntPtr L;
    public ObjectTranslator translator;
    public int tableRef;
    public LuaTable luaTable;
    public bool luaSuccess;
    bool everInit;
    readonly Dictionary<GameObject, LuaFunction> clicks = new Dictionary<GameObject, LuaFunction>();

    public bool EverInit { get { return everInit; } }

    /// <summary>
    /// Dots become folder separators before Util.LuaPath resolves the path, e.g. "ui.Login" becomes
    /// "ui/Login.lua".
    /// </summary>
    public static string GetLuaPath(string fileName)
    {
        return LuaFramework.Util.LuaPath(fileName.Replace(Dot, Separator) + DotLua);
    }

    /// <summary>
    /// Reads from the preload cache or a file on disk, not from a bundle, and returns null when
    /// neither has the script.
    /// </summary>
    public static byte[] GetLuaContentFromAssetBundle(string fileName)
    {
        byte[] content;
        if (preloaded.TryGetValue(fileName, out content)) return content;
        string path = GetLuaPath(fileName);
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    /// <summary>
    /// A missing file adds no entry, so later lookups keep checking the disk.
    /// </summary>
    public static void Preload(string fileName)
    {
        byte[] content = GetLuaContentFromAssetBundle(fileName);
        if (content != null) preloaded[fileName] = content;
    }

    /// <summary>
    /// Tries the full name first, then this assembly, then the UnityEngine and UnityEngine.UI
    /// assemblies with their namespace prefixed, e.g. "Button" resolves to UnityEngine.UI.Button.
    /// </summary>
    public static Type GetTypeInternal(string name)
    {
        return Type.GetType(name) ?? typeof(LuaTarget).Assembly.GetType(name)
            ?? unityAssembly.GetType(unityNameSpaceDotName + name) ?? unityUIAssembly.GetType(unityUINameSpaceDotName + name);
    }

    /// <summary>
    /// 读取栈顶的Lua值（经临时全局变量转换为C#对象）
    /// </summary>
    public static object GetLuaValue(IntPtr L, out Descriptor[] descriptors)
    {
        // descriptors always comes back empty. The value is read by copying the stack top into a
        // temporary global and reading that through the LuaState indexer. Each push is matched by
        // a setglobal that pops it, so the caller's stack is left as it was.
        descriptors = new Descriptor[0];
        if (LuaScriptMgr.Instance == null || LuaScriptMgr.Instance.lua == null) return null;
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "_LuaTargetValue");
        object value = LuaScriptMgr.Instance.lua["_LuaTargetValue"];
        LuaDLL.lua_pushnil(L);
        LuaDLL.lua_setglobal(L, "_LuaTargetValue");
        return value;
    }

    void Awake()
    {
        if (!string.IsNullOrEmpty(luaFileName))
        {
            ManualInitLua();
        }
    }

    /// <summary>
    /// 表中有 Start/OnDestroy 时随物体启动时调用，销毁后由 LuaTargetReleaseQueue 在框架的下一次 Update 调用（只有Lua的界面由此开始；销毁时表注销它的监听）
    /// </summary>
    void Start()
    {
        InvokeLuaMethod(methodNames[(int)MethodType.Start]);
    }

    /// <summary>
    /// 执行脚本，取得返回的表（只执行一次）
    /// </summary>
    public void ManualInitLua()
    {
        // The flag is set before loading, so a failed load is not retried until Reload clears it.
        if (everInit) return;
        everInit = true;
        LuaScriptMgr mgr = LuaScriptMgr.Instance;
        byte[] content = string.IsNullOrEmpty(luaFileName) ? null : GetLuaContentFromAssetBundle(luaFileName);
        if (content == null || mgr == null || mgr.lua == null)
        {
            Debug.Log(string.Format("LuaTarget {0}: no lua script '{1}', C# only", name, luaFileName));
            return;
        }
        luaState = mgr.lua;
        L = luaState.L;
        translator = ObjectTranslator.FromState(L);
        object[] ret = luaState.DoString(System.Text.Encoding.UTF8.GetString(content));
        // Only a table as the first return value counts as success. A script returning nothing or
        // a non-table leaves luaSuccess false, and every Invoke call then returns null.
        luaTable = ret != null && ret.Length > 0 ? ret[0] as LuaTable : null;
        luaSuccess = luaTable != null;
        if (luaSuccess)
        {
            luaTable.push(L);
            // DestroyRefs later releases this reference with UnRef, and it treats a tableRef above
            // zero as a live reference.
            tableRef = LuaTargetRef.Ref(L);
            LuaDLL.lua_pop(L, 1);
            luaTable["gameObject"] = gameObject;
            luaTable["luaTarget"] = this;
        }
        else
        {
            Debug.LogError(string.Format("LuaTarget {0}: '{1}' returned no table", name, luaFileName));
        }
    }

    public void Reload()
    {
        // Clicks and the old table reference are dropped first, and the cache entry is removed, so
        // ManualInitLua rereads the file and runs it anew.
        DestroyRefs();
        everInit = false;
        preloaded.Remove(luaFileName);
        ManualInitLua();
    }

    public bool HasMethod(string method)
    {
        return luaTable != null && luaTable[method] is LuaFunction;
    }

    public object[] InvokeLuaMethod(string method, params object[] args)
    {
        LuaFunction func = luaTable != null ? luaTable[method] as LuaFunction : null;
        if (func == null) return null;
        // The table goes first so Lua sees it as self, e.g. args ("a", 3) become [table, "a", 3].
        // A missing function returns null.
        object[] callArgs = new object[(args == null ? 0 : args.Length) + 1];
        callArgs[0] = luaTable;
        if (args != null) args.CopyTo(callArgs, 1);
        return func.Call(callArgs);
    }

    public void InvokeLuaAction(string method)
    {
        InvokeLuaMethod(method);
    }

    public void InvokeLuaAction(string method, string arg)
    {
        InvokeLuaMethod(method, arg);
    }

    public bool PushSelfTable()
    {
        if (luaTable == null) return false;
        luaTable.push(L);
        return true;
    }

    #region 点击事件
    public void AddClick(GameObject go, LuaFunction func)
    {
        Button btn = go.GetComponent<Button>();
        if (btn == null || func == null) return;
        // Calling AddClick twice for one object replaces the dictionary entry but adds a second
        // listener. RegisterClick removes first so only one stays.
        clicks[go] = func;
        // The listener is an anonymous lambda and can't be removed on its own, so RemoveClick
        // clears all of the button's listeners.
        btn.onClick.AddListener(() => func.Call(go));
    }

    /// <summary>
    /// 同一个物体只保留最后注册的回调
    /// </summary>
    public void RegisterClick(GameObject go, LuaFunction func)
    {
        RemoveClick(go);
        AddClick(go, func);
    }

    public void RemoveClick(GameObject go)
    {
        if (go == null || !clicks.ContainsKey(go)) return;
        Button btn = go.GetComponent<Button>();
        if (btn != null) btn.onClick.RemoveAllListeners();
        clicks.Remove(go);
    }

    public void ClearClick()
    {
        // The keys are copied because RemoveClick edits the dictionary during the loop.
        foreach (GameObject go in new List<GameObject>(clicks.Keys))
        {
            RemoveClick(go);
        }
    }
    #endregion

    public void DestroyRefs()
    {
        ClearClick();
        if (luaSuccess && tableRef > 0)
        {
            LuaTargetRef.UnRef(L, tableRef);
            tableRef = 0;
        }
    }

    void OnDestroy()
    {
        if (luaSuccess)
        {
            // The table is queued before DestroyRefs releases its reference, and only a
            // successfully loaded table is queued.
            LuaTargetReleaseQueue.PushTable(luaTable);
        }
        DestroyRefs();
    }
}
