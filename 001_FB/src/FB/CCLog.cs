/*
 * Thin wrappers over Unity's Debug log. LogGreen adds rich-text colour tags so the console shows
 * the message in green; LogError passes it through unchanged.
 */
using UnityEngine;

namespace FB
{
    /// <summary>Coloured network log lines.</summary>
    public static class CCLog
    {
        public static void LogGreen(string message)
        {
            Debug.Log("<color=green>" + message + "</color>");
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
