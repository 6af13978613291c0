/*
 * Switches the ball collider to the Ring physic material for 0.3 seconds whenever it touches or
 * enters anything tagged Player, then switches it back to Base. Awake publishes the instance
 * through a static field, and OnCollisionEnter also records that a collision of any kind happened.
 */
using UnityEngine;
using System.Collections;

using LuaInterface;

namespace FB
{
	public class BallShootSimulator : MonoBehaviour {
		public static BallShootSimulator Instance = null;

		public PhysicMaterial Base;
		public PhysicMaterial Ring;

		public SphereCollider collidr;

		static LuaFunction m_Hook_Awake;
		static LuaFunction m_Fix_Awake;
		static LuaFunction m_Hook_OnTriggerEnter;
		static LuaFunction m_Fix_OnTriggerEnter;
		static LuaFunction m_Hook_Chack;
		static LuaFunction m_Fix_Chack;

		private void Awake() {
			if(m_Hook_Awake != null) { m_Hook_Awake.Call(new object[]{this}); return; }
			if(m_Fix_Awake != null) m_Fix_Awake.Call(new object[]{this});
			
			Instance = this;
		}

		public bool m_ballCollision;
		
		/// <summary>
		/// Unlike the other handlers, this one checks no Lua hook.
		/// </summary>
		private void OnCollisionEnter(UnityEngine.Collision other) {
			m_ballCollision = true;
			if (other.transform.tag=="Player") {
				collidr.material = Ring;
				// Restarting the coroutine by name lets repeated contacts extend the 0.3 second
				// window from the latest contact instead of stacking timers.
				StopCoroutine("Chack");
				StartCoroutine("Chack");
			}
		}

		private void OnTriggerEnter(Collider other) {
			if(m_Hook_OnTriggerEnter != null) { m_Hook_OnTriggerEnter.Call(new object[]{this, other}); return; }
			if(m_Fix_OnTriggerEnter != null) m_Fix_OnTriggerEnter.Call(new object[]{this, other});
			
			if (other.tag=="Player") {
				collidr.material = Ring;
				StopCoroutine("Chack");
				StartCoroutine("Chack");
			}
		}

		private IEnumerator Chack() {
			if(m_Hook_Chack != null) { m_Hook_Chack.Call(new object[]{this}); yield break; }
			if(m_Fix_Chack != null) m_Fix_Chack.Call(new object[]{this});
			
			yield return new WaitForSeconds (0.3f);
			collidr.material = Base;
			 yield return null;
		}
	}
}
