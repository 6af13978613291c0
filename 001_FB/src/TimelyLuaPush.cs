/*
 * Stores Lua scripts pushed by the server and runs them. GetServerLuaScripts appends each
 * non-empty content string from the reply, and LoadLua runs every stored script in the shared Lua
 * state. Any table a script returns is kept, so that LoadLuaDestructor can call its OnDestroy and
 * then empty both lists. Scripts pile up across GetServerLuaScripts calls until LoadLuaDestructor
 * clears them, so calling LoadLua twice runs each script twice.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 登录时服务器下发的Lua脚本（GetPush）：先卸载上次加载的脚本，解析新脚本，登录前执行
/// </summary>
public class TimelyLuaPush
{
    static TimelyLuaPush _instance;
    public static TimelyLuaPush instance
    {
        get { return _instance ?? (_instance = new TimelyLuaPush()); }
    }

    /// <summary>每个脚本执行后返回的表，卸载时调用其 OnDestroy</summary>
    readonly List<LuaTable> loaded = new List<LuaTable>();
    /// <summary>
    /// Raw script source held between GetServerLuaScripts and LoadLua; only LoadLuaDestructor
    /// empties it.
    /// </summary>
    readonly List<string> scripts = new List<string>();

    public void LoadLuaDestructor()
    {
        foreach (LuaTable t in loaded)
        {
            // The table is passed as the first argument, so OnDestroy receives it as self; tables
            // without a function under that key are skipped.
            LuaFunction f = t[LuaTarget.MethodType.OnDestroy.ToString()] as LuaFunction;
            if (f != null) f.Call(t);
        }
        loaded.Clear();
        scripts.Clear();
    }

    /// <summary>
    /// 回复格式 [{"detail":{"scripts":[{"name":"...","content":"..."}]}}]
    /// </summary>
    public void GetServerLuaScripts(string text)
    {
        JsonData data = JsonMapper.ToObject(text);
        // Reads data[0].detail.scripts; a reply that is not an array, or is an empty array, leaves
        // list null and adds nothing.
        JsonData list = data.IsArray && data.Count > 0 ? CommonFunc.ParseJsonData(CommonFunc.ParseJsonData(data[0], "detail"), "scripts") : null;
        if (list == null || !list.IsArray) return;
        for (int i = 0; i < list.Count; i++)
        {
            string content = CommonFunc.ParseStringFromJsonData(list[i], "content");
            if (!string.IsNullOrEmpty(content)) scripts.Add(content);
        }
    }

    public void LoadLua()
    {
        foreach (string s in scripts)
        {
            DoLua(s);
        }
    }

    /// <summary>
    /// 调试：执行本地 persistentDataPath/TestLua.lua
    /// </summary>
    public void TestLua()
    {
        string path = Path.Combine(Application.persistentDataPath, "TestLua.lua");
        if (File.Exists(path)) DoLua(File.ReadAllText(path));
    }

    void DoLua(string content)
    {
        // Without a Lua state the script is dropped, not queued, so it will not run later.
        if (LuaScriptMgr.Instance == null || LuaScriptMgr.Instance.lua == null)
        {
            Debug.Log("TimelyLuaPush: no lua state, script skipped");
            return;
        }
        object[] ret = LuaScriptMgr.Instance.lua.DoString(content);
        // Only the first return value is kept, and only when it is a table; a script that returns
        // nothing still runs but never gets OnDestroy.
        LuaTable t = ret != null && ret.Length > 0 ? ret[0] as LuaTable : null;
        if (t != null) loaded.Add(t);
    }
}
