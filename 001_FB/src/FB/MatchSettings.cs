using UnityEngine;

namespace FB
{
    /// <summary>Device settings the match runs under (the lobby runs at 30 fps).</summary>
    public class MatchSettings
    {
        public static readonly MatchSettings Instance = new MatchSettings();

        public const int FRAME_RATE = 60;

        public void Init()
        {
            Application.targetFrameRate = FRAME_RATE;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }
}
