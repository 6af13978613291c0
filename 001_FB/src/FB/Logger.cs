using UnityEngine;

namespace FB
{
    /// <summary>Trace lines for chasing a rare case, stamped with the frame.</summary>
    public static class Logger
    {
        public static void Trace(string message)
        {
            Debug.Log("[" + Time.frameCount + "] " + message);
        }
    }
}
