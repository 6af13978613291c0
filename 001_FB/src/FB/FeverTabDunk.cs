/*
 * Runs a rebound tip dunk for an attacking character while a shot is in the air. CanBehaviour
 * checks the ball state and the timing, then calls CheckTabDunkDist for the distance limits.
 * ProcessSingleBehaviour or ProcessMultiBehaviour then calls StartDunk, which fills the shared
 * state, uses GetRootAnimScale and either requests the ball or sends the state at once. In single
 * play, the "ball_out" animation event turns the caught ball into a dunk shot at the rim. Each
 * override first checks its Lua hook, which replaces the whole body and supplies any return value,
 * and then its Lua fix, which runs before the normal body.
 */
using UnityEngine;

namespace FB
{
    public class FeverTabDunk : CharacterBehaviour
    {
        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_CheckTabDunkDist;
        private static LuaInterface.LuaFunction m_Fix_CheckTabDunkDist;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Fix_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEvent;
        private static LuaInterface.LuaFunction m_Fix_OnAnimEvent;
        private static LuaInterface.LuaFunction m_Hook_StartDunk;
        private static LuaInterface.LuaFunction m_Fix_StartDunk;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale;
        private static LuaInterface.LuaFunction m_Fix_GetRootAnimScale;
        private static LuaInterface.LuaFunction m_Hook_OnCharacterCollision;
        private static LuaInterface.LuaFunction m_Fix_OnCharacterCollision;

        /// <summary>
        /// Used as both the inventory key and the clip name, so it must match the animation
        /// resource.
        /// </summary>
        private string animName = "fever_tabdunk";

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.FeverTabDunk; }
        }

        #region CharacterBehaviour

        /// <summary>
        /// The result of a hook is converted with Convert.ToBoolean, so a hook must return
        /// something convertible as its first value.
        /// </summary>
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }

            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }

            SetAnimationInventory();

            return true;
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // The inventory is built only once unless reset is true; a reset clears the existing
            // instance rather than replacing it.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);
                animationInventory.AddItemToInventory(animName, animName); // full
            }
        }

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

            // Only the attacking team may tip the ball in, and never during a ball clear.
            if (character.IsAttackTeam() == false)
                return false;
            if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
                return false;

            // ball状態.
            if (ball.state.behaviour != BallBehaviour.ID.SHOOT || ball.state.goalIn)
                return false;

            var ballAnimationShoot = BallAnimation.Find(ball.state.animation);
            // The shot must reach the rim; a shot animation with no "RimCollision" event cannot be
            // tipped.
            if (ballAnimationShoot == null || ballAnimationShoot.FindEventLast("RimCollision") == null)
                return false;

            // The training flag skips both the rebound timing check and the distance checks.
            if (TrainingManager.forceSkillAutoPlaySuccess)
                return true;

            BallAnimation.Event rebound = ballAnimationShoot.FindEventLast("Rebound");
            if (rebound == null)
                return false;
            // The rebound moment is the shot start plus the rebound event offset. For example, a
            // shot at 10.0 with rebound at 1.2 gives 11.2, and catching at now 10.5 plus
            // ballInTime 0.5 gives 11.0, which is earlier, so the dunk is refused.
            float ballInTime = ball.state.time + rebound.time;
            float time = GameTime.local + animationInventory.ballInTime;
            if (time < ballInTime)
                return false;

            // 条件確認 - タブダンクでゴールレンジ外飛ばない
            var result = CheckTabDunkDist(animationInventory.ballInTime);
            return result;
        }

        /// <summary>
        /// Every check but the last compares horizontal distances, with Y zeroed, at the moment the
        /// ball would be caught. The first failing limit returns false.
        /// </summary>
        protected bool CheckTabDunkDist(float ballInTime)
        {
            if (m_Hook_CheckTabDunkDist != null)
            {
                return System.Convert.ToBoolean(m_Hook_CheckTabDunkDist.Call(this, ballInTime)[0]);
            }

            if (m_Fix_CheckTabDunkDist != null)
            {
                m_Fix_CheckTabDunkDist.Call(this, ballInTime);
            }

            // Predicts where the ball will be when the character's catch event fires.
            Vector3 predictPosition = ball.PredictPosition(GameTime.local + ballInTime);
            if (predictPosition.y < Define.MIN_BALL_HEIGHT)
                return false;

            float distToRim = Vector3.Distance(position.YZero(), rim.position.YZero());
            // The character must already stand within 4 of the rim and within 1.5 of the ball, and
            // the predicted ball must land within 3 of the rim. A rim distance of 3.5 passes; 4.2
            // fails.
            if (distToRim > 4f)
                return false;

            float distToBall = Vector3.Distance(position.YZero(), ball.position.YZero());
            if (distToBall > 1.5f)
                return false;

            float predictDistToRim = Vector3.Distance(predictPosition.YZero(), rim.position.YZero());
            if (predictDistToRim > 3f)
                return false;

            // Borrows the range of the Rebound behaviour at the predicted point and adds a 0.1
            // margin.
            float enableReboundDist = skill.GetFBBehaviour<Rebound>().GetReboundEnableRange(predictPosition);
            enableReboundDist += 0.1f;

            // Unlike the earlier checks, this keeps the predicted height, so a high ball counts
            // against the reach.
            float predictDist = Vector3.Distance(predictPosition, position.YZero());
            if (predictDist > enableReboundDist)
                return false;

            return true;
        }

        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animEnd);

                return;
            }

            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animEnd);
            }

            // Ceremony handling comes first and ends the method when it reports that it took over.
            if (CeremonyOnAnimEnd())
                return;

            // Clients play the default end handling, while the server moves the character straight
            // back to CharacterMove.
            if (server == false)
                DefaultAnimEnd(animEnd);
            else
                skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
        }

        public override void OnAnimEvent(string evt)
        {
            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(this, evt);

                return;
            }

            if (m_Fix_OnAnimEvent != null)
            {
                m_Fix_OnAnimEvent.Call(this, evt);
            }

            string event_ball_out = "ball_out";
            // The shot is only sent in single play, and only if this character has taken
            // ownership, which StartDunk requested.
            if (GameModeHelper.singlePlay && evt == event_ball_out && ball.IsOwner(character.charID))
            {
                // Looks up a dunk animation toward the rim with the goal forced in and a 100
                // percent rate, then sends it as a shot starting now.
                var ballAnimation = BallAnimation.Find(
                    BallBehaviour.Type.DUNK, character.stat.level, rim.position, true, 100f);
                float shootTime = GameTime.local;
                ball.SendShootRequest(
                    charBehavID,
                    BallBehaviour.Type.DUNK, charID, shootTime, ballAnimation.name, true,
                    shootTime, stat.shootMarked, false, rim.position, 0f);
            }
        }

        public virtual void StartDunk()
        {
            if (m_Hook_StartDunk != null)
            {
                m_Hook_StartDunk.Call(this);

                return;
            }

            if (m_Fix_StartDunk != null)
            {
                m_Fix_StartDunk.Call(this);
            }

            // set state
            state.behaviour = charBehavID;
            state.turn = gameManager.state.turn;
            state.time = GameTime.local;
            // Turns the character to face the rim from its current position.
            state.yaw = (rim.position - position).Yaw();
            state.position = position;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            // Called after position and yaw are set, because the scale is computed toward the rim.
            state.rootAnimScale = GetRootAnimScale();
            state.collision = false;
            state.lookTarget = 0;
            state.feverStyle = 0;
            state.success = true;

            float ballOutTime = animationInventory.ballOutTime;

            character.m_fBallOutTime = ballOutTime;
            // Stores both the offset and the absolute time of the ball release on the character.
            character.m_fRealBallOutTime = GameTime.local + ballOutTime;

            if (GameModeHelper.singlePlay)
            {
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;

                NotifyStateChanged(true);

                // Asks for the ball at the moment the animation's catch event is reached.
                ball.SendOwnBallRequest(charID, GameTime.local + animationInventory.ballInTime, charBehavID);
            }
            else
            {
                // Notifies with no animation names, then fills in the names and the stop position
                // so that only the state sent directly carries them.
                state.mecanim = null;
                state.charanim = null;

                NotifyStateChanged(true);

                state.charanim = animationInventory.name;
                state.mecanim = animationInventory.name;
                state.targetPosition = GetMoveStopPosition();

                // Records the time since the last shoot was received and sends it with the state.
                float diffTime = GameTime.local - charManager.m_fLastShootReceiveTime;
                state.ServerLastestTime = diffTime;
                {
                    character.SendCharacterStateImmediately(state);
                }
            }
        }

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

            StartDunk();
        }

        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);

                return ;
            }

            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }

            StartDunk();
            // Must follow StartDunk, which sets state.mecanim; input stays blocked for the whole
            // dunk clip.
            DisableInputForSeconds(GetAnimLength(state.mecanim));
        }

        public override Vec3 GetRootAnimScale()
        {
            if (m_Hook_GetRootAnimScale != null)
            {
                return m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;
            }

            if (m_Fix_GetRootAnimScale != null)
            {
                m_Fix_GetRootAnimScale.Call(this);
            }

            // Scales the root motion on the Y and Z axes so the dunk reaches the rim, with 1.2
            // given on each axis.
            return animationInventory.CalcScaleValue(
                rim.position, new Vector3(1.2f, 1.2f, 1.2f), AnimationInventory.ScaleOption.YZ);
        }

        public override void OnCharacterCollision(Character other)
        {
            if (m_Hook_OnCharacterCollision != null)
            {
                m_Hook_OnCharacterCollision.Call(this, other);

                return;
            }

            if (m_Fix_OnCharacterCollision != null)
            {
                m_Fix_OnCharacterCollision.Call(this, other);
            }

            // Only the server resolves collisions. During the ceremony, the other character is
            // sent into Fallback.
            if (server == false)
                return;

            if (IsDoingCeremony() == true)
            {
                other.skill.ProcessFBTransition(CharacterBehaviour.ID.Fallback, false);
            }
        }

        #endregion
    }
}
