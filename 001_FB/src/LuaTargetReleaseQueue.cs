/*
 * Defers the release of Lua tables: PushTable queues a table under a lock, and Update moves the
 * queue out under that lock, then calls each table's OnDestroy with the table as argument through
 * a protected call with a traceback handler.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class LuaTargetReleaseQueue
{
    static readonly List<LuaTable> pushList = new List<LuaTable>();
    static readonly List<LuaTable> releaseList = new List<LuaTable>();
    public static readonly string OnDestroyName = LuaTarget.MethodType.OnDestroy.ToString();
    public static readonly string UpdateName = LuaTarget.MethodType.Update.ToString();

    public static void Update()
    {
        lock (pushList)
        {
            if (pushList.Count == 0)
            {
                return;
            }

            releaseList.AddRange(pushList);
            pushList.Clear();
        }

        LuaScriptMgr mgr = LuaScriptMgr.Instance;

        // With no Lua state to call into, the drained tables are dropped without calling
        // OnDestroy.
        if (mgr == null || mgr.lua == null)
        {
            releaseList.Clear();
            return;
        }

        IntPtr L = mgr.lua.L;
        int top = LuaDLL.lua_gettop(L);

        foreach (LuaTable table in releaseList)
        {
            LuaScriptMgr.PushTraceBack(L);
            int traceIndex = LuaDLL.lua_gettop(L);
            table.push(L);
            LuaDLL.lua_getfield(L, -1, OnDestroyName);
            LuaTypes type = LuaDLL.lua_type(L, -1);

            // The stack holds traceback, table and field; pcall consumes the function and the
            // table copy, so when OnDestroy returns nothing, popping two removes table and
            // traceback.
            if (type == LuaTypes.LUA_TFUNCTION)
            {
                LuaDLL.lua_pushvalue(L, -2);
                LuaDLL.lua_pcall(L, 1, LuaDLL.LUA_MULTRET, traceIndex);
                LuaDLL.lua_pop(L, 2);
            }
            else
            {
                LuaDLL.lua_pop(L, 3);
            }
        }

        releaseList.Clear();
        // Restoring the saved height discards anything the pops left, such as OnDestroy return
        // values or an error message.
        LuaDLL.lua_settop(L, top);
    }

    public static void PushTable(LuaTable table)
    {
        if (table == null)
        {
            return;
        }

        lock (pushList)
        {
            pushList.Add(table);
        }
    }
}
