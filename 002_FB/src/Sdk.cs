using UnityEngine;

// The launcher's calls into the platform SDK plugin (SdkPlugin); its answers come back through
// UnitySendMessage to the callback module's SdkCallBack.OnSdkMsgCallback.
public static class Sdk
{
    public static void setCallbackModule(string moduleName)
    {
        SdkPlugin.SetCallbackModule(moduleName);
    }

    public static void AnalyticsTrack(string jsonDict)
    {
        SdkPlugin.AnalyticsTrack(jsonDict);
    }
}
