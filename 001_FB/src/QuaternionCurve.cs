/*
 * Stores a rotation as four AnimationCurves, one per quaternion component, and samples them
 * together. Evaluate reads the curves directly, the two-argument Evaluate scales the time, and
 * EvaluateEx builds cached copies whose key times are divided by the speed. ClearKeys replaces the
 * curves and drops every cache.
 */
using UnityEngine;

[System.Serializable]
public class QuaternionCurve
{
	private AnimationCurve[] _animationCurves;
	private AnimationCurve[] _fixedAnimationCurves;
	private bool keyLengthCalculated;
	private int Length;

	public AnimationCurve x = new AnimationCurve();
	public AnimationCurve y = new AnimationCurve();
	public AnimationCurve z = new AnimationCurve();
	public AnimationCurve w = new AnimationCurve();

	float _speed = 1f;

	public Quaternion Evaluate(float time)
	{
		// The key count is read from x only once. Keys added later leave Length unchanged until
		// ClearKeys resets the flag, and a count of zero yields identity.
		if (!keyLengthCalculated)
		{
			Length = x.keys.Length;
			keyLengthCalculated = true;
		}
		if (Length == 0)
			return Quaternion.identity;

		return new Quaternion(x.Evaluate(time), y.Evaluate(time), z.Evaluate(time), w.Evaluate(time));
	}

	public bool hasCurveData
	{
		get
		{
			return x != null && y != null && z != null && w != null;
		}
	}

	public Quaternion EvaluateEx(float time, float speed)
	{
		if (!keyLengthCalculated)
		{
			Length = x.keys.Length;
			keyLengthCalculated = true;
		}
		if (Length == 0)
			return Quaternion.identity;
		if (!hasCurveData) {
			Debug.Log ("has not serialized curve data");
			return Quaternion.identity;
		}

		if (_animationCurves == null)
		{
			_animationCurves = new[] { x, y, z, w };
		}
		// A new scaled set is built only when none exists yet or the speed differs from the last
		// call. At speed 2, a key at 2s moves to 1s.
		if (!speed.Equals (1f)) {
			if (_fixedAnimationCurves == null || !(_speed.Equals (speed))) {
				_fixedAnimationCurves = new AnimationCurve[_animationCurves.Length];
				for (int i = 0; i < _animationCurves.Length; i++) {
					Keyframe[] keyFrames = new Keyframe[_animationCurves [i].length];
					for (int j = 0; j < keyFrames.Length; j++) {
						keyFrames [j] = new Keyframe (_animationCurves [i].keys [j].time * 1f / speed, 
							_animationCurves [i].keys [j].value,
							_animationCurves [i].keys [j].inTangent,
							_animationCurves [i].keys [j].outTangent);
					}
					_fixedAnimationCurves [i] = new AnimationCurve (keyFrames);
				}
			}
			_speed = speed;
			return new Quaternion (
				_fixedAnimationCurves [0].Evaluate (time),
				_fixedAnimationCurves [1].Evaluate (time),
				_fixedAnimationCurves [2].Evaluate (time),
				_fixedAnimationCurves [3].Evaluate (time));
		} else {
			_speed = speed;
			return new Quaternion(_animationCurves[0].Evaluate(time), _animationCurves[1].Evaluate(time), _animationCurves[2].Evaluate(time), _animationCurves[3].Evaluate(time));
		}

	}

	/// <summary>
	/// Scales the sample time instead of the keys: time 1 at speed 2 reads every curve at 2.
	/// </summary>
	public Quaternion Evaluate(float time, float speed)
	{
		float newTime = (time * speed);
		return new Quaternion(x.Evaluate(newTime), y.Evaluate(newTime), z.Evaluate(newTime), w.Evaluate(newTime));
	}

	public int AddKey(float time, Quaternion value)
	{
		x.AddKey(time, value.x);
		y.AddKey(time, value.y);
		z.AddKey(time, value.z);
		// Every component gets a key at the same time, and the returned index is the one reported
		// by w.
		return w.AddKey(time, value.w);
	}

	public void ClearKeys()
	{
		x = new AnimationCurve();
		y = new AnimationCurve();
		z = new AnimationCurve();
		w = new AnimationCurve();
		// The cached arrays still refer to the old curve objects, so they are dropped along with
		// the key count.
		_animationCurves = null;
		_fixedAnimationCurves = null;
		keyLengthCalculated = false;
	}
}
