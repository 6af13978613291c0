/*
 * Android vibration backend. Initialize caches a Java helper class and the current Unity activity.
 * Vibrate then passes both, with a two-value pattern, to the helper's static Vibrate method, so
 * Initialize must run before Vibrate.
 */
using UnityEngine;

public class AndroidUtility : NativeUtility
{
    AndroidJavaClass androidJavaClass;

    AndroidJavaObject activity;

    public override void Initialize()
    {
        androidJavaClass = new AndroidJavaClass("com.example.test.AndroidUtility");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public override void Vibrate(int intensity)
    {
        if (enableVibrate)
        {
            // The pattern starts as {0, 150}. An intensity of 0 or below sets the second value to
            // 50, exactly 1 sets it to 100, and 2 or more keeps 150.
            long[] pattern = { 0, 150 };
            if (intensity <= 0)
            {
                pattern[1] = 50;
            }
            else if (intensity == 1)
            {
                pattern[1] = 100;
            }
            androidJavaClass.CallStatic("Vibrate", activity, pattern);
        }
    }
}
