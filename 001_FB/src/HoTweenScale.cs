/*
 * Scales this object's localScale toward or from target_v with HOTween. Awake fills the shared
 * TweenParms once, and Start or OnEnable launch a tween when isStart or isOnEnable is set. Every
 * launch path stores the new tween in tweener, so HOReverse and Rewind can act on it directly. No
 * start, pause or play callbacks are registered.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class HoTweenScale : AniEffect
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

    public int loop_times;

    public bool isOnEnable;

    public float time;

    public Vector3 target_v;

    /// <summary>
    /// Last tween created by Excute, Play, HOTweenFrom or HOTWeenTo; it is null until one of them
    /// runs, and Excute leaves it unchanged when isEffect is false.
    /// </summary>
    private Tweener tweener;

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
        // With isRelative, target_v is added to the current scale, e.g. (1, 1, 1) plus (0.5, 0.5,
        // 0) gives (1.5, 1.5, 1).
        tweenParam.Prop("localScale", target_v, isRelative);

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
    }

    public void Inits()
    {
        TweenParms tweenParms = new TweenParms();

        tweenParms.Prop("localScale", target_v, isRelative);

        tweenParms.Delay(delay);

        if (useDIY_curve)
        {
            tweenParms.Ease(diy_curve);
        }
        else
        {
            tweenParms.Ease(target_curve_type);
        }

        if (isLoop)
        {
            tweenParms.Loops(loop_times, loop);
        }
    }

    /// <summary>
    /// Returns null without creating a tween when isEffect is false, so callers must check the
    /// result.
    /// </summary>
    public Tweener Excute()
    {
        if (!isEffect)
        {
            return null;
        }
        if (isFrom)
        {
            return HOTweenFrom();
        }
        return HOTWeenTo();
    }

    public Tweener HOTweenFrom()
    {
        tweener = HOTween.From(base.gameObject.transform, time, tweenParam);
        return tweener;
    }

    public Tweener HOTWeenTo()
    {
        tweener = HOTween.To(base.gameObject.transform, time, tweenParam);
        return tweener;
    }

    /// <summary>
    /// Needs a tween already stored in tweener; the field lists which calls set it.
    /// </summary>
    public void HOReverse()
    {
        tweener.Reverse();
    }

    public void Rewind()
    {
        tweener.Rewind();
    }

    public void PlayBackwards()
    {
    }

    public void RePlay()
    {
        // Restarts only the tweens on this transform.
        HOTween.Restart(base.transform);
    }

    public void SetOnComplet(TweenDelegate.TweenCallback p_function)
    {
        tweenParam.OnComplete(p_function);
    }

    /// <summary>
    /// Ignores isEffect.
    /// </summary>
    public override void Play(System.Action actionDone = null)
    {
        base.Play();
        if (isFrom)
        {
            tweener = HOTween.From(base.transform, time, tweenParam);
        }
        else
        {
            tweener = HOTween.To(base.transform, time, tweenParam);
        }
    }

    public void SetStringID(string str_id)
    {
        tweenParam.Id(str_id);
    }

    /// <summary>
    /// Init never sets AutoKill, so it stays at HOTween's default unless this is called before a
    /// tween is created.
    /// </summary>
    public void SetAutoSkill(bool p_active)
    {
        tweenParam.AutoKill(p_active);
    }
}
