/*
 * Decides and starts a character's rebound attempt. It picks a directional animation from where
 * the ball is predicted to be at that animation's "ball_in" event, then checks the character's
 * reach, the predicted distance and the timing against the ball's state, and writes either a
 * success or a fail state that NotifyStateChanged sends on. StartMultiRebound and
 * StartSingleRebound run the same pipeline: SelectAnimation, SetCategory, CheckReboundEnable
 * (which uses GetReboundEnableRange and IsAffected), CheckIsLongDistance, ReboundTimeCheck, then
 * GetRootAnimScale when filling state. While the animation plays, input callbacks store a
 * follow-up in mode or useReboundPass, which OnAnimEvent carries out at the "cancel" or
 * "reboundPass" events. The fields type, success, animStartTime and ReboundAnim pass results
 * between these steps, so selection must run before the scale and state writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    /// <summary>
    /// Character behaviour with ID Rebound; the server-only guards below mean input handling only
    /// takes effect on the server, while GetRootAnimScale also runs on clients to rebuild the scale
    /// from the received state.
    /// </summary>
    public class Rebound : CharacterBehaviour
    {
        /// <summary>
        /// Name of the chosen rebound animation. It is refreshed from animationInventory.name
        /// during each start and gets "_distance" appended for a long-distance success;
        /// ReboundTimeCheck reads its "ball_in" event time.
        /// </summary>
        public string ReboundAnim;
        /// <summary>
        /// Category chosen by SelectAnimation; its ToString() is the category key for
        /// animationInventory, so member names must match the keys registered in
        /// SetAnimationInventory and the client-side Enum.Parse in GetRootAnimScale.
        /// </summary>
        protected Type type = Type.normal;
        /// <summary>
        /// Outcome of the latest attempt; OnCrossInputChanged only records a pass request while it
        /// is true.
        /// </summary>
        protected bool success = false;

        /// <summary>
        /// Set by CheckIsLongDistance when the predicted ball lies farther than
        /// stat.global.reboundSelect; on success it adds the "_distance" suffix to ReboundAnim.
        /// </summary>
        protected bool isLongDistance = false;

        /// <summary>
        /// GameTime.local at which a rebound attempt that passed the reach check started; the
        /// double-tap window in OnCircleInputChanged is measured from this value.
        /// </summary>
        public float animStartTime;
        protected Vector3 animStartPosition;

        public const float MAX_DELAY = 0.1f;
        private const float LIMIT_LATENCY = 0.3f;

        /// <summary>
        /// Follow-up chosen by a shoot press during the rebound; it stays set until the "cancel"
        /// animation event consumes it.
        /// </summary>
        public enum Mode
        {
            None,
            TabDunk,
            TipinShoot,
        }

        [System.Serializable]
        protected enum Type
        {
            normal,
            low,
            front,
            left,
            right,
            back,
            fail,
            selfish
        }

        /// <summary>
        /// Final multiplier on the reach range in GetReboundEnableRange; 1.0 leaves the range
        /// unchanged.
        /// </summary>
        public float stretch = 1.0f;
        /// <summary>
        /// Row of per-position range factors for this character's game position, loaded in
        /// Initialize; GetReboundEnableRange picks a column by the game position of the closest
        /// marking character.
        /// </summary>
        public ReboundGamePositionTable.Row reboundGamePositionRow = null;

        // Rebound 성공 후, 성공한 character가 pass 할 때 사용하는 transition
        private bool useReboundPass = false;
        /// <summary>
        /// Animation event name that OnAnimEvent matches before performing a requested rebound
        /// pass.
        /// </summary>
        private const string REBOUND_PASS_EVENT = "reboundPass";
         
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Rebound; } }

        private Mode mode;                              // R버튼 입력 체크를 위한 변수

        /// <summary>
        /// Builds the animation inventory, selects the normal category as default and loads the
        /// table row by casting gamePosition to an int index; it always returns true.
        /// </summary>
        public override bool Initialize()
        {
            SetAnimationInventory();
            animationInventory.SetCategory(Type.normal.ToString());

            this.reboundGamePositionRow = ReboundGamePositionTable.GetAt((int)character.gamePosition);

            return true;
        }

        /// <summary>
        /// Clears the per-attempt flags so a later attempt does not inherit a success or a pending
        /// pass request.
        /// </summary>
        private void OnDisable()
        {
            success = false;
            isLongDistance = false;
            useReboundPass = false;
        }

        void Update()
        {
            AnimationOver();
        }

        /// <summary>
        /// At the end of the animation a character who now owns the ball moves to Keep; any other
        /// character returns to CharacterMove.
        /// </summary>
        public override void OnAnimEnd(string animState)
        {
            if (ball.IsOwner(this.charID))
            {
                skill.ProcessFBTransition(ID.Keep);
            }
            else
            {
                skill.ProcessFBTransition(ID.CharacterMove);
            }
        }

        public override void OnCharacterCollision(Character other)
        {
            if ( !server )
                return;
        }

        /// <summary>
        /// Predicts the ball at the "ball_in" event time of this body shape's "rebound" animation,
        /// or uses the current ball position if that event is missing. Within 1.0 ground units it
        /// keeps normal, or low when the ball is at most 2.0 high. Beyond that it tests the front,
        /// right and back arcs in that order, so a point in two arcs takes the earlier one, and
        /// anything matching none becomes left. Example: a ball 3 units straight ahead is front;
        /// one 3 units to the character's left misses all three arcs and becomes left.
        /// </summary>
        protected virtual void SelectAnimation()
        {
            type = Type.normal;
            CharacterAnimation.Event evt = CharacterAnimation.Find(character.table.bodyShape, "rebound").FindEvent("ball_in");
            Vector3 ballinPosition;
            if (null != evt)
            {
                ballinPosition = ball.PredictPosition(GameTime.local + evt.time);
            }
            else
            {
                ballinPosition = ball.position;
            }

            // The signed angle is only shown on the debug overlay; the classification below does
            // not use it.
            float angle = VectorEx.SignedAngle((ballinPosition.YZero() - character.position.YZero()).normalized, character.transform.forward);
            if (DebugUI.isOn)
            {
                DebugUI.Line("ReboundFrom", character.position.YZero(), ballinPosition.YZero());
                DebugUI.Line("ReboundTo", character.position.YZero(), character.position.YZero() + character.transform.forward);
                DebugUI.Text(character.transform, "ReboundAngle", angle);
            }
            
            // Heights are zeroed, so this is the horizontal distance only; the ball's height is
            // tested separately for the low case.
            float dis = Vector3.Distance(character.position.YZero(), ballinPosition.YZero());
            if (dis <= 1.0f)
            {
                if (ballinPosition.y <= 2.0f)
                {
                    type = Type.low;
                }

                if (DebugUI.isOn)
                {
                    DebugUI.Text(character.transform, "Animation", type.ToString());
                }
            }
            else if (IsInArcOfYaw(character.transform.forward.Yaw(), ballinPosition.YZero()))
            {
                type = Type.front;
            }
            else if (IsInArcOfYaw(character.transform.right.Yaw(), ballinPosition.YZero()))
            {
                type = Type.right;
            }
            else if (IsInArcOfYaw((-character.transform.forward).Yaw(), ballinPosition.YZero()))
            {
                type = Type.back;
            }
            else
            {
                type = Type.left;
            }

            DebugUI.Text(character.transform, "Animation", type.ToString());
        }

        /// <summary>
        /// Tests the ball's ground position with VectorEx.PointInArc around the character, passing
        /// 5.0 and 90.0 and the given yaw; the debug drawing does not affect the result.
        /// </summary>
        bool IsInArcOfYaw(float yaw, Vector3 ballInPosition)
        {
            bool inArc = VectorEx.PointInArc(character.position.YZero(), 5.0f, 90.0f, yaw, ballInPosition.YZero());

            if (DebugUI.isOn)
            {
                DebugUI.CircularSector("IsInArcOfYaw", character.position.YZero(), Define.MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER, 5.0f, yaw);
                DebugUI.Sphere("ballInPosition", ballInPosition.YZero(), 0.15f, ColorEx.LightSteelBlue);
            }

            return inArc;
        }

        /// <summary>
        /// 애니메이션 벤트()에 의해 ChearacterControl에서 호출됨..ㄷㄷ
        /// </summary>
        public override void OnCrossInputChanged(bool _passInput)
        {
            if (server && success && _passInput)
            {
                useReboundPass = true;
            }
        }

        /// <summary>
        /// 애니메이션 벤트()에 의해 ChearacterControl에서 호출됨..ㄷㄷ
        /// </summary>
        public override void OnCircleInputChanged(bool _shootInput)
        {
            // Input is ignored on clients; only the server chooses the follow-up, and only for the
            // attacking team outside BallClear with shoot pressed.
            if ( !server )
                return;

            if (character.IsAttackTeam() && gameManager.state.behaviour != GameBehaviour.ID.BallClear && _shootInput)
            {
                if (GameModeHelper.singlePlay)
                {
                    // In single play the window is Define.DOUBLE_TAB_TIME after animStartTime,
                    // doubled when training forces auto-play success: a window of w seconds
                    // becomes 2w.
                    float doubleTapTime = Define.DOUBLE_TAB_TIME;

                    if (TrainingManager.forceSkillAutoPlaySuccess)
                    {
                        doubleTapTime *= 2f;
                    }
                    if (GameTime.local <= (this.animStartTime + doubleTapTime))
                    {
                        // During TabDunk or TipIn training only the behaviour being trained may be
                        // chosen, and only if the skill allows it; otherwise mode is left as it
                        // was.
                        if (GameModeHelper.isTraining &&
                            (gameManager.trainingManager.currentBehaviour == CharacterBehaviour.ID.TabDunk ||
                                    gameManager.trainingManager.currentBehaviour == CharacterBehaviour.ID.TipIn)
                        )
                        {
                            if (gameManager.trainingManager.currentBehaviour == CharacterBehaviour.ID.TabDunk && skill.CanFBBehaviour(CharacterBehaviour.ID.TabDunk))
                            {
                                mode = Mode.TabDunk;
                            }
                            else if (gameManager.trainingManager.currentBehaviour == CharacterBehaviour.ID.TipIn && skill.CanFBBehaviour(CharacterBehaviour.ID.TipIn))
                            {
                                mode = Mode.TipinShoot;
                            }
                        }
                        else
                        {
                            // Outside that training case TabDunk takes priority, and TipIn is used
                            // only when TabDunk is not allowed.
                            if (skill.CanFBBehaviour(CharacterBehaviour.ID.TabDunk))
                            {
                                mode = Mode.TabDunk;
                            }
                            else if (skill.CanFBBehaviour(CharacterBehaviour.ID.TipIn))
                            {
                                mode = Mode.TipinShoot;
                            }
                        }
                    }
                }
                else 
                {
                    // In multiplayer the first choice within the window sticks: once mode is
                    // TabDunk or TipinShoot, later presses cannot switch it.
                    if (GameTime.local <= (this.animStartTime + Define.DOUBLE_TAB_TIME)) 
                    {
                        if (skill.CanFBBehaviour(CharacterBehaviour.ID.TabDunk) && mode != Mode.TabDunk && mode != Mode.TipinShoot)
                        {
                            mode = Mode.TabDunk;
                        }
                        else if (skill.CanFBBehaviour(CharacterBehaviour.ID.TipIn) && mode != Mode.TipinShoot && mode != Mode.TabDunk)
                        {
                            mode = Mode.TipinShoot;
                        }
                    }
                }
            }
        }

        public override void OnAnimEvent(string evt)
        {
            // At "cancel" the stored follow-up runs only if the character's skill returns that
            // behaviour; mode is cleared only when the transition was started, otherwise it stays
            // set. The return keeps a "cancel" event from also being checked as a pass event.
            if (evt == "cancel")
            {
                switch (mode)
                {
                    case Mode.None:
                        break;
                    case Mode.TabDunk:
                        if (character.skill.GetFBBehaviour<TabDunk>())
                        {
                            character.Cancellation = true;
                            skill.ProcessFBTransition(CharacterBehaviour.ID.TabDunk);
                            mode = Mode.None;
                        }
                        break;
                    case Mode.TipinShoot:
                        if (character.skill.GetFBBehaviour<TipIn>())
                        {
                            character.Cancellation = true;
                            skill.ProcessFBTransition(CharacterBehaviour.ID.TipIn);
                            mode = Mode.None;
                        }
                        break;
                }

                return;
            }

            // A pass happens only when a pass request was recorded during a successful rebound.
            if (evt == REBOUND_PASS_EVENT && useReboundPass)
            {
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.ReboundPass))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true only when the rebound's ball_in moment is not earlier than the ball's peak
        /// or rebound event. Any ground contact fails it. PHYSICS balls qualify only as SHOTBLOCK,
        /// using ball.state.time plus the predicted path's maximum-height time. Example: state.time
        /// 10.0 with peak 0.4 gives 10.4; at local time 10.1 a ball_in of 0.2 gives 10.3 and fails,
        /// while 0.35 gives 10.45 and passes. Other ball behaviours fail.
        /// </summary>
        protected bool ReboundTimeCheck()
        {
            //----------------------------------------------------------------------
            // Replay 모드에서는 Rebound 실패를 해야 하므로 예외처리
            //----------------------------------------------------------------------
            if (ReplayManager.isReplayingMode)
            {
                return false;
            }

            if (ball.isCollidedWithTheGround == true)
            {
                return false;
            }

            switch (ball.state.behaviour)
            {
                case BallBehaviour.ID.PHYSICS:
                    if (ball.state.type != BallBehaviour.Type.SHOTBLOCK) // 일반 블럭과는 다르게 ShotBlockrh Happening Time이 Single EventTime과 다를 수 있다
                    {
                        return false;
                    }

                    float ballMaxHeightTime = ball.state.time + ball.predictPath.GetMaximumHeightTime();
                    float ballInTime = GameTime.local + AnimEvent(ReboundAnim, "ball_in").time;
                    if (ballInTime < ballMaxHeightTime)
                    {
                        return false;
                    }
                    break;

                case BallBehaviour.ID.SHOOT:
                    // Jump balls always pass; other shots need the animation's rebound event, and
                    // without one the check fails.
                    BallAnimation ballanim = BallAnimation.Find(ball.state.animation);
                    if (ballanim.type == BallBehaviour.Type.JUMPBALL)
                    {
                        return true;
                    }

                    BallAnimation.Event ballhappeningEvent = ballanim.ReboundEvent();
                    if (null == ballhappeningEvent)
                    {
                        return false;
                    }

                    ballMaxHeightTime = ball.state.time + ballhappeningEvent.time;
                    ballInTime = GameTime.local + AnimEvent(ReboundAnim, "ball_in").time;
                    if (ballInTime < ballMaxHeightTime)
                    {
                        return false;
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Refuses while the ball is owned, while this character is already rebounding or
        /// receiving, or while a pass is in flight to this character. With no character or current
        /// behaviour, only the ownership test applies.
        /// </summary>
        public override bool CanBehaviour()
        {
            BallState ballState = Singleton<Ball>.Instance.state;
            if (null != ballState)
            {
                if (ballState.behaviour == BallBehaviour.ID.OWNED)
                {
                    return false;
                }
            }

            if ((character != null) && (character.currentBehaviour != null))
            {
                if (character.currentBehaviour.charBehavID == CharacterBehaviour.ID.Rebound)
                {
                    return false;
                }
                else if (character.currentBehaviour.charBehavID == CharacterBehaviour.ID.Receive)
                {
                    return false;
                }
                else
                {
                    BallState state = BallState.GetBallState();
                    if (state != null)
                    {
                        if (state.behaviour == BallBehaviour.ID.PASS)
                        {
                            if (state.passReceiver == character.charID)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        public override void ProcessMultiBehaviour() { StartMultiRebound(); }

        /// <summary>
        /// The string is built on every call but only shown when the debug overlay is on.
        /// </summary>
        protected void PrintLog()
        {
            string logStr = string.Format("Ball : {0} Character : {1} Distance : {2} Predicted Ball : {3}", ball.position, character.position, Vector3.Distance(ball.position, character.position.YZero()), ball.PredictPosition(GameTime.local + animationInventory.ballInTime));
            if (DebugUI.isOn)
            {
                DebugUI.Text("Rebound", logStr, false);
            }
        }

        /// <summary>
        /// Server path used when several characters act at once. The rebound counter grows on every
        /// attempt, including failed ones. Position is captured before the checks so both the
        /// success and fail states use where the character stood when the attempt began. Failure is
        /// decided in stages: reach (CheckReboundEnable), predicted distance against
        /// MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER, then timing; a failed reach returns at once, and
        /// the later failures fall through to StartFailMultiRebound at the end.
        /// </summary>
        private void StartMultiRebound()
        {
            character.nReboundTime++;

            SelectAnimation();
            animationInventory.SetCategory(type.ToString());
            if (!ReplayManager.isReplayingMode)
            {
                ReboundAnim = animationInventory == null ? ReboundAnim : animationInventory.name;
            }

            PrintLog();

            Vector3 _oldPosition = transform.position;
            success = CheckReboundEnable();

            ReboundAnim = animationInventory.name;

            if (!success)
            {
                StartFailMultiRebound(_oldPosition.YZero(), animationInventory.CalcYaw(ball.position.YZero()), GameTime.local);
                return;
            }

            animStartTime = GameTime.local;
            animStartPosition = _oldPosition.YZero();

            float diff = 0.0f;
            isLongDistance = CheckIsLongDistance(animStartTime, out diff);
            if (Define.MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER <= diff)
            {
                success = false;
            }

            if (success)
            {
                success = ReboundTimeCheck();
                if (!success)
                {
                    // Timing failures show the rebound hint with 300; reach failures show it with
                    // 100 inside CheckReboundEnable.
                    gameManager.ui.plays.playHelper.Show(charID, UIPlayHelper.Category.Rebound, 300);
                }
            }

            if (success)
            {
                // Fever recovers only for the observed target in observer mode, otherwise only for
                // the user or a self deep-learning AI, and only when the character is within 4.0
                // ground units of the ball.
                if (gameManager.m_bMyObserverMode)
                {
                    Character _character = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                    if (_character != null && character == _character)
                    {
                        float distanceSqr = Vector3.Distance(_oldPosition.YZero(), ball.position.YZero());

                        if (distanceSqr <= 4.0f)
                        {
                            character.skill.fever.Recover(Fever.Action.Rebound);
                        }
                    }
                }
                else
                {
                    if ((character == Character.user || character.IsSelfDeepLearningAI))
                    {
                        float distanceSqr = Vector3.Distance(_oldPosition.YZero(), ball.position.YZero());
                        if (distanceSqr <= 4.0f)
                        {
                            character.skill.fever.Recover(Fever.Action.Rebound);
                        }
                    }
                }


                // The suffix changes only ReboundAnim; state.mecanim and state.charanim below
                // still take the inventory name.
                if (isLongDistance)
                {
                    ReboundAnim += "_distance";
                }

                state.behaviour = charBehavID;
                state.turn = gameManager.state.turn;
                state.time = animStartTime;
                state.position = animStartPosition;
                // A normal rebound turns to face the ball; the directional types keep the
                // character's current yaw.
                state.yaw = type == Type.normal ? animationInventory.CalcYaw(ball.position) : character.yaw;
                state.velocity = Vector3.zero;
                state.targetVelocity = Vector3.zero;
                state.success = true;
                // GetRootAnimScale on the server returns the failed scale when the ball is a SHOOT
                // and state.success is false, so success must be written before this call.
                state.rootAnimScale = GetRootAnimScale();
                state.collision = false;
                state.lookTarget = 0U;
                state.feverStyle = this.animationInventory.feverStyle;
                state.mecanim = this.animationInventory.name;
                state.charanim = this.animationInventory.name;

                // 클라이언트에서 Ball을 Missing 으로 처리하기 위해서 설정함
                character.m_bIsRebound = true;
                character.CharacterStop(character.transform.position);

                UIStatisticInfo.Text("ballPos", "Rebound Ball Position : " + ball.position);
                // The stop position is written after the scale because client-side
                // GetRootAnimScale uses state.targetPosition for its x and z scale.
                state.targetPosition = GetMoveStopPosition();

                animationInventory.SetStateCategory();

                // Elapsed time since the last shoot receive is sent with the state as
                // ServerLastestTime.
                float lastestTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
                float _nLastestTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;
                state.ServerLastestTime = lastestTime;

                // Ball-in time is stored both relative to now and as an absolute game time.
                character.m_fBallInTime = animationInventory.ballInTime;
                character.m_fRealBallInTime = GameTime.local + animationInventory.ballInTime;

                NotifyStateChanged(false);
                // The inventory is reset only after the state, which copied its names and
                // feverStyle, has been sent.
                animationInventory.Reset();
                return;
            }

            // Reached when reach passed but the distance or timing check failed; the fail state
            // uses the start position and time recorded above.
            StartFailMultiRebound(animStartPosition, animationInventory.CalcYaw(ball.position.YZero()), animStartTime);
        }

        /// <summary>
        /// Switches to the fail category and sends a state with success false, a zero velocity, the
        /// failed root scale and the given yaw and time. The position comes from the character's
        /// current transform, and m_bIsRebound is cleared so the success flag from an earlier
        /// attempt does not remain.
        /// </summary>
        protected void StartFailMultiRebound(Vector3 position, float yaw, float time)
        {
            type = Type.fail;
            animationInventory.SetCategory(type.ToString());

            state.behaviour = charBehavID;
            state.turn = gameManager.state.turn;
            state.time = time;
            state.position = character.transform.position.YZero();
            state.yaw = yaw;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.rootAnimScale = GetFailedRootAnimScale();
            state.lookTarget = 0U;
            state.success = false;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;

            // 클라이언트에서 Ball을 Missing 으로 처리하기 위해서 설정함
            character.m_bIsRebound = false;
            state.targetPosition = GetMoveStopPosition();
            character.CharacterStop(character.transform.position);

            UIStatisticInfo.Text("ballPos", "Rebound Ball Position : " + ball.position);
            float lastestTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
            float _nLastestTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;
            state.ServerLastestTime = lastestTime;

            NotifyStateChanged(false);
        }                        
     
        // 현재 캐릭터에 대해서 Boxout 하고 있는 캐릭터를 리턴.
        //
        private Character GetCharacterDoingBoxout()
        {
            List<Character> opponents = Character.GetAllByTeam(character.opponentTeam);

            for (int i = 0; i < opponents.Count; ++i)
            {
                if (opponents[i].state.behaviour == ID.Boxout)
                {
                    if (Vector3.Distance(opponents[i].position, character.position) <= 2.0f)
                    {
                        return opponents[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reports whether an opponent hinders the rebound, and through isDoingBoxout whether that
        /// opponent is boxing out. Without a boxer it takes the first opponent within 2.0 units.
        /// </summary>
        public bool IsAffected(out bool isDoingBoxout)
        {
            Character boxoutCharacter = GetCharacterDoingBoxout();
            isDoingBoxout = (boxoutCharacter == null) == true ? false : true;

            if (isDoingBoxout == false)
            {
                List<Character> opponents = Character.GetAllByTeam(character.opponentTeam);

                for (int i = 0; i < opponents.Count; ++i)
                {
                    if (Vector3.Distance(opponents[i].position, character.position) <= 2.0f)
                    {
                        boxoutCharacter = opponents[i];
                        break;
                    }
                }
            }

            if (boxoutCharacter != null)
            {
                // Angle at the opponent between the ball-to-opponent and character-to-opponent
                // vectors on the ground plane; it nears 180 when the opponent stands between the
                // ball and the character. Example: ball (0,0,0), opponent (1,0,0), character
                // (2,0,0) gives (1,0,0) against (-1,0,0), which is 180 and counts as affected.
                Vector3 boXoutToBallVec = boxoutCharacter.position.YZero() - ball.position.YZero();
                Vector3 boXoutToReboundCharVec = boxoutCharacter.position.YZero() - character.position.YZero();
                float angle = Vector3.Angle(boXoutToBallVec, boXoutToReboundCharVec);


                if (DebugUI.isOn)
                {
                    DebugUI.Sphere("boxout_character", boxoutCharacter.position.YZero(), 0.25f, Color.red);
                    DebugUI.Sphere("rebound_character", character.position.YZero(), 0.25f, Color.blue);
                    DebugUI.Sphere("shoot_ball", ball.position.YZero(), 0.25f, Color.green);
                }

                // 공을 맞은 각이 일정 각도 이상이면 Bad Rebound 처리.
                //
                float angleValue = (isDoingBoxout == true) ? 130.0f : 130.0f;
                if (angle >= angleValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scale constants: SCALE_VALUE caps x/z stretch, SCALE_Y_VALUE the normal type's y, and
        /// SCALE_MIN_VALUE is the lowest y returned.
        /// </summary>
        protected const float SCALE_MIN_VALUE = 1.3f;
        protected const float SCALE_Y_VALUE = 1.5f;
        protected const float SCALE_VALUE = 2.5f;
        /// <summary>
        /// On a multiplayer client the category and type are first taken from the received state;
        /// Enum.Parse throws for a name that is not a Type member. The ball is predicted at now
        /// plus ballInTime. The server uses a YZ scale for normal and an XYZ scale along the
        /// character's yaw for the other types; the client switch does the same, adds fail with
        /// SCALE_FAILED_VALUE, and leaves Vector3.one for any other type.
        /// </summary>
        public override Vec3 GetRootAnimScale()
        {
            if (!GameModeHelper.singlePlay && !server && character.state.category != null)
            {
                animationInventory.SetCategory(character.state.category);
                type = (Type)Enum.Parse((typeof(Type)), character.state.category);
            }

            if (server && ball.state.behaviour == BallBehaviour.ID.SHOOT && !state.success)
            {
                return GetFailedRootAnimScale();
            }

            Vector3 ballPosition = Singleton<Ball>.Instance.PredictPosition(GameTime.local + animationInventory.ballInTime);
            Vector3 scale = Vector3.one;

            if (server)
            {
                scale = type == Type.normal ? animationInventory.CalcScaleValue(ballPosition, new Vector3(SCALE_VALUE, SCALE_Y_VALUE, SCALE_VALUE), AnimationInventory.ScaleOption.YZ, true) :
                       animationInventory.CalcScaleValue(ballPosition, character.yaw, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.XYZ, true);
            }
            else
            {
                switch (type)
                {
                    case Type.normal:
                        scale = animationInventory.CalcScaleValue(ballPosition, new Vector3(SCALE_VALUE, SCALE_Y_VALUE, SCALE_VALUE), AnimationInventory.ScaleOption.YZ, true);
                        break;

                    case Type.low:
                    case Type.front:
                    case Type.left:
                    case Type.right:
                    case Type.back:
                        scale = animationInventory.CalcScaleValue(ballPosition, character.yaw, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.XYZ, true);
                        break;

                    case Type.fail:
                        scale = animationInventory.CalcScaleValue(ballPosition, Vector3.one * SCALE_FAILED_VALUE, AnimationInventory.ScaleOption.YZ, true);
                        break;
                }
            }

            // A multiplayer client replaces x and z with the scale that reaches the server's
            // target position, keeping only y from the ball prediction.
            if (!GameModeHelper.singlePlay && !server)
            {
                Vector3 targetPosition = state.targetPosition;
                Vector3 scaleWithOutEvent = animationInventory.CalcScaleValueWithOutEvent(targetPosition, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.XYZ, false);

                scale.x = scaleWithOutEvent.x;
                scale.z = scaleWithOutEvent.z;
            }

            // y never drops below 1.3: a computed 0.9 becomes 1.3, while 2.0 is kept.
            if (scale.y < SCALE_MIN_VALUE)
            {
                scale.y = SCALE_MIN_VALUE;
            }

            return scale;
        }

        protected const float SCALE_FAILED_MIN_VALUE = 1.2f;
        protected const float SCALE_FAILED_VALUE = 1.3f;

        /// <summary>
        /// Predicts the ball at state.time plus ballInTime, so callers must set state.time first,
        /// as both fail paths do. It uses a YZ scale capped by SCALE_FAILED_VALUE, with y raised to
        /// at least 1.2.
        /// </summary>
        public Vec3 GetFailedRootAnimScale()
        {
            Vector3 ballPosition = Singleton<Ball>.Instance.PredictPosition(state.time + animationInventory.ballInTime);
            Vector3 scale = animationInventory.CalcScaleValue(ballPosition, Vector3.one * SCALE_FAILED_VALUE, AnimationInventory.ScaleOption.YZ, true);
            if (scale.y < SCALE_FAILED_MIN_VALUE)
            {
                scale.y = SCALE_FAILED_MIN_VALUE;
            }

            return scale;
        }

        /// <summary>
        /// In replay it reports distance 0 and not long. Otherwise it refreshes ReboundAnim,
        /// predicts the ball at behaviourStartTime plus ballInTime and returns its horizontal
        /// distance. The rebound counts as long when that distance exceeds
        /// stat.global.reboundSelect; callers fail the attempt when it reaches
        /// MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER.
        /// </summary>
        public bool CheckIsLongDistance(float behaviourStartTime, out float distance)
        {
            if (ReplayManager.isReplayingMode)
            {
                distance = 0.0f;
                return false;
            }

            ReboundAnim = animationInventory.name;
            Vector3 ballPosition = Singleton<Ball>.Instance.PredictPosition(behaviourStartTime + animationInventory.ballInTime);
            float dis = Vector3.Distance(character.position.YZero(), ballPosition.YZero());
            distance = dis;
            animationInventory.CalcScaleValue(ballPosition, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.YZ, true);

            return dis > stat.global.reboundSelect;
        }

        /// <summary>
        /// Waits until the ball is no higher than 2.5 above the character's y (2.0 plus the 0.5
        /// margin): for a character at y 0, that is until ball y is at most 2.5. It then hides the
        /// current ball control for what remains of inTime, restores the given ball state and its
        /// control, disables ShootBallControl, and shows the control at the state's position for
        /// inTime.
        /// </summary>
        IEnumerator OnBallActiveFalseTime(float inTime, BallState ballState)
        {
            float startTime = GameTime.local;
            while (ball.position.y > transform.position.y + 2.0f && ball.position.y - (transform.position.y + 2.0f) > 0.5f)
            {
                yield return null;
            }

            float hideTime = inTime - (GameTime.local - startTime);
            ball.curControl.gameObject.SetActive(false);
            yield return WaitForGameTime(hideTime);

            ball.state = ballState;
            ball.curControl = ball.GetBallControl(ballState.behaviour);

            ball.GetComponent<ShootBallControl>().enabled = false;
            ball.curControl.transform.position = ball.curControl.GetPosition(ballState, inTime);

            ball.curControl.gameObject.SetActive(true);
        }

        /// <summary>
        /// Replay always fails. A PHYSICS ball is predicted along its path only when charBehavID is
        /// Rebound; otherwise ballPos stays Vector3.zero. A SHOOT that goes in fails, and other
        /// ball behaviours fail. A predicted ball below Define.MIN_BALL_HEIGHT fails.
        /// </summary>
        public bool CheckReboundEnable()
        {
            //----------------------------------------------------------------------
            // Replay 모드에서는 Rebound 실패를 해야 하므로 예외처리
            //----------------------------------------------------------------------
            if (ReplayManager.isReplayingMode)
            {
                return false;
            }

            Vector3 ballPos = Vector3.zero;

            switch (ball.state.behaviour)
            {
                case BallBehaviour.ID.PHYSICS:
                    if (this.charBehavID == CharacterBehaviour.ID.Rebound)
                    {
                        ballPos = ball.predictPath.GetPosition(animationInventory.ballInTime);
                        DebugUI.Sphere("ballPos", ballPos, 0.35f, Color.black);
                    }
                    break;
                case BallBehaviour.ID.SHOOT:
                    if (ball.state.goalIn)
                    {
                        return false;
                    }
                    ballPos = ball.PredictPosition(GameTime.local + animationInventory.ballInTime);
                    break;
                default:
                    return false;
            }

            if (ballPos.y < Define.MIN_BALL_HEIGHT)
            {
                return false;
            }

            float distance = GetReboundEnableRange(ballPos);
            // Distance is taken from the 3D ball position to the character's ground point, so
            // height counts: with range 3.0, a ball 2 units away and 2.5 up gives about 3.2 and
            // fails.
            float tempDis = Vector3.Distance(ballPos, position.YZero());

            if (distance < tempDis)
            {
                if (this.charBehavID == CharacterBehaviour.ID.Rebound)
                {
                    gameManager.ui.plays.playHelper.Show(charID, UIPlayHelper.Category.Rebound, 100);
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts from the stat's rebound distance and scales it by the table factor for the
        /// closest marking character, found by sorting on ascending gamePosition value; with no
        /// marker, or a position with no case, the factor stays 1.0. A hindering opponent then
        /// multiplies it by 0.85 if boxing out, or 0.9 otherwise, and stretch is applied last.
        /// Example: base 4.0, factor 1.1 gives 4.4, and a boxout gives 3.74.
        /// </summary>
        public float GetReboundEnableRange(Vector3 ballPos)
        {
            //  Power값을 가져옴
            //
            float distance = stat.GetReboundDistance(CharacterBehaviour.ID.None, true);

            // GamePosition에 의한 distance 증/감 리바운드
            List<Character> charsMarkingCharacter = character.stat.GetMarkingCharacters(ballPos.YZero(),
                                                                                        Singleton<Stage>.Instance.rim.position.YZero(),
                                                                                        360.0f, 3.5f);

            if (charsMarkingCharacter.Count >= 2)
            {
                charsMarkingCharacter.Sort((x, y) => ((int)x.gamePosition > (int)y.gamePosition) ? 1 : -1);
            }

            var charClosest = (charsMarkingCharacter.Count > 0) ? charsMarkingCharacter[0] : null;

            float gamePositionDis = 1.0f;
            if (null != charClosest)
            {
                switch (charClosest.gamePosition)
                {
                    case Character.GamePosition.C:
                        gamePositionDis = this.reboundGamePositionRow.C;
                        break;
                    case Character.GamePosition.PF:
                        gamePositionDis = this.reboundGamePositionRow.PF;
                        break;
                    case Character.GamePosition.SF:
                        gamePositionDis = this.reboundGamePositionRow.SF;
                        break;
                    case Character.GamePosition.PG:
                        gamePositionDis = this.reboundGamePositionRow.PG;
                        break;
                    case Character.GamePosition.SG:
                        gamePositionDis = this.reboundGamePositionRow.SG;
                        break;
                }
            }

            distance = distance * gamePositionDis;

            float tempDis = Vector3.Distance(ballPos, position.YZero());
            bool isBoxoutCharacter;
            bool isAffected = IsAffected(out isBoxoutCharacter);
            if (isAffected)
            {
                distance *= (isBoxoutCharacter == true) ? 0.85f : 0.9f;
            }
            distance *= this.stretch;
            return distance;
        }

        /// <summary>
        /// Creates the inventory on first use, or resets it when reset is true, then registers each
        /// category key with its animation name; otherwise the existing inventory is kept
        /// untouched.
        /// </summary>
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

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default,
                                              charBehavID.ToString().ToLower());

                animationInventory.AddItemToInventory(Type.normal.ToString(), "rebound", 0, 1);
                animationInventory.AddItemToInventory(Type.low.ToString(), "rebound_low", 0, 1);
                animationInventory.AddItemToInventory(Type.front.ToString(), "rebound_front", 0, 1);
                animationInventory.AddItemToInventory(Type.left.ToString(), "rebound_left", 0, 1);
                animationInventory.AddItemToInventory(Type.right.ToString(), "rebound_right", 0, 1);
                animationInventory.AddItemToInventory(Type.back.ToString(), "rebound_back", 0, 1);
                animationInventory.AddItemToInventory(Type.fail.ToString(), "rebound_fail", 0, 1);
            }
        }

        // ProcessBehaviour에서 호출, 캐릭터를 한명만 움직일 때..
        public override void ProcessSingleBehaviour() { StartSingleRebound(); }

        /// <summary>
        /// Same stages as StartMultiRebound, but without the rebound counter or observer branch. On
        /// success it requests ball ownership at the absolute ball-in time and reports to training
        /// during SkillPlay. Its reach-failure state uses the current position and the current
        /// time.
        /// </summary>
        private void StartSingleRebound()
        {
            SelectAnimation();
            animationInventory.SetCategory(type.ToString());
            if (!ReplayManager.isReplayingMode)
            {
                ReboundAnim = animationInventory == null ? ReboundAnim : animationInventory.name;
            }

            PrintLog();

            success = CheckReboundEnable();
            if (!success)
            {
                StartFailSingleRebound(position.YZero(), animationInventory.CalcYaw(ball.position.YZero()), GameTime.local);
                return;
            }

            animStartTime = GameTime.local;
            animStartPosition = position.YZero();

            float diff = 0.0f;
            isLongDistance = CheckIsLongDistance(animStartTime, out diff);
            if (Define.MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER <= diff)
            {
                success = false;
            }

            if (success)
            {
                success = ReboundTimeCheck();
                if (!success)
                {
                    gameManager.ui.plays.playHelper.Show(charID, UIPlayHelper.Category.Rebound, 300);
                }
                else
                {
                    if ((character == Character.user || character.IsSelfDeepLearningAI))
                    {
                        float distanceSqr = Vector3.Distance(position.YZero(), ball.position.YZero());
                        if (distanceSqr <= 4.0f)
                        {
                            character.skill.fever.Recover(Fever.Action.Rebound);
                        }
                    }

                    // Ownership is requested for the absolute game time at which the ball reaches
                    // the hands.
                    ball.SendOwnBallRequest(charID, animStartTime + animationInventory.ballInTime, charBehavID);
                }
            }

            if (success)
            {
                if (isLongDistance)
                {
                    ReboundAnim += "_distance";
                }

                state.behaviour = charBehavID;
                state.time = animStartTime;
                state.position = animStartPosition;
                state.yaw = type == Type.normal ? animationInventory.CalcYaw(ball.position) : character.yaw;
                state.velocity = Vector3.zero;
                state.targetVelocity = Vector3.zero;
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                state.success = success;
                state.rootAnimScale = GetRootAnimScale();
                state.collision = false;
                state.lookTarget = 0U;
                state.feverStyle = animationInventory.feverStyle;

                UIStatisticInfo.Text("ballPos", "Rebound Ball Position : " + ball.position);
                state.targetPosition = GetMoveStopPosition();
                NotifyStateChanged(false);

                if (GameModeHelper.isTraining && gameManager.trainingManager.trainingState == TrainingManager.State.SkillPlay)
                {
                    // Training is told PowerRebound for this successful rebound.
                    gameManager.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.PowerRebound);
                    if (state.feverStyle > 0) // 기존 AI가 사용하지 않는 ID이면 fever style 간주 후 처리
                    {
                        float ballInTime = animationInventory.ballInTime;
                        gameManager.trainingManager.FeverStyleSuccess(state.feverStyle, ballInTime);
                    }
                }
                animationInventory.Reset();
                return;
            }

            // Reached when reach passed but distance or timing failed; the yaw comes from the
            // inventory's stored yaw rather than a new calculation.
            StartFailSingleRebound(animStartPosition, animationInventory.yaw, animStartTime);
        }

        /// <summary>
        /// Unlike StartFailMultiRebound it uses the given position, and it touches neither
        /// m_bIsRebound nor ServerLastestTime.
        /// </summary>
        private void StartFailSingleRebound(Vector3 position, float yaw, float time)
        {
            type = Type.fail;
            animationInventory.SetCategory(type.ToString());

            state.behaviour = charBehavID;
            state.turn = gameManager.state.turn;
            state.time = time;
            state.position = position.YZero();
            state.yaw = yaw;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.success = false;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = GetFailedRootAnimScale();
            state.lookTarget = 0U;
            UIStatisticInfo.Text("ballPos", "Rebound Ball Position : " + ball.position);
            state.targetPosition = GetMoveStopPosition();
            NotifyStateChanged(false);
        }

        /// <summary>
        /// Runs the success checks without writing or sending a state: first distance, then reach,
        /// then timing. It does not call SelectAnimation, so it uses whatever category the
        /// inventory holds. It still overwrites animStartTime, animStartPosition, isLongDistance,
        /// success and ReboundAnim, and a reach failure can show the rebound hint.
        /// </summary>
        public bool StrongCanReboundAI()
        {
            //----------------------------------------------------------------------
            // Replay 모드에서는 Rebound 실패를 해야 하므로 예외처리
            //----------------------------------------------------------------------
            if (ReplayManager.isReplayingMode)
            {
                return false;
            }

            animStartTime = GameTime.local;
            animStartPosition = position.YZero();

            float diff = 0.0f;
            isLongDistance = CheckIsLongDistance(animStartTime, out diff);
            if (Define.MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER <= diff)
            {
                return false;
            }

            success = CheckReboundEnable();
            if (!success)
            {
                return success;
            }

            return success && ReboundTimeCheck();
        }
    }
}
