/*
 * Asks the host to reset the ball to startPosition after delayTime with a random force from a
 * physics preset; it does nothing without a HostController instance.
 */
using UnityEngine;

using LuaInterface;

namespace FB {
	public class BallVelocitySimulator : MonoBehaviour {

		#region Field

		[Header("Ball")]
		public Vector3 startPosition;
		public float currentYaw;
		public uint physicsPresetIndex;
		public float delayTime;

		static LuaFunction m_Hook_StartPhysicsBall;
		static LuaFunction m_Fix_StartPhysicsBall;
		#endregion

		#region Method
		public void StartPhysicsBall() {
			if(m_Hook_StartPhysicsBall != null) { m_Hook_StartPhysicsBall.Call(new object[]{this}); return; }
			if(m_Fix_StartPhysicsBall != null) m_Fix_StartPhysicsBall.Call(new object[]{this});
			
			if(HostController.Instance != null) {
				
				Vector3 force = Vector3.zero;
				
				// physicsPresetIndex must be a valid index into the preset list.
				PhysicsPreset.PhysicsPresetStruct preset = Singleton<PhysicsPreset>.Instance.physicsPreset[physicsPresetIndex];
				
				// random
				float randomX = Random.Range(preset.minX, preset.maxX);
				float randomY = Random.Range(preset.minY, preset.maxY);
				float randomZ = Random.Range(preset.minZ, preset.maxZ);
				
				Vector3 relativeForce = new Vector3(randomX, randomY, randomZ);
				// Each component is drawn from the preset's min/max range in local space, rotated
				// by currentYaw into world space and normalized, so only the multiplier sets the
				// magnitude; multiplier 5 gives a force of length 5.
				Vector3 worldForce = VectorEx.LocalToWorldVector(currentYaw, relativeForce).normalized;
				
				force = worldForce * preset.multiplier;
				
				HostController.Instance.host.ResetBallPosition(startPosition, GameTime.local + delayTime, force);
			}
		}
		#endregion
	}
}
