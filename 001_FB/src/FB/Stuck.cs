/*
 * Runs a "Stuck" character behaviour: a pause after a collision that holds the character in place
 * until input or a steal moves it into another behaviour. StartStuck first checks for an open shot
 * or pass window, a playing rebound clip, the current behaviour and a list of blocked animations,
 * then writes a fresh state and sends a collision packet and a state message. While stuck, Update
 * calls SetStuckDribbleTransition when the character owns the ball and SetMoveTransition when it
 * does not. Each of these tries candidate behaviours in a fixed order through
 * skill.ProcessFBTransition and stops at the first that succeeds, so the order sets priority.
 * Every method except StartStuck first checks a static Lua pair: a non-null Hook replaces the C#
 * body, and a non-null Fix runs before it.
 */
namespace FB {
    using LuaInterface;
    using UnityEngine;
    
    
    public class Stuck : CharacterBehaviour {
        
        /// <summary>
        /// Picks the shot that circle input forces in SetStuckDribbleTransition; None, and any
        /// value outside the enum, lets stat.SelectBehaviourByPercent choose among Dunk, Layup and
        /// Shoot.
        /// </summary>
        public Stuck.Cheat cheat;
        
        /// <summary>
        /// Each method has a Hook/Fix pair of static Lua functions. When the Hook is non-null the
        /// method calls it with the same arguments and returns at once, converting its first result
        /// to bool where the method returns bool. When only the Fix is non-null it is called and
        /// the C# body still runs. The fields are static, so every Stuck instance shares them.
        /// </summary>
        private static LuaFunction m_Hook_TriangleInputTransition;
        
        private static LuaFunction m_Fix_TriangleInputTransition;
        
        private static LuaFunction m_Hook_RectangleInputTransition;
        
        private static LuaFunction m_Fix_RectangleInputTransition;
        
        private static LuaFunction m_Hook_ReactFromSteal;
        
        private static LuaFunction m_Fix_ReactFromSteal;
        
        private static LuaFunction m_Hook_RectangleInputTransition_1;
        
        private static LuaFunction m_Fix_RectangleInputTransition_1;
        
        private static LuaFunction m_Hook_SetStuckDribbleTransition;
        
        private static LuaFunction m_Fix_SetStuckDribbleTransition;
        
        private static LuaFunction m_Hook_SetMoveTransition;
        
        private static LuaFunction m_Fix_SetMoveTransition;
        
        private static LuaFunction m_Hook_Update;
        
        private static LuaFunction m_Fix_Update;
        
        private static LuaFunction m_Hook_OnMoveInputChanged;
        
        private static LuaFunction m_Fix_OnMoveInputChanged;
        
        private static LuaFunction m_Hook_AnimCheck;
        
        private static LuaFunction m_Fix_AnimCheck;
        
        private static LuaFunction m_Hook_CanBehaviour;
        
        private static LuaFunction m_Fix_CanBehaviour;
        
        private static LuaFunction m_Hook_CheckRebound_1;
        
        private static LuaFunction m_Fix_CheckRebound_1;
        
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        
        private static LuaFunction m_Fix_ProcessSingleBehaviour;

        /// <summary>
        /// One Collision object per instance; StartStuck overwrites each field it uses before
        /// passing it to SendCollisionPacket.
        /// </summary>
        private Collision collision = new Collision();
        
        public enum Cheat {
            
            None,
            
            Shoot,
            
            Layup,
            
            Dunk,
        }

        /// <summary>
        /// StartStuck writes this ID into state.behaviour and collision.behaviour, and CanBehaviour
        /// compares currentBehaviour against it to refuse re-entry.
        /// </summary>
        public override CharacterBehaviour.ID charBehavID {
            get {
                return CharacterBehaviour.ID.Stuck;
            }
        }

        /// <summary>
        /// Handles triangle input when the character does not hold the ball. Boxout is tried first
        /// and Defstance is the fallback; the attack-team branch and the other branch try the same
        /// two in the same order. Returns false when the character owns the ball or triangle is not
        /// pressed.
        /// </summary>
        public bool TriangleInputTransition() {
            if ((m_Hook_TriangleInputTransition != null)) {
                return System.Convert.ToBoolean(m_Hook_TriangleInputTransition.Call(this)[0]);
            }
            if ((m_Fix_TriangleInputTransition != null)) {
                m_Fix_TriangleInputTransition.Call(this);
            }
            if (ball.owner == character) {
                return false;
            }
            if (triangleInput) {
                if (character.IsAttackTeam()) {
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.Boxout)) {
                        return true;
                    }
                    return skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance);
                }
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Boxout)) {
                    return true;
                }
                return skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance);
            }
            return false;
        }

        /// <summary>
        /// Handles rectangle input without the ball. Chipout comes first whenever CanFBBehaviour
        /// allows it. Otherwise an attacker tries OffenceScreen, a defender tries AutoDefstance
        /// while someone holds the ball, and with no owner Chipout is tried through
        /// ProcessFBTransition. Each branch returns that transition's result directly, with no
        /// further fallback.
        /// </summary>
        public bool RectangleInputTransition() {
            if ((m_Hook_RectangleInputTransition != null)) {
                return System.Convert.ToBoolean(m_Hook_RectangleInputTransition.Call(this)[0]);
            }
            if ((m_Fix_RectangleInputTransition != null)) {
                m_Fix_RectangleInputTransition.Call(this);
            }
            if (ball.owner == character) {
                return false;
            }
            if (rectangleInput) {
                if (character.skill.CanFBBehaviour(CharacterBehaviour.ID.Chipout)) {
                    return skill.ProcessFBTransition(CharacterBehaviour.ID.Chipout);
                }
                if (character.IsAttackTeam()) {
                    return skill.ProcessFBTransition(CharacterBehaviour.ID.OffenceScreen);
                }
                if ((ball.owner != null)) {
                    return skill.ProcessFBTransition(CharacterBehaviour.ID.AutoDefstance);
                }
                return skill.ProcessFBTransition(CharacterBehaviour.ID.Chipout);
            }
            return false;
        }

        /// <summary>
        /// Decides how a stuck character reacts when it is not the owner of the singleton ball. It
        /// returns false only when that ball reports this character as owner (or a Hook says so).
        /// In every other case it returns true, either after starting a Stun against the ball's
        /// recorded character or after moving to CharacterMove, so the caller stops there.
        /// </summary>
        public static bool ReactFromSteal(Character character) {
            if ((m_Hook_ReactFromSteal != null)) {
                return System.Convert.ToBoolean(m_Hook_ReactFromSteal.Call(character)[0]);
            }
            if ((m_Fix_ReactFromSteal != null)) {
                m_Fix_ReactFromSteal.Call(character);
            }
            Ball currentBall = Singleton<Ball>.Instance;
            if (currentBall.IsOwner(character.charID)) {
                return false;
            }
            // The character recorded in the ball state becomes the Stun target. Outside single
            // play, the flags on this character pick the stun mode. In single play, the ball
            // state's behaviour picks it.
            Character other = Character.GetByID(currentBall.state.charID);
            if (((other != null) 
                        && (GameModeHelper.singlePlay == false))) {
                // In basic training whose current lesson is Steal, m_Steal is forced on so the
                // default stun always plays.
                if ((GameModeHelper.isBasicTraining 
                            && (Singleton<GameManager>.Instance.basicTrainingManager.currentTrainingBehaviour.charBehavID 
                            == CharacterBehaviour.ID.Steal))) {
                    character.m_Steal = true;
                }
                // Only the first set flag is used, checked in the order Steal, StealAndCatch,
                // MoveSteal. It is cleared after use, so each flag triggers one stun; any other
                // flags still set stay for a later call.
                if ((character.m_Steal == true)) {
                    character.skill.GetFBBehaviour<Stun>().StartStun(other, false, Stun.Mode.Defalut, true);
                    character.m_Steal = false;
                    return true;
                }
                if ((character.m_StealCatch == true)) {
                    character.skill.GetFBBehaviour<Stun>().StartStun(other, false, Stun.Mode.StealAndCatch, true);
                    character.m_StealCatch = false;
                    return true;
                }
                if ((character.m_MoveSteal == true)) {
                    character.skill.GetFBBehaviour<Stun>().StartStun(other, false, Stun.Mode.Defalut, true);
                    character.m_MoveSteal = false;
                    return true;
                }
            }
            else if (((other != null) 
                        && GameModeHelper.singlePlay)) {
                // Single play reads the ball's last behaviour instead of flags; Steal and
                // MoveSteal give the default mode and StealAndCatch gives its own mode.
                if ((currentBall.state.charBehaviour == CharacterBehaviour.ID.Steal)) {
                    character.skill.GetFBBehaviour<Stun>().StartStun(other, false, Stun.Mode.Defalut, true);
                    return true;
                }
                if ((currentBall.state.charBehaviour == CharacterBehaviour.ID.StealAndCatch)) {
                    character.skill.GetFBBehaviour<Stun>().StartStun(other, false, Stun.Mode.StealAndCatch, true);
                    return true;
                }
                if ((currentBall.state.charBehaviour == CharacterBehaviour.ID.MoveSteal)) {
                    character.skill.GetFBBehaviour<Stun>().StartStun(other, false, Stun.Mode.Defalut, true);
                    return true;
                }
            }
            // Fallback when other is null or no steal case matched: the character leaves Stuck for
            // CharacterMove and the method still returns true.
            character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
            return true;
        }

        /// <summary>
        /// Handles rectangle input while holding the ball, using the signed angle between the
        /// flattened direction to the rim and the move input. If that angle is in [45,135) or
        /// (-135,-45), Drivein is tried. If it is in [135,180] or (-180,-135), CrossoverBack is
        /// tried. Angles from -45 up to 45 try nothing and return false. For example, input at 90
        /// tries Drivein, input at 180 tries CrossoverBack, and input at 0 returns false. A failed
        /// transition also returns false. With no move input, AlleyoopPass is tried.
        /// </summary>
        public static bool RectangleInputTransition(Character character, Vector3 rimPosition) {
            if ((m_Hook_RectangleInputTransition_1 != null)) {
                return System.Convert.ToBoolean(
                        m_Hook_RectangleInputTransition_1.Call(character, rimPosition)[0]);
            }
            if ((m_Fix_RectangleInputTransition_1 != null)) {
                m_Fix_RectangleInputTransition_1.Call(character, rimPosition);
            }
            if (character.input.rectangle) {
                if (character.input.isMoving) {
                    UnityEngine.Vector3 toRim = (rimPosition - character.position);
                    // toRim goes through VectorEx.YZero before the angle is measured about
                    // Vector3.up, so the thresholds below are in degrees and the result is signed.
                    float angle = VectorEx.SignedAngle(VectorEx.YZero(toRim), character.input.move, UnityEngine.Vector3.up);
                    // The exact values -135 and -180 match neither range and fall through to
                    // false, as does -45.
                    if ((((angle >= 45f) 
                                && (angle < 135f)) 
                                || ((angle > -135f) 
                                && (angle < -45f)))) {
                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Drivein)) {
                            return true;
                        }
                    }
                    else if ((((angle >= 135f) 
                                && (angle <= 180f)) 
                                || ((angle < -135f) 
                                && (angle > -180f)))) {
                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.CrossoverBack)) {
                            return true;
                        }
                    }
                }
                else if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.AlleyoopPass)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries transitions while stuck with the ball. The steal reaction comes first on every
        /// client. Then, on the server only, the order is rectangle moves, triangle Postup, the
        /// fever list, circle shots and cross passes. The first success returns, so moving a block
        /// changes which input wins when several are pressed.
        /// </summary>
        private void SetStuckDribbleTransition() {
            if ((m_Hook_SetStuckDribbleTransition != null)) {
                m_Hook_SetStuckDribbleTransition.Call(this);
                return;
            }
            if ((m_Fix_SetStuckDribbleTransition != null)) {
                m_Fix_SetStuckDribbleTransition.Call(this);
            }
            if (ReactFromSteal(character)) {
                return;
            }
            // Input transitions are evaluated only where server is true; elsewhere the character
            // stays stuck until state arrives.
            if (server) {
                if (RectangleInputTransition(character, rim.position)) {
                    return;
                }
                if (triangleInput) {
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.Postup)) {
                        return;
                    }
                }
                // Fever moves are tried in this exact sequence and the first one
                // ProcessFBTransition accepts is used. Reordering them changes which special a
                // fever press produces.
                if (feverInput) {
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.OverdribbleAndDunk)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.BackstepFastFadeaway)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.SkyHookShot)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.OnemanAlleyoop)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.DriveinFakeJumpShot)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.BackRollTurn)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.ThreePointFreeThrow)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverDoubleClutch)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverWelcomeToFeverCity)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverManualThreepointshot)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverWizSpecialDunk)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverDreamShakelayup)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverSpinMove)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverForceAlleyoopDunk)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.KillerPass)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverNewbieJumpShot)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverNewbieDunk)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverNewbieDrivein)) {
                        return;
                    }
                }
                if (circleInput) {
                    // During BallClear, circle input returns at once, which also skips the
                    // cross-input pass check for this call.
                    if ((gameManager.state.behaviour == GameBehaviour.ID.BallClear)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.UnderBasketDunk)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.MikanDrill)) {
                        return;
                    }
                    // While a training recording plays back, the recorded move forces its base
                    // shot: DoubleClutch and LayupFakePass force Layup, and DirectDunk forces
                    // Dunk. If that transition fails, control falls through to the cheat switch.
                    if (GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.GetRecorderMode() == Recorder.Mode.Play) {
                        if (Singleton<GameManager>.Instance.trainingManager.GetRecorderID() == CharacterBehaviour.ID.DoubleClutch) {
                            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Layup, true)) {
                                return;
                            }
                        } else if (Singleton<GameManager>.Instance.trainingManager.GetRecorderID() == CharacterBehaviour.ID.LayupFakePass) {
                            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Layup, true)) {
                                return;
                            }
                        } else if (Singleton<GameManager>.Instance.trainingManager.GetRecorderID() == CharacterBehaviour.ID.DirectDunk) {
                            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, true)) {
                                return;
                            }
                        }
                    }
                    // Every shot transition here passes true as the second argument, as do the
                    // training overrides above.
                    switch (cheat) {
                        case Cheat.None:
                            // None delegates the choice to the character's stat percentages across
                            // Dunk, Layup and Shoot.
                            if (skill.ProcessFBTransition(stat.SelectBehaviourByPercent(CharacterBehaviour.ID.Dunk, CharacterBehaviour.ID.Layup, CharacterBehaviour.ID.Shoot), true)) {
                                return;
                            }
                            break;
                        case Cheat.Shoot:
                            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, true)) {
                                return;
                            }
                            break;
                        case Cheat.Layup:
                            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Layup, true)) {
                                return;
                            }
                            break;
                        case Cheat.Dunk:
                            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, true)) {
                                return;
                            }
                            break;
                        default:
                            if (skill.ProcessFBTransition(stat.SelectBehaviourByPercent(CharacterBehaviour.ID.Dunk, CharacterBehaviour.ID.Layup, CharacterBehaviour.ID.Shoot), true)) {
                                return;
                            }
                            break;
                    }
                }
                if (crossInput) {
                    // Cross input starts a pass only while giveMeTheBall_Pass is false.
                    if ((character.giveMeTheBall_Pass == false)) {
                        // Blocks a second pass while the ball-out window of the last pass is still
                        // open. With m_fStartPassTime 10.0 and m_fBallOutTime 0.5, at local time
                        // 10.3 the difference 0.3 is below 0.5, so the method returns. At 10.6
                        // DirectPass and then Pass are tried. A zero or negative value for either
                        // field turns the block off.
                        if ((((character.m_fStartPassTime > 0f) 
                                    && (character.m_fBallOutTime > 0f)) 
                                    && ((GameTime.local - character.m_fStartPassTime) 
                                    < character.m_fBallOutTime))) {
                            return;
                        }
                        if (skill.ProcessFBTransition(CharacterBehaviour.ID.DirectPass)) {
                            return;
                        }
                        if (skill.ProcessFBTransition(CharacterBehaviour.ID.Pass)) {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries transitions while stuck without the ball, on the server only. Fever defensive
        /// moves come first, then Pickup, then circle input through
        /// CharacterMove.CircleInputTransition, then Divingcatch and Steal on cross input, and last
        /// the triangle and rectangle helpers. The first success returns.
        /// </summary>
        private void SetMoveTransition() {
            if ((m_Hook_SetMoveTransition != null)) {
                m_Hook_SetMoveTransition.Call(this);
                return;
            }
            if ((m_Fix_SetMoveTransition != null)) {
                m_Fix_SetMoveTransition.Call(this);
            }
            if (server) {
                if (feverInput) {
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.DefenseSteal)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.InterceptCatch)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverInterceptCatch)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.StealAndCatch)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverChipout)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.PowerRebound)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.DivingSmash)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.PowerBoxout)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverVolleyballBlocking)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.BackstepJumpShot)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverDash)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.BlockAndCatch)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverTabDunk)) {
                        return;
                    }
                }
                // Pickup is tried on every call, whatever the input, and ProcessFBTransition
                // decides whether it applies.
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Pickup)) {
                    return;
                }
                if (CharacterMove.CircleInputTransition(character, gameManager, ball)) {
                    return;
                }
                if (crossInput) {
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.Divingcatch)) {
                        return;
                    }
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.Steal)) {
                        return;
                    }
                }
                if (TriangleInputTransition()) {
                    return;
                }
                if (RectangleInputTransition()) {
                    return;
                }
            }
        }

        /// <summary>
        /// Runs once per update of this component and picks the transition set by ball ownership,
        /// so gaining or losing the ball switches sets on the next call.
        /// </summary>
        private void Update() {
            if ((m_Hook_Update != null)) {
                m_Hook_Update.Call(this);
                return;
            }
            if ((m_Fix_Update != null)) {
                m_Fix_Update.Call(this);
            }
            if (ball.owner == character) {
                SetStuckDribbleTransition();
            }
            else {
                SetMoveTransition();
            }
        }

        /// <summary>
        /// Any change of the move input ends Stuck straight away: Dribble with the ball,
        /// CharacterMove without it. The transition result is not checked.
        /// </summary>
        public override void OnMoveInputChanged(Vector3 _moveInput) {
            if ((m_Hook_OnMoveInputChanged != null)) {
                m_Hook_OnMoveInputChanged.Call(this, _moveInput);
                return;
            }
            if ((m_Fix_OnMoveInputChanged != null)) {
                m_Fix_OnMoveInputChanged.Call(this, _moveInput);
            }
            if (ball.owner == character) {
                skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
            }
            else {
                skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
            }
        }

        /// <summary>
        /// Returns false when the current mecanim name exactly matches one of the listed
        /// steal-catch, drive-fake, boxout, backstep, rebound, pass, fadeaway or jumpshot
        /// animations, and true otherwise. CanBehaviour and StartStuck use it to refuse to enter
        /// Stuck during those animations. Matching is by exact string, so a clip under another name
        /// is not blocked.
        /// </summary>
        public bool AnimCheck() {
            if ((m_Hook_AnimCheck != null)) {
                return System.Convert.ToBoolean(m_Hook_AnimCheck.Call(this)[0]);
            }
            if ((m_Fix_AnimCheck != null)) {
                m_Fix_AnimCheck.Call(this);
            }
            if ((state.mecanim == "steal_catch_fever") 
                        || (state.mecanim == "driveinfakeback_right") 
                        || (state.mecanim == "driveinfakeback_left") 
                        || (state.mecanim == "power_boxout") 
                        || (state.mecanim == "backstep_quickjumpshot_left") 
                        || (state.mecanim == "backstep_quickjumpshot_right") 
                        || (state.mecanim == "rebound") 
                        || (state.mecanim == "rebound_fail") 
                        || (state.mecanim == "power_rebound") 
                        || (state.mecanim == "rebound_alleyoop") 
                        || (state.mecanim == "rebound_distance") 
                        || (state.mecanim == "rebound_strong") 
                        || (state.mecanim == "power_rebound_distance") 
                        || (state.mecanim == "pass_chest") 
                        || (state.mecanim == "pass_nolook_chest") 
                        || (state.mecanim == "pass_short") 
                        || (state.mecanim == "pass_short_right") 
                        || (state.mecanim == "pass_short_left") 
                        || (state.mecanim == "pass_alleyoop") 
                        || (state.mecanim == "pass_overhead") 
                        || (state.mecanim == "pass_back") 
                        || (state.mecanim == "pass_arm_back") 
                        || (state.mecanim == "pass_back_right") 
                        || (state.mecanim == "pass_arm_back_right") 
                        || (state.mecanim == "pass_back_left") 
                        || (state.mecanim == "pass_arm_back_left") 
                        || (state.mecanim == "pass_left") 
                        || (state.mecanim == "pass_nolook_chest_left") 
                        || (state.mecanim == "pass_right") 
                        || (state.mecanim == "pass_nolook_chest_right") 
                        || (state.mecanim == "pass_jumpshot_left") 
                        || (state.mecanim == "pass_jumpshot_right") 
                        || (state.mecanim == "pass_baseball") 
                        || (state.mecanim == "fadeaway_lhand") 
                        || (state.mecanim == "fadeaway_rhand") 
                        || (state.mecanim == "fadeaway") 
                        || (state.mecanim == "jumpshot_side_right") 
                        || (state.mecanim == "jumpshot_side_left") 
                        || (state.mecanim == "jumpshot_quick") 
                        || (state.mecanim == "jumpshot_one_hand") 
                        || (state.mecanim == "jumpshot") 
                        || (state.mecanim == "jumpshot_one_hand_shot")) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gates entry into Stuck. The checks run in order and any one of them returns false. They
        /// cover an open shot or pass window, a rebound clip still playing, a non-server side,
        /// already being Stuck, rebound or rebound_fail still playing outside AttackReady, a
        /// blocked animation, and a current Rebound, ShotBlock or UnderBasketDunk behaviour.
        /// </summary>
        public override bool CanBehaviour() {
            if ((m_Hook_CanBehaviour != null)) {
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if ((m_Fix_CanBehaviour != null)) {
                m_Fix_CanBehaviour.Call(this);
            }
            // Refuses while a shot's ball-out window is open. This uses the same timing test as
            // the pass window below, measured from m_fStartShootingTime.
            if (((character.m_fStartShootingTime > 0f) 
                        && ((character.m_fBallOutTime > 0f) 
                        && ((GameTime.local - character.m_fStartShootingTime) < character.m_fBallOutTime)))) {
                return false;
            }
            if (((character.m_fStartPassTime > 0f) 
                        && ((character.m_fBallOutTime > 0f) 
                        && ((GameTime.local - character.m_fStartPassTime) < character.m_fBallOutTime)))) {
                return false;
            }
            // Refuses while a rebound clip is still running. With a 1.2 s clip started at 5.0 and
            // local time 5.9, the elapsed 0.9 is below 1.2, so this returns false. From 6.2 on,
            // the check passes.
            if (CheckRebound()) {
                CharacterAnimation characterAnimation = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
                if (((GameTime.local - character.m_fStartAniTime) < characterAnimation.clip.length)) {
                    return false;
                }
            }
            if ((server == false)) {
                return false;
            }
            // A character already in Stuck cannot enter it again, which keeps repeated collisions
            // from restarting the state.
            if ((character.currentBehaviour.charBehavID == CharacterBehaviour.ID.Stuck)) {
                return false;
            }
            if ((Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady)) {
                if (((character.state.mecanim == "rebound") 
                            || (character.state.mecanim == "rebound_fail"))) {
                    CharacterAnimation characterAnimation2 = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
                    if (((GameTime.local - character.m_fStartAniTime) < characterAnimation2.clip.length)) {
                        return false;
                    }
                }
            }
            if ((AnimCheck() == false)) {
                return false;
            }
            if ((((character.currentBehaviour.charBehavID == CharacterBehaviour.ID.Rebound) 
                        || (character.currentBehaviour.charBehavID == CharacterBehaviour.ID.ShotBlock)) 
                        || (character.currentBehaviour.charBehavID == CharacterBehaviour.ID.UnderBasketDunk))) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when character.state.mecanim is one of the seven rebound animations. Callers pair
        /// it with the clip length to wait until the rebound finishes.
        /// </summary>
        public bool CheckRebound() {
            if ((m_Hook_CheckRebound_1 != null)) {
                return System.Convert.ToBoolean(m_Hook_CheckRebound_1.Call(this)[0]);
            }
            if ((m_Fix_CheckRebound_1 != null)) {
                m_Fix_CheckRebound_1.Call(this);
            }
            if ((character.state.mecanim == "rebound") 
                        || (character.state.mecanim == "rebound_fail") 
                        || (character.state.mecanim == "power_rebound") 
                        || (character.state.mecanim == "rebound_alleyoop") 
                        || (character.state.mecanim == "rebound_distance") 
                        || (character.state.mecanim == "rebound_strong") 
                        || (character.state.mecanim == "power_rebound_distance")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enters Stuck after a collision with the object whose uid is targetCollisionID. It
        /// applies the same shot, pass, rebound-clip and blocked-animation guards as CanBehaviour,
        /// and also returns early when state.behaviour is Shoot or Rebound. Past the guards it
        /// stamps m_fLastCollideTime and rebuilds the state so the character holds its current
        /// position.
        /// </summary>
        public void StartStuck(uint targetCollisionID) {
            if (((character.m_fStartShootingTime > 0f) 
                        && ((character.m_fBallOutTime > 0f) 
                        && ((GameTime.local - character.m_fStartShootingTime) < character.m_fBallOutTime)))) {
                return;
            }
            if (((character.m_fStartPassTime > 0f) 
                        && ((character.m_fBallOutTime > 0f) 
                        && ((GameTime.local - character.m_fStartPassTime) < character.m_fBallOutTime)))) {
                return;
            }
            if ((character.state.behaviour == CharacterBehaviour.ID.Shoot)) {
                return;
            }
            if ((character.state.behaviour == CharacterBehaviour.ID.Rebound)) {
                return;
            }
            if (CheckRebound()) {
                CharacterAnimation characterAnimation = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
                if (((GameTime.local - character.m_fStartAniTime) < characterAnimation.clip.length)) {
                    return;
                }
            }
            // AnimCheck is applied only when an animation exists for the current mecanim and body
            // shape; otherwise that guard is skipped.
            CharacterAnimation anim = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
            if ((anim != null)) {
                if ((AnimCheck() == false)) {
                    return;
                }
            }
            character.m_fLastCollideTime = GameTime.local;
            // The idle clip depends on ownership: Move without the ball, dribble_relax_rhand with
            // it.
            string stuckAnim = "Move";
            if (ball.owner == character) {
                stuckAnim = "dribble_relax_rhand";
            }
            // The state is reset rather than patched. Clip overrides and root scale are cleared,
            // both velocities are zeroed, and targetPosition is set to the current position, so
            // the character holds still until a transition replaces the state.
            state.mecanim = stuckAnim;
            state.charanim = null;
            state.behaviour = charBehavID;
            // The turn is copied from the game manager's current state.
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.ServerStartPos = (base.transform.position);
            state.time = GameTime.local;
            state.position = (character.transform.position);
            state.velocity = (UnityEngine.Vector3.zero);
            state.targetVelocity = (UnityEngine.Vector3.zero);
            state.targetPosition = (character.transform.position);
            // The collision carries the Stuck ID, the other object's uid and the held position,
            // with a zero client direction.
            collision.behaviour = charBehavID;
            collision.targetuid = targetCollisionID;
            collision.ServerStartPos = state.targetPosition;
            collision.ClientDirectionVector = (UnityEngine.Vector3.zero);
            // The collision packet goes out first, then the state message on this character's
            // client channel, then the local state-change notification.
            character.SendCollisionPacket(collision);
            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            NotifyStateChanged(true);
        }

        /// <summary>
        /// Multi and single play both enter Stuck the same way, with a target uid of 0.
        /// </summary>
        public override void ProcessMultiBehaviour() {
            if ((m_Hook_ProcessMultiBehaviour != null)) {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if ((m_Fix_ProcessMultiBehaviour != null)) {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
            StartStuck(0u);
        }

        public override void ProcessSingleBehaviour() {
            if ((m_Hook_ProcessSingleBehaviour != null)) {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if ((m_Fix_ProcessSingleBehaviour != null)) {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
            StartStuck(0u);
        }
    }
}
