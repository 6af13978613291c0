using UnityEngine;

/// <summary>The game's log: writes through Unity's log when the debug log is on.</summary>
public static class FBDebug
{
    public static void Log(object message)
    {
        if (GlobalConfigureManager.OPEN_DEBUG_LOG)
        {
            Debug.Log(message);
        }
    }
}
