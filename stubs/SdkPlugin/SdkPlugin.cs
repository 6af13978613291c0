// Stand-in for the platform SDK plugin (the native side the game's Sdk class calls): plain, it logs the
// analytics events it is sent; it sends no callbacks of its own.
using UnityEngine;

public static class SdkPlugin
{
    public static void SetCallbackModule(string moduleName)
    {
    }

    public static void AnalyticsTrack(string json)
    {
        Debug.Log("SdkPlugin: analytics event " + json);
    }
}
