/*
 * Fades an Image in over a set time: DoTween starts a HOTween From tween on its color, and each
 * update then sets the alpha to a linear ramp that ends at a chosen peak. SetTime changes the
 * duration and peak used by the next DoTween, and Complete jumps a running tween to its end.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

using Core = Holoville.HOTween.Core;

/// <summary>
/// HoTween带有缓动的alpha用于换图片
/// </summary>
[RequireComponent(typeof(Image))]
public class AlphaHotween : MonoBehaviour
{
	private float time = 0.5f;

	private float alpha = 1f;

	private Image img;

	private Transform selfTran;

	private Tweener tweener;

	private void Awake()
	{
		this.img = base.GetComponent<Image>();
		this.selfTran = base.transform;
	}

	public void SetTime(float time, float alpha)
	{
		this.time = time;
		this.alpha = alpha;
	}

	public void DoTween()
	{
		// The alpha starts at 0 so the ramp in OnUpdate begins from fully transparent.
		CommonFunc.ChangeAlpha(this.selfTran, 0f);
		this.tweener = HOTween.From(this.img, this.time, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f)).Ease(EaseType.Linear).OnUpdate(new Core.TweenDelegate.TweenCallbackWParms(this.OnUpdate), new object[]
		{
			"current"
		}));
	}

	private void OnUpdate(TweenEvent data)
	{
		if (data.parms != null)
		{
			// The alpha grows linearly to the peak: with time 0.5 and alpha 0.8, at 0.25 s elapsed
			// it is 0.25 / 0.5 * 0.8 = 0.4.
			CommonFunc.ChangeAlpha(this.selfTran, data.tween.elapsed / this.time * this.alpha);
		}
	}

	public void Complete()
	{
		if (this.tweener != null)
		{
			this.tweener.Complete();
		}
	}
}
