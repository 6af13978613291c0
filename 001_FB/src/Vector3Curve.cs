using UnityEngine;
/// <summary>
/// A position stored as three per-component curves, the sibling of QuaternionCurve.
/// </summary>
[System.Serializable]
public class Vector3Curve
{
	public AnimationCurve x = new AnimationCurve();
	public AnimationCurve y = new AnimationCurve();
	public AnimationCurve z = new AnimationCurve();
	/// <summary>
	/// Time of the last key, 0 without keys.
	/// </summary>
	public float duration
	{
		get { return x.length == 0 ? 0f : x[x.length - 1].time; }
	}
	public Vector3 Evaluate(float time)
	{
		if (x.length == 0)
			return Vector3.zero;
		return new Vector3(x.Evaluate(time), y.Evaluate(time), z.Evaluate(time));
	}
	/// <summary>
	/// Scales the sample time: time 1 at speed 2 samples the curves at 2.
	/// </summary>
	public Vector3 Evaluate(float time, float speed)
	{
		return Evaluate(time * speed);
	}
	/// <summary>
	/// Returns the key index from the z curve.
	/// </summary>
	public int AddKey(float time, Vector3 value)
	{
		x.AddKey(time, value.x);
		y.AddKey(time, value.y);
		return z.AddKey(time, value.z);
	}
	public void ClearKeys()
	{
		x = new AnimationCurve();
		y = new AnimationCurve();
		z = new AnimationCurve();
	}
	public Vector3[] GetKeyValues()
	{
		Vector3[] values = new Vector3[x.length];
		for (int i = 0; i < values.Length; i++)
			values[i] = new Vector3(x[i].value, y[i].value, z[i].value);
		return values;
	}
	public float[] GetKeyTimes()
	{
		float[] times = new float[x.length];
		for (int i = 0; i < times.Length; i++)
			times[i] = x[i].time;
		return times;
	}
}
