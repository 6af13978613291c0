/*
 * Builds a 0.3-second elastic HOTween when constructed that slides a target's local position to
 * -1000 on x when horizontal, or on y otherwise, keeping the other axis and setting z to 0.
 * PlayAni_OUT calls Play on that tween. When the tween completes, it raises a finished flag that
 * WaitScrollAniOut polls and then invokes the callback passed to the constructor. The
 * parameterless constructor builds no tween, so Ani_out_Init must run before PlayAni_OUT.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class ScrollHotweenAni_OUT
{
  
	public Tweener Ani_ScrollOut;
	System.Action ScrollOutCompleteDone;
	bool isHorizontal;
	bool isAniOutFinished= false;
	/// <summary>
	/// Initializes a new instance of the <see cref="ScrollHotweenAni_OUT"/> class.
	/// </summary>
	public ScrollHotweenAni_OUT ()
	{
		
	}
	
	public ScrollHotweenAni_OUT (GameObject _target,bool _isHorizontal, System.Action _scrollOutCompleteDone)
	{
		ScrollOutCompleteDone = _scrollOutCompleteDone;
		isHorizontal = _isHorizontal;
		Ani_out_Init (_target);
	}

	System.Collections.IEnumerator WaitScrollAniOut ()
	{
		while (true) {
			if (isAniOutFinished) {
				break;	
			}
			// Yields one frame per check until OnScrollOutComlete sets the flag.
			yield return 0;
		}
		
	}
	
		/// <summary>
	/// Plays the ani out.
	/// </summary>
	public void PlayAni_OUT ()
	{
			Ani_ScrollOut.Play ();
	}

	/// <summary>
	/// Inits the ani out.
	/// </summary>
	/// <param name="_target">_target.</param>
	public void Ani_out_Init (GameObject _target)
	{
		if (isHorizontal) {
						// AutoKill removes the tween after its single loop, so sliding out again
						// needs a fresh Ani_out_Init.
						Ani_ScrollOut = HOTween.To (_target.transform, 0.3f, new TweenParms ().Prop ("localPosition", new Vector3 (-1000, _target.transform.localPosition.y, 0)).AutoKill (true).Delay (0).Ease (EaseType.EaseOutElastic)
			                    .Loops (1).OnComplete (() => {
						
						OnScrollOutComlete ();
			            }));	
				} else {
						Ani_ScrollOut = HOTween.To (_target.transform, 0.3f, new TweenParms ().Prop ("localPosition", new Vector3 (_target.transform.localPosition.x, -1000, 0)).AutoKill (true).Delay (0).Ease (EaseType.EaseOutElastic)
			                    .Loops (1).OnComplete (() => {
						
						OnScrollOutComlete ();
			            }));	
				}
	}
	
	/// <summary>
	/// Ons the scroll out comlete.
	/// </summary>
	public void OnScrollOutComlete ()
	{
		// Set before the callback so the polling loop ends on its next frame.
		isAniOutFinished = true;
		ScrollOutCompleteDone ();
	}
}
