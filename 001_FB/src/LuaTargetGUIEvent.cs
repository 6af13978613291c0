/*
 * Forwards each OnGUI callback, which may come several times per frame, to the serialized
 * LuaTarget's OnGUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuaTargetGUIEvent : MonoBehaviour
{
    [SerializeField]
    private LuaTarget luaTarget;

    private void OnGUI()
    {
        if (luaTarget != null)
        {
            luaTarget.InvokeLuaMethod("OnGUI");
        }
    }
}
