/*
 * Runs a character's layup shot. CanBehaviour decides whether a layup may start; then, on the
 * server, ProcessSingleBehaviour or ProcessMultiBehaviour rolls success from GetShootPercent,
 * picks a ball animation and a character animation category, fills the shared CharacterState and
 * publishes it. Starting a layup sets mode to Layup and opens a window that ends at cancelTime.
 * Cross or double-shoot input inside that window switches mode, and a later "cancel" animation
 * event turns the shot into a fake pass or a double clutch. Most methods first defer to optional
 * Lua functions held in static fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using LuaInterface;


using AnimEvent = FB.CharacterAnimation.Event;

namespace FB
{
    class Layup : CharacterBehaviour
    {
        public enum Type
        {
            layupshotbig,
            layupshot_big_near,
            layupshotsmall,
            layupshot_near,

            layupshotbig_rhand,
            layupshotbig_lhand,
            layupshot_big_near_rhand,
            layupshot_big_near_lhand,
            layupshotsmall_rhand,
            layupshotsmall_lhand,
            layupshot_near_lhand,
            layupshot_near_rhand,
        }


        /// <summary>
        /// The four base category names, passed to animationInventory.Initialize in
        /// SetAnimationInventory; they match the four items registered there.
        /// </summary>
        string[] StrLayUpType = new string[] { Type.layupshotbig.ToString(), Type.layupshot_big_near.ToString(), Type.layupshotsmall.ToString(), Type.layupshot_near.ToString() };

        /// <summary>
        /// Set to Layup when a layup starts, upgraded by input inside the cancel window, and read
        /// by OnAnimEvent when the "cancel" event fires.
        /// </summary>
        public enum Mode
        {
            None,
            Layup,
            LayupFakePass,
            DoubleClutch,
        }

        // debug test code
        public enum Cheat
        {
            /// <summary>
            /// None leaves the stat-based shoot percent untouched; Fail and Success override it in
            /// GetShootPercent.
            /// </summary>
            None,
            Fail,
            Success
        };
        [HideInInspector]
        public bool doubleclutch;
        [HideInInspector]
        public Cheat cheat = Cheat.None;

        /// <summary>
        /// GameTime.local at which the cancel window closes. For example, a layup started at 10.0
        /// with an inventory cancelTime of 0.4 accepts cross or double-shoot input until 10.4.
        /// </summary>
        float cancelTime;
        Mode mode;
        /// <summary>
        /// Ball animation chosen on the server when the layup starts. The server path of
        /// GetRootAnimScale reads it, so it must be assigned before that call.
        /// </summary>
        BallAnimation ballAnim;

        /// <summary>
        /// For each method, a non-null Hook function replaces the C# body entirely and supplies the
        /// return value, while a Fix function runs first and the C# body still follows.
        /// </summary>
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_OnDisable;
        private static LuaFunction m_Fix_OnDisable;
        private static LuaFunction m_Hook_OnAnimEvent;
        private static LuaFunction m_Fix_OnAnimEvent;
        private static LuaFunction m_Hook_OnCrossInput;
        private static LuaFunction m_Fix_OnCrossInput;
        private static LuaFunction m_Hook_OnDoubleShootInput;
        private static LuaFunction m_Fix_OnDoubleShootInput;
        private static LuaFunction m_Hook_OnCancelation;
        private static LuaFunction m_Fix_OnCancelation;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_GetRootAnimScale;
        private static LuaFunction m_Fix_GetRootAnimScale;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_GetShootPercent;
        private static LuaFunction m_Fix_GetShootPercent;

        public override CharacterBehaviour.ID charBehavID { get { return ID.Layup; } }

        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                // The Lua hook's first return value becomes the result, so a hook can refuse
                // initialization.
                return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }

            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }
            SetAnimationInventory();
            return true;
        }

        void OnDisable()
        {
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(this);
                return;
            }

            if (m_Fix_OnDisable != null)
            {
                m_Fix_OnDisable.Call(this);
            }

            // The reset below runs only when the component is disabled while its GameObject stays
            // active in the hierarchy; deactivating the object itself keeps mode and inventory as
            // they were.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            state.collision = false;
            mode = Mode.None;
            animationInventory.Reset();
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

            // Mode transitions are decided only on the server, so clients ignore animation events
            // here.
            if (!server)
                return;

            if (evt == "cancel")
            {
                // Modes None and Layup fall through without action, so an uncancelled layup simply
                // plays out.
                switch (mode)
                {
                    case Mode.LayupFakePass:
                        // The fake pass is entered only if that behaviour exists and allows it
                        // now; otherwise the layup continues. Mode is left as LayupFakePass here,
                        // unlike the double-clutch branch.
                        if (skill.GetFBBehaviour<LayupFakePass>() != null && skill.GetFBBehaviour<LayupFakePass>().CanBehaviour())
                        {
                            OnCancelation();
                            skill.ProcessFBTransition(ID.LayupFakePass, false);
                            return;
                        }
                        break;
                    case Mode.DoubleClutch:
                        if ((bool)character.skill.GetFBBehaviour<DoubleClutch>() && skill.GetFBBehaviour<DoubleClutch>().CanBehaviour())
                        {
                            // In single play the cancel request is skipped, so only the transition
                            // to DoubleClutch happens.
                            if (!GameModeHelper.singlePlay) {
                                // Send shoot-cancel-request to server.
                                OnCancelation();
                            }
                            skill.ProcessFBTransition(ID.DoubleClutch, false);
                            // Clearing mode keeps a repeated "cancel" event from triggering the
                            // double clutch a second time.
                            mode = Mode.None;
                            return;
                        }
                        break;
                }
            }

        }

        public override void OnCrossInput()
        {
            if (m_Hook_OnCrossInput != null)
            {
                m_Hook_OnCrossInput.Call(this);
                return;
            }

            if (m_Fix_OnCrossInput != null)
            {
                m_Fix_OnCrossInput.Call(this);
            }

            // Input counts only while a plain layup is in progress and the window is still open,
            // so after the first switch, further cross or double-shoot input has no effect.
            if (GameTime.local <= cancelTime && mode == Mode.Layup)
            {
                mode = Mode.LayupFakePass;
            }
        }

        public override void OnDoubleShootInput()
        {
            if (m_Hook_OnDoubleShootInput != null)
            {
                m_Hook_OnDoubleShootInput.Call(this);
                return;
            }

            if (m_Fix_OnDoubleShootInput != null)
            {
                m_Fix_OnDoubleShootInput.Call(this);
            }

            // Unlike cross input, double-shoot input is only taken on the server.
            if (!server)
                return;

            if (GameTime.local <= cancelTime && mode == Mode.Layup)
            {
                mode = Mode.DoubleClutch;
            }
        }

        public override void OnCancelation()
        {
            if (m_Hook_OnCancelation != null)
            {
                m_Hook_OnCancelation.Call(this);
                return;
            }

            if (m_Fix_OnCancelation != null)
            {
                m_Fix_OnCancelation.Call(this);
            }

            if (!server)
                return;

            // A cancel is sent only while this character still owns the ball. Once the ball has
            // left the hands, the shot can no longer be cancelled from here.
            if (ball.IsOwner(charID))
            {
                // In single play the pending shoot request is stopped locally before the cancel
                // message goes out.
                if (GameModeHelper.singlePlay)
                    StopSendShootReqeust();

                var param = new ShootCancelReq();
                param.charID = charID;
                Messenger.Send<ShootCancelReq>(11000u, param);
            }
        }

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
            // The checks run in order and the first failing one rejects: ball-clear phase, already
            // in a double clutch, a non-user, non-training character off the attacking team, not
            // the ball owner, or no movement input.
            if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
                return false;
            if (character.state.behaviour == CharacterBehaviour.ID.DoubleClutch)
                return false;
            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING && character.team != GameManager.Instance.state.attackTeam)
                return false;
            if (Ball.Instance.IsOwner(character.charID) == false)
                return false;
            // A zero move vector rejects, so a layup can only start while the player is steering.
            if (moveInput.sqrMagnitude == 0)
                return false;

            // Check layup distance.
            var dist = Vector3.Distance(rim.position.YZero(), position.YZero());
            // Distances are measured on the ground plane. The character must be within layup range
            // but outside the stage's bottom zone.
            if (Define.IsInLayupDist(dist) == false || Stage.Instance.IsInsideBottomZone(dist))
                return false;

            // Check layup angle.
            var player2Rim = rim.position.YZero() - position.YZero();
            // Rejects when the angle between the player-to-rim direction and the flattened rim
            // position vector exceeds 110 degrees.
            var rimAngle = Vector3.Angle(player2Rim, Stage.Instance.rim.position.YZero());
            if (rimAngle > 110)
                return false;
            return true;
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

            BallAnimation ballAnimation;
            // The server uses the ball animation it chose itself. A client recovers it from the
            // ball's current state, or from its queued next state, when either is a layup shot.
            if (server)
            {
                ballAnimation = ballAnim;
            }
            else
            {
                BallState ballState = null;
                if (Ball.Instance.state.behaviour == BallBehaviour.ID.SHOOT && Ball.Instance.state.charBehaviour == CharacterBehaviour.ID.Layup)
                {
                    ballState = Ball.Instance.state;
                }
                else if (Ball.Instance.nextState != null && Ball.Instance.nextState.behaviour == BallBehaviour.ID.SHOOT && Ball.Instance.nextState.charBehaviour == CharacterBehaviour.ID.Layup)
                {
                    ballState = Ball.Instance.nextState;
                }

                if (ballState == null)
                {
                    // With no layup shot on the ball yet, the scale already stored in the state is
                    // kept.
                    return state.rootAnimScale;
                }

                ballAnimation = BallAnimation.Find(ballState.animation);
            }


            var dist = Vector3.Distance(rim.position.YZero(), character.position.YZero());
            // The aim point sits 0.35 from the rim for far layups and 0.3 for near ones.
            var offset = Define.IsInNearLayupDist(dist) == false ? 0.35f : 0.3f;
            var target = GetLayupTargetPosition(ballAnimation, offset);

            // The scale is solved on the Y and Z axes so that the animation's root lands on the
            // target.
            var targetAnimScale = animationInventory.CalcScaleValue(target, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ, true);

            return (Vec3)targetAnimScale;
        }

        /// <summary>
        /// Builds the point the layup aims at: offset units from the rim on the ground plane, along
        /// the line toward the character. For example, with the rim at (0,3,0), the character at
        /// (4,0,3) and offset 0.35, the flattened distance is 5 and the result is (0.28, y, 0.21).
        /// When the character is within offset of the rim, its own position is used instead. The
        /// height comes from the ball animation's start, or from the rim when none is given.
        /// </summary>
        public Vector3 GetLayupTargetPosition(BallAnimation ballAnimation, float offset = 0f)
        {
            var dist = Vector3.Distance(rim.position.YZero(), character.position.YZero());

            var target = rim.position;
            if (dist > offset)
            {
                target = rim.position.YZero() + (character.position.YZero() - rim.position.YZero()).normalized * offset;
            }
            else
            {
                target = character.position;
            }
            target.y = ballAnimation != null ? ballAnimation.startPosition.y : rim.position.y;

            return target;
        }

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

            // Only a user, a training AI or a member of the attacking team may start a layup, and
            // only on the server.
            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING && character.team != GameManager.Instance.state.attackTeam)
                return;

            if (server != true)
                return;

            var rimPosition = rim.position;
            rimPosition.y = 0;
            var cp = character.transform.position;
            cp.y = 0;
            var p = transform.position;
            var distance = Vector3.Distance(rimPosition, cp);
            var isNear = Define.IsInNearLayupDist(distance);
            var precision = GetShootPercent();
            // The success roll is made once, up front, and passed to BallAnimation.Find, so the
            // chosen ball animation already encodes make or miss.
            var success = RandomEx.Percent(precision);

            ballAnim = BallAnimation.Find(BallBehaviour.GetLayupType(isNear), character.stat.level, p, success, precision);
            // With no matching ball animation, nothing changes: mode stays as it was and no state
            // is sent.
            if (ballAnim == null)
            {
                return;
            }

            mode = Mode.Layup;

            // The hand is picked from the sign of the yaw toward the rim.
            var isRightHand = (rim.position - p).Yaw() > 0;
            // Small forwards and guards use the small layup sets; every other position uses the
            // big ones. Near or far picks the variant within each set.
            if (character.gamePosition == Character.GamePosition.SF || character.gamePosition == Character.GamePosition.SG || character.gamePosition == Character.GamePosition.PG)
            {
                if (isNear)
                {
                    animationInventory.SetCategory(Type.layupshot_near.ToString(), isRightHand);
                }
                else
                {
                    animationInventory.SetCategory(Type.layupshotsmall.ToString(), isRightHand);

                }
            }
            else if (isNear)
            {
                animationInventory.SetCategory(Type.layupshot_big_near.ToString(), isRightHand);
            }
            else
            {
                animationInventory.SetCategory(Type.layupshotbig.ToString(), isRightHand);
            }

            // The category must be set before this point, because animationInventory.name feeds
            // mecanim, charanim and the ball_out event lookup below.
            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            character.m_vOldPos = character.transform.position;
            state.position = (Vec3)character.transform.position.YZero();
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.yaw = (rim.position.YZero() - character.position.YZero()).Yaw();
            // Must run after ballAnim is assigned, since the server path of GetRootAnimScale
            // scales toward that animation's start height.
            state.rootAnimScale = GetRootAnimScale();
            character.m_vRootAniScale = (Vector3)state.rootAnimScale;
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = animationInventory.feverStyle;
            state.shootpercent = precision;
            state.shootmarked = stat.shootMarked;

            var ev = AnimEvent(animationInventory.name, "ball_out");
            // The ball_out offset is scaled like the root motion, then rotated by the yaw around
            // the character's ground position to get the world point where the ball leaves the
            // hands.
            var ballPositionAnimSpace = ev.ballPositionAnimSpaceWithScale((Vector3)state.rootAnimScale);
            var ballPosition = p.YZero().LocalToWorldPoint(state.yaw, ballPositionAnimSpace);
            // Ball-out time is the behaviour's current time plus the event's offset into the
            // animation.
            var ballOutServerTime = GetTime() + ev.time;

            state.ballPos = (Vec3)ballPosition;
            state.shootfutureposition = (Vec3)animationInventory.GetRootPositionInWorld();
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;

            character.CharacterStop(character.transform.position);
            character.m_fBallOutTime = ev.time;
            character.m_fRealBallOutTime = ballOutServerTime;

            state.targetPosition = (Vec3)GetMoveStopPosition();
            animationInventory.SetStateCategory();

            var diffTime = GameTime.local - character.m_fStartShootingTime;
            character.m_fStartShootingTime = GameTime.local;

            // Unlike ProcessSingleBehaviour, this path sends no shoot request itself. It publishes
            // the full state, with the future shoot position, on this character's client channel.
            Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
            NotifyStateChanged(false);

            // The cancel window opens last, measured from the moment the layup state is published.
            cancelTime = GameTime.local + animationInventory.cancelTime;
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

            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING && character.team != GameManager.Instance.state.attackTeam)
                return;

            if (server != true)
                return;

            var distance = Vector3.Distance(rim.position.YZero(), character.transform.position.YZero());
            var isNear = Define.IsInNearLayupDist(distance);
            var precision = GetShootPercent();
            var success = RandomEx.Percent(precision);

            // Uses the same selection as ProcessMultiBehaviour, but reads the behaviour's own
            // position and leaves out the multiplayer-only state fields.
            ballAnim = BallAnimation.Find(BallBehaviour.GetLayupType(isNear), character.stat.level, position, success, precision);
            if (ballAnim == null)
            {
                return;
            }

            mode = Mode.Layup;

            var isRightHand = (rim.position - position).Yaw() > 0;
            if (character.gamePosition == Character.GamePosition.SF || character.gamePosition == Character.GamePosition.SG || character.gamePosition == Character.GamePosition.PG)
            {
                if (isNear)
                {
                    animationInventory.SetCategory(Type.layupshot_near.ToString(), isRightHand);
                }
                else
                {
                    animationInventory.SetCategory(Type.layupshotsmall.ToString(), isRightHand);

                }
            }
            else if (isNear)
            {
                animationInventory.SetCategory(Type.layupshot_big_near.ToString(), isRightHand);
            }
            else
            {
                animationInventory.SetCategory(Type.layupshotbig.ToString(), isRightHand);
            }

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            state.position = (Vec3)position.YZero();
            state.velocity = (Vec3)new Vector3();
            state.targetVelocity = (Vec3)new Vector3();
            state.yaw = (rim.position.YZero() - character.position.YZero()).Yaw();
            state.rootAnimScale = this.GetRootAnimScale();
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.shootpercent = precision;
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = animationInventory.feverStyle;
            state.targetPosition = (Vec3)GetMoveStopPosition();

            var ev = AnimEvent(animationInventory.name, "ball_out");
            var ballPositionAnimSpace = ev.ballPositionAnimSpaceWithScale((Vector3)state.rootAnimScale);
            var ballPosition = position.YZero().LocalToWorldPoint(state.yaw, ballPositionAnimSpace);
            var ballOutServerTime = GetTime() + ev.time;

            state.ballPos = (Vec3)ballPosition;

            NotifyStateChanged(false);

            cancelTime = GameTime.local + animationInventory.cancelTime;

            // The loose-ball time is the ball-out time plus the ball animation's own loose-ball
            // delay.
            ball.SendShootRequest(charBehavID,
                BallBehaviour.GetLayupType(isNear),
                charID,
                ballOutServerTime,
                ballAnim.name,
                ballAnim.goalIn,
                ballOutServerTime + ballAnim.GetLooseBallTime(),
                stat.shootMarked,
                false,
                ballPosition,
                0);
            // In training skill play, a successful shot with a fever style is reported ahead of
            // time. It is timed at the inventory's ball-out time plus the GoalIn event's time in
            // the ball animation.
            if (GameModeHelper.isTraining &&
                GameManager.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay &&
                state.feverStyle > 0 && success == true)
            {
                var be = ballAnim.FindEvent("GoalIn");
                if (be != null)
                {
                    var shootTime = animationInventory.ballOutTime + be.time;

                    GameManager.Instance.trainingManager.FeverStyleSuccess(state.feverStyle, shootTime);
                }
            }

        }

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

            // The cheat setting overrides the stat value with the extremes 0 and 100.
            var probability = stat.GetShootPercent(charBehavID, 0, 0);

            if (cheat == Cheat.Fail)
            {
                probability = 0.0f;
            }
            else if (cheat == Cheat.Success)
            {
                probability = 100.0f;
            }

            return probability;
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // The inventory is built only once unless reset is requested. A reset clears the
            // existing instance and reuses it, then registers the four base categories again.
            if (animationInventory == null || reset == true)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.rhandAndlHand, StrLayUpType);
                animationInventory.AddItemToInventory(Type.layupshotbig.ToString(), "layupshot_big", 0, 1);
                animationInventory.AddItemToInventory(Type.layupshot_big_near.ToString(), "layupshot_big_near", 0, 1);
                animationInventory.AddItemToInventory(Type.layupshotsmall.ToString(), "layupshot", 0, 1);
                animationInventory.AddItemToInventory(Type.layupshot_near.ToString(), "layupshot_near", 0, 1);
            }

        }

        /// <summary>
        /// The result is the same regardless of state.
        /// </summary>
        public override float GetInvokePercent()
        {
            return 100f;
        }
    }
}
