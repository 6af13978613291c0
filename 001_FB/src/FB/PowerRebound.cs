/*
 * Runs a character's power rebound, a rebound variant built on the Rebound base behaviour.
 * CanBehaviour allows it only when rebounding is enabled and ReboundTimeCheck passes for both the
 * plain and the distance animation. ProcessMultiBehaviour then calls StartPowerRebound, which
 * rechecks success and falls back to StartFailMultiRebound on any failure. On success it fills the
 * shared state, computes its root scale through GetRootAnimScale and sends it at once.
 * OnBallStateChanged knocks down a nearby opposing rebounder when the ball becomes owned through
 * this behaviour. Every method first checks two static Lua functions: m_Hook_* replaces the C#
 * body, while m_Fix_* runs before it and lets it continue.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    // 194955
    public class PowerRebound : Rebound
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get
            { return CharacterBehaviour.ID.PowerRebound; }
        }

        /// <summary>
        /// When set, m_Hook_Initialize supplies the whole result, while m_Fix_Initialize is only
        /// called before the C# body runs; the same pair pattern repeats for every overridable
        /// method in these classes.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize = null;
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
                return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);

            if (m_Fix_Initialize != null)
                m_Fix_Initialize.Call(this);

            // stretch is fixed at 1.08 for this behaviour and assigned before base.Initialize is
            // called.
            stretch = 1.08f;

            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // Builds the inventory once, or rebuilds it in place when reset is true; an existing
            // inventory with reset false is left untouched.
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

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { charBehavID.ToString().ToLower() });

                // Both the normal and the fail category point at the same power_rebound clip, so a
                // failed power rebound does not switch to a different animation.
                animationInventory.AddItemToInventory(Rebound.Type.normal.ToString(), "power_rebound", 0, 1);
                animationInventory.AddItemToInventory(Rebound.Type.fail.ToString(), "power_rebound", 0, 1);     // 191261
            }
        }

        private static LuaInterface.LuaFunction m_Hook_SelectAnimation = null;
        private static LuaInterface.LuaFunction m_Fix_SelectAnimation = null;
        protected override void SelectAnimation()
        {
            if (m_Hook_SelectAnimation != null)
            {
                m_Hook_SelectAnimation.Call(this);
                return;
            }

            if (m_Fix_SelectAnimation != null)
                m_Fix_SelectAnimation.Call(this);

            // With this body type is always normal, so StartPowerRebound keeps the character's own
            // yaw instead of turning to the ball.
            type = Rebound.Type.normal;
        }

        private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale = null;
        private static LuaInterface.LuaFunction m_Fix_GetRootAnimScale = null;
        public override Vec3 GetRootAnimScale()
        {
            if (m_Hook_GetRootAnimScale != null)
                return m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;

            if (m_Fix_GetRootAnimScale != null)
                m_Fix_GetRootAnimScale.Call(this);

            // All three components start at 1; the server path overwrites all of them, the client
            // path only x and z.
            Vector3 scaleValue = Vector3.one;
            // Predicts where the ball will be ballInTime seconds from now, treating it as
            // physics-driven only when the ball currently is.
            Vector3 futureBallPosition = Singleton<Ball>.Instance.PredictPosition(GameTime.local + animationInventory.ballInTime, ball.state.behaviour == BallBehaviour.ID.PHYSICS);
            float futureYaw = animationInventory.CalcYaw(futureBallPosition);

            // Only the server scales against the predicted ball: a successful rebound uses the
            // class scale constants, a failed one a uniform 1.3 base.
            if (server)
            {
                if (state.success)
                    scaleValue = animationInventory.CalcScaleValue(futureBallPosition, futureYaw, new Vector3(SCALE_VALUE, SCALE_Y_VALUE, SCALE_VALUE), AnimationInventory.ScaleOption.XYZ, true);
                else
                    scaleValue = animationInventory.CalcScaleValue(futureBallPosition, futureYaw, Vector3.one * 1.3f, AnimationInventory.ScaleOption.XYZ, true);
            }
            else
            {
                // Clients scale toward the already synchronised state.targetPosition instead of
                // predicting, and keep only the horizontal components.
                Vector3 ballPos = state.targetPosition;
                Vector3 posScale = animationInventory.CalcScaleValueWithOutEvent(ballPos, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.XYZ, false);
                scaleValue.x = posScale.x;
                scaleValue.z = posScale.z;
            }
            // Y never drops below 1.3; a computed 1.1 becomes 1.3, and on clients y starts at 1,
            // so there it always ends as 1.3.
            if (scaleValue.y < 1.3f)
                scaleValue.y = 1.3f;
           
            if (DebugUI.isOn)
                DebugUI.Text("PowerReboundScaleValue", scaleValue);
            return scaleValue;
        }

        private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);

            if (m_Fix_CanBehaviour != null)
                m_Fix_CanBehaviour.Call(this);

            // ReboundTimeCheck reads ReboundAnim, so the name is set to each clip in turn and both
            // timings must pass. ReboundAnim is left as power_rebound_distance afterwards, and
            // StartPowerRebound overwrites it.
            if (!CheckReboundEnable())
                return false;

            ReboundAnim = "power_rebound";
            if (!ReboundTimeCheck())
                return false;

            ReboundAnim = "power_rebound_distance";
            if (!ReboundTimeCheck())
                return false;

            return true;
        }

        private static LuaInterface.LuaFunction m_Hook_OnBallStateChanged = null;
        private static LuaInterface.LuaFunction m_Fix_OnBallStateChanged = null;
        public override void OnBallStateChanged(BallState state)
        {
            if (m_Hook_OnBallStateChanged != null)
            {
                m_Hook_OnBallStateChanged.Call(this, state);
                return;
            }

            if (m_Fix_OnBallStateChanged != null)
                m_Fix_OnBallStateChanged.Call(this, state);

            // Reacts only to ball states produced by a power rebound, and only when the ball
            // becomes OWNED by this character.
            if (state.charBehaviour == charBehavID)
            {
                switch (state.behaviour)
                {
                    case BallBehaviour.ID.OWNED:
                    {
                        // 194955
                        if(ball.IsOwner(character.charID))
                        {
                            // Only the first opposing-team character in this list is examined; the
                            // loop breaks after it whether or not that character was rebounding.
                            List<Character> marking_character = stat.GetMarkingCharacters(character.position, Singleton<Stage>.Instance.rim.position, 360, 3.5f);
                            for (int i = 0; i < marking_character.Count; i++)
                            {
                                if (marking_character[i].team != character.team)
                                {
                                    if(marking_character[i].currentBehaviour.charBehavID == CharacterBehaviour.ID.Rebound)
                                    {
                                        // The shock effect and the knockdown into FalldownAir are
                                        // applied only in single play or outside the main mode.
                                        if(GameModeHelper.singlePlay || GameModeHelper.isNotMainMode)
                                        {
                                            marking_character[i].effect.Play("uiState_shock");
                                            marking_character[i].skill.ProcessFBTransition(CharacterBehaviour.ID.FalldownAir);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    break;
                }
            }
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

            // Input is locked for the length of whatever animation state.mecanim names once
            // StartPowerRebound has finished.
            StartPowerRebound();
            DisableInputForSeconds(GetAnimLength(state.mecanim));
        }

        /// <summary>
        /// 开始力量反弹
        /// </summary>
        private void StartPowerRebound()
        {
            // Counts every attempt, including ones that end in a fail rebound.
            character.nReboundTime += 1;
            SelectAnimation();
            animationInventory.SetCategory(type.ToString());

            // Outside replays the name is taken from the inventory after the category is set; in
            // replays the recorded ReboundAnim is kept here, though it is overwritten again below.
            if (!ReplayManager.isReplayingMode)
            {
                ReboundAnim = animationInventory != null ? animationInventory.name : ReboundAnim;
            }

            PrintLog();
            var start_position = base.transform.position;
            // First failure exit: if rebounding is no longer enabled, the fail rebound starts from
            // the current ground position facing the ball, and no state below is touched.
            success = CheckReboundEnable();

            // 191261
            ReboundAnim = animationInventory.name;

            if (!success)
            {
                StartFailMultiRebound(start_position.YZero(), animationInventory.CalcYaw(ball.position.YZero()), GameTime.local);
                return;
            }

            animStartTime = GameTime.local;
            animStartPosition = start_position.YZero();

            float remainDist       = 0f;
            // CheckIsLongDistance fills remainDist; a value at or beyond
            // MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER turns the attempt into a failure even if the
            // earlier check passed.
            isLongDistance         = CheckIsLongDistance(animStartTime, out remainDist);
            float maxdistance      = Define.MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER;

            if (remainDist >= maxdistance) 
                success = false;

            // check success or fail again.
            if (success)
            {
                // A timing failure also shows the rebound help message for this character, with
                // 300 passed as its argument.
                success = ReboundTimeCheck();

                if (!success)
                {
                    gameManager.ui.plays.playHelper.Show(charID, UIPlayHelper.Category.Rebound, 300);
                }
            }


            // 191261
            if(success)
            {
                // Fever is recovered only for a successful rebound started within 4 units of the
                // ball on the ground plane. In observer mode only the observed character earns it;
                // otherwise only the user or a self deep-learning AI.
                if(Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character tmp = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);

                    if(tmp != null)
                    {
                        if(character == tmp)
						{
                            float distance = Vector3.Distance(start_position.YZero(), ball.position.YZero());
                            if (distance <= 4f)
							{
							    character.skill.fever.Recover(Fever.Action.Rebound);
							}
						}
                    }
                }
                else
                {
                    if(character == Character.user || character.IsSelfDeepLearningAI)
                    {
						float distance = Vector3.Distance(start_position.YZero(), ball.position.YZero());
						if (distance <= 4f)
						{
							character.skill.fever.Recover(Fever.Action.Rebound);
						}
                    }
                }
            }

            if (success)
            {
                // Long-distance rebounds switch to the _distance variant, so power_rebound becomes
                // power_rebound_distance.
                if (isLongDistance)
                    ReboundAnim += "_distance";

                state.behaviour   = charBehavID;
                state.turn        = gameManager.state.turn;
                state.time        = animStartTime;
                state.position    = animStartPosition;
                state.yaw         = type == Rebound.Type.selfish ? animationInventory.CalcYaw(ball.position) : character.yaw;
                state.velocity    = Vector3.zero;
                state.targetVelocity = Vector3.zero;
                // success is set before GetRootAnimScale so the server takes its success scaling
                // branch. The scale also reads animationInventory.ballInTime, so it must be
                // computed before the Reset at the end.
                state.success     = true;
                state.rootAnimScale = GetRootAnimScale();
                state.collision   = false;
                state.lookTarget  = 0;
                state.feverStyle  = animationInventory.feverStyle;
                // Animation names are null while NotifyStateChanged runs and are assigned only
                // afterwards, so they go out with SendCharacterStateImmediately.
                state.mecanim     = null;
                state.charanim    = null;

                character.m_bIsRebound = true;
                character.CharacterStop(character.transform.position);

                animationInventory.SetStateCategory();

                UIStatisticInfo.Text("ballPos", "Rebound Ball Position : " + ball.position);

				// ServerLastestTime carries the seconds since the last shot was received, as
				// recorded in CharacterManager.
				float _fLastShootReceiveTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
                float _fLastShootingTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;

                state.ServerLastestTime = _fLastShootReceiveTime;

                character.m_fBallInTime = animationInventory.ballInTime;
                // Absolute time the ball is expected in hand; a local time of 12.0 with a
                // ballInTime of 0.8 gives 12.8.
                character.m_fRealBallInTime = GameTime.local + animationInventory.ballInTime;
                NotifyStateChanged();

                state.mecanim  = animationInventory.name;
                state.charanim = animationInventory.name;
                state.targetPosition = GetMoveStopPosition();
                
                character.SendCharacterStateImmediately(state);      // 핑의 영향을 최소화하여 돌파반사가 지연되는 경우를 방지한다.
                // Reset comes last because the lines above still read the inventory's name,
                // ballInTime and feverStyle.
                animationInventory.Reset();
            }
            else
            {
                // Second failure exit, reached when the distance or timing check fails; it uses
                // the recorded start position and time rather than the current ones.
                StartFailMultiRebound(animStartPosition, animationInventory.CalcYaw(ball.position.YZero()), animStartTime);
            }
        }
    }
}
