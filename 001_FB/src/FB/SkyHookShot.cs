/*
 * Performs a sky hook shot toward the rim. CanBehaviour allows it only for the ball owner, outside
 * ball clear, and inside an arc around the rim. The multi path builds the character state with the
 * release point and future root position and sends it at once. The single path sends the shoot
 * request itself and then updates the local state. Both derive the release point the same way,
 * from the skyhookshot animation's ball_out event.
 */
using UnityEngine;

namespace FB
{
    /// <summary>
    /// 스카이 훅 슛 (Sky Hook Shot) : 개념은 단순 Behaviour이나 3점 슛이나 2걸음 슛과 같은 개념의 공통 Behaviour
    /// </summary>
    public class SkyHookShot : CharacterBehaviour
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get
            { return CharacterBehaviour.ID.SkyHookShot; }
        }

        private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
        public override bool CanBehaviour()
        { 
            if (m_Hook_CanBehaviour != null)
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);

            if (m_Fix_CanBehaviour != null)
                m_Fix_CanBehaviour.Call(this);

            if (!ball.IsOwner(character.charID))
                return false;

            if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
                return false;
                
            // The arc is centred on the rim on the ground plane, sized by Define.HOOKSHOT_RANGE
            // and HOOKSHOT_HOOK_ARC with 180 as the direction argument; the character must stand
            // inside it.
            if (!VectorEx.PointInArc(rim.position.YZero(), Define.HOOKSHOT_RANGE, Define.HOOKSHOT_HOOK_ARC, 180f, position.YZero()))
                return false;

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
                m_Fix_ProcessMultiBehaviour.Call(this);

            var start_position = base.transform.position;
            string animName = "skyhookshot";

            // The ball_out event gives the ball offset in animation space. Adding the root offset
            // and rotating by the yaw toward the rim from the start position turns it into the
            // world release point.
            CharacterAnimation.Event animEvent = AnimEvent(animName, "ball_out");
            float yaw = VectorEx.Yaw(rim.position - start_position);
            Vector3 ballPosition = animEvent.rootPosition + animEvent.ballPosition;
            ballPosition = VectorEx.LocalToWorldPoint(start_position.YZero(), yaw, ballPosition);

            // A shot taken from three-point range is flagged through isLongPass.
            bool isLongPass = character.IsThreePoint();
            state.isLongPass        = isLongPass;
            state.behaviour         = charBehavID;
            state.turn              = gameManager.state.turn;
            state.time              = GameTime.local;
            state.position          = base.transform.position.YZero();
            state.yaw               = yaw;
            state.velocity          = Vector3.zero;
            state.targetVelocity    = Vector3.zero;
            state.rootAnimScale     = null;
            state.lookTarget        = 0;
            state.collision         = false;
            state.feverStyle        = 0;
            state.shootmarked       = stat.shootMarked;
            state.ballPos           = ballPosition;
            // Root position at ball_out in world space with unit scale, that is, where the
            // character will stand when the ball leaves the hand.
            state.shootfutureposition = AnimationInventory.GetWorldPosWithScale(start_position, animEvent.rootPosition, yaw, Vector3.one);
            
                        
            // NotifyStateChanged sees null animation names. They are set afterwards, so the
            // immediate send carries them together with the stop position, after the input lock
            // has been sized from the clip.
            state.mecanim           = null;
            state.charanim          = null;

            NotifyStateChanged();

            state.mecanim  = animName;
            state.charanim = animName;
            
            DisableInputForSeconds(GetAnimLength(state.mecanim));
            state.targetPosition = GetMoveStopPosition();
            character.SendCharacterStateImmediately(state);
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
                m_Fix_ProcessSingleBehaviour.Call(this);

            string animName = "skyhookshot";
			float yaw       = VectorEx.Yaw(rim.position - position);
            CharacterAnimation.Event animEvent = AnimEvent(animName, "ball_out");

            Vector3 ballPosition = animEvent.rootPosition + animEvent.ballPosition;
            ballPosition = VectorEx.LocalToWorldPoint(position.YZero(), yaw, ballPosition);
            // Single play issues the shoot request directly: a HIGH_SHOT released at the ball_out
            // time from the computed point, counted as a three-pointer when the character is
            // outside the three-point line.
            SendShootRequest(true, new ShootRequest(BallBehaviour.Type.HIGH_SHOT, animEvent.time, !stage.IsInsideThreePointLine(position.YZero()), ballPosition), new BallAnimationSearch(position));
			
            state.behaviour         = charBehavID;
            state.turn              = gameManager.state.turn;
            state.time              = GameTime.local;
            state.position          = position.YZero();
            state.yaw               = yaw;
            state.velocity          = Vector3.zero;
            state.targetVelocity    = Vector3.zero;
            state.mecanim           = animName;
            state.charanim          = animName;
            state.rootAnimScale     = null;
            state.lookTarget        = 0;
            state.collision         = false;
            state.feverStyle        = 0;
            // The state is updated only after the request, and false is passed here, whereas the
            // multi path uses the default.
            NotifyStateChanged(false);
        }
    }
}
