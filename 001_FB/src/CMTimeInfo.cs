/// <summary>
/// 倒计时结构体
/// </summary>
public struct CMTimeInfo
{
    /// <summary>
    /// 剩余时间
    /// </summary>
    public float remainTime;

    /// <summary>
    /// 时间戳
    /// </summary>
    public float timeStamp;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="now">当前毫秒值</param>
    /// <param name="dest">目标毫秒值</param>
    public CMTimeInfo(long now, long dest)
    {
        // A zero on either side, or a target already past, gives no remaining time; now 1000 and
        // dest 6000 give 5000 ms.
        if(now == 0 || dest == 0 || dest < now)
        {
            remainTime = 0;
        }
        else
        {
            remainTime = dest - now;
        }

        // Real time in seconds since startup, which timeScale does not affect; Elapse measures
        // from this mark.
        this.timeStamp = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 重设
    /// </summary>
    /// <param name="now"></param>
    /// <param name="dest"></param>
    public void Setup(long now, long dest)
    {
        if (now == 0 || dest == 0 || dest < now)
        {
            remainTime = 0;
        }
        else
        {
            remainTime = dest - now;
        }

        timeStamp = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 检查倒计时
    /// </summary>
    /// <returns>xx是否过期</returns>
    public bool CheckRemainTime()
    {
        // The struct is passed to TimeManager by value, so that call sees a copy of this timer.
        return TimeManager.CheckRemainTime(this);
    }

    /// <summary>
    /// 推演时间
    /// </summary>
    public void Elapse()
    {
        // An expired or unset timer is left alone, and its mark is not moved. Elapse changes this
        // value in place, so calling it on a copy, such as an element read out of a List, leaves
        // the original unchanged.
        if (this.remainTime <= 0)
        {
            return;
        }

        float now = UnityEngine.Time.realtimeSinceStartup;  // Unity.Time（运行环境依赖，尽量调用别的工程已经处理好的接口)
        float delta = now - timeStamp;
        // Seconds are scaled to milliseconds: 1.5 s since the last mark takes 1500 off remainTime.
        this.remainTime -= delta * 1000f;
        // Moving the mark forward makes each call subtract only the time since the previous call,
        // not since construction.
        timeStamp = now;

        if (remainTime < 0)
        {
            remainTime = 0;
        }
    }
}


/// <summary>
/// 倒计时工厂
/// </summary>
public class CMTimeInfoFactory
{
    /// <summary>
    /// 剩余时间
    /// </summary>
    public float remainTime;

    /// <summary>
    /// 时间戳
    /// </summary>
    public float timeStamp;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="now">当前毫秒值</param>
    /// <param name="dest">目标毫秒值</param>
    public CMTimeInfoFactory(long now, long dest)
    {
        // Same rules as CMTimeInfo, but because this is a class, Setup and Elapse update the one
        // object that every reference shares.
        if (now == 0 || dest == 0 || dest < now)
        {
            remainTime = 0;
        }
        else
        {
            remainTime = dest - now;
        }
        
        this.timeStamp = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="remainTime">剩余毫秒值</param>
    public CMTimeInfoFactory(long remainTime)
    {
        // A negative value is clamped to 0; otherwise the value is taken as milliseconds left,
        // with no start or target time needed.
        if(remainTime < 0)
        {
            this.remainTime = 0;
        }
        else
        {
            this.remainTime = remainTime;
        }

        this.timeStamp = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 重设
    /// </summary>
    /// <param name="now"></param>
    /// <param name="dest"></param>
    public void Setup(long now, long dest)
    {
        if (now == 0 || dest == 0 || dest < now)
        {
            remainTime = 0;
        }
        else
        {
            remainTime = dest - now;
        }

        timeStamp = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 检查倒计时
    /// </summary>
    /// <returns>xx是否过期</returns>
    public bool CheckRemainTime()
    {
        // Here TimeManager gets a reference to this object rather than a copy.
        return TimeManager.CheckRemainTime(this);
    }

    /// <summary>
    /// 推演时间
    /// </summary>
    public void Elapse()
    {
        if (this.remainTime <= 0)
        {
            return;
        }

        // Unity.Time（运行环境依赖，尽量调用别的工程已经处理好的接口)
        float now = UnityEngine.Time.realtimeSinceStartup;
        float delta = now - timeStamp;
        this.remainTime -= delta * 1000f;
        timeStamp = now;

        if (remainTime < 0)
        {
            remainTime = 0;
        }
    }
}
