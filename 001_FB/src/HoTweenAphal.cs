/*
 * Drives a HOTween color tween on this object's Image, or its Text when there is no Image, using
 * inspector settings. Awake finds the graphic and builds the shared TweenParms in Init. Start, and
 * OnEnable when isOnEnable is set, then run Excute. OnDisable pauses and OnEnable resumes the
 * tweens on that graphic. The parms use AutoKill off and the Id tag, so finished tweens are not
 * destroyed and Reverse and RePlay can still act on them.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using Holoville.HOTween;

using Core = Holoville.HOTween.Core;


public class HoTweenAphal : AniEffect {

	[Range(0f, 1f)]
	public float alpha;
	public EaseType target_curve_type;
	public LoopType loop;
	public AnimationCurve diy_curve;
	public Color target;
	public bool useDIY_curve = false;
	public bool isFrom = false;
	public bool isEffect;
	public bool isRelative = false;
	public bool isLoop;
	public int loop_times;
	public float time;
	public bool isOnEnable;
	MaskableGraphic target_s;
	public Tweener tweener;
	public string Id;
	
	public bool isStart = true;

	/// <summary>
	/// One parms object is reused by every Excute and Play call. Init replaces it, which drops
	/// anything set through SetOnComplet, SetStringID or SetAutoSkill before it.
	/// </summary>
	TweenParms tweenParam = new TweenParms ();

	void Awake () {

		GetMaskableGraphic();
		Init();
	}

	
	void Start () {
		if(isStart)
		{
			Excute();
		}
	}

	void OnEnable()
	{
		if (target_s != null)
		{
			HOTween.Play(target_s);
		}
		if (isOnEnable)
		{
			Excute();
		} 
	}

	public void SetAlpha()
	{
	}

	public override void Init()
	{
		tweenParam = new TweenParms();

		// With isRelative set, target is added to the starting color instead of being the absolute
		// end color.
		tweenParam.Prop("color",target, isRelative).AutoKill(false).Id(Id);
		// delay comes from AniEffect.
		tweenParam.Delay (delay);

		if (useDIY_curve)
		{
			tweenParam.Ease (diy_curve);	
		}else{

			tweenParam.Ease (target_curve_type);
		}
		//loop times
		if (isLoop)
		{
			tweenParam.Loops (loop_times, loop);
		}
	}


	public Tweener  Excute()
	{
		// With isEffect off, Excute starts nothing and returns null.
		if (isEffect)
		{
			if (tweenParam.hasProps && target_s!= null)
			{
				if (isFrom)
				{
					// From runs from target back to the graphic's current color; To runs toward
					// target.
					return HOTween.From (target_s, time, tweenParam);
				}else{
					 return HOTween.To (target_s, time, tweenParam);
				}

			}else{
				// These branches rebuild the parms, or look up the graphic again, and then call
				// Excute again; the tweener from that second call is not passed back, so these
				// branches return null.
				if (!tweenParam.hasProps) {
					Debug.LogWarning ("Need Restart to Init");
					Init ();
					Excute ();
				}else if(target_s == null)
				{
					Debug.LogWarning("Can't Get a MaskableGraphic,Please Add a MaskableGraphic to this GameObject");
					GetMaskableGraphic ();
					if (target_s != null)
					{
						Init ();
						Excute ();
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Reverse and RePlay act only on the tweens of this component's graphic.
	/// </summary>
	public void Reverse()
	{
        HOTween.Reverse(target_s);
	}

	public void RePlay()
	{
        HOTween.Restart(target_s);
	}

	public void SetOnComplet(Core.TweenDelegate.TweenCallback p_function)
	{
		tweenParam.OnComplete (p_function);
	}


	public void GetMaskableGraphic()
	{
		// An Image takes priority over a Text; target_s stays null when the object has neither.
		if( gameObject.GetComponent<Image>() != null)
		{
			target_s = gameObject.GetComponent<Image>();

		}else{
	
		    target_s = gameObject.GetComponent<Text> ();	
		}
	}


	public override void Play (Action actionDone = null)
	{
		base.Play(null);
        // Unlike Excute, Play starts a tween whatever isEffect is.
        if (isFrom)
        {
            HOTween.From(target_s, time, tweenParam);
        }
        else
        {
            HOTween.To(target_s, time, tweenParam);
        }
	}

	void OnDisable()
	{
        if (target_s!=null)
        {
            HOTween.Pause(target_s);
        }
	}

	public void SetStringID(string str_id)
	{
		// This and SetAutoSkill change the shared parms, so they affect only tweens created after
		// the call.
		tweenParam.Id (str_id);
	}
	
	public void SetAutoSkill(bool p_active)
	{
		tweenParam.AutoKill(p_active);
	}
    
}
