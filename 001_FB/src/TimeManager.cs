/*
 * Converts between Unix-second timestamps and local DateTime values, and formats durations as
 * Chinese text with day, hour and minute units.
 */
using System;

/// <summary>
/// 服务器时间（秒级时间戳）与本地时间的换算、剩余时间文本
/// </summary>
public static class TimeManager
{
    static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static DateTime GetConvertTime(long stamp)
    {
        return Epoch.AddSeconds(stamp).ToLocalTime();
    }

    public static long ConvertDataTimeToLong(DateTime time)
    {
        // The cast drops fractional seconds, and ToUniversalTime treats an Unspecified DateTime as
        // local.
        return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }

    /// <summary>
    /// 时长只取最大的一个单位，如 "3天"、"5小时"、"20分钟"
    /// </summary>
    public static string GetSingleTime(long seconds)
    {
        // 90000 seconds gives 1天. Minutes never go below 1, so 30 seconds, 0 or a negative value
        // all give 1分钟.
        if (seconds >= 86400) return seconds / 86400 + "天";
        if (seconds >= 3600) return seconds / 3600 + "小时";
        return Math.Max(seconds / 60, 1) + "分钟";
    }

    /// <summary>
    /// 时长取两个单位，如 "3天5小时"、"2小时10分钟"
    /// </summary>
    public static string GetShortTime(long seconds)
    {
        // 90000 seconds gives 1天1小时, and 3725 gives 1小时2分钟.
        if (seconds >= 86400) return string.Format("{0}天{1}小时", seconds / 86400, seconds % 86400 / 3600);
        if (seconds >= 3600) return string.Format("{0}小时{1}分钟", seconds / 3600, seconds % 3600 / 60);
        return Math.Max(seconds / 60, 1) + "分钟";
    }

    /// <summary>
    /// 剩余时间 HH:mm:ss（超过一天加天数）
    /// </summary>
    public static string GetNewRemainTime(int seconds)
    {
        if (seconds < 0) seconds = 0;
        TimeSpan ts = TimeSpan.FromSeconds(seconds);
        string hms = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        // 90061 seconds is 1 day 1:01:01, giving 1天01:01:01; negatives show 00:00:00.
        return ts.Days > 0 ? ts.Days + "天" + hms : hms;
    }

    /// <summary>
    /// 推演后剩余时间为0即过期
    /// </summary>
    public static bool CheckRemainTime(CMTimeInfo info)
    {
        // Elapse runs on info before remainTime is read, on every call.
        info.Elapse();
        return info.remainTime <= 0;
    }

    public static bool CheckRemainTime(CMTimeInfoFactory info)
    {
        info.Elapse();
        return info.remainTime <= 0;
    }
}
