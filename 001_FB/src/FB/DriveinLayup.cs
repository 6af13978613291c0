/*
 * Runs the drive-in layup. CanBehaviour checks position around the rim, possession, team and game
 * phase, and both Process entry points call StartDriveinLayup. Starting picks the clip for the rim
 * side the character stands on. It asks GetRootAnimScale for a scale that stretches the clip
 * toward a ball target found through the Layup behaviour, and from the scaled ball_out event works
 * out the release point. The server rolls make-or-miss inside GetRootAnimScale, while other copies
 * reuse the scale already in the state. As elsewhere, each entry point honours a static hook/fix
 * pair.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace FB
{
    public class DriveinLayup : CharacterBehaviour
    {
        public override ID charBehavID
        {
            get { return ID.DriveinLayup; }
        }

        public BallAnimation ballAnim;
        /// <summary>
        /// Holds the ball_out event of the clip chosen by the last start.
        /// </summary>
        public CharacterAnimation.Event ballOut;
        /// <summary>
        /// Rim-facing yaw set at each start and used to place the ball in the world.
        /// </summary>
        public float yaw;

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
        /// Below level 5 the last argument to AddItemToInventory is 1, and from level 5 up it is 2.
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

        static LuaFunction m_Hook_GetRootAnimScale = null;
        static LuaFunction m_Fix_GetRootAnimScale = null;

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

            BallAnimation searchedBallAnimation;

            // Distance is measured flat, with both points at Y zero, and it chooses between the
            // near and far layup types.
            float dist = Vector3.Distance(rim.position.YZero(), character.position.YZero());
            var isNear = FB.Define.IsInNearLayupDist(dist);

            // Each server call draws a fresh random make result from the shot percent, so two
            // calls can pick different ball animations.
            if (server == true)
            {
                float ballOutPercent = GetShootPercent();
                bool makePercent = RandomEx.Percent(ballOutPercent);

                searchedBallAnimation = BallAnimation.Find(BallBehaviour.GetLayupType(isNear), character.stat.level, position, makePercent, ballOutPercent);
            }
            else
            {
                // Non-server copies return the scale received in the state and never roll their
                // own result.
                return state.rootAnimScale;
            }

            // Near layups pass 0.4 and far ones 0.5 to the Layup target lookup.
            var convertDist = (isNear ? 0.4f : 0.5f);

            Vector3 ballTargetPosition = (character.skill.GetFBBehaviour<Layup>()).GetLayupTargetPosition(searchedBallAnimation, convertDist);
            // The scale is computed on the Y and Z axes toward the ball target.
            Vector3 animScale = animationInventory.CalcScaleValue(ballTargetPosition, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ, true);

            return animScale;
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

            if(CeremonyOnAnimEnd())
            {
                return;
            }
            skill.ProcessFBTransition(ID.CharacterMove);
        }

        static LuaFunction m_Hook_GetShootPercent = null;
        static LuaFunction m_Fix_GetShootPercent = null;

        /// <summary>
        /// This is virtual, so a subclass can supply its own percent. Missing mentor bonuses count
        /// as 0.
        /// </summary>
        public virtual float GetShootPercent()
        {
            if (m_Hook_GetShootPercent != null)
            {
                return Convert.ToSingle(m_Hook_GetShootPercent.Call(this)[0]);
            }

            if (m_Fix_GetShootPercent != null)
            {
                m_Fix_GetShootPercent.Call(this);
            }

            float prb = character.GetApplySpecificStat(MentorBehaviour.ID.DriveinLayupPrb, 0);
            float abs = character.GetApplySpecificStat(MentorBehaviour.ID.DriveinLayupAbs, 0);
            float percent = stat.GetShootPercent(charBehavID, prb, abs);

            return percent;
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

            // The character must be inside the 3.5-radius arc around the rim and outside the
            // zero-radius one. If not, nothing else is checked.
            bool isCorrectArea = VectorEx.PointInArc(rim.position.YZero(), 3.5f, 180f, 180f, character.position.YZero());
            isCorrectArea &= !VectorEx.PointInArc(rim.position.YZero(), 0f, 180f, 180f, character.position.YZero());

            if (!isCorrectArea)
            {
                return false;
            }
            else
            {
                if (!ball.IsOwner(character.charID))
                {
                    return false;
                }

                // Characters other than USER_ORIGINAL and AI_TRAINING may lay up only for the
                // attacking team. Those two types skip the team check.
                if (character.charType != CharacterType.USER_ORIGINAL
                    && character.charType != CharacterType.AI_TRAINING
                    && character.team != Singleton<GameManager>.Instance.state.attackTeam)
                {
                    return false;
                }

                // No layup is allowed while the game is in the BallClear phase.
                if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
                {
                    return false;
                }
            }

            return true;
        }

        static LuaFunction m_Hook_StartDriveinLayup = null;
        static LuaFunction m_Fix_StartDriveinLayup = null;

        void StartDriveinLayup()
        {
            if (m_Hook_StartDriveinLayup != null)
            {
                m_Hook_StartDriveinLayup.Call(this);
                return;
            }

            if (m_Fix_StartDriveinLayup != null)
            {
                m_Fix_StartDriveinLayup.Call(this);
            }
            float dist = Vector3.Distance(position.YZero(), rim.position.YZero());
            var isNear = FB.Define.IsInNearLayupDist(dist);
            // Standing left of or level with the rim's x picks the left clip. With the rim at x =
            // 0, a character at -1 or at 0 gets left, and one at 1 gets right.
            bool bLeft = position.x <= Singleton<Stage>.Instance.rim.position.x;
            animationInventory.SetCategory(charBehavID.ToString(), bLeft);
            yaw = (rim.position - position).Yaw();
            state.behaviour = charBehavID;

            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GetTime();
            state.position = position.YZero();

            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = (rim.position.YZero() - character.position.YZero()).Yaw();
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            // This must be set before the ball_out position below, which is scaled by it. On the
            // server this call also fixes the make-or-miss roll for this start.
            state.rootAnimScale = GetRootAnimScale();
            state.targetPosition = GetMoveStopPosition();

            //다음 블럭이 실행되기전에 참조할 ball_out 이벤트의 정보를 저장합니다.
            ballOut = AnimEvent(animationInventory.name, "ball_out");
            //공이 머무르는 시간 보정
            Vector3 ballPos = ballOut.ballPositionAnimSpaceWithScale(state.rootAnimScale);
            Vector3 ballPosition = VectorEx.LocalToWorldPoint(position.YZero(), yaw, ballPos);
            float time = GetTime() + ballOut.time;
            state.ballPos = ballPosition;

            // Single play publishes the state first and then sends the request, using the near or
            // far layup type and a long-shot flag of false.
            if (GameModeHelper.singlePlay)
            {
                NotifyStateChanged(false);
                SendShootRequest(true, new ShootRequest(BallBehaviour.GetLayupType(isNear), ballOut.time, false, ballPosition), new BallAnimationSearch(position));
            }
            else
            {
                //Client에서 Draggable 입력의 못받도록 합니다. 
                DisableInputForSeconds(GetAnimLength(animationInventory.name));
                state.forceAnimPlay = false;
                // Release timing on the local clock: with local time 3.0 and ball_out at 0.5, the
                // real release is 3.5.
                character.m_fBallOutTime = ballOut.time;
                character.m_fRealBallOutTime = GameTime.local + ballOut.time;
                animationInventory.SetStateCategory();


                // Multiplayer sends the state to this character's client channel before the
                // general change notification.
                Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);


                NotifyStateChanged(false);
            }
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

            StartDriveinLayup();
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

            StartDriveinLayup();
        }
    }
}
