using UnityEngine;
using Holoville.HOTween;
using System;
/// <summary>
/// Slides a target in from -1000 to 0 on one axis over 0.3 seconds, then runs the completion
/// callback.
/// </summary>
public class ScrollHotweenAni_IN
{
	public Tweener Ani_ScrollIn;
	System.Action ScrollInCompleteDone;
	bool isHorizontal;
	
	public ScrollHotweenAni_IN ()
	{
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ScrollHotweenAni_IN"/> class.
	/// </summary>
	/// <param name="_target">_target.</param>
	/// <param name="_isHorizontal">_is horizontal.</param>
	/// <param name="_scrollInCompleteDone">_scroll in complete done.</param>
	public ScrollHotweenAni_IN (GameObject _target,bool _isHorizontal, System.Action _scrollInCompleteDone)
	{
		ScrollInCompleteDone = _scrollInCompleteDone;
		isHorizontal = _isHorizontal;
		Ani_In_Init (_target);
	}
	
	/// <summary>
	/// Plays the ani in.
	/// </summary>
	public void PlayAni_IN ()
	{
		
		// The tween auto-kills on completion, so a second slide-in needs Ani_In_Init to run again.
		Ani_ScrollIn.Play ();
	}
	
	/// <summary>
	/// Inits the ani in.
	/// </summary>
	/// <param name="_target">_target.</param>
	public void Ani_In_Init (GameObject _target)
	{
		
		if (isHorizontal) {
			// Jumping off screen first makes the tween start from -1000. The end value reads y
			// after this jump, which leaves y unchanged, so the panel keeps its height.
			_target.transform.localPosition = new Vector3 (-1000, _target.transform.localPosition.y, 0);
			Ani_ScrollIn = HOTween.To (_target.transform, 0.3f, new TweenParms ().Prop ("localPosition", new Vector3 (0, _target.transform.localPosition.y, 0)).AutoKill (true).Delay (0).Ease (EaseType.EaseOutElastic)
			                                   .Loops (1).OnComplete (() => {
				
				OnScrollInComplete ();
			}));	
		} else {
			// Same as the horizontal case, with x kept and y starting at -1000.
			_target.transform.localPosition = new Vector3 (_target.transform.localPosition.x, -1000, 0);
			Ani_ScrollIn = HOTween.To (_target.transform, 0.3f, new TweenParms ().Prop ("localPosition", new Vector3 (_target.transform.localPosition.x, 0, 0)).AutoKill (true).Delay (0).Ease (EaseType.EaseOutElastic)
			                                   .Loops (1).OnComplete (() => {
				
				OnScrollInComplete ();
			}));	
		}
		
	}
	
	/// <summary>
	/// Ons the scroll in complete.
	/// </summary>
	public void OnScrollInComplete ()
	{
		// Must be non-null, because nothing checks it before the call.
		ScrollInCompleteDone ();	
	}
}
