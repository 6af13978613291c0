/*
 * Holds inspector data only: an Image, a target Character and a latency limit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
	public class LatencyDisplay : MonoBehaviour
	{
		public Image image;

		public Character target;

		public float maxLatency = 0.2f;
	}
}
