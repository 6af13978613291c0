// Stand-in for Better Trails (Pigeon Coop Toolkit): the trail components keep their settings; nothing is drawn.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	[System.Serializable]
	public class PCTrailRendererData
	{
		public Material TrailMaterial;
		public float Lifetime = 1f;
	}

	public class TrailRenderer_Base : MonoBehaviour
	{
		public PCTrailRendererData TrailData = new PCTrailRendererData();
		public bool Emit = true;

		/// <summary>Drops the trail drawn so far and sets whether it goes on emitting.</summary>
		public void ClearSystem(bool emitState)
		{
			Emit = emitState;
		}
	}

	public class SmoothTrail : TrailRenderer_Base
	{
	}
}
