/*
 * Rotates this object to or from a rotation of angles degrees about the axis target_q, using
 * localRotation or rotation depending on isLocalPosition. Awake builds one shared TweenParms.
 * Start and OnEnable launch a tween from it when isStart or isOnEnable is set, and Play launches
 * one regardless of isEffect. BearInit rebuilds the target for the opposite direction, and the
 * HOTween callbacks keep isHOTweenStart and IsInHOTween up to date.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class HotweenRotation : AniEffect
{
    public bool isStart = true;

    public EaseType target_curve_type;

    public AnimationCurve diy_curve;

    public LoopType loop;

    public bool useDIY_curve;

    public bool isFrom;

    public bool isEffect;

    public bool isRelative;

    public bool isLoop;

    public bool isLocalPosition = true;

    public int loop_times;

    public bool isOnEnable;

    public float time;

    /// <summary>
    /// Used as the axis passed to Quaternion.AngleAxis, not as a quaternion.
    /// </summary>
    public Vector3 target_q;

    public float angles;

    public bool IsInHOTween;

    public bool isHOTweenStart;

    private TweenParms tweenParam = new TweenParms();

    private void Awake()
    {
        Init();
    }

    private void Start()
    {
        if (isStart)
        {
            Excute();
        }
    }

    private void OnEnable()
    {
        if (isOnEnable)
        {
            Excute();
        }
    }

    public override void Init()
    {
        if (isLocalPosition)
        {
            // With isRelative, HOTween applies this rotation relative to the current one instead
            // of replacing it.
            tweenParam.Prop("localRotation", Quaternion.AngleAxis(angles, target_q), isRelative);
        }
        else
        {
            tweenParam.Prop("rotation", Quaternion.AngleAxis(angles, target_q), isRelative);
        }

        tweenParam.Delay(delay);

        if (useDIY_curve)
        {
            tweenParam.Ease(diy_curve);
        }
        else
        {
            tweenParam.Ease(target_curve_type);
        }

        if (isLoop)
        {
            tweenParam.Loops(loop_times, loop);
        }
        // OnPlay and OnPause toggle IsInHOTween, and OnStart sets isHOTweenStart, which nothing
        // here resets to false.
        tweenParam
        .OnStart(OnStart)
        .OnPause(OnPause)
        .OnPlay(OnPlay);
    }

    public void BearInit()
    {
        if (isLocalPosition)
        {
            // 360 minus angles gives the reverse turn about the same axis, e.g. angles 90 becomes
            // 270, the same orientation as -90.
            tweenParam.Prop("localRotation", Quaternion.AngleAxis(360f - angles, target_q), isRelative);
        }
        else
        {
            tweenParam.Prop("rotation", Quaternion.AngleAxis(360f - angles, target_q), isRelative);
        }

        tweenParam.Delay(delay);

        if (useDIY_curve)
        {
            tweenParam.Ease(diy_curve);
        }
        else
        {
            tweenParam.Ease(target_curve_type);
        }

        if (isLoop)
        {
            tweenParam.Loops(loop_times, loop);
        }

        tweenParam
        .OnStart(OnStart)
        .OnPause(OnPause)
        .OnPlay(OnPlay);
    }

    public void OnStart()
    {
        isHOTweenStart = true;
    }

    public void OnPause()
    {
        IsInHOTween = false;
    }

    public void OnPlay()
    {
        IsInHOTween = true;
    }

    /// <summary>
    /// Returns this so calls can be chained; nothing is tweened when isEffect is false.
    /// </summary>
    public HotweenRotation Excute()
    {
        if (isEffect)
        {
            if (isFrom)
            {
                HOTween.From(base.transform, time, tweenParam);
            }
            else
            {
                HOTween.To(base.transform, time, tweenParam);
            }
        }
        return this;
    }

    public void Reverse()
    {
        // Only the tweens on this transform are reversed.
        HOTween.Reverse(base.transform);
    }

    public void RePlay()
    {
        HOTween.Restart(base.transform);
    }

    public HotweenRotation SetOnComplet(TweenDelegate.TweenCallback p_function)
    {
        tweenParam.OnComplete(p_function);
        return this;
    }

    public override void Play(System.Action actionDone = null)
    {
        base.Play();
        if (isFrom)
        {
            HOTween.From(base.transform, time, tweenParam);
        }
        else
        {
            HOTween.To(base.transform, time, tweenParam);
        }
    }

    /// <summary>
    /// Pauses every HOTween tween on this transform, which fires OnPause and clears IsInHOTween.
    /// </summary>
    public override void Pause(System.Action actionDone = null)
    {
        base.Pause(actionDone);
        HOTween.Pause(base.transform);
    }
}
