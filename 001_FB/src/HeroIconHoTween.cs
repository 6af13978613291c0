/*
 * Plays an entry animation for a hero panel. The hero icon slides in from the left or right, the
 * position element and player name slide in from the right, and two optional groups rise into
 * place while fading in, with an effect object shown after a delay. Awake records each element's
 * resting local position. Every From tween ends at the element's position when it is created,
 * starting from an offset copy. Reset completes any tween still running before a new pass starts.
 * An optional group is skipped when any of its references is unassigned.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

using Core = Holoville.HOTween.Core;

/// <summary>
/// HoTween移动用于英雄目录
/// </summary>
public class HeroIconHoTween : MonoBehaviour
{
	public Transform tran_heroicon;

	public Transform tran_position;

	public Transform tran_playername;

	public Transform tran_other;

	public Image img_other;

	public GameObject effect;

	public Transform tran_other2;

	public Image img_other2;

	/// <summary>
	/// Durations in seconds: time_position is shared by the position and player name tweens, and
	/// time_other by both optional groups.
	/// </summary>
	private float time_heroicon = 0.5f;

	private float time_position = 0.5f;

	private float time_other = 0.5f;

	/// <summary>
	/// Start delays in seconds for the player name and the first optional group; the second group
	/// uses the fixed delays written in DoTween.
	/// </summary>
	private float delay_playername = 0.2f;

	private float delay_other = 0.4f;

	private Tweener tweener_heroicon;

	private Tweener tweener_position;

	private Tweener tweener_playername;

	private Tweener tweener_otherpos;

	private Tweener tweener_alpha;

	private Tweener tweener_otherpos2;

	private Tweener tweener_alpha2;

	/// <summary>
	/// Resting local positions captured in Awake. The offsets in DoTween are taken from these, and
	/// some elements are moved back to them before tweening.
	/// </summary>
	private Vector3 vec_heroicon;

	private Vector3 vec_position;

	private Vector3 vec_playername;

	private Vector3 vec_other;

	private Vector3 vec_other2;

	private void Awake()
	{
		// tran_heroicon, tran_position and tran_playername are read without null checks, so they
		// must be assigned; the two optional transforms are checked.
		this.vec_heroicon = this.tran_heroicon.localPosition;
		this.vec_position = this.tran_position.localPosition;
		if (null != this.tran_other)
		{
			this.vec_other = this.tran_other.localPosition;
		}
		if (null != this.tran_other2)
		{
			this.vec_other2 = this.tran_other2.transform.localPosition;
		}
		this.vec_playername = this.tran_playername.localPosition;
	}

	public void DoTweenLeft()
	{
		this.Reset();
		// The icon starts 90 units left of its resting x and eases back: with a resting x of 0 it
		// starts at -90.
		this.tweener_heroicon = HOTween.From(this.tran_heroicon, this.time_heroicon, new TweenParms().Prop("localPosition", new Vector3(this.vec_heroicon.x + -90f, this.vec_heroicon.y, this.vec_heroicon.z)).Loops(1).Ease(EaseType.EaseOutExpo));
		this.DoTween();
	}

	public void DoTweenRight()
	{
		this.Reset();
		// Mirror of DoTweenLeft: the icon starts 90 units to the right.
		this.tweener_heroicon = HOTween.From(this.tran_heroicon, this.time_heroicon, new TweenParms().Prop("localPosition", new Vector3(this.vec_heroicon.x + 90f, this.vec_heroicon.y, this.vec_heroicon.z)).Loops(1).Ease(EaseType.EaseOutExpo));
		this.DoTween();
	}

	private void DoTween()
	{
		// The name stays hidden until its delayed tween starts, and then PlayerNameStart shows it.
		this.tran_playername.gameObject.SetActive(false);
		// The position element starts 300 units to the right and slides left into place, with no
		// delay.
		this.tweener_position = HOTween.From(this.tran_position, this.time_position, new TweenParms().Prop("localPosition", new Vector3(this.vec_position.x + 300f, this.vec_position.y, this.vec_position.z)).Loops(1).Ease(EaseType.EaseOutExpo));
		this.tweener_playername = HOTween.From(this.tran_playername, this.time_position, new TweenParms().Prop("localPosition", new Vector3(this.vec_playername.x + 300f, this.vec_playername.y, this.vec_playername.z)).Loops(1).Delay(this.delay_playername).Ease(EaseType.EaseOutExpo).OnStart(new Core.TweenDelegate.TweenCallback(this.PlayerNameStart)));
		if (null != this.tran_other && null != this.img_other)
		{
			// Moves the element back to rest first, because a From tween ends at the value the
			// property holds when the tween is created.
			this.tran_other.localPosition = this.vec_other;
			// Transparent until the fade runs; OtherUpdate then sets the alpha.
			CommonFunc.ChangeAlpha(this.img_other.transform, 0f);
			// Rises from 40 units below its rest, after delay_other.
			this.tweener_otherpos = HOTween.From(this.tran_other, this.time_other, new TweenParms().Prop("localPosition", new Vector3(this.vec_other.x, this.vec_other.y - 40f, this.vec_other.z)).Loops(1).Delay(this.delay_other).Ease(EaseType.EaseOutExpo));
			// The color From is relative, and on each update OtherUpdate also sets the alpha to
			// elapsed / time_other.
			this.tweener_alpha = HOTween.From(this.img_other, this.time_other, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f), true).Loops(1).Delay(this.delay_other).Ease(EaseType.EaseOutExpo).OnUpdate(new Core.TweenDelegate.TweenCallbackWParms(this.OtherUpdate), new object[0]));
		}
		if (null != this.tran_other2 && null != this.img_other2 && null != this.effect)
		{
			// Same move back to rest as the first group, so the rise ends at vec_other2.
			this.tran_other2.localPosition = this.vec_other2;
			CommonFunc.ChangeAlpha(this.img_other2.transform, 0f);
			this.effect.gameObject.SetActive(false);
			// Stops a ShowEffect still waiting from an earlier pass, so that pass cannot show the
			// effect during this one.
			base.StopCoroutine("ShowEffect");
			// The second group rises from 150 units below after a 0.5 s delay, while its fade
			// starts at 0.3 s.
			this.tweener_otherpos2 = HOTween.From(this.tran_other2, this.time_other, new TweenParms().Prop("localPosition", new Vector3(this.vec_other2.x, this.vec_other2.y - 150f, this.vec_other2.z)).Loops(1).Delay(0.5f).Ease(EaseType.EaseOutExpo));
			this.tweener_alpha2 = HOTween.From(this.img_other2, this.time_other, new TweenParms().Prop("color", new Color(0f, 0f, 0f, 0f), true).Loops(1).Delay(0.3f).Ease(EaseType.EaseOutExpo).OnUpdate(new Core.TweenDelegate.TweenCallbackWParms(this.OtherUpdate2), new object[0]).OnStart(delegate
			{
			}).OnComplete(delegate
			{
			}));
			// The effect appears 0.6 s after this call, through ShowEffect.
			base.StartCoroutine("ShowEffect");
		}
	}

	private IEnumerator ShowEffect()
	{
	    yield return Yielders.Get(0.6f);
		this.effect.gameObject.SetActive(true);
	}

	private void PlayerNameStart()
	{
		this.tran_playername.gameObject.SetActive(true);
	}

	private void OtherUpdate(TweenEvent data)
	{
		// The alpha is a linear ramp whatever the ease: 0.25 s into a 0.5 s tween gives 0.5, and
		// it reaches 1 when elapsed equals time_other.
		CommonFunc.ChangeAlpha(this.img_other.transform, data.tween.elapsed / this.time_other);
	}

	private void OtherUpdate2(TweenEvent data)
	{
		CommonFunc.ChangeAlpha(this.img_other2.transform, data.tween.elapsed / this.time_other);
	}

	/// <summary>
	/// Completes each tween that is still running, so its target lands on its end value before a
	/// new pass creates fresh tweens.
	/// </summary>
	private void Reset()
	{
		if (this.tweener_heroicon != null && !this.tweener_heroicon.isComplete)
		{
			this.tweener_heroicon.Complete();
		}
		if (this.tweener_position != null && !this.tweener_position.isComplete)
		{
			this.tweener_position.Complete();
		}
		if (this.tweener_playername != null && !this.tweener_playername.isComplete)
		{
			this.tweener_playername.Complete();
            // After completing the name tween, this also writes its resting position back.
            this.tran_playername.localPosition = this.vec_playername;
		}
		if (this.tweener_otherpos != null && !this.tweener_otherpos.isComplete)
		{
			this.tweener_otherpos.Complete();
		}
		if (this.tweener_alpha != null && !this.tweener_alpha.isComplete)
		{
			this.tweener_alpha.Complete();
		}
		if (this.tweener_alpha2 != null && !this.tweener_alpha2.isComplete)
		{
			this.tweener_alpha2.Complete();
			// After the second fade is finished, its image is made transparent again and the
			// effect hidden, ready for the next pass to bring them in.
			CommonFunc.ChangeAlpha(this.img_other2.transform, 0f);
			this.effect.gameObject.SetActive(false);
		}
		if (this.tweener_otherpos2 != null && !this.tweener_otherpos2.isComplete)
		{
			this.tweener_otherpos2.Complete();
		}
	}
}
