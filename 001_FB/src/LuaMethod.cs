using UnityEngine;
using System;
using System.Collections.Generic;
public struct LuaMethod
{
    /// <summary>
    /// 函数名
    /// </summary>
    public string name;

    /// <summary>
    /// 静态方法
    /// </summary>
    public LuaInterface.LuaCSFunction func;

    /// <summary>
    /// Construct LuaMethod
    /// </summary>
    public LuaMethod(string str, LuaInterface.LuaCSFunction f)
    {
        name = str;
        func = f;
    }

    static private List<LuaInterface.LuaCSFunction> storedFunctionList = new List<LuaInterface.LuaCSFunction>(); // To prevent GC from collecting LuaCSFunction wrappers	
    /// <summary>
    /// Convert Managed Exception To Lua Error
    /// </summary>
    public static LuaInterface.LuaCSFunction Decorate(LuaInterface.LuaCSFunction f)
    {
        var ret = new LuaInterface.LuaCSFunction((L) =>
        {
            try
            {
                return f(L);
            }
            catch (Exception e)
            {
                // The error message is e.ToString(), so it carries the exception type, message and
                // stack trace, not just the message.
                LuaInterface.LuaDLL.luaL_error(L, e.ToString());
                throw e;
            }
        });

        // Nothing ever removes entries, so each Decorate call keeps one more wrapper alive for the
        // life of the process.
        storedFunctionList.Add(ret); // To prevent GC from collecting LuaCSFunction wrappers

        return ret;
    }
}
