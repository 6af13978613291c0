/*
 * Runs a server-entered defence stuck. Starting it sends a collision packet, then rewrites the
 * character state to a still pose with the "defenseex_normal" animation and announces the change.
 * Once it is active, any triangle change or move input tries to return to CharacterMove. Otherwise
 * Update defers to CharacterMove's circle-input check, except for the ball owner during BallClear.
 * As elsewhere, a non-null static m_Hook_ Lua function replaces a method body, and a non-null
 * m_Fix_ runs before it.
 */
using UnityEngine;

namespace FB
{
	public class StuckDefence : CharacterBehaviour
	{

        private static LuaInterface.LuaFunction m_Hook_Update = null;
        private static LuaInterface.LuaFunction m_Fix_Update;
		/// <summary>
		/// Reused for every StartDefenceStuck call. The four fields it sends are overwritten each
		/// time.
		/// </summary>
		Collision collision = new Collision();
		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.StuckDefence; } }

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
			// Unlike StuckBoxOut, Update has no server check, so this runs whether or not server
			// is set.
			if(Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear && ball.owner == character)
			   return;
			if(CharacterMove.CircleInputTransition(character, gameManager, ball))
				return;
		}

        private static LuaInterface.LuaFunction m_Hook_OnTriangleInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnTriangleInputChanged;
		public override void OnTriangleInputChanged(bool _StuckDeFenceInput)
		{
            if (m_Hook_OnTriangleInputChanged != null)
            {
                m_Hook_OnTriangleInputChanged.Call(this, _StuckDeFenceInput);
                return;
            }
            if (m_Fix_OnTriangleInputChanged != null)
            {
                m_Fix_OnTriangleInputChanged.Call(this, _StuckDeFenceInput);
            }
                // _Input -> true일때 삼각버튼 눌림 상태.
				bool bResult = skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
				if(bResult) return;
		}

        private static LuaInterface.LuaFunction m_Hook_OnMoveInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnMoveInputChanged;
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
			// Every change of move input tries to leave for CharacterMove.
			skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
		}
		
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
		// 스턱조건 체크.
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
			// Entry is allowed only on the server, never while the character's state.behaviour is
			// Receive, and not again while already in StuckDefence.
			if(!server)
				return false;
			if(character.state.behaviour == CharacterBehaviour.ID.Receive)
				return false;
            if (character.currentBehaviour.charBehavID == ID.StuckDefence)
				return false;
			
			return true;
		}

        private static LuaInterface.LuaFunction m_Hook_StartDefenceStuck;
        private static LuaInterface.LuaFunction m_Fix_StartDefenceStuck;
		// 스틱이 나옴.
		public void StartDefenceStuck(uint targetCollisionID)
		{
            if (m_Hook_StartDefenceStuck != null)
            {
                m_Hook_StartDefenceStuck.Call(this, targetCollisionID);
                return;
            }
            if (m_Fix_StartDefenceStuck != null)
            {
                m_Fix_StartDefenceStuck.Call(this, targetCollisionID);
            }
			
			// There is no rebound check here, unlike StartBoxOutStuck, so the packet is sent on
			// every call.
			collision.behaviour = charBehavID;
			collision.targetuid = targetCollisionID;
			collision.ServerStartPos = transform.position;
			collision.ClientDirectionVector = Vector3.zero;
			character.SendCollisionPacket(collision);
			
			character.m_fLastCollideTime = GameTime.local;
			
			// After the packet, the state is rebuilt. Zero velocities and a targetPosition equal
			// to the current position keep the character in place. Time, turn and ServerStartPos
			// are taken at the moment of the stuck.
			string t_strType = "defenseex_normal"; 
			state.mecanim = t_strType;
			// charanim and rootAnimScale are cleared to null, so mecanim is the only animation
			// named.
			state.charanim = null;
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.ServerStartPos = transform.position;
			state.time = GameTime.local;
			state.position = character.transform.position;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.targetPosition = character.transform.position;
			// This is the last step, so every field above is set before the change is announced.
			NotifyStateChanged(true);
		}
		
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
		/// <summary>
		/// Both entry paths start the stuck with target 0.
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
			StartDefenceStuck(0);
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
			StartDefenceStuck(0);
		}
	};
}
