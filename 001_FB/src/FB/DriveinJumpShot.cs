/*
 * Runs the jump shot that follows a drive-in, with a static hook/fix pair guarding each entry
 * point. An assigned hook replaces the method, and an assigned fix runs before the C# body.
 * CanBehaviour checks only the court area. Both Process entry points lead to StartDriveinJumpShot,
 * which picks the clip on the dribbling side, works out where the ball leaves the hand, sends the
 * shot in single play and fills the post-state. OnAnimEnd returns the character to CharacterMove
 * unless a ceremony takes over, and CalculateProbability turns mentor stats into a shooting
 * percent.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace FB
{
    public class DriveinJumpShot : CharacterBehaviour
    {
        public override ID charBehavID { get { return ID.DriveinJumpShot; } }

        static LuaFunction m_Fix_Initialize = null;
        static LuaFunction m_Hook_Initialize = null;

        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }

            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }

            SetAnimationInventory();
            return base.Initialize();
        }
        /// <summary>
        /// Creates the inventory when absent, or clears and refills it when reset is requested.
        /// Below level 5 the last argument is 1, and from level 5 up it is 2.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                //Create new anim inventory
                if (animationInventory == null)
                {
                    animationInventory = new AnimationInventory();
                }
                else
                {
                    animationInventory.Reset();
                }

                //Initialize

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.LeftAndRight);
                //Set up anim inventory

                if (level < 5)
                {
                    animationInventory.AddItemToInventory(charBehavID.ToString(), charBehavID.ToString().ToLower(), 0, 1);
                }
                else
                {
                    animationInventory.AddItemToInventory(charBehavID.ToString(), charBehavID.ToString().ToLower(), 0, 2);
                }
            }
        }

        static LuaFunction m_Hook_CanBehaviour = null;
        static LuaFunction m_Fix_CanBehaviour = null;

        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }

            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }

            // Only the area test decides; possession is not checked here.
            return IsWithinCorrectArea();
        }

        static LuaFunction m_Hook_ProcessSingleBehaviour = null;
        static LuaFunction m_Fix_ProcessSingleBehaviour = null;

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

            StartDriveinJumpShot();
        }

        static LuaFunction m_Hook_ProcessMultiBehaviour = null;
        static LuaFunction m_Fix_ProcessMultiBehaviour = null;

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

            StartDriveinJumpShot();
        }

        static LuaFunction m_Hook_StartDriveinJumpShot = null;
        static LuaFunction m_Fix_StartDriveinJumpShot = null;

        void StartDriveinJumpShot()
        {
            if (m_Hook_StartDriveinJumpShot != null)
            {
                m_Hook_StartDriveinJumpShot.Call(this);
                return;
            }

            if (m_Fix_StartDriveinJumpShot != null)
            {
                m_Fix_StartDriveinJumpShot.Call(this);
            }

            animationInventory.SetCategory(charBehavID.ToString(), skill.GetFBBehaviour<Drivein>().bLeftDribble);

            // Player input is blocked for one second once the shot starts.
            DisableInputForSeconds(1f);

            float yaw = (rim.position - position).Yaw();

            //Client에서 BallMoment위치를 갱신한다. 
            CharacterAnimation.Event ballOutEvent = AnimEvent(animationInventory.name, "ball_out");
            // The release point is the ball_out event's root offset plus the ball's offset from
            // it, in animation space. It is then placed in the world from the flattened position
            // and the rim-facing yaw, and finally bounded by the stage along Z.
            Vector3 ballPosition = ballOutEvent.rootPosition + ballOutEvent.ballPosition;
            ballPosition = VectorEx.LocalToWorldPoint(position.YZero(), yaw, ballPosition);
            ballPosition = Singleton<Stage>.Instance.ZBoundStage(character, ballPosition, false);

            if (GameModeHelper.singlePlay)
            {
                // A shot taken from outside the three-point line is flagged as long.
                SendShootRequest(true, new ShootRequest(BallBehaviour.Type.RANGE_SHOOT, ballOutEvent.time, !Singleton<Stage>.Instance.IsInsideThreePointLine(position.YZero()), ballPosition), new BallAnimationSearch(ballPosition));
            }

            //Set post-state
            state.behaviour = ID.DriveinJumpShot;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            // This is computed the same way as the local yaw above, so the state and the ball
            // placement agree.
            state.yaw = (rim.position - position).Yaw();

            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;

            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;

            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            // Collision stays off while the shot plays.
            state.collision = false;
            state.feverStyle = 0;
            // This is where the root will be at the ball_out event, placed with unit scale from
            // the same position and yaw as the ball.
            state.shootfutureposition = AnimationInventory.GetWorldPosWithScale(position, ballOutEvent.rootPosition, yaw, Vector3.one);
            state.targetPosition = GetMoveStopPosition();

            // Multiplayer also carries ball position and marking in the state and sets release
            // timing on the character. For example, local time 5.0 plus a 0.8 ball_out time gives
            // a real release at 5.8.
            if (!GameModeHelper.singlePlay)
            {
                state.shootmarked = stat.shootMarked;
                state.ballPos = ballPosition;

                character.CharacterStop(character.transform.position);

                character.m_fBallOutTime = ballOutEvent.time;
                character.m_fRealBallOutTime = GameTime.local + ballOutEvent.time;

                animationInventory.SetStateCategory();
            }
            NotifyStateChanged(false);
        }


        static LuaFunction m_Hook_OnAnimEnd = null;
        static LuaFunction m_Fix_OnAnimEnd = null;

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

            // A ceremony that handles the animation end skips the default move back to
            // CharacterMove.
            if(CeremonyOnAnimEnd())
            {
                return;
            }
            skill.ProcessFBTransition(ID.CharacterMove);
        }

        static LuaFunction m_Hook_CalculateProbability = null;
        static LuaFunction m_Fix_CalculateProbability = null;

        protected override float CalculateProbability()
        {
            if (m_Hook_CalculateProbability != null)
            {
                // An assigned hook's first return value becomes the percent directly.
                return Convert.ToSingle(m_Hook_CalculateProbability.Call(this)[0]);
            }

            if (m_Fix_CalculateProbability != null)
            {
                m_Fix_CalculateProbability.Call(this);
            }

            float prb = character.GetApplySpecificStat(MentorBehaviour.ID.DriveinJumpshotPrb, 0);
            float abs = character.GetApplySpecificStat(MentorBehaviour.ID.DriveinJumpshotAbs, 0);
            float percent = stat.GetShootPercent(charBehavID, prb, abs);

            return percent;
        }
    }
}
