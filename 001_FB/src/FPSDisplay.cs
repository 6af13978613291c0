/*
 * Shows a frame-rate reading in a sibling Text. LateUpdate records a timestamp each frame in a
 * list trimmed to the last smoothInterval seconds. Every frequency seconds, a coroutine turns that
 * list into frames per second, capped at Application.targetFrameRate. The static ShowFakeFPS and
 * ShowRealFPS switch every instance. While fake mode is on, no frames are recorded and the reading
 * holds still. When real mode returns, the gap is filled with evenly spaced timestamps at the last
 * shown rate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    // updates per second
    public static float frequency = 1f;
    // interval of averaging in seconds
    public static float smoothInterval = 2f;

    private Text text;

    // linked list of times, ordered from earliest (first) to latest (last)
    LinkedList<float> times = new LinkedList<float>();

    /// <summary>
    /// Set while fake mode runs, so that the first real frame afterwards knows it must backfill the
    /// gap.
    /// </summary>
    bool prevFake = false;

    private static bool realFPS = true;

    private int framesPerSec;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void OnEnable()
    {
        FramesPerSec = Application.targetFrameRate;
        // Stopping first keeps only one sampling coroutine per instance across repeated enables.
        StopAllCoroutines();
        StartCoroutine(FPS());
    }

    //添加计时点到LinkedList，并移除过早的计时点
    void AddTime(float time)
    {
        // Drops timestamps more than smoothInterval older than the new one. With 2 s, adding 10.5
        // removes 8.4 but keeps 8.5.
        while (times.Count > 0 && time - times.First.Value > smoothInterval)
        {
            times.RemoveFirst();
        }
        times.AddLast(time);
    }

    void LateUpdate()
    {
        if (realFPS)
        {
            //从伪fps过渡到真实fps时，补充计时点
            if (prevFake)
            {
                prevFake = false;
                if (times.Count > 0)
                {
                    var now = Time.time;
                    var last = times.Last.Value;
                    // Backfill example: a shown rate of 60 and a 0.5 s gap give count 30 and an
                    // interval of 0.5/30. This adds 29 points between last and now, and now itself
                    // is added right after.
                    int count = Mathf.CeilToInt(FramesPerSec * (now - last));
                    float interval = (now - last) / count;
                    for (int i = 1; i < count; i++) { AddTime(last + i * interval); }
                }
            }
            AddTime(Time.time);
        }
        else
        {
            prevFake = true;
            // 仅伪fps时，保持一个计时点（否则统计回复时可能状态异常）
            if (times.Count == 0) { AddTime(Time.time); }
        }
    }

    //显示伪fps
    public static void ShowFakeFPS() { realFPS = false; }

    //显示真实fps
    public static void ShowRealFPS() { realFPS = true; }

    public int FramesPerSec
    {
        get
        {
            return framesPerSec;
        }
        protected set
        {
            if (framesPerSec != value)
            {
                framesPerSec = value;
                // The Text is rewritten only when the value actually changes.
                text.text = string.Format("{0}fps", framesPerSec);
            }
        }
    }

    System.Collections.IEnumerator FPS()
    {
        while (true)
        {
            //等待当前一段固定时间结束
            yield return new WaitForSeconds(frequency);
            //使用LinkedList计算每秒帧数，保证平滑
            if (times.Count >= 2)
            {
                // N timestamps span N-1 frame intervals, so 121 stamps over 2.0 s give ceil(60) =
                // 60 fps.
                int fps = Mathf.CeilToInt((times.Count - 1) / (times.Last.Value - times.First.Value));
                if (fps > Application.targetFrameRate) { fps = Application.targetFrameRate; }
                FramesPerSec = fps;
            }
        }
    }
}
