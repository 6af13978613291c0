// Stand-in for the Unity engine: Random (seedable, on System.Random).
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random s_Rand = new System.Random();

		/// <summary>
		/// This never gives exactly 1, and Range below never gives max; Unity includes both ends.
		/// </summary>
		public static float value { get { return (float)s_Rand.NextDouble(); } }
		public static float Range(float min, float max) { return min + (float)s_Rand.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Rand.Next(min, max); }
		public static Vector3 onUnitSphere { get { float z = Range(-1f, 1f), a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(1f - z * z); return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z); } }
		public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
