/*
 * Reads the battery state on Android by fetching the sticky battery-changed intent on every call.
 * Other platforms get fixed values without touching Java.
 */
using UnityEngine;

/// <summary>
/// 设备电量与充电状态（顶栏电池图标）。只有 Android 设备提供，其它平台为未知：状态 -1、电量 0（不显示图标）
/// </summary>
public class SystemInfoMgr : SingletonNoMono<SystemInfoMgr>
{
    /// <summary>1 充电中，0 未充电，-1 未知</summary>
    public int GetInchargeState()
    {
        if (Application.platform != RuntimePlatform.Android) return -1;
        using (AndroidJavaObject intent = GetBatteryIntent())
        {
            int status = intent.Call<int>("getIntExtra", "status", -1);
            // Android status 2 is charging and 5 is full; both count as charging, and any other
            // value counts as not charging.
            return status == 2 || status == 5 ? 1 : 0;
        }
    }

    /// <summary>电量 0-100</summary>
    public int GetBattery()
    {
        if (Application.platform != RuntimePlatform.Android) return 0;
        using (AndroidJavaObject intent = GetBatteryIntent())
        {
            int level = intent.Call<int>("getIntExtra", "level", 0);
            int scale = intent.Call<int>("getIntExtra", "scale", 100);
            // Integer percent: level 45 on scale 50 gives 90, and a scale of 0 gives 0.
            return scale > 0 ? level * 100 / scale : 0;
        }
    }

    static AndroidJavaObject GetBatteryIntent()
    {
        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaObject filter = new AndroidJavaObject("android.content.IntentFilter", "android.intent.action.BATTERY_CHANGED"))
        {
            // A null receiver registers nothing and just returns the current sticky intent. The
            // caller disposes that intent, while the usings here free the helper Java references.
            return activity.Call<AndroidJavaObject>("registerReceiver", null, filter);
        }
    }
}
