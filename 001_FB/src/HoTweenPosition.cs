/*
 * Moves this object's transform toward or from target_v with a HOTween tween, in local or world
 * space. Awake builds one shared TweenParms from the inspector fields. Start and OnEnable then
 * launch a tween from it when isStart or isOnEnable is set, and Play, Excute and the string-id
 * helpers create or control tweens later. Because the parameters are built once, field edits made
 * after Awake take effect only after Init or BearInit runs again. The HOTween callbacks keep
 * isHOTweenStart and IsInHOTween current for other code to poll.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class HoTweenPosition : AniEffect
{
    public bool isAutoSkill = true;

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

    public Vector3 target_v;

    public bool IsInHOTween;

    public bool isHOTweenStart;

    /// <summary>
    /// Shared by every tween this component creates; setters such as SetOnComplet or SetStringID
    /// change it for tweens created after the call.
    /// </summary>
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

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation and again on every re-enable,
    /// while Start runs only once.
    /// </summary>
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
            // With isRelative the value is an offset added to the current position rather than an
            // absolute target.
            tweenParam.Prop("localPosition", target_v, isRelative);
        }
        else
        {
            tweenParam.Prop("position", target_v, isRelative);
        }

        tweenParam.AutoKill(isAutoSkill);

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

    public void BearInit()
    {
        if (isLocalPosition)
        {
            // Negates target_v, e.g. (0, 2, 0) becomes (0, -2, 0), so a relative tween covers the
            // same distance the other way; AutoKill keeps whatever Init or SetAutoSkill last set.
            tweenParam.Prop("localPosition", Vector3.zero - target_v, isRelative);
        }
        else
        {
            tweenParam.Prop("position", Vector3.zero - target_v, isRelative);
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

    public HoTweenPosition Excute()
    {
        // Nothing is created when isEffect is false; Play skips this check.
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

    /// <summary>
    /// Only the tweens on this transform are reversed.
    /// </summary>
    public void Reverse()
    {
        HOTween.Reverse(base.transform);
    }

    public void RePlay()
    {
        HOTween.Restart(base.transform);
    }

    public HoTweenPosition SetOnComplet(TweenDelegate.TweenCallback p_function)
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

    public override void Pause(System.Action actionDone = null)
    {
        base.Pause(actionDone);
        HOTween.Pause(base.transform);
    }

    /// <summary>
    /// Acts on every tween registered with this id, not only on this object's; ids are assigned
    /// with SetStringID.
    /// </summary>
    public void Restart(string id)
    {
        HOTween.Restart(id);
    }

    public void Stop(string id)
    {
    }

    public void SetStringID(string str_id)
    {
        tweenParam.Id(str_id);
    }

    public void Kill(string str_id)
    {
        HOTween.Kill(str_id);
    }

    public void HotweenPlay(string str_id)
    {
        HOTween.Play(str_id);
    }

    public void SetAutoSkill(bool p_active)
    {
        tweenParam.AutoKill(p_active);
    }
}
