using UnityEngine;

namespace FB
{
    /// <summary>Analysis log of the match, shown only with the debug log on.</summary>
    public static class Debuger
    {
        public static void Log(string message)
        {
            if (GlobalConfigureManager.OPEN_DEBUG_LOG)
            {
                Debug.Log(message);
            }
        }
    }
}
