/*
 * Runs a post-up stuck that switches the character to Dribble a little over 0.1 seconds after
 * triangle is released. OnTriangleInputChanged tracks the button in isTrianglePressed and stores
 * the release time on the character. The server's Update waits until that time plus 0.1 s has
 * passed and then, if triangle is still up, tries Dribble. Move input leaves at once. Starting the
 * behaviour sets and announces the state before sending a collision packet, and static
 * m_Hook_/m_Fix_ Lua functions replace or precede each hooked C# body when set.
 */
using UnityEngine;

namespace FB
{
    public class StuckPostUp : CharacterBehaviour
    {
        private static LuaInterface.LuaFunction m_Hook_Update = null;
        private static LuaInterface.LuaFunction m_Fix_Update;
		Collision collision = new Collision();
		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.StuckPostUp; } }
		/// <summary>
		/// Starts true, so Update does nothing until a release has been seen through
		/// OnTriangleInputChanged(false).
		/// </summary>
		bool isTrianglePressed = true;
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
			if(server && !isTrianglePressed)
			{
				// For example, a release at 10.00 stores m_fPostUpPressTime = 10.00. At 10.05
				// diffTime is 9.95, which is not greater, so it waits. At 10.12 diffTime is 10.02,
				// and the triangle check runs.
				float diffTime = GameTime.local - 0.1f;
				if(diffTime > character.m_fPostUpPressTime)
				{
					// If triangle is held again by then, isTrianglePressed goes back to true and
					// the pending switch is dropped until the next release. A Dribble transition
					// that fails is tried again on the next frame.
					if(!triangleInput)
					{
						if(skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false))
							return;
					}else{
						isTrianglePressed = true;
					}
				}
			}
		}
		
        private static LuaInterface.LuaFunction m_Hook_OnTriangleInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnTriangleInputChanged;
		public override void OnTriangleInputChanged(bool Input)
		{
            if (m_Hook_OnTriangleInputChanged != null)
            {
                m_Hook_OnTriangleInputChanged.Call(this, Input);
                return;
            }
            if (m_Fix_OnTriangleInputChanged != null)
            {
                m_Fix_OnTriangleInputChanged.Call(this, Input);
            }
			// OnTriangleInputChanged true -> 버튼 눌림.
			isTrianglePressed = Input;
			// Only a release stamps the time; a press leaves m_fPostUpPressTime untouched.
			if(!Input) {
				character.m_fPostUpPressTime = GameTime.local;
			}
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
			// Move input always tries to leave this behaviour: the ball owner goes to Dribble, and
			// anyone else goes to CharacterMove.
			if(ball.owner == character) {
				skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
			}else {
				skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
			}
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
			// Entry is allowed only on the server and not while already in StuckPostUp.
			if(!server) return false;
            if (character.currentBehaviour.charBehavID == ID.StuckPostUp)
				return false;
			return true;
		}

        private static LuaInterface.LuaFunction m_Hook_StartPostUpStuck;
        private static LuaInterface.LuaFunction m_Fix_StartPostUpStuck;
		public void StartPostUpStuck(uint targetCollisionID)
		{
            if (m_Hook_StartPostUpStuck != null)
            {
                m_Hook_StartPostUpStuck.Call(this, targetCollisionID);
                return;
            }
            if (m_Fix_StartPostUpStuck != null)
            {
                m_Fix_StartPostUpStuck.Call(this, targetCollisionID);
            }
			// Here the state is set and announced before the collision packet is sent, which is
			// the reverse of StartDefenceStuck's order.
			state.behaviour = charBehavID;
			state.ServerStartPos = transform.position;
			NotifyStateChanged(true);
			
			collision.behaviour = charBehavID;
			collision.targetuid = targetCollisionID;
			collision.ServerStartPos = transform.position;
			collision.ClientDirectionVector = Vector3.zero;
			character.SendCollisionPacket(collision);
			
			character.m_fLastCollideTime = GameTime.local;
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
			StartPostUpStuck(0);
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
			StartPostUpStuck(0);
		}
	}
}
