/*
 * Runs a screen stuck against the nearest character. StartStuckScreen turns the character toward
 * that character and stops it, records the collider's id and an end time two seconds after the
 * collider's animation start, and announces the state with the "stuck_screen" animation. Update
 * tries to return to CharacterMove once more than 0.5 s have passed since this character's own
 * m_fStartAniTime. Entry is never refused without a hook, and move input is ignored.
 */
using UnityEngine;

namespace FB
{
    public class StuckScreen : CharacterBehaviour
	{
		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.StuckScreen; } }

        private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }
			// With no hook set, entry is always allowed, and there is no server check.
			return true;
		}

        private static LuaInterface.LuaFunction m_Hook_Update;
        private static LuaInterface.LuaFunction m_Fix_Update;
		void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }
			// Measured from this character's m_fStartAniTime. For example, with a start of 12.0,
			// at 12.6 the delta is 0.6 and CharacterMove is tried; the attempt repeats every frame
			// until it succeeds.
			float t_fDeltaTime = GameTime.local - character.m_fStartAniTime;
			if(t_fDeltaTime > 0.5f)
			{
				skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
			}
		}	
		
		/// <summary>
		/// Empty and without Lua hooks, so move input cannot end the screen stuck.
		/// </summary>
		public override void OnMoveInputChanged(UnityEngine.Vector3 _moveInput)
		{
		}

        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
		public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
			// Without a closest character there is nothing to face, so neither entry path starts
			// the stuck.
			if(character.positioner.closestChar != null)
				StartStuckScreen(character.positioner.closestChar);
		}

        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
		public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
			if(character.positioner.closestChar != null)
				StartStuckScreen(character.positioner.closestChar);
		}

        public void StartStuckScreen(Character collider)
		{
			character.m_uScreenTargetID = collider.charID;
			// This reduces to collider.m_fStartAniTime + 2. With a collider start of 30.0 and a
			// local time of 30.4, it is 30.4 + 1.6 = 32.0, regardless of the current time apart
			// from float rounding.
			character.m_fEndScreenTime = GameTime.local + (collider.m_fStartAniTime + 2-GameTime.local);
			
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			// Position and targetPosition are the current position with y set to zero, and both
			// velocities are zero, so the character holds still while the yaw points toward the
			// collider.
			state.position = VectorEx.YZero(position);
			state.yaw = VectorEx.Yaw(collider.position - position);
			
			state.targetVelocity = Vector3.zero;
			state.velocity = Vector3.zero;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.collision = true;
			
			state.mecanim = "stuck_screen";
			
			state.charanim = "stuck_screen";
			
			state.targetPosition = VectorEx.YZero(position);
			character.CharacterStop(position);
			
			// Passes false to NotifyStateChanged, where the other stuck behaviours pass true.
			NotifyStateChanged(false);
		}
	};
}
