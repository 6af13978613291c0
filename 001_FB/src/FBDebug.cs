using UnityEngine;

/// <summary>The game's log: writes through Unity's log when the debug log is on.</summary>
public static class FBDebug
{
    // Calls, arguments included, are compiled only with FB_DEBUG_LOG defined: GameManager's team
    // lines read GameState.participants, which a local host's state leaves empty.
    [System.Diagnostics.Conditional("FB_DEBUG_LOG")]
    public static void Log(object message)
    {
        if (GlobalConfigureManager.OPEN_DEBUG_LOG)
        {
            Debug.Log(message);
        }
    }
}
