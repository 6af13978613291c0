/*
 * A server-started fever dunk for the ball carrier, which FeverBulldozerMoving switches into.
 * StartDunk plays a one- or two-handed voice line, fills the state with the yaw and root-motion
 * scale toward the rim, and records the ball-release timing. In single play it then publishes the
 * state and sends a shot request. In multiplayer it publishes the state without clip names and
 * then sends the full state immediately. Input stays locked for the clip's length. On failure, or
 * at an animation end not taken by the ceremony handler, control passes to Dribble or
 * CharacterMove.
 */
using UnityEngine;

namespace FB
{
    public class FeverBulldozerDunk : CharacterBehaviour
    {
        /// <summary>
        /// This string serves as both the inventory key and the clip name.
        /// </summary>
        private string _anim = "fever_Bulldozer_dunk";
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.FeverBulldozerDunk;
            }
        }

        public override bool Initialize()
        {
            SetAnimationInventory();
            // This returns true directly, without calling base.Initialize.
            return true;
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                {
                    animationInventory = new AnimationInventory();
                }
                else
                {
                    animationInventory.Reset();
                }
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[0]);
                animationInventory.AddItemToInventory(_anim, _anim, 0u, 1u);
            }
        }

        public override bool CanBehaviour()
        {
            // Ball ownership is the only requirement; there are no game-state or area checks.
            if (!ball.IsOwner(character.charID))
            {
                return false;
            }
            return true;
        }

        public override void OnActionFail(CharacterState characterState)
        {
            // After a brief 0.1-second lock, the character dribbles if it still holds the ball and
            // moves otherwise.
            DisableInputForSeconds(0.1f);
            if (ball.IsOwner(character.charID))
            {
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
            }
            else
            {
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
            }
        }

        public override void OnAnimEvent(string evt)
        {
        }

        public override void OnAnimEnd(string animEnd)
        {
            // CharacterMove follows only when the ceremony handler does not take over the
            // animation end.
            if (!CeremonyOnAnimEnd())
            {
                skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
            }
        }

        public override Vec3 GetRootAnimScale()
        {
            // Only Y and Z are scaled toward the rim, using Vector3.one * 2.
            return (Vec3)animationInventory.CalcScaleValue(rim.position, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ, true);
        }

        private void StartDunk()
        {
            // The check for "twohand" is case-insensitive, because the name is lower-cased first.
            // "fever_Bulldozer_dunk" therefore gives OneHanded.
            MCU.Voice.Type voiceType = !animationInventory.name.ToLower().Contains("twohand") ? MCU.Voice.Type.OneHanded : MCU.Voice.Type.TwoHanded;
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), voiceType);
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.position = (Vec3)position;
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.rootAnimScale = GetRootAnimScale();
            state.collision = false;
            state.lookTarget = 0u;
            state.feverStyle = 0u;
            // The state always reports success; the ball's outcome is decided separately.
            state.success = true;
            float ballOutTime = animationInventory.ballOutTime;
            character.m_fBallOutTime = ballOutTime;
            character.m_fRealBallOutTime = GameTime.local + ballOutTime;
            character.m_fStartShootingTime = GameTime.local;
            if (GameModeHelper.singlePlay)
            {
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                state.targetPosition = (Vec3)GetMoveStopPosition();
                NotifyStateChanged(true);
                // The shot percent is taken with zero for both extra arguments. The request sends
                // ballAnimation.goalIn rather than the rolled success value.
                float shootPercent = stat.GetShootPercent(charBehavID, 0f, 0f);
                bool success = RandomEx.Percent(shootPercent);
                BallAnimation ballAnimation = BallAnimation.Find(BallBehaviour.Type.DUNK, character.stat.level, rim.position, success, shootPercent);
                ball.SendShootRequest(charBehavID, BallBehaviour.Type.DUNK, charID, character.m_fRealBallOutTime, ballAnimation.name, ballAnimation.goalIn, character.m_fRealBallOutTime + ballAnimation.GetLooseBallTime(), stat.shootMarked, false, rim.position, 0f);
            }
            else
            {
                // The clip names are cleared before NotifyStateChanged and restored afterward. The
                // notification therefore carries no clip, while the state sent immediately after
                // it does.
                state.mecanim = null;
                state.charanim = null;
                NotifyStateChanged(true);
                state.charanim = animationInventory.name;
                state.mecanim = animationInventory.name;
                state.targetPosition = (Vec3)GetMoveStopPosition();
                character.SendCharacterStateImmediately(state);
            }
            // In both branches state.mecanim holds the inventory name by this point, so the lock
            // matches the dunk clip.
            DisableInputForSeconds(GetAnimLength(state.mecanim));
        }

        public override void ProcessSingleBehaviour()
        {
            // Only the server starts the dunk; on other peers this call does nothing.
            if (server)
            {
                StartDunk();
            }
        }

        public override void ProcessMultiBehaviour()
        {
            if (server)
            {
                StartDunk();
            }
        }
    }
}
