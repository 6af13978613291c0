/*
 * Holds an Inspector-configured Lua call, a method name with at most one argument, and performs it
 * on whichever LuaTarget the caller passes to Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuaTargetEvent : MonoBehaviour
{
    public string methodName;
    public enum ArgsType
    {
        _null,
        _int,
        _float,
        _string,
        _unityObject,
    }

    public ArgsType argsType;

    /// <summary>
    /// Only the field matching argsType is sent; for example, _float passes floatArg and ignores
    /// intArg, stringArg and unityObjectArg.
    /// </summary>
    public int intArg;
    public float floatArg;
    public string stringArg;
    public Object unityObjectArg;

    public void Invoke(LuaTarget target)
    {
        // A missing target is logged as an error and no call is made.
        if(!target)
        {
            Debug.LogError("target is null");
            return;
        }

        switch(argsType)
        {
            case ArgsType._null:
                target.InvokeLuaMethod(methodName);
                break;
            case ArgsType._int:
                target.InvokeLuaMethod(methodName, intArg);
                break;
            case ArgsType._float:
                target.InvokeLuaMethod(methodName, floatArg);
                break;
            case ArgsType._string:
                target.InvokeLuaMethod(methodName, stringArg);
                break;
            case ArgsType._unityObject:
                target.InvokeLuaMethod(methodName, unityObjectArg);
                break;
        }
    }
}
