/*
 * Receives SDK messages as JSON and dispatches them on their callbackType, recording whether
 * billing initialised in a static flag. It also sends a download analytics event stamped with Unix
 * seconds to Sdk.AnalyticsTrack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class SdkCallBack : MonoBehaviour
{
    public const string CALLBACKTYPE_OnBillingInitDone = "OnBillingInitDone";
    //接收消息统一接口
    public void OnSdkMsgCallback(string jsonstr)
    {
        Debug.Log("CallbackMessage - OnSdkMsgCallback message: jsonStr=" + jsonstr);
        JsonData td = JsonMapper.ToObject(jsonstr);

        // These casts throw if a field is missing or has another JSON type; code must be a JSON
        // integer.
        string callBackType = (string)td["callbackType"];
        int code = (int)td["code"];
        JsonData data = td["data"];

        switch (callBackType)
        {
            case CALLBACKTYPE_OnBillingInitDone:
                // data must be a JSON string here; other callback types are ignored.
                OnBillingInitDone(code, (string)data);
                break;
        }
    }

    public static bool GooglePlayerBillingInitializd = false;
    private void OnBillingInitDone(int code, string data)
    {
        // Only code 1 counts as success; any other code resets the flag to false.
        GooglePlayerBillingInitializd = code == 1 ? true : false;
    }

    public static void DownLoad_ForTrack(int status)
    {
        Dictionary<string, object> map = new Dictionary<string, object>();
        map.Add("type", "download");
        map.Add("update_status", status);
        map.Add("event_time", ConvertToTimestamp(DateTime.Now));
        string jsonDict = JsonMapper.ToJson(map);
        Sdk.AnalyticsTrack(jsonDict);
    }
	
    private static long ConvertToTimestamp(DateTime value)
    {
        // Both sides are UTC, so the difference is seconds since the Unix epoch.
        TimeSpan span = (value.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0));
        // The cast drops fractional seconds, so 90.7 seconds becomes 90.
        return (long)span.TotalSeconds;
    }
}
