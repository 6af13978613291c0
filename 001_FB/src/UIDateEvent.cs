/*
 * A timer entry that records its creation tick and a deadline, and invokes the stored callback
 * from TimerUpdate once the current tick reaches end_time.
 */
using UnityEngine;
using System;
using LuaFramework;

class UIDateEvent : UnityEngine.Object, ITimerBehaviour
{
  public float time;
  private System.Action DeadEvent;

  public UIDateEvent(long _dead_time, System.Action _deadEvent = null)
  {
    time = _dead_time;
    init_time = Util.NowUniversalTimeTicks;
    end_time = init_time + (_dead_time);
    DeadEvent = _deadEvent;
  }


  public UIDateEvent(float _dead_time, System.Action _deadEvent = null)
  {
    time = _dead_time;
    init_time = Util.NowUniversalTimeTicks;
    end_time = init_time + (Mathf.CeilToInt(_dead_time * 60));
    DeadEvent = _deadEvent;
  }


  public long end_time { get; set; }
  public long init_time { get; set; }

  public void TimerUpdate()
  {
    // Nothing clears the callback or moves the deadline, so every call made at or after end_time
    // invokes it again.
    if (end_time <= Util.NowUniversalTimeTicks)
    {
      if (DeadEvent != null)
        DeadEvent();

    }
  }
}
