/*
 * Forwards Unity's application focus and pause notifications, with their boolean state, to the
 * assigned LuaTarget as Lua calls of the same name; nothing happens while no target is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuaTargetApplicationFocusEvent:MonoBehaviour
{
    public LuaTarget luaTarget;

    private void OnApplicationFocus(bool focusState)
    {
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("OnApplicationFocus", focusState);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("OnApplicationPause", pauseStatus);
        }
    }
}
