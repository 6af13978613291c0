/*
 * Runs a basketball character's dribble while it holds the ball. It picks the bouncing hand,
 * switches hands through a change animation, and turns button input into the next behaviour, such
 * as shots, passes, drives or fever skills. StartDribble, ProcessSingleBehaviour and
 * ProcessMultiBehaviour fill the shared character state (behaviour, mecanim, yaw, velocities,
 * target) and publish it with NotifyStateChanged. Each frame, Update first checks through
 * ReactFromSteal whether the ball was lost, then on the server tries transitions in a fixed
 * priority, stopping at the first success. Hand switching takes two steps: CheckHand starts a
 * change animation, and CheckEndChangeHand settles the new relax animation once the clip has
 * played and broadcasts the hand. Most methods can be replaced or preceded by a Lua function held
 * in their paired static fields.
 */
namespace FB
{
    using System;
    using UnityEngine;
    using LuaInterface;

    public class Dribble : CharacterBehaviour
    {
        /// <summary>
        /// Chooses how the circle button picks a shot in Update. Shoot, Layup and Dunk each force
        /// that behaviour, while None, and any value outside the named ones, leave the choice to
        /// stat.SelectBehaviourByPercent.
        /// </summary>
        public enum Cheat
        {
            None,
            Shoot,
            Layup,
            Dunk,
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                // StartDribble and ProcessSingleBehaviour write this value into state.behaviour,
                // so the state they publish always names Dribble.
                return CharacterBehaviour.ID.Dribble;
            }
        }

        /// <summary>
        /// Lua override pair, repeated for most methods below. When the m_Hook_ function is set, it
        /// runs with the same arguments and the C# body is skipped; non-void methods return its
        /// first result, converted to their type. Otherwise a set m_Fix_ function runs first, its
        /// results are ignored, and the C# body continues. Both fields start as null.
        /// </summary>
        static LuaFunction m_Fix_OnEnable;
        static LuaFunction m_Hook_OnEnable = null;
        private void OnEnable()
        {
            if (m_Hook_OnEnable != null)
            {
                m_Hook_OnEnable.Call(this);
                return;
            }
            if (m_Fix_OnEnable != null)
            {
                m_Fix_OnEnable.Call(this);
            }
            // Marks that the character has dribbled since this behaviour was enabled.
            // OnBallStateChanged clears it on the server once another character owns the ball.
            this.dribbled = true;
        }

        static LuaFunction m_Fix_SendHandChange;
        static LuaFunction m_Hook_SendHandChange;
        public void SendHandChange(bool bRightHand)
        {
            if (m_Hook_SendHandChange != null)
            {
                m_Hook_SendHandChange.Call(this, bRightHand);
                return;
            }
            if (m_Fix_SendHandChange != null)
            {
                m_Fix_SendHandChange.Call(this, bRightHand);
            }
            // Every instance stores the hand locally, but only the server goes on to build and
            // send the motion packet.
            this.character.m_bRightHand = bRightHand;
            if (!this.server)
            {
                return;
            }
            // The packet bundles the current yaw, the new hand, the character ID and the game
            // turn. It is sent on the client channel keyed by this character's ID.
            CharacterMotionPacket packet = new CharacterMotionPacket();
            packet.yaw = this.character.state.yaw;
            packet.righthand = bRightHand;
            packet.charID = this.character.charID;
            packet.turn = Singleton<GameManager>.Instance.state.turn;
            Messenger.Send<CharacterMotionPacket>(Message.Channel.CHARACTER_CLIENT(this.charID), packet);
        }

        static LuaFunction m_Fix_CheckAnimLength;
        static LuaFunction m_Hook_CheckAnimLength;
        /// <summary>
        /// Tells whether the current change animation has finished. The clip is checked only when
        /// the previous behaviour was Dribble; from any other behaviour it returns true at once.
        /// Example: with a 0.8 clip started at 10.0, a local time of 10.5 gives 0.5 &lt; 0.8 and
        /// false, while 10.9 gives true.
        /// </summary>
        public bool CheckAnimLength()
        {
            if (m_Hook_CheckAnimLength != null)
            {
                return System.Convert.ToBoolean(m_Hook_CheckAnimLength.Call(this)[0]);
            }
            if (m_Fix_CheckAnimLength != null)
            {
                m_Fix_CheckAnimLength.Call(this);
            }
            if (this.character.m_OldBehaviorID == CharacterBehaviour.ID.Dribble)
            {
                // The clip is looked up by mecanim first and by charanim as a fallback. If neither
                // name is found, it returns false, so the hand change keeps waiting.
                CharacterAnimation animation = CharacterAnimation.Find(this.character.table.bodyShape, this.character.state.mecanim);
                if (animation == null)
                {
                    animation = CharacterAnimation.Find(this.character.table.bodyShape, this.character.state.charanim);
                }
                if (animation == null)
                {
                    return false;
                }
                if (GameTime.local - this.character.m_fStartAniTime < animation.clip.length)
                {
                    return false;
                }
            }
            return true;
        }

        static LuaFunction m_Fix_ChangeDribbleState;
        static LuaFunction m_Hook_ChangeDribbleState;
        /// <summary>
        /// Swaps the dribble animation without leaving the behaviour. Yaw follows the move input
        /// while moving and is kept otherwise. The state time is restamped so the new clip is timed
        /// from now. Velocity and targetVelocity both become moveInput scaled by movement speed
        /// before the state is published with NotifyStateChanged(true).
        /// </summary>
        public void ChangeDribbleState(string StrMecanim)
        {
            if (m_Hook_ChangeDribbleState != null)
            {
                m_Hook_ChangeDribbleState.Call(this, StrMecanim);
                return;
            }
            if (m_Fix_ChangeDribbleState != null)
            {
                m_Fix_ChangeDribbleState.Call(this, StrMecanim);
            }
            float yaw = base.state.yaw;
            yaw = base.character.input.isMoving ? VectorEx.Yaw(this.moveInput) : base.state.yaw;
            this.character.state.yaw = yaw;
            this.character.state.mecanim = StrMecanim;
            this.character.state.time = GameTime.local;
            this.character.state.velocity = moveInput * stat.GetMovementSpeed();
            this.character.state.targetVelocity = moveInput * stat.GetMovementSpeed();
            base.NotifyStateChanged(true);
        }

        static LuaFunction m_Fix_CheckEndChangeHand;
        static LuaFunction m_Hook_CheckEndChangeHand;
        /// <summary>
        /// Completes a hand switch. change_right ends on the left-hand relax animation and reports
        /// the left hand; change_left ends on the right-hand relax animation and reports the right
        /// hand. Each waits on CheckAnimLength, so an unfinished clip keeps the change animation
        /// and a later call retries. Any other mecanim is ignored.
        /// </summary>
        public void CheckEndChangeHand()
        {
            if (m_Hook_CheckEndChangeHand != null)
            {
                m_Hook_CheckEndChangeHand.Call(this);
                return;
            }
            if (m_Fix_CheckEndChangeHand != null)
            {
                m_Fix_CheckEndChangeHand.Call(this);
            }
            if (base.character.state.mecanim == "dribble_run_change_right")
            {
                if (!this.CheckAnimLength())
                {
                    return;
                }
                // The state change comes before SendHandChange so the packet carries the yaw that
                // ChangeDribbleState just wrote to character.state.
                this.ChangeDribbleState("dribble_relax_lhand");
                this.SendHandChange(false);
            }
            else if (base.character.state.mecanim == "dribble_run_change_left")
            {
                if (!this.CheckAnimLength())
                {
                    return;
                }
                this.ChangeDribbleState("dribble_relax_rhand");
                this.SendHandChange(true);
            }
        }

        static LuaFunction m_Fix_OnAnimEnd;
        static LuaFunction m_Hook_OnAnimEnd;
        /// <summary>
        /// Animation-end events only feed the hand-change completion; CheckEndChangeHand ignores
        /// every other mecanim.
        /// </summary>
        public override void OnAnimEnd(string animState)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animState);
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animState);
            }
            this.CheckEndChangeHand();
        }

        static LuaFunction m_Fix_CheckHand;
        static LuaFunction m_Hook_CheckHand;
        /// <summary>
        /// Server-side start of a hand switch. Nothing happens while a change animation is playing,
        /// while the character is not moving, or while its velocity equals m_vOldVelocity. So the
        /// rim-side test runs only when the motion has changed.
        /// </summary>
        private void CheckHand()
        {
            if (m_Hook_CheckHand != null)
            {
                m_Hook_CheckHand.Call(this);
                return;
            }
            if (m_Fix_CheckHand != null)
            {
                m_Fix_CheckHand.Call(this);
            }
            if (base.character.state.mecanim == "dribble_run_change_right" || base.character.state.mecanim == "dribble_run_change_left")
            {
            }
            else
            {
                // Motion is read from state.velocity in single play and from m_vDirection
                // otherwise.
                bool moving = false;
                if (GameModeHelper.singlePlay)
                {
                    if (base.character.state.velocity != Vector3.zero)
                    {
                        moving = true;
                    }
                }
                else if (base.character.m_vDirection != Vector3.zero)
                {
                    moving = true;
                }
                if (moving)
                {
                    if (GameModeHelper.singlePlay)
                    {
                        if (base.character.m_vOldVelocity == (Vector3)base.character.state.velocity)
                        {
                            return;
                        }
                    }
                    else if (base.character.m_vOldVelocity == (Vector3)base.character.state.velocity)
                    {
                        return;
                    }
                    // Arm positions and the rim are flattened to the floor plane, so only
                    // horizontal distance decides the hand.
                    Vector3 lArmPos = this.GetLArmPos();
                    lArmPos.y = 0f;
                    float lArmRimDist = Vector3.Distance(VectorEx.YZero(base.rim.position), lArmPos);
                    Vector3 rArmPos = this.GetRArmPos();
                    rArmPos.y = 0f;
                    float rArmRimDist = Vector3.Distance(VectorEx.YZero(base.rim.position), rArmPos);
                    float armDist = this.GetArmDist();

                    // A switch needs one arm to be farther from the rim than the other by 60% of
                    // the shoulder width. Example: a width of 0.4 gives a margin of 0.24. Left 5.0
                    // against right 4.7 exceeds 4.94, so a right-hand dribble starts change_right;
                    // left 4.9 changes nothing. Small differences near the balance point therefore
                    // cause no switch.
                    float margin = armDist * 0.6f;
                    // With no mecanim yet, change_right starts without a distance check; once
                    // finished, it ends on the left-hand relax animation.
                    if (base.character.state.mecanim == null)
                    {
                        this.ChangeDribbleState("dribble_run_change_right");
                    }
                    else if (lArmRimDist > rArmRimDist + margin)
                    {
                        // Only a right-hand relax dribble turns into change_right; if the ball is
                        // already in the left hand, nothing starts.
                        if (base.character.state.mecanim == "dribble_relax_rhand")
                        {
                            this.ChangeDribbleState("dribble_run_change_right");
                        }
                    }
                    else if (rArmRimDist > lArmRimDist + margin && base.character.state.mecanim == "dribble_relax_lhand")
                    {
                        this.ChangeDribbleState("dribble_run_change_left");
                    }
                }
            }
        }

        static LuaFunction m_Fix_Update;
        static LuaFunction m_Hook_Update;
        /// <summary>
        /// Per-frame driver. Every instance completes due hand changes and reacts to losing the
        /// ball. Only the server runs CheckHand and reads buttons, trying transitions in a fixed
        /// order where the first ProcessFBTransition that returns true ends the frame.
        /// </summary>
        private void Update()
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
            if (server)
            {
                CheckHand();
            }
            // This completion check runs on every instance, not just the server. It fires once
            // elapsed time strictly exceeds the clip length, and CheckEndChangeHand then confirms
            // through CheckAnimLength before switching.
            if (this.character.state.mecanim == "dribble_run_change_right" || this.character.state.mecanim == "dribble_run_change_left")
            {
                CharacterAnimation animation = CharacterAnimation.Find(base.character.table.bodyShape, this.character.state.mecanim);
                if (animation == null)
                {
                    animation = CharacterAnimation.Find(base.character.table.bodyShape, this.character.state.charanim);
                }
                if (animation != null)
                {
                    if (GameTime.local - this.character.m_fStartAniTime > animation.clip.length)
                    {
                        CheckEndChangeHand();
                    }
                }
            }
            // Ball loss outranks all input. ReactFromSteal returns true whenever this character no
            // longer owns the ball, after it has already moved the character into a stun or
            // CharacterMove, so no shot or pass can start without the ball.
            if (ReactFromSteal(character))
            {
                return;
            }
            if (this.server)
            {
                // Server button priority: rectangle first, then triangle for Postup, then fever
                // skills, then circle, then cross. When several buttons are held, the earliest
                // successful transition wins.
                if (RectangleInputTransition(this.character, base.rim.position))
                {
                    return;
                }
                if (base.triangleInput && this.skill.ProcessFBTransition(CharacterBehaviour.ID.Postup, false))
                {
                    return;
                }
                // Fever skills are tried in the listed order. The first whose ProcessFBTransition
                // returns true wins, and the rest are not tried that frame.
                if (base.feverInput)
                {
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverPhantomShot, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverClairvoyanceShot, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverTurnLayup, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverPass, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverChargeShot, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.OverdribbleAndDunk, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.BackstepFastFadeaway, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.SkyHookShot, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.OnemanAlleyoop, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.DriveinFakeJumpShot, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.BackRollTurn, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.ThreePointFreeThrow, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverDoubleClutch, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverWelcomeToFeverCity, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverManualThreepointshot, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverWizSpecialDunk, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverDreamShakelayup, false))
                    {
                        return;
                    }

                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverSpinMove, false))
                    {
                        return;
                    }

                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverForceAlleyoopDunk, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.KillerPass, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverNewbieJumpShot, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverNewbieDunk, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverNewbieDrivein, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverBulldozerMoving, false))
                    {
                        return;
                    }
                    // FeverAceSelection is tried only when the character has that behaviour and
                    // the value from its GetType() has a value.
                    if (skill.GetFBBehaviour<FeverAceSelection>() != null)
                    {
                        if (skill.GetFBBehaviour<FeverAceSelection>().GetType().HasValue == true)
                        {
                            if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverAceSelection, false))
                            {
                                return;
                            }
                        }
                    }
                }
                if (base.circleInput)
                {
                    // During BallClear the circle button ends the frame, so the cross check below
                    // is also skipped.
                    if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
                    {
                        return;
                    }
                    // UnderBasketDunk and then MikanDrill get the first chance, before the
                    // training replay and the ordinary Dunk, Layup or Shoot choice.
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.UnderBasketDunk, false))
                    {
                        return;
                    }
                    if (!GameModeHelper.singlePlay)
                    {
                        if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.MikanDrill, false))
                        {
                            return;
                        }
                    }
                    else if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.MikanDrill, false))
                    {
                        return;
                    }
                        // In training playback, a recorded DoubleClutch or LayupFakePass replays
                        // as a Layup, and a recorded DirectDunk or Tenacity replays as a Dunk. If
                        // that transition fails, or the recording holds another ID, control falls
                        // through to the cheat switch.
                        if (GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.GetRecorderMode() == Recorder.Mode.Play)
                        {
                            switch(Singleton<GameManager>.Instance.trainingManager.GetRecorderID()) 
                            {
                                case CharacterBehaviour.ID.DoubleClutch:
                                case CharacterBehaviour.ID.LayupFakePass:
                                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.Layup, true))
                                    {
                                        return;
                                    }
                                    break;
                                case CharacterBehaviour.ID.DirectDunk:
                                case CharacterBehaviour.ID.Tenacity:
                                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, true))
                                    {
                                        return;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }

                    // Without a cheat, stat.SelectBehaviourByPercent picks one of Dunk, Layup and
                    // Shoot. If the chosen transition fails, execution moves on to the
                    // cross-button check.
                    switch (this.cheat)
                    {
                        case Cheat.None:
                            {
                                if (this.skill.ProcessFBTransition(base.stat.SelectBehaviourByPercent(new CharacterBehaviour.ID[]
						    {
							    CharacterBehaviour.ID.Dunk,
							    CharacterBehaviour.ID.Layup,
							    CharacterBehaviour.ID.Shoot
						    }), true))
                                {
                                    return;
                                }
                                break;
                            }
                        case Cheat.Shoot:
                            {
                                if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, true))
                                {
                                    return;
                                }
                                break;
                            }
                        case Cheat.Layup:
                            {
                                if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.Layup, true))
                                {
                                    return;
                                }
                                break;
                            }
                        case Cheat.Dunk:
                            {
                                if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, true))
                                {
                                    return;
                                }
                                break;
                            }
                        default:
                            {
                                if (this.skill.ProcessFBTransition(base.stat.SelectBehaviourByPercent(new CharacterBehaviour.ID[]
						    {
							    CharacterBehaviour.ID.Dunk,
							    CharacterBehaviour.ID.Layup,
							    CharacterBehaviour.ID.Shoot
						    }), true))
                                {
                                    return;
                                }
                                break;
                            }

                    }
                }
                // Passing is skipped entirely while giveMeTheBall_Pass is set.
                if (base.crossInput && !base.character.giveMeTheBall_Pass)
                {
                    // A new pass is refused while the previous one is still releasing. Example: a
                    // pass started at 20.0 with m_fBallOutTime 0.4 gives, at 20.3, 0.3 < 0.4, so
                    // the frame ends; at 20.5, DirectPass and then Pass are tried. A zero or
                    // negative value in either field turns this wait off.
                    if (base.character.m_fStartPassTime > 0f && base.character.m_fBallOutTime > 0f)
                    {
                        if (GameTime.local - base.character.m_fStartPassTime < base.character.m_fBallOutTime)
                        {
                            return;
                        }
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.DirectPass, false))
                    {
                        return;
                    }
                    if (this.skill.ProcessFBTransition(CharacterBehaviour.ID.Pass, false))
                    {
                        return;
                    }
                }
            }
        }

        static LuaFunction m_Fix_RectangleInputTransition;
        static LuaFunction m_Hook_RectangleInputTransition;
        /// <summary>
        /// Maps the rectangle button to a transition; it is static so it can run for any character
        /// and rim position. While moving, a ReceiveAndRun buff is tried first, then the move
        /// direction is compared with the direction to the rim. Standing still tries AlleyoopPass.
        /// It returns true only when a transition was taken.
        /// </summary>
        public static bool RectangleInputTransition(Character character, Vector3 rimPosition)
        {
            if (m_Hook_RectangleInputTransition != null)
            {
                return System.Convert.ToBoolean(m_Hook_RectangleInputTransition.Call(character, rimPosition)[0]);
            }
            if (m_Fix_RectangleInputTransition != null)
            {
                m_Fix_RectangleInputTransition.Call(character, rimPosition);
            }
            if (character.input.rectangle)
            {
                if (character.input.isMoving)
                {
                    if (character.skill.hasReceiveBuff && character.skill.ProcessFBTransition(CharacterBehaviour.ID.ReceiveAndRun, false))
                    {
                        return true;
                    }
                    Vector3 lhs = rimPosition - character.position;
                    // Example: a signed angle of 90 or -90 degrees (moving across the line to the
                    // rim) tries Drivein. 170 or -160 (moving away) tries CrossoverBack. 20
                    // (moving toward the rim) tries nothing and returns false. Exactly 45 lies in
                    // the Drivein band; exactly -45 and -135 lie in neither.
                    float angle = VectorEx.SignedAngle(VectorEx.YZero(lhs), character.input.move, Vector3.up);
                    if ((angle >= 45f && angle < 135f) || (angle > -135f && angle < -45f))
                    {
                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Drivein, false))
                        {
                            return true;
                        }
                    }
                    else if ((angle >= 135f && angle <= 180f) || (angle < -135f && angle > -180f))
                    {
                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.CrossoverBack, false))
                        {
                            return true;
                        }
                    }
                }
                else if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.AlleyoopPass, false))
                {
                    return true;
                }
            }
            return false;
        }

        static LuaFunction m_Fix_OnCharacterCollision;
        static LuaFunction m_Hook_OnCharacterCollision;
        /// <summary>
        /// Apart from the Lua pair, an actual collision does nothing in this behaviour.
        /// </summary>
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
        }

        static LuaFunction m_Fix_OnPredictCharacterCollision;
        static LuaFunction m_Hook_OnPredictCharacterCollision;
        /// <summary>
        /// On the server, if PredictCharacterCollision sees contact coming with an opposing
        /// defender in Defstance, the move input is zeroed so the dribbler stops short.
        /// </summary>
        public override void OnPredictCharacterCollision(Character other)
        {
            if (m_Hook_OnPredictCharacterCollision != null)
            {
                m_Hook_OnPredictCharacterCollision.Call(this, other);
                return;
            }
            if (m_Fix_OnPredictCharacterCollision != null)
            {
                m_Fix_OnPredictCharacterCollision.Call(this, other);
            }
            if (server)
            {
                if (character.input.isMoving && other.team != character.team && other.state.behaviour == CharacterBehaviour.ID.Defstance && PredictCharacterCollision(other))
                {
                    character.input.move = Vector3.zero;
                }
            }
        }

        static LuaFunction m_Fix_OnBallStateChanged;
        static LuaFunction m_Hook_OnBallStateChanged;
        /// <summary>
        /// When given a new ball state on the server, losing ownership clears dribbled. Gaining the
        /// ball does not set it; only OnEnable does.
        /// </summary>
        private void OnBallStateChanged(BallState ballState)
        {
            if (m_Hook_OnBallStateChanged != null)
            {
                m_Hook_OnBallStateChanged.Call(this, ballState);
                return;
            }
            if (m_Fix_OnBallStateChanged != null)
            {
                m_Fix_OnBallStateChanged.Call(this, ballState);
            }
            if (server)
            {
                if (!this.ball.IsOwner(this.charID))
                {
                    this.dribbled = false;
                }
            }
        }

        static LuaFunction m_Fix_OnMoveInputChanged;
        static LuaFunction m_Hook_OnMoveInputChanged;
        /// <summary>
        /// A move-input change is handled by re-running the base ProcessBehaviour; the _moveInput
        /// argument is only passed on to the Lua functions.
        /// </summary>
        public override void OnMoveInputChanged(Vector3 _moveInput)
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
            ProcessBehaviour();
        }

        /// <summary>
        /// Restarts the dribble with the hand already held in rhand; isNotify is forwarded to
        /// NotifyStateChanged.
        /// </summary>
        public void StartDribble(bool isNotify = false)
        {
            this.StartDribble(this.rhand, isNotify);
        }

        static LuaFunction m_Fix_ProcessSingleBehaviour;
        static LuaFunction m_Hook_ProcessSingleBehaviour;
        /// <summary>
        /// Single-behaviour entry. It resets rhand to true and keeps the current mecanim when
        /// already dribbling with one set, including a change animation in progress, so a switch is
        /// not cut off. Otherwise GetDribbleAnim picks the relax animation by rim side.
        /// </summary>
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
            this.rhand = true;
            string StrMecanim = null;
            float yaw = base.state.yaw;
            yaw = base.character.input.isMoving ? VectorEx.Yaw(this.moveInput) : base.state.yaw;
            if (base.character.state.behaviour == CharacterBehaviour.ID.Dribble)
            {
                if (base.character.state.mecanim == "dribble_run_change_right" || base.character.state.mecanim == "dribble_run_change_left")
                {
                    StrMecanim = this.character.state.mecanim;
                }
                else if (base.character.state.mecanim != null)
                {
                    StrMecanim = this.character.state.mecanim;
                }
                else
                {
                    StrMecanim = GetDribbleAnim();
                }
            }
            else if (base.character.state.behaviour == CharacterBehaviour.ID.Keep)
            {
                StrMecanim = GetDribbleAnim();
            }
            else
            {
                StrMecanim = GetDribbleAnim();
            }

            // Unlike StartDribble, this sets only targetVelocity, flattens the position to y = 0,
            // plans no move target and sends no dribble packet.
            base.state.behaviour = charBehavID;
            base.state.turn = Singleton<GameManager>.Instance.state.turn;
            base.state.time = GameTime.local;
            base.state.position = VectorEx.YZero(base.position);

            base.state.targetVelocity = moveInput * stat.GetMovementSpeed();

            base.state.yaw = yaw;
            base.state.mecanim = StrMecanim;

            base.state.charanim = null;
            base.state.rootAnimScale = null;
            // Clearing charanim, rootAnimScale, lookTarget and feverStyle drops values left by the
            // previous behaviour.
            base.state.lookTarget = 0u;
            base.state.collision = true;
            base.state.feverStyle = 0u;
            base.NotifyStateChanged(false);
        }

        static LuaFunction m_Fix_GetRArmPos;
        static LuaFunction m_Hook_GetRArmPos;
        /// <summary>
        /// World position of the right upper-arm bone, found by this fixed path under the model.
        /// The model must have this hierarchy: FindChild gives null for a missing path, and reading
        /// position would then throw.
        /// </summary>
        public Vector3 GetRArmPos()
        {
            if (m_Hook_GetRArmPos != null)
            {
                return (Vector3)m_Hook_GetRArmPos.Call(this)[0];
            }
            if (m_Fix_GetRArmPos != null)
            {
                m_Fix_GetRArmPos.Call(this);
            }
            return base.character.model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm").position;
        }

        static LuaFunction m_Fix_GetLArmPos;
        static LuaFunction m_Hook_GetLArmPos;
        /// <summary>
        /// Left-arm counterpart of GetRArmPos, with the same hierarchy requirement.
        /// </summary>
        public Vector3 GetLArmPos()
        {
            if (m_Hook_GetLArmPos != null)
            {
                return (Vector3)m_Hook_GetLArmPos.Call(this)[0];
            }
            if (m_Fix_GetLArmPos != null)
            {
                m_Fix_GetLArmPos.Call(this);
            }
            return base.character.model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm").position;
        }

        static LuaFunction m_Fix_GetArmDist;
        static LuaFunction m_Hook_GetArmDist;
        /// <summary>
        /// Horizontal shoulder width, used to scale the 60% hand-switch margin in CheckHand and
        /// GetDribbleAnim. Each call looks up both bones again.
        /// </summary>
        public float GetArmDist()
        {
            if (m_Hook_GetArmDist != null)
            {
                return System.Convert.ToSingle(m_Hook_GetArmDist.Call(this)[0]);
            }
            if (m_Fix_GetArmDist != null)
            {
                m_Fix_GetArmDist.Call(this);
            }
            Vector3 rArmPos = this.GetRArmPos();
            rArmPos.y = 0f;
            Vector3 lArmPos = this.GetLArmPos();
            lArmPos.y = 0f;
            return Vector3.Distance(rArmPos, lArmPos);
        }

        static LuaFunction m_Fix_GetDribbleAnim;
        static LuaFunction m_Hook_GetDribbleAnim;
        /// <summary>
        /// Picks the relax animation for the hand farther from the rim. The default follows rhand.
        /// When one arm is farther from the rim by more than 60% of the shoulder width, that arm's
        /// hand wins and character.m_bRightHand is set to match.
        /// </summary>
        public string GetDribbleAnim()
        {
            if (m_Hook_GetDribbleAnim != null)
            {
                return System.Convert.ToString(m_Hook_GetDribbleAnim.Call(this)[0]);
            }
            if (m_Fix_GetDribbleAnim != null)
            {
                m_Fix_GetDribbleAnim.Call(this);
            }
            string result;
            if (this.rhand)
            {
                result = "dribble_relax_rhand";
            }
            else
            {
                result = "dribble_relax_lhand";
            }
            Vector3 lArmPos = this.GetLArmPos();
            lArmPos.y = 0f;
            float lArmRimDist = Vector3.Distance(VectorEx.YZero(base.rim.position), lArmPos);
            Vector3 rArmPos = this.GetRArmPos();
            rArmPos.y = 0f;
            float rArmRimDist = Vector3.Distance(VectorEx.YZero(base.rim.position), rArmPos);
            float armDist = this.GetArmDist();
            // Example: a width of 0.5 gives a margin of 0.3. Left 6.0 against right 5.6 exceeds
            // 5.9, so the left hand is chosen. Left 5.8 keeps the rhand default and leaves
            // m_bRightHand unchanged.
            float margin = armDist * 0.6f;
            if (lArmRimDist > rArmRimDist + margin)
            {
                result = "dribble_relax_lhand";
                this.character.m_bRightHand = false;
            }
            else if (rArmRimDist > lArmRimDist + margin)
            {
                result = "dribble_relax_rhand";
                this.character.m_bRightHand = true;
            }
            return result;
        }

        static LuaFunction m_Fix_SetDribbleMove;
        static LuaFunction m_Hook_SetDribbleMove;
        /// <summary>
        /// Seeds movement toward state.targetPosition, which callers must set first. The old
        /// m_vDirection is saved into ClientDirectionVector before it is replaced by the normalized
        /// direction to the target.
        /// </summary>
        private void SetDribbleMove()
        {
            if (m_Hook_SetDribbleMove != null)
            {
                m_Hook_SetDribbleMove.Call(this);
                return;
            }
            if (m_Fix_SetDribbleMove != null)
            {
                m_Fix_SetDribbleMove.Call(this);
            }
            base.state.ClientDirectionVector = this.character.m_vDirection;
            base.state.ServerStartPos = base.transform.position;
            base.character.state.success = false;
            base.character.m_vStart = base.transform.position;
            base.character.m_vDirection = Vector3.Normalize(base.state.targetPosition - base.transform.position);
            // A target at, or within a tiny distance of, the current position makes
            // Vector3.Normalize return zero. The character is then stopped in place with
            // CollideStop and the target is snapped to the current position.
            if (base.character.m_vDirection.x == 0f && base.character.m_vDirection.y== 0f && base.character.m_vDirection.z == 0f)
            {
                base.state.targetPosition = base.transform.position;
                this.character.CollideStop(base.transform.position);
                base.character.state.position = base.transform.position;
            }
            else
            {
                this.character.m_bInter = true;
                base.character.state.position = base.transform.position;
                base.character.m_vDest = (Vector3)base.state.targetPosition;
                base.character.m_vCurPos = base.transform.position;
            }
            // Both branches end with state.position, m_vDest and m_vCurPos taken from the current
            // transform and target, and m_bInter true.
            base.character.state.position = base.transform.position;
            base.character.m_vDest = (Vector3)base.state.targetPosition;
            base.character.m_vCurPos = base.transform.position;
            base.character.m_bInter = true;
        }

        /// <summary>
        /// Full dribble start, used by ProcessMultiBehaviour and the public overload. The previous
        /// behaviour is read before state.behaviour is overwritten, because it decides both the
        /// animation and whether a packet is sent.
        /// </summary>
        private void StartDribble(bool _rhand, bool isNotify)
        {
            CharacterBehaviour.ID behaviour = base.character.state.behaviour;
            base.character.m_bZMoveCollide = false;
            this.rhand = _rhand;
            string StrMecanim = null;
            float yaw = base.state.yaw;
            yaw = base.character.input.isMoving ? VectorEx.Yaw(this.moveInput) : base.state.yaw;

            // m_bDribbleSet is a one-shot flag. When set, it is cleared and GetDribbleAnim picks
            // the animation afresh, even if the character was already dribbling.
            if (base.character.m_bDribbleSet)
            {
                base.character.m_bDribbleSet = false;
                StrMecanim = GetDribbleAnim();     
            }
            else if (behaviour == CharacterBehaviour.ID.Dribble)
            {
                // Already dribbling: the current mecanim is kept so a running change or relax
                // animation carries on; only a null mecanim is re-chosen.
                if (base.character.state.mecanim == "dribble_run_change_right" || base.character.state.mecanim == "dribble_run_change_left")
                {
                    StrMecanim = base.character.state.mecanim;
                }
                else if (base.character.state.mecanim != null)
                {
                    StrMecanim = base.character.state.mecanim;
                }
                else
                {
                    StrMecanim = GetDribbleAnim();
                }
            }
            else
            {
                StrMecanim = GetDribbleAnim();

            }
            base.state.behaviour = charBehavID;
            base.state.turn = Singleton<GameManager>.Instance.state.turn;
            base.state.time = GameTime.local;
            base.state.position = base.transform.position;
            base.state.velocity = moveInput * stat.GetMovementSpeed();
            base.state.targetVelocity = moveInput * stat.GetMovementSpeed();

            base.state.yaw = yaw;
            base.state.mecanim = StrMecanim;
            base.state.charanim = null;
            base.state.rootAnimScale = null;
            base.state.lookTarget = 0u;
            base.state.collision = true;
            base.state.feverStyle = 0u;
            base.state.success = false;
            base.state.packetindex = base.character.packetindex;
            // The target is predicted from the position and the velocities just set, with a last
            // argument of 1. It must come after them and before SetDribbleMove reads it.
            base.state.targetPosition = this.positioner.GetPredictedPosition(this.position, this.state.velocity, this.state.targetVelocity, 1f);

            // Coming out of DribbleCollision or Stuck, the move is seeded but
            // RapidSendDribblePacket is not called; from any other behaviour both run. In
            // AttackReady with m_bReset, the target is first bounded by the Stage's ZBoundStage
            // using the three-point line tests, when a Stage exists.
            if (behaviour != CharacterBehaviour.ID.DribbleCollision && behaviour != CharacterBehaviour.ID.Stuck)
            {
                if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady && Singleton<GameManager>.Instance.m_bReset)
                {
                    if (Singleton<Stage>.Instance)
                    {
                        base.state.targetPosition = Singleton<Stage>.Instance.ZBoundStage(this.character, base.state.targetPosition, base.positioner.IsInsideThreePointLine, base.positioner.IsOutsideThreePointLine);
                    }
                    this.SetDribbleMove();
                    this.character.RapidSendDribblePacket();
                }
                else
                {
                    this.SetDribbleMove();
                    this.character.RapidSendDribblePacket();
                }
            }
            else
            {
                this.SetDribbleMove();
            }
            // Publishing comes last so the notified state already holds the new target, direction
            // and animation.
            base.NotifyStateChanged(isNotify);
        }

        static LuaFunction m_Fix_CanBehaviour;
        static LuaFunction m_Hook_CanBehaviour;
        /// <summary>
        /// Decides whether dribbling may begin now. An active DribbleCollision animation must
        /// finish first. After receive_overhead, Drivein or Crossover in multiplayer, starting is
        /// allowed once the character has stopped within 0.05 of m_vDest; otherwise it waits for
        /// the clip. If no clip is found for either name, the wait is skipped.
        /// </summary>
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
            if (base.character.state.behaviour == CharacterBehaviour.ID.DribbleCollision)
            {
                CharacterAnimation animation = CharacterAnimation.Find(base.character.table.bodyShape, this.character.state.mecanim);
                if (animation == null)
                {
                    animation = CharacterAnimation.Find(base.character.table.bodyShape, this.character.state.charanim);
                }
                float elapsed = GameTime.local - this.character.m_fStartAniTime;
                if (animation != null && elapsed < animation.clip.length)
                {
                    return false;
                }
            }
            if (base.character.state.mecanim == "receive_overhead" || base.character.state.behaviour == CharacterBehaviour.ID.Drivein || base.character.state.behaviour == CharacterBehaviour.ID.Crossover)
            {
                if (!GameModeHelper.singlePlay)
                {
                    float destDistance = Vector3.Distance(base.transform.position, this.character.m_vDest);
                    if (this.character.m_vDirection.x == 0f && this.character.m_vDirection.y == 0f && this.character.m_vDirection.z == 0f && destDistance < 0.05f)
                    {
                        return true;
                    }
                    CharacterAnimation animation = CharacterAnimation.Find(base.character.table.bodyShape, this.character.state.mecanim);
                    if (animation == null)
                    {
                        animation = CharacterAnimation.Find(base.character.table.bodyShape, this.character.state.charanim);
                    }
                    // Example: a 1.2 clip with 0.7 elapsed, while still moving or more than 0.05
                    // from m_vDest, returns false; at 1.3 elapsed it returns true.
                    float elapsed = GameTime.local - this.character.m_fStartAniTime;
                    if (animation != null && elapsed < animation.clip.length)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        static LuaFunction m_Fix_ProcessMultiBehaviour;
        static LuaFunction m_Hook_ProcessMultiBehaviour;
        /// <summary>
        /// Multiplayer entry: a full StartDribble with the current hand, published with
        /// NotifyStateChanged(false).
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
            this.StartDribble(false);
        }

        static LuaFunction m_Fix_CharacterCollision;
        static LuaFunction m_Hook_CharacterCollision;
        /// <summary>
        /// True when this moving character overlaps an opponent on the floor plane and is heading
        /// at them within 85 degrees. Example: radii 0.5 and 0.4 give a limit of 0.9. At distance
        /// 0.8 with the opponent 30 degrees off the move input it returns true; at 100 degrees,
        /// false.
        /// </summary>
        public bool CharacterCollision(Character other)
        {
            if (m_Hook_CharacterCollision != null)
            {
                return System.Convert.ToBoolean(m_Hook_CharacterCollision.Call(this, other)[0]);
            }
            if (m_Fix_CharacterCollision != null)
            {
                m_Fix_CharacterCollision.Call(this, other);
            }
            if (base.character.input.isMoving && other.team != base.character.team)
            {
                if (Vector3.Distance(VectorEx.YZero(other.position), VectorEx.YZero(this.position)) < other.radius + base.character.radius)
                {
                    Vector3 to = other.position - this.position;
                    to.y = 0f;
                    if (Vector3.Angle(moveInput, to) < 85f)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        static LuaFunction m_Fix_PredictCharacterCollision;
        static LuaFunction m_Hook_PredictCharacterCollision;
        /// <summary>
        /// Looks ahead for contact with an opposing defender in Defstance. The defender must lie
        /// strictly between STUCK_ANGLE (45) and 85 degrees from the move input. The move must also
        /// point against the defender's facing, meaning a negative dot product with its forward
        /// vector.
        /// </summary>
        public bool PredictCharacterCollision(Character other)
        {
            if (m_Hook_PredictCharacterCollision != null)
            {
                return System.Convert.ToBoolean(m_Hook_PredictCharacterCollision.Call(this, other)[0]);
            }
            if (m_Fix_PredictCharacterCollision != null)
            {
                m_Fix_PredictCharacterCollision.Call(this, other);
            }
            if (base.character.input.isMoving && other.team != base.character.team && other.state.behaviour == CharacterBehaviour.ID.Defstance)
            {
                float distance = Vector3.Distance(VectorEx.YZero(other.position), VectorEx.YZero(this.position));
                // Squared-distance limit: 4·r_other² + r_self² + 0.2, where 0.2 is
                // CHANGE_ANI_OFFSET × 20. With both radii 0.5 this is 1.0 + 0.25 + 0.2 = 1.45, so
                // contact is predicted inside a distance of about 1.2.
                float threshold = 4f * other.radius * other.radius + base.character.radius * base.character.radius + Dribble.CHANGE_ANI_OFFSET * 20f;

                if (distance * distance < threshold)
                {
                    Vector3 to = other.position - this.position;
                    to.y = 0f;
                    float angle = Vector3.Angle(moveInput, to);
                    if (angle > Dribble.STUCK_ANGLE && angle < 85f && Vector3.Dot(this.moveInput, other.transform.forward) < 0f)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        static LuaFunction m_Fix_ReactFromSteal;
        static LuaFunction m_Hook_ReactFromSteal;
        /// <summary>
        /// Handles losing the ball; it is static so any character can be checked. While the
        /// character still owns the ball it returns false and does nothing. Otherwise it always
        /// returns true, either after starting a Stun against the current owner or after requesting
        /// CharacterMove.
        /// </summary>
        public static bool ReactFromSteal(Character character)
        {
            if (m_Hook_ReactFromSteal != null)
            {
                return System.Convert.ToBoolean(m_Hook_ReactFromSteal.Call(character)[0]);
            }
            if (m_Fix_ReactFromSteal != null)
            {
                m_Fix_ReactFromSteal.Call(character);
            }
            Ball ball2 = Singleton<Ball>.Instance;
            if (!ball2.IsOwner(character.charID))
            {
                Character byID = Character.GetByID(ball2.state.charID);
                if (byID != null && !GameModeHelper.singlePlay)
                {
                    // In multiplayer, the steal kind comes from flags on the character, checked in
                    // the order m_Steal, m_StealCatch, m_MoveSteal. Each flag is cleared when
                    // used, so one steal stuns only once. Basic training of Steal forces m_Steal
                    // first.
                    if (GameModeHelper.isBasicTraining && Singleton<GameManager>.Instance.basicTrainingManager.currentTrainingBehaviour.charBehavID == CharacterBehaviour.ID.Steal)
                    {
                        character.m_Steal = true;
                    }
                    if (character.m_Steal)
                    {
                        character.skill.GetFBBehaviour<Stun>().StartStun(byID, false, Stun.Mode.Defalut, true);
                        character.m_Steal = false;
                        return true;
                    }
                    else if (character.m_StealCatch)
                    {
                        character.skill.GetFBBehaviour<Stun>().StartStun(byID, false, Stun.Mode.StealAndCatch, true);
                        character.m_StealCatch = false;
                        return true;
                    }
                    else if (character.m_MoveSteal)
                    {
                        character.skill.GetFBBehaviour<Stun>().StartStun(byID, false, Stun.Mode.Defalut, true);
                        character.m_MoveSteal = false;
                        return true;
                    }
                }
                else if (byID != null && GameModeHelper.singlePlay)
                {
                    // In single play, the kind is read from the ball state's charBehaviour
                    // instead, and no flags are read or cleared.
                    switch (ball2.state.charBehaviour)
                    {
                        case CharacterBehaviour.ID.Steal:
                            character.skill.GetFBBehaviour<Stun>().StartStun(byID, false, Stun.Mode.Defalut, true);
                            return true;
                        case CharacterBehaviour.ID.StealAndCatch:
                            character.skill.GetFBBehaviour<Stun>().StartStun(byID, false, Stun.Mode.StealAndCatch, true);
                            return true;
                        case CharacterBehaviour.ID.MoveSteal:
                            character.skill.GetFBBehaviour<Stun>().StartStun(byID, false, Stun.Mode.Defalut, true);
                            return true;
                    }
                }
                // Reached when no stun started, including when no owner is found by ID. The
                // CharacterMove result is ignored, and true is still returned.
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                return true;
            }
            return false;
        }

        private const float BIG_HAND_OFFSET = 0.5f;

        private const float SMALL_HAND_OFFSET = 0.3f;

        /// <summary>
        /// Multiplied by 20 in PredictCharacterCollision, adding 0.2 to the squared-distance limit.
        /// </summary>
        private const float CHANGE_ANI_OFFSET = 0.01f;

        /// <summary>
        /// Lower bound of the angle window in PredictCharacterCollision; defenders closer than this
        /// to straight ahead are not reported.
        /// </summary>
        private const float STUCK_ANGLE = 45f;

        private const float MOVE_LIMIT_DIST = 0.1f;

        private const float LIMIT_LATENCY = 0.15f;

        /// <summary>
        /// Default hand for GetDribbleAnim. The private StartDribble sets it, and
        /// ProcessSingleBehaviour resets it to true. It is separate from character.m_bRightHand,
        /// which GetDribbleAnim and SendHandChange update with the hand actually chosen.
        /// </summary>
        private bool rhand = true;

        /// <summary>
        /// Read by Update's circle-button switch to force or leave free the shot type.
        /// </summary>
        public Cheat cheat;

        /// <summary>
        /// Set to true in OnEnable and cleared on the server once the ball has another owner.
        /// </summary>
        public bool dribbled;
    }
}
