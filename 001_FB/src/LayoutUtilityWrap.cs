using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exposes the static members of UnityEngine.UI.LayoutUtility to Lua. Register binds each
/// Lua-visible name to a static callback. Each callback reads its arguments from the Lua stack at
/// L, calls the Unity method, pushes the result and returns how many values it pushed.
/// </summary>
public class LayoutUtilityWrap
{
    /// <summary>
    /// Held so GetClassType hands Lua the System.Type of the wrapped Unity class rather than the
    /// type of this wrapper.
    /// </summary>
    private static Type classType = typeof(UnityEngine.UI.LayoutUtility);
    /// <summary>
    /// LayoutUtilityWrap 的构造函数
    /// </summary>
    public LayoutUtilityWrap()
    {
    }
    /// <summary>
    /// Must run against a Lua state before scripts can call any UnityEngine.UI.LayoutUtility
    /// function, since the callbacks below are private and reachable only through this table.
    /// </summary>
    public static void Register(System.IntPtr L)
    {
        // The string in each LuaMethod is the name Lua scripts call. "New" maps to a callback that
        // only raises an error, because LayoutUtility is a static class with no instances.
        LuaMethod[] a = new LuaMethod[] { new LuaMethod("GetMinSize", GetMinSize), new LuaMethod("GetPreferredSize", GetPreferredSize), new LuaMethod("GetFlexibleSize", GetFlexibleSize), new LuaMethod("GetMinWidth", GetMinWidth), new LuaMethod("GetPreferredWidth", GetPreferredWidth), new LuaMethod("GetFlexibleWidth", GetFlexibleWidth), new LuaMethod("GetMinHeight", GetMinHeight), new LuaMethod("GetPreferredHeight", GetPreferredHeight), new LuaMethod("GetFlexibleHeight", GetFlexibleHeight), new LuaMethod("GetLayoutProperty", GetLayoutProperty), new LuaMethod("New", _CreateLayoutUtility), new LuaMethod("GetClassType", GetClassType) };
        LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.LayoutUtility", a);
    }
    /// <summary>
    /// The attribute marks these static methods as native-callable, so they can be handed to Lua as
    /// C functions under ahead-of-time compilation such as IL2CPP.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateLayoutUtility(IntPtr L)
    {
        // Every call of LayoutUtility.New from Lua ends in this error, and no result is pushed.
        LuaDLL.luaL_error(L, "LayoutUtility class does not have a constructor function");
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(System.IntPtr L)
    {
        // Pushes one value, matching the return count of 1.
        LuaScriptMgr.Push(L, classType);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetMinSize(IntPtr L)
    {
        // Requires exactly two arguments: the RectTransform and the axis.
        LuaScriptMgr.CheckArgsCount(L, 2);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        // Lua numbers are doubles, so the cast truncates toward zero, turning 1.9 into 1. Unity
        // treats axis 0 as horizontal and 1 as vertical, so GetMinSize(rt, 0) gives the same value
        // as GetMinWidth(rt).
        int b = (int)LuaScriptMgr.GetNumber(L, 2);
        float c = UnityEngine.UI.LayoutUtility.GetMinSize(a, b);
        LuaScriptMgr.Push(L, c);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetPreferredSize(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        int b = (int)LuaScriptMgr.GetNumber(L, 2);
        float c = UnityEngine.UI.LayoutUtility.GetPreferredSize(a, b);
        LuaScriptMgr.Push(L, c);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetFlexibleSize(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        int b = (int)LuaScriptMgr.GetNumber(L, 2);
        float c = UnityEngine.UI.LayoutUtility.GetFlexibleSize(a, b);
        LuaScriptMgr.Push(L, c);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetMinWidth(IntPtr L)
    {
        // The width and height getters take only the RectTransform, so the count checked here is
        // one.
        LuaScriptMgr.CheckArgsCount(L, 1);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        float b = UnityEngine.UI.LayoutUtility.GetMinWidth(a);
        LuaScriptMgr.Push(L, b);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetPreferredWidth(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        float b = UnityEngine.UI.LayoutUtility.GetPreferredWidth(a);
        LuaScriptMgr.Push(L, b);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetFlexibleWidth(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        float b = UnityEngine.UI.LayoutUtility.GetFlexibleWidth(a);
        LuaScriptMgr.Push(L, b);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetMinHeight(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        float b = UnityEngine.UI.LayoutUtility.GetMinHeight(a);
        LuaScriptMgr.Push(L, b);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetPreferredHeight(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        float b = UnityEngine.UI.LayoutUtility.GetPreferredHeight(a);
        LuaScriptMgr.Push(L, b);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetFlexibleHeight(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
        float b = UnityEngine.UI.LayoutUtility.GetFlexibleHeight(a);
        LuaScriptMgr.Push(L, b);
        return 1;
    }
    /// <summary>
    /// Chooses one of two Unity overloads by argument count. The property selector at index 2 may
    /// be either a .NET delegate already wrapped for Lua or a plain Lua function.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetLayoutProperty(IntPtr L)
    {
        int c = LuaDLL.lua_gettop(L);
        // Three arguments mean rect, selector and default value, and only the property value is
        // returned.
        if (c == 3)
        {
            RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
            Func<ILayoutElement, float> b = null;
            LuaTypes d = LuaDLL.lua_type(L, 2);
            // Anything that is not a Lua function is read as a wrapped .NET Func<ILayoutElement,
            // float>.
            if (d != LuaTypes.LUA_TFUNCTION)
            {
                b = (Func<ILayoutElement, float>)LuaScriptMgr.GetNetObject(L, 2, typeof(Func<ILayoutElement, float>));
            }
            else
            {
                LuaFunction f = LuaScriptMgr.GetLuaFunction(L, 2);
                // Wraps the Lua function in a C# delegate so Unity can call it for each layout
                // element it inspects. Each call pushes the element, runs the function in
                // protected mode and collects its results.
                b = delegate (ILayoutElement param0)
                {
                    int fpcall = f.BeginPCall();
                    LuaScriptMgr.PushObject(L, param0);
                    // The 1 is the number of arguments pushed since BeginPCall, namely the
                    // element.
                    f.PCall(fpcall, 1);
                    object[] objs = f.PopValues(fpcall);
                    f.EndPCall(fpcall);
                    // The first return value is converted to float, so the script must return
                    // a numeric value.
                    return Convert.ToSingle(objs[0]);
                };
            }
            // Unity returns this default value when no layout element supplies the property.
            float e = (float)LuaScriptMgr.GetNumber(L, 3);
            float d1 = UnityEngine.UI.LayoutUtility.GetLayoutProperty(a, b, e);
            LuaScriptMgr.Push(L, d1);
            return 1;
        }
        else if (c == 4)
        {
            // Four arguments select the overload with an out parameter. The fourth argument is
            // only counted and its value is never read.
            RectTransform a = (RectTransform)LuaScriptMgr.GetUnityObject(L, 1, typeof(RectTransform));
            Func<ILayoutElement, float> b = null;
            LuaTypes d = LuaDLL.lua_type(L, 2);
            if (d != LuaTypes.LUA_TFUNCTION)
            {
                b = (Func<ILayoutElement, float>)LuaScriptMgr.GetNetObject(L, 2, typeof(Func<ILayoutElement, float>));
            }
            else
            {
                LuaFunction f = LuaScriptMgr.GetLuaFunction(L, 2);
                b = delegate (ILayoutElement param0)
                {
                    int fpcall = f.BeginPCall();
                    LuaScriptMgr.PushObject(L, param0);
                    f.PCall(fpcall, 1);
                    object[] objs = f.PopValues(fpcall);
                    f.EndPCall(fpcall);
                    return Convert.ToSingle(objs[0]);
                };
            }
            float e = (float)LuaScriptMgr.GetNumber(L, 3);
            ILayoutElement ca = null;
            // ca receives the element that Unity reports as the source of the returned value.
            float d1 = UnityEngine.UI.LayoutUtility.GetLayoutProperty(a, b, e, out ca);
            LuaScriptMgr.Push(L, d1);
            // Pushed after the float, so Lua receives value and source in that order. The return
            // of 2 tells Lua that both results are on the stack.
            LuaScriptMgr.PushObject(L, ca);
            return 2;
        }
        // Any argument count other than three or four ends here.
        LuaDLL.luaL_error(L, "invalid arguments to method: LayoutUtility.GetLayoutProperty");
        return 0;
    }
}
