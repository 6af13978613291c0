/*
 * Puts a character into a stun that blocks input for 0.25 s, turns it toward a given character and
 * plays one of three animations chosen by Mode. On the server, if the stunned character holds the
 * ball and the mode is not StealAndCatch, it requests a physics ball launched straight up from 1.5
 * units above its feet. The state is announced locally and, outside single play, also sent at
 * once. ProcessSingleBehaviour and ProcessMultiBehaviour restart the stun with the last stored
 * lookAt target.
 */
using UnityEngine;

namespace FB
{
	public class Stun : CharacterBehaviour
	{
		/// <summary>
		/// Each mode selects the mecanim and charanim name in StartStun: Defalut gives "stun",
		/// DribbleStuck gives "dribble_stuck", and StealAndCatch gives "steal_lost".
		/// </summary>
		public enum Mode
		{
			Defalut,
			DribbleStuck,
			StealAndCatch,
		}
		private Mode mode;
		/// <summary>
		/// Set by StartStun and reused by the Process methods. StartStun reads its position and
		/// charID, so it must be non-null whenever they run.
		/// </summary>
		private Character lookAt;
		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Stun; } }
		/// <summary>
		/// The offset and launch velocity are written into state.ballPos and state.ballVelocity.
		/// The physics request below uses equal literal vectors, so changing one set of values
		/// without the other makes them differ.
		/// </summary>
		public static Vector3 BALL_POSITION = new Vector3(0,1.5f,0);
		public static Vector3 BALL_VELOCITY = new Vector3(0,4,0);

        private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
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
			return true;
		}

        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour = null;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour = null;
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
			// Restarts in Defalut mode with the stored lookAt and ball drop allowed.
			StartStun(lookAt, true, Mode.Defalut, false);
		}

        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour = null;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour = null;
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
			StartStun(lookAt, true, Mode.Defalut, false);
		}


        public void StartStun(Character _lookAtCharacter, bool isballDrop, Stun.Mode _mode = Mode.Defalut , bool isSteal = false)
		{
			DisableInputForSeconds(0.25f);
			mode = _mode;
			lookAt = _lookAtCharacter;
			
			// The ball drops only when all four conditions hold. For example, the owner stunned in
			// DribbleStuck on the server with isballDrop true gives success, while StealAndCatch
			// never does. The result is also stored in state.success.
			bool success = (ball.owner == character && mode != Mode.StealAndCatch && isballDrop && server);
			if (success) {
				// The request is timed 0.1 s after local time.
				ball.SendPhysicsBallRequest(charID, GameTime.local + 0.1f, charBehavID, VectorEx.YZero(position) + new Vector3(0,1.5f,0), new Vector3(0,4,0));
			}

			string t_strMecanim = "stun";
			switch(mode)
			{
				case Mode.Defalut:
					t_strMecanim = "stun";break;
				case Mode.DribbleStuck:
					t_strMecanim = "dribble_stuck";break;
				case Mode.StealAndCatch:
					t_strMecanim = "steal_lost";break;
			}

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.yaw = VectorEx.Yaw(lookAt.position - position);
			state.position = VectorEx.YZero(position);
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.success = success;
			state.ballPos = VectorEx.YZero(position) + BALL_POSITION;
			state.ballVelocity = BALL_VELOCITY;
			state.markTarget = lookAt.charID;
			state.mecanim = t_strMecanim;
			state.charanim = t_strMecanim;
			// targetPosition comes from GetMoveStopPosition, while position is the current
			// position with y set to zero.
			state.targetPosition = GetMoveStopPosition();
			NotifyStateChanged(true);
			
			// Single play skips the immediate send; NotifyStateChanged has already run in both
			// cases.
			if(!GameModeHelper.singlePlay)
				character.SendCharacterStateImmediately(state);
		}
	}
}
