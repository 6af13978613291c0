/*
 * Keeps Lua values reachable from C# through integer handles in a global table. Ref files the
 * value on top of the stack under a new handle, UnRef clears that slot, and GetTable reads it back
 * as a LuaTable; each restores the stack height it found, so Ref leaves the value in place.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public static class LuaTargetRef
{
    public const string RefName = "_TRef";
    /// <summary>
    /// Handles only grow, starting at 1, and are not reused after UnRef.
    /// </summary>
    private static int index = 0;
    private static bool everInit = false;
    private static void Init(IntPtr L)
    {
        if(everInit)
        {
            return;
        }

        everInit = true;
        int top = LuaDLL.lua_gettop(L);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_setglobal(L, RefName);
        LuaDLL.lua_settop(L, top);
    }

    public static int Ref(IntPtr L)
    {
        Init(L);
        ++index;
        int startTop = LuaDLL.lua_gettop(L);
        LuaDLL.lua_getglobal(L, RefName);
        // The value to store now sits just below the global table, at -2.
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_rawseti(L, -2, index);
        LuaDLL.lua_settop(L, startTop);
        return index;
    }

    public static void UnRef(IntPtr L, int tableRef)
    {
        int startTop = LuaDLL.lua_gettop(L);
        LuaDLL.lua_getglobal(L, RefName);
        LuaDLL.lua_pushnil(L);
        LuaDLL.lua_rawseti(L, -2, tableRef);
        LuaDLL.lua_settop(L, startTop);
    }

    public static LuaTable GetTable(IntPtr L, int tableRef)
    {
        int startTop = LuaDLL.lua_gettop(L);
        LuaDLL.lua_getglobal(L, RefName);
        LuaDLL.lua_rawgeti(L, -1, tableRef);
        LuaTable newTable = ObjectTranslator.FromState(L).getTable(L, -1);
        LuaDLL.lua_settop(L, startTop);
        return newTable;
    }
}
