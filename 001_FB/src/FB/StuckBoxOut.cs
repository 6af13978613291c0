/*
 * Runs a character behaviour that the server enters only when the character is not already in it,
 * not in Rebound or ShotBlock, and not playing one of a listed set of rebound, pass, shot or steal
 * animations. Starting it sends a collision packet with the current position and stamps the
 * collide time. While it is active, Update on the server sends a held triangle to Boxout or else
 * Defstance, and otherwise defers to CharacterMove's circle-input check. Releasing triangle
 * returns the character to CharacterMove. Each hooked method first checks two static Lua
 * functions: a set hook replaces the C# body, and a set fix runs before it.
 */
using UnityEngine;

namespace FB
{
    public class StuckBoxOut : CharacterBehaviour
    {
        /// <summary>
        /// When non-null, the hook's Call replaces the whole method body. When the matching m_Fix_
        /// field is non-null, it is called first and the C# code below it still runs. Every hooked
        /// method in this class follows this pattern.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_Update = null;
        private static LuaInterface.LuaFunction m_Fix_Update;
		/// <summary>
		/// A single Collision instance is reused by StartBoxOutStuck. Each call overwrites the four
		/// fields it sets before sending.
		/// </summary>
		Collision collision = new Collision();
		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.StuckBoxOut; } }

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
			// Only the server acts on input here. Elsewhere Update does nothing after the Lua
			// checks.
			if (server)
			{
				// A held triangle always ends this frame's work. For either team the character
				// tries Boxout first and falls back to Defstance, and the return below runs even
				// if neither transition is taken.
				if(triangleInput)
				{
					if(character.IsAttackTeam())
					{
						if(character.skill.ProcessFBTransition(ID.Boxout, false))
							return;
						character.skill.ProcessFBTransition(ID.Defstance, false);
					}else{
						if(character.skill.ProcessFBTransition(ID.Boxout, false))
							return;
						character.skill.ProcessFBTransition(ID.Defstance, false);
					}
					return;
				}
				// During the BallClear game state the ball owner stays in this behaviour, because
				// the circle-input check below is skipped for it.
				if(Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear && ball.owner == character)
			   		return;
				if(CharacterMove.CircleInputTransition(character, gameManager, ball))
					return;
			}
		}
		
        private static LuaInterface.LuaFunction m_Hook_OnTriangleInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnTriangleInputChanged;
		public override void OnTriangleInputChanged(bool _Input)
		{
            if (m_Hook_OnTriangleInputChanged != null)
            {
                m_Hook_OnTriangleInputChanged.Call(this, _Input);
                return;
            }
            if (m_Fix_OnTriangleInputChanged != null)
            {
                m_Fix_OnTriangleInputChanged.Call(this, _Input);
            }
			// Only a release (false) acts, trying to return to CharacterMove. A press needs no
			// handling here because Update polls triangleInput itself every frame.
			if(!_Input)
			{
				skill.ProcessFBTransition(ID.CharacterMove, false);
			}
		}

        private static LuaInterface.LuaFunction m_Hook_OnMoveInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnMoveInputChanged;
		/// <summary>
		/// Apart from the Lua hooks, move input is ignored, so the stick alone cannot take the
		/// character out of this behaviour.
		/// </summary>
		public override void OnMoveInputChanged(UnityEngine.Vector3 _moveInput)
		{
            if (m_Hook_OnMoveInputChanged != null)
            {
                m_Hook_OnMoveInputChanged.Call(this, _moveInput);
                return;
            }
            if (m_Fix_OnMoveInputChanged != null)
            {
                m_Fix_OnMoveInputChanged.Call(this, _moveInput);
            }
		}

        private static LuaInterface.LuaFunction m_Hook_AnimCheck;
        private static LuaInterface.LuaFunction m_Fix_AnimCheck;
		/// <summary>
		/// Returns false if state.mecanim exactly equals any listed animation name and true for
		/// every other name, including null, since == on strings compares by value. For example,
		/// "pass_short" gives false, while a name that only starts with it gives true because
		/// matching is exact. A set hook decides instead: its first return value is converted with
		/// Convert.ToBoolean.
		/// </summary>
		public bool AnimCheck()
		{
            if (m_Hook_AnimCheck != null)
            {
                return System.Convert.ToBoolean(m_Hook_AnimCheck.Call(this)[0]);
            }
            if (m_Fix_AnimCheck != null)
            {
                m_Fix_AnimCheck.Call(this);
            }
			if(state.mecanim == "steal_catch_fever" ||
			   state.mecanim == "driveinfakeback_right" ||
			   state.mecanim == "driveinfakeback_left" ||
			   state.mecanim == "power_boxout" ||
			   state.mecanim == "backstep_quickjumpshot_left" ||
			   state.mecanim == "backstep_quickjumpshot_right" ||
			   state.mecanim == "rebound" ||
			   state.mecanim == "rebound_fail" ||
			   state.mecanim == "power_rebound" ||
			   state.mecanim == "rebound_alleyoop" ||
			   state.mecanim == "rebound_distance" ||
			   state.mecanim == "rebound_strong" ||
			   state.mecanim == "power_rebound_distance" ||
			   state.mecanim == "pass_chest" ||
			   state.mecanim == "pass_nolook_chest" ||
			   state.mecanim == "pass_short" ||
			   state.mecanim == "pass_short_right" ||
			   state.mecanim == "pass_short_left" ||
			   state.mecanim == "pass_alleyoop" ||
			   state.mecanim == "pass_overhead" ||
			   state.mecanim == "pass_back" ||
			   state.mecanim == "pass_arm_back" ||
			   state.mecanim == "pass_back_right" ||
			   state.mecanim == "pass_arm_back_right" ||
			   state.mecanim == "pass_back_left" ||
			   state.mecanim == "pass_arm_back_left" ||
			   state.mecanim == "pass_left" ||
			   state.mecanim == "pass_nolook_chest_left" ||
			   state.mecanim == "pass_right" ||
			   state.mecanim == "pass_nolook_chest_right" ||
			   state.mecanim == "pass_jumpshot_left" ||
			   state.mecanim == "pass_jumpshot_right" ||
			   state.mecanim == "pass_baseball" ||
			   state.mecanim == "fadeaway_lhand" ||
			   state.mecanim == "fadeaway_rhand" ||
			   state.mecanim == "fadeaway" ||
			   state.mecanim == "jumpshot_side_right" ||
			   state.mecanim == "jumpshot_side_left" ||
			   state.mecanim == "jumpshot_quick" ||
			   state.mecanim == "jumpshot_one_hand" ||
			   state.mecanim == "jumpshot" ||
			   state.mecanim == "jumpshot_one_hand_shot")
				return false;
			return true;
		}

        private static LuaInterface.LuaFunction m_Hook_CanBehaviour_1;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour_1;
		// 스턱조건 체크.
		public override bool CanBehaviour()
		{
            if (m_Hook_CanBehaviour_1 != null)
            {
                return System.Convert.ToBoolean(m_Hook_CanBehaviour_1.Call(this)[0]);
            }
            if (m_Fix_CanBehaviour_1 != null)
            {
                m_Fix_CanBehaviour_1.Call(this);
            }
			// The checks run in this order: server only, not already StuckBoxOut, AnimCheck
			// passes, current behaviour is neither Rebound nor ShotBlock, and CheckRebound is
			// false. The first failing check returns false.
			if(!server)
				return false;
            if (character.currentBehaviour.charBehavID == ID.StuckBoxOut)
				return false;
			if(!AnimCheck())
				return false;
            if (character.currentBehaviour.charBehavID == ID.Rebound || character.currentBehaviour.charBehavID == ID.ShotBlock)
				return false;
			if(CheckRebound())
				return false;

			return true;
		}

        private static LuaInterface.LuaFunction m_Hook_CheckRebound_1;
        private static LuaInterface.LuaFunction m_Fix_CheckRebound_1;
		/// <summary>
		/// True when character.state.mecanim is one of seven rebound animation names. CanBehaviour
		/// refuses entry on it, and StartBoxOutStuck returns early on it.
		/// </summary>
		public bool CheckRebound()
		{
            if (m_Hook_CheckRebound_1 != null)
            {
                return System.Convert.ToBoolean(m_Hook_CheckRebound_1.Call(this)[0]);
            }
            if (m_Fix_CheckRebound_1 != null)
            {
                m_Fix_CheckRebound_1.Call(this);
            }
			// This reads character.state, whereas AnimCheck reads this behaviour's state field.
			if(character.state.mecanim == "rebound" ||
				character.state.mecanim == "rebound_fail" ||
				character.state.mecanim == "power_rebound" ||
				character.state.mecanim == "rebound_alleyoop" ||
				character.state.mecanim == "rebound_distance" ||
				character.state.mecanim == "rebound_strong" ||
				character.state.mecanim == "power_rebound_distance" )
			{
				return true;
			}
			return false;
		}

        private static LuaInterface.LuaFunction m_Hook_StartBoxOutStuck;
        private static LuaInterface.LuaFunction m_Fix_StartBoxOutStuck;
		// 스턱.
		public void StartBoxOutStuck(uint targetCollisionID)
		{
            if (m_Hook_StartBoxOutStuck != null)
            {
                m_Hook_StartBoxOutStuck.Call(this, targetCollisionID);
                return;
            }
            if (m_Fix_StartBoxOutStuck != null)
            {
                m_Fix_StartBoxOutStuck.Call(this, targetCollisionID);
            }
			// During a rebound animation nothing is sent, and m_fLastCollideTime keeps its
			// previous value.
			if(CheckRebound())
				return;

			// Only ServerStartPos is written to the state here, and NotifyStateChanged is not
			// called, unlike StuckDefence and StuckPostUp.
			state.ServerStartPos = transform.position;
			
			collision.behaviour = charBehavID;
			// Both callers in this class pass 0 as the target id.
			collision.targetuid = targetCollisionID;
			collision.ServerStartPos = transform.position;
			collision.ClientDirectionVector = Vector3.zero;
			character.SendCollisionPacket(collision);
			
			// The time stamp is written only after the packet has been handed to
			// SendCollisionPacket.
			character.m_fLastCollideTime = GameTime.local;
		}
		
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
		/// <summary>
		/// Both the multi- and single-play entry paths start the stuck with target 0 and apply the
		/// same rebound check.
		/// </summary>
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
			StartBoxOutStuck(0);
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
			StartBoxOutStuck(0);
		}

		/// <summary>
		/// Returns true only when the colliding character's state.behaviour is CharacterMove,
		/// Boxout, StuckBoxOut, Defstance or AutoDefstance; any other behaviour, such as Rebound,
		/// gives false. This override has no Lua hook.
		/// </summary>
		public override bool CheckColliderState(Character _collider)
		{
			if(_collider.state.behaviour == CharacterBehaviour.ID.CharacterMove)
				return true;
			else if(_collider.state.behaviour == CharacterBehaviour.ID.Boxout)
				return true;
			else if(_collider.state.behaviour == CharacterBehaviour.ID.StuckBoxOut)
				return true;
			else if(_collider.state.behaviour == CharacterBehaviour.ID.Defstance)
				return true;
			else if(_collider.state.behaviour == CharacterBehaviour.ID.AutoDefstance)
				return true;
			
			return false;
		}
	};
}
