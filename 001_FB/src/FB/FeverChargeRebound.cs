/*
 * Runs the charged rebound a character uses during fever. Either ProcessSingleBehaviour or
 * ProcessMultiBehaviour enters Prepare through StartFeverChargeRebound. On the server, Update then
 * grows a reach bonus while the character waits and, once the wait is long enough, asks
 * CheckReboundEnable whether the predicted ball can be reached, switching to the Start jump if so.
 * StopFever leaves the behaviour for Keep or CharacterMove when the wait runs out, the ball lands
 * or is owned, the game state changes or the jump animation ends. Mode, elapsed time, bonus range
 * and the cached ball_in event are shared by all of these paths.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace FB
{
    public class FeverChargeRebound : CharacterBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.FeverChargeRebound; } }

        protected enum ReboundType
        {
            normal, low, front, left, right, back, fail
        }

        /// <summary>
        /// Seconds in Prepare before Update first calls CheckReboundEnable.
        /// </summary>
        private const float CHARGE_READY_TIME = 0.5f;
        /// <summary>
        /// Seconds in Prepare after which Update gives up and calls StopFever if the rebound is
        /// still not possible.
        /// </summary>
        private const float REBOUND_WAIT_TIME = 3.0f;
        /// <summary>
        /// Bonus reach added per second of waiting; with the cap below, the bonus peaks after 2
        /// seconds (0.2 × 2 = 0.4).
        /// </summary>
        private const float CHARGE_RANGE_BONUS = 0.2f;
        private const float MAX_CHARGE_RANGE_BONUS = 0.4f;

        /// <summary>
        /// Final multiplier in GetReboundEnableRange; at 1.0 it leaves the range unchanged.
        /// </summary>
        private float m_maxReboundRange = 1.0f;

        private CharacterState.ActionMode m_currentActionMode;
        /// <summary>
        /// Ratios indexed by the marking opponent's game position; the row itself is chosen by this
        /// character's own game position in Initialize.
        /// </summary>
        public ReboundGamePositionTable.Row m_reboundGamePositionRow;
        private float m_actionElapsedTime = 0f;
        private float m_additionalReboundEnableRange = 0f;
        /// <summary>
        /// The ball_in event of the jump animation, fetched lazily in StartFeverChargeRebound;
        /// while it is null, CheckReboundEnable and ReboundTimeCheck return false for a shot ball.
        /// </summary>
        private CharacterAnimation.Event m_ReboundBallInEvent = null;
        /// <summary>
        /// Only assigned here from the synced state category on non-server peers; otherwise it
        /// keeps its default, normal.
        /// </summary>
        protected ReboundType m_reboundType;
        /// <summary>
        /// Lower bound applied to the vertical root animation scale at the end of GetRootAnimScale.
        /// </summary>
        protected const float SCALE_MIN_VALUE = 1.3f;
        protected const float SCALE_Y_VALUE = 1.5f;
        protected const float SCALE_VALUE = 2.5f;

        /// <summary>
        /// Each entry point checks a pair of static Lua functions: a non-null Hook is called
        /// instead of the C# body and the method returns, while a non-null Fix is called first and
        /// the C# body then runs as usual.
        /// </summary>
        private static LuaFunction m_Fix_Initialize = null;
        private static LuaFunction m_Hook_Initialize = null;

        private static LuaFunction m_Fix_InitializeUI = null;
        private static LuaFunction m_Hook_InitializeUI = null;

        private static LuaFunction m_Fix_CanBehaviour = null;
        private static LuaFunction m_Hook_CanBehaviour = null;

        private static LuaFunction m_Fix_ProcessMultiBehaviour = null;
        private static LuaFunction m_Hook_ProcessMultiBehaviour = null;

        private static LuaFunction m_Fix_ProcessSingleBehaviour = null;
        private static LuaFunction m_Hook_ProcessSingleBehaviour = null;

        private static LuaFunction m_Fix_StartFeverChargeShot = null;
        private static LuaFunction m_Hook_StartFeverChargeShot = null;

        #region Virtual Method
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                // The first value returned by the Lua hook becomes the result, so the resets below
                // and base.Initialize are skipped.
                return System.Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }

            m_currentActionMode = CharacterState.ActionMode.None;
            m_additionalReboundEnableRange = 0f;
            m_actionElapsedTime = 0f;

            SetAnimationInventory();
            InitializeUI();

            // The enum value of the character's game position is used as the table index.
            m_reboundGamePositionRow = ReboundGamePositionTable.GetAt((int)character.gamePosition);
            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // The inventory is built once, or rebuilt when reset is requested, reusing the
            // existing object in that case.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else 
                    animationInventory.Reset();

                // Category keys are the lower-cased ActionMode names, mapping Prepare to the wait
                // animation and Start to the jump animation.
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[2] { CharacterState.ActionMode.Prepare.ToString().ToLower(), CharacterState.ActionMode.Start.ToString().ToLower() });
                animationInventory.AddItemToInventory(CharacterState.ActionMode.Prepare.ToString().ToLower(), "fever_charge_rebound_wait");
                animationInventory.AddItemToInventory(CharacterState.ActionMode.Start.ToString().ToLower(), "fever_charge_rebound_jump");
            }
        }

        private void InitializeUI()
        {
            if (m_Hook_InitializeUI != null)
            {
                m_Hook_InitializeUI.Call(new object[] { this });
                return;
            }
            if (m_Fix_InitializeUI != null)
            {
                m_Fix_InitializeUI.Call(new object[] { this });
            }
        }

        /// <summary>
        /// Allowed only while the character stands in a valid area, the game is playing (training
        /// skips that check), someone else's shot is in flight and the ball has not yet touched the
        /// ground.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[] { this })[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                // The Fix result is discarded; it cannot veto the checks below.
                m_Fix_CanBehaviour.Call(new object[] { this });
            }

            if (!IsWithinCorrectArea())
            {
                return false;
            }

            if (!GameModeHelper.isTraining &&
                gameManager.state.behaviour != GameBehaviour.ID.Playing)
            {
                return false;
            }

            if (ball.IsOwner(character.charID))
            {
                return false;
            }

            if (ball.state.behaviour != BallBehaviour.ID.SHOOT)
            {
                return false;
            }

            if (ball.isCollidedWithTheGround)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Virtual Method
        private void Update()
        {
            // Only Prepare is driven here; Start is finished by OnAnimEnd.
            switch (m_currentActionMode)
            {
                case CharacterState.ActionMode.Prepare:
                    {
                        // Yaw toward the rim is updated on every peer, before the server-only
                        // block.
                        state.yaw = animationInventory.CalcYaw(rim.position);
                        
                        if (!server)
                            return;

                        m_actionElapsedTime += Time.deltaTime;
                        // Example: after 1.5 s the bonus is 0.2 × 1.5 = 0.3; after 2.5 s it would
                        // be 0.5 and is capped to 0.4.
                        m_additionalReboundEnableRange = CHARGE_RANGE_BONUS * m_actionElapsedTime;
                        if (m_additionalReboundEnableRange > MAX_CHARGE_RANGE_BONUS)
                            m_additionalReboundEnableRange = MAX_CHARGE_RANGE_BONUS;

                        // A successful transition to Pickup ends this frame's processing before
                        // any other checks.
                        if (skill.ProcessFBTransition(CharacterBehaviour.ID.Pickup))
                            return;

                        // No return follows, so the remaining checks still run in the same frame.
                        if (ball.isCollidedWithTheGround)
                            StopFever();

                        if (m_actionElapsedTime < CHARGE_READY_TIME)
                            return;

                        // Before 0.5 s nothing is checked; from then on each frame retries until
                        // the rebound succeeds or 3 s pass.
                        if (CheckReboundEnable())
                        {
                            StartFeverChargeRebound(CharacterState.ActionMode.Start);
                        }
                        else if (m_actionElapsedTime >= REBOUND_WAIT_TIME)
                        {
                            StopFever();
                        }
                    }
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Predicts where the ball will be at the jump's ball_in moment and accepts only if the
        /// ball is near enough, high enough, late enough in its flight and inside the reach from
        /// GetReboundEnableRange.
        /// </summary>
        public bool CheckReboundEnable()
        {
            Vector3 ballPos = Vector3.zero;
            switch (ball.state.behaviour)
            {
                case BallBehaviour.ID.PHYSICS:
                {
                    // For this class charBehavID is FeverChargeRebound, so this branch leaves
                    // ballPos at zero.
                    if (charBehavID == CharacterBehaviour.ID.Rebound &&
                        m_ReboundBallInEvent != null)
                    {
                        ballPos = ball.predictPath.GetPosition(m_ReboundBallInEvent.time);
                        DebugUI.Sphere("ballPos", ballPos, 0.35f, Color.black);
                    }
                }
                    break;
                case BallBehaviour.ID.SHOOT:
                    {
                        if (ball.state.goalIn)
                            return false;

                    if (m_ReboundBallInEvent == null)
                        return false;

                    // Predicted for the current time plus the ball_in offset of the jump
                    // animation.
                    ballPos = ball.PredictPosition(GameTime.local + m_ReboundBallInEvent.time);
                }
                    break;
                default:
                    return false;
            }

            //볼과 캐릭터의 거리체크
            float fDist = 0f;
            // Its boolean result is ignored; only the horizontal distance is compared with the
            // global maximum.
            this.CheckIsLongDistance(GameTime.local, out fDist);
            if(fDist >= Define.MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER)
            {
                return false;
            }

            if (ballPos.y < Define.MIN_BALL_HEIGHT)
            {
                return false;
            }

            if (ReboundTimeCheck() == false)
                return false;

            // Includes the charge bonus accumulated by Update during Prepare.
            float reboundRange = this.GetReboundEnableRange(ballPos);
            
            // ballPos keeps its height while the character's position is flattened, so the ball's
            // height counts toward this distance.
            float distance = Vector3.Distance(ballPos, this.position.YZero());
            if (distance > reboundRange)
            {
                // Only the Rebound behaviour shows the help UI; this class just returns false.
                if (this.charBehavID == CharacterBehaviour.ID.Rebound)
                {
                    this.gameManager.ui.plays.playHelper
                        .Show(this.charID, UIPlayHelper.Category.Rebound, 100);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// 볼이 와야하는 예상 장소와 caracter가 가있는 장소가
        /// 턴의 속도로 도달 할 수 있는지 체크한다
        /// </summary>
        public bool CheckIsLongDistance(float behaviourStartTime, out float distance)
        {
            // During replays the distance reports 0 and the result is false.
            if (ReplayManager.isReplayingMode)
            {
                distance = 0f;
                return false;
            }
            Vector3 ballPosition = Singleton<Ball>.Instance.PredictPosition(behaviourStartTime + this.animationInventory.ballInTime);

            float fDistance = Vector3.Distance(this.character.position.YZero(), ballPosition.YZero());
            distance = fDistance;

            // Called for its effect on the animation inventory; the returned scale is discarded.
            this.animationInventory.CalcScaleValue(ballPosition, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.YZ);

            // True when the horizontal distance exceeds the global rebound select stat.
            return fDistance > stat.global.reboundSelect;
        }

        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(new object[] { this });
            }

            // Both the multi and single paths enter the same Prepare step.
            StartFeverChargeRebound(CharacterState.ActionMode.Prepare);
        }

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(new object[] { this });
            }

            StartFeverChargeRebound(CharacterState.ActionMode.Prepare);
        }

        /// <summary>
        /// Server-only; it switches to the given mode, restarts the timer and bonus, fills the
        /// character state and sends it out, with extra ball-in data for Start.
        /// </summary>
        private void StartFeverChargeRebound(CharacterState.ActionMode _actionMode)
        {
            // These Lua functions are named for a shot but guard this rebound entry.
            if (m_Hook_StartFeverChargeShot != null)
            {
                m_Hook_StartFeverChargeShot.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartFeverChargeShot != null)
            {
                m_Fix_StartFeverChargeShot.Call(new object[] { this });
            }

            if (!server)
                return;

            // Fetched on the first call so Update's later checks can use the ball_in time.
            if (m_ReboundBallInEvent == null)
                m_ReboundBallInEvent = AnimEvent("fever_charge_rebound_jump", "ball_in");

            if (DebugUI.isOn)
            {
                DebugUI.Text("FeverChargeRebound", m_additionalReboundEnableRange);
            }

            // Must be set before GetRootAnimScale below, which returns the base scale unless the
            // mode is Start.
            m_currentActionMode = _actionMode;

            m_actionElapsedTime = 0f;
            // The bonus is cleared here, after CheckReboundEnable has already used it for the
            // switch to Start.
            m_additionalReboundEnableRange = 0f;

            animationInventory.SetCategory(m_currentActionMode.ToString());

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = (Vec3)position.YZero();
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.lookTarget = 0;
            state.collision = false;
            state.targetPosition = (Vec3)base.transform.position;
            state.actionmode = m_currentActionMode;
            animationInventory.SetStateCategory();

            if (m_currentActionMode == CharacterState.ActionMode.Start)
            {
                if (m_reboundType == ReboundType.normal)
                {
                    // A normal rebound faces the ball; the other types keep the current facing.
                    state.yaw = animationInventory.CalcYaw(ball.position);
                }
                else
                {
                    state.yaw = character.yaw;
                }

                state.success = true;

                character.m_bIsRebound = true;
                character.m_fBallInTime = animationInventory.ballInTime;
                // Absolute game time at which the ball should reach the hands, e.g. local time
                // 12.0 plus ball_in 0.6 gives 12.6.
                character.m_fRealBallInTime = GameTime.local + animationInventory.ballInTime;

                state.rootAnimScale = GetRootAnimScale();
                state.targetPosition = (Vec3)this.GetMoveStopPosition();

                // 서버 최신값과의 차이를 계산하기 위해
                float fGameTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
                float fLocaTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;

                state.ServerLastestTime = fGameTime;

                if (GameModeHelper.singlePlay)
                    ball.SendOwnBallRequest(charID, state.time + animationInventory.ballInTime, charBehavID);

                NotifyStateChanged();
            }
            else
            {
                state.yaw = animationInventory.CalcYaw(rim.position);

                if (GameModeHelper.singlePlay)
                {
                    NotifyStateChanged();
                }
                else
                {
                    // In multiplayer the notification goes out with the animation names nulled;
                    // they are restored before the full state is sent immediately.
                    state.mecanim = null;
                    state.charanim = null;

                    NotifyStateChanged(true);

                    state.mecanim = animationInventory.name;
                    state.charanim = animationInventory.name;

                    // 서버 최신값과의 차이를 계산하기 위해
                    float fGameTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
                    state.ServerLastestTime = fGameTime;

                    character.SendCharacterStateImmediately(state);
                }
            }
        }

        public override void OnActionFail(CharacterState characterState)
        {
            // A 0.1 second input block comes before leaving the behaviour.
            DisableInputForSeconds(0.1f);
            StopFever();
        }

        /// <summary>
        /// Reach = (stat rebound distance + charge bonus) × ratio for the nearest-ranked marker's
        /// game position × boxout penalty × m_maxReboundRange. Example: 2.0 + 0.4 = 2.4, ratio 0.8
        /// gives 1.92, and a boxout at 0.85 gives 1.632.
        /// </summary>
        public float GetReboundEnableRange(Vector3 ballPos)
        {
            float reboundDist = stat.GetReboundDistance() + m_additionalReboundEnableRange;

            List<Character> markingCharacter
                = character.stat.GetMarkingCharacters(ballPos.YZero(),
                                                      Singleton<Stage>.Instance.rim.position.YZero(),
                                                      360.0f, 3.5f);
            // Sorts by game position enum value in ascending order so the first entry decides the
            // ratio; the comparator never returns 0.
            if (markingCharacter.Count >= 2)
            {
                markingCharacter.Sort((x, y) =>
                {
                    return x.gamePosition > y.gamePosition ? 1 : -1;
                });
            }
            Character markingTarget = markingCharacter.Count > 0 ? markingCharacter[0] : null;

            // Stays 1.0 when no character is marking or its position has no case below.
            float gamePositionRatio = 1.0f;
            if (markingTarget != null)
            {
                switch (markingTarget.gamePosition)
                {
                    case Character.GamePosition.C:
                        {
                            gamePositionRatio = m_reboundGamePositionRow.C;
                        }
                        break;
                    case Character.GamePosition.PF:
                        {
                            gamePositionRatio = m_reboundGamePositionRow.PF;
                        }
                        break;
                    case Character.GamePosition.SF:
                        {
                            gamePositionRatio = m_reboundGamePositionRow.SF;
                        }
                        break;
                    case Character.GamePosition.PG:
                        {
                            gamePositionRatio = m_reboundGamePositionRow.PG;
                        }
                        break;
                    case Character.GamePosition.SG:
                        {
                            gamePositionRatio = m_reboundGamePositionRow.SG;
                        }
                        break;
                }
            }

            reboundDist *= gamePositionRatio;

            var dd = Vector3.Distance(ballPos, position.YZero());

            bool isDoingBoxout;
            var isBoxoutAffected = IsAffected(out isDoingBoxout);
            if (isBoxoutAffected)
            {
                // An opponent actively boxing out costs 15%, while any other close opponent in the
                // way costs 10%.
                reboundDist *= isDoingBoxout ? 0.85f : 0.9f;
            }

            reboundDist *= m_maxReboundRange;

            return reboundDist;
        }

        /// <summary>
        /// Requires the jump's ball_in moment to fall at or after the ball's peak (blocked ball) or
        /// the shot animation's rebound event, so the character does not catch the ball while it is
        /// still rising.
        /// </summary>
        protected bool ReboundTimeCheck()
        {
            if (ReplayManager.isReplayingMode)
                return false;

            if (ball.isCollidedWithTheGround)
                return false;

            switch (ball.state.behaviour)
            {
                case BallBehaviour.ID.PHYSICS:
                    {
                        // Only a ball deflected by a block qualifies in the physics state.
                        if (ball.state.type != BallBehaviour.Type.SHOTBLOCK)
                            return false;

                        // 볼 최대 높이 도달 시간 체크
                        float fBallMaxHeightTime = ball.state.time + ball.predictPath.GetMaximumHeightTime();
                        if (m_ReboundBallInEvent == null)
                            return false;
                        float fReBoundBallInTime = GameTime.local + m_ReboundBallInEvent.time;
                        // Example: peak at 10.0 + 1.2 = 11.2, but now 10.5 + ball_in 0.6 = 11.1 is
                        // earlier, so the check fails and Update retries next frame.
                        if (fReBoundBallInTime < fBallMaxHeightTime)
                            return false;
                    }
                    break;
                case BallBehaviour.ID.SHOOT:
                    {
                        // The shot's ball animation must exist and have a rebound event; otherwise
                        // the rebound is refused.
                        BallAnimation ballAnim = BallAnimation.Find(ball.state.animation);
                        if (ballAnim == null)
                            return false;

                        // 리바운드 이벤트
                        BallAnimation.Event reboundEvent = ballAnim.ReboundEvent();
                        if (reboundEvent == null)
                            return false;

                        // 볼 리바운드 높이 도달 시간 체크
                        float fBallMaxHeightTime = ball.state.time + reboundEvent.time;

                        if (m_ReboundBallInEvent == null)
                            return false;

                        float fReBoundBallInTime = GameTime.local + m_ReboundBallInEvent.time;
                        if (fReBoundBallInTime < fBallMaxHeightTime)
                            return false;
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }

        public override void OnAnimEnd(string animState)
        {
            if (m_currentActionMode == CharacterState.ActionMode.Start)
            {
                // The mode is cleared first because StopFever does nothing while the mode is
                // Start.
                m_currentActionMode = CharacterState.ActionMode.None;
                StopFever();
            }
        }

        /// <summary>
        /// Leaves the behaviour only on the server, only while it is the active behaviour and not
        /// in the middle of the jump; a character already holding the ball goes to Keep, otherwise
        /// to CharacterMove.
        /// </summary>
        public void StopFever()
        {
            if (m_currentActionMode == CharacterState.ActionMode.Start)
                return;
            if (character.state.behaviour != this.charBehavID)
                return;
            if (!character.server)
                return;

            if (ball.state.behaviour == BallBehaviour.ID.OWNED && character.charID == ball.state.charID)
            {
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.Keep);
            }
            else
            {
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
            }
        }

        public override void OnBallStateChanged(BallState state)
        {
            if (character.state.behaviour != this.charBehavID)
                return;

            // Once anyone owns the ball, waiting ends; if it is this character, StopFever picks
            // Keep.
            if (state.behaviour == BallBehaviour.ID.OWNED)
            {
                StopFever();
            }

            // 패스에도 자동으로 넘어가므로
            base.OnBallStateChanged(state);
        }

        /// <summary>
        /// Any game state change ends the behaviour before the base handling runs.
        /// </summary>
        public override void OnGameStateChanged(GameState gameState)
        {
            if (character.state.behaviour != this.charBehavID)
                return;

            StopFever();

            // 플레이어가 전환 된 경우 스킬전환 처리가 필요하므로
            base.OnGameStateChanged(gameState);
        }

        /// <summary>
        /// Decides whether an opponent stands between this character and the ball. A boxing-out
        /// opponent within 2 units is preferred, and otherwise the first opponent within 2 units is
        /// used. isDoingBoxout reports only the first case.
        /// </summary>
        public bool IsAffected(out bool isDoingBoxout)
        {
            Character boxoutCharacter = GetCharacterDoingBoxout();
            isDoingBoxout = boxoutCharacter != null;

            if (!isDoingBoxout)
            {
                var opponentsCharacters = Character.GetAllByTeam(character.opponentTeam);
                for (var i = 0; i < opponentsCharacters.Count; i++)
                {
                    if (Vector3.Distance(opponentsCharacters[i].position, character.position) <= 2.0f)
                    {
                        boxoutCharacter = opponentsCharacters[i];
                        break;
                    }
                }
            }

            if (boxoutCharacter != null)
            {
                Vector3 ballToBoxoutPositionDirection = boxoutCharacter.position.YZero() - ball.position.YZero();
                Vector3 reboundToBoxoutPositionDirection = boxoutCharacter.position.YZero() - character.position.YZero();
                // Vector3.Angle gives degrees from 0 to 180; 130 or more means the ball and this
                // character lie on roughly opposite sides of the opponent.
                float dot = Vector3.Angle(ballToBoxoutPositionDirection, reboundToBoxoutPositionDirection);

                if (DebugUI.isOn)
                {
                    DebugUI.Sphere("boxout_character", boxoutCharacter.position.YZero(), 0.25f, Color.red);
                    DebugUI.Sphere("rebound_character", character.position.YZero(), 0.25f, Color.blue);
                    DebugUI.Sphere("shoot_ball", ball.position.YZero(), 0.25f, Color.green);
                }

                // Both cases currently use the same 130-degree threshold.
                float boxoutAffectedAngle = (isDoingBoxout ? 130f : 130f);
                if (dot >= boxoutAffectedAngle)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first opponent whose behaviour is Boxout and who is within 2 units, or null.
        /// </summary>
        private Character GetCharacterDoingBoxout()
        {
            var opponentsCharacters = Character.GetAllByTeam(character.opponentTeam);
            for (var i = 0; i < opponentsCharacters.Count; i++)
            {
                if (opponentsCharacters[i].state.behaviour == CharacterBehaviour.ID.Boxout &&
                    Vector3.Distance(opponentsCharacters[i].position, character.position) <= 2.0f)
                {
                    return opponentsCharacters[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Scale for the jump's root motion, based on the predicted ball_in point; non-Start modes
        /// use the base scale.
        /// </summary>
        public override Vec3 GetRootAnimScale()
        {
            if (m_currentActionMode != CharacterState.ActionMode.Start)
                return base.GetRootAnimScale();

            if (!GameModeHelper.singlePlay && !server)
            {
                if (character.state.category != null)
                {
                    animationInventory.SetCategory(character.state.category);
                    // Remote peers take the rebound type from the synced category string;
                    // Enum.Parse throws if it is not a ReboundType name.
                    m_reboundType = (ReboundType)System.Enum.Parse(typeof(ReboundType), character.state.category);
                }
            }

            Vector3 ballInPoint = Singleton<Ball>.Instance.PredictPosition(GameTime.local + animationInventory.ballInTime);
            Vector3 modScale = Vector3.one;

            // The server and remote peers choose the same formula for each type: normal uses YZ
            // scaling with 2.5/1.5/2.5, the others use the current yaw and XYZ scaling with 2.5.
            if (server)
                modScale = (m_reboundType == ReboundType.normal) ?
                    animationInventory.CalcScaleValue(ballInPoint, new Vector3(SCALE_VALUE, SCALE_Y_VALUE, SCALE_VALUE), AnimationInventory.ScaleOption.YZ) :
                    animationInventory.CalcScaleValue(ballInPoint, character.yaw, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.XYZ);

            else
            {
                // fail has no case here, so its scale stays Vector3.one before the clamp.
                switch (m_reboundType)
                {
                    case ReboundType.normal:
                        modScale = animationInventory.CalcScaleValue(ballInPoint, new Vector3(SCALE_VALUE, SCALE_Y_VALUE, SCALE_VALUE), AnimationInventory.ScaleOption.YZ);
                        break;

                    case ReboundType.low:
                    case ReboundType.front:
                    case ReboundType.left:
                    case ReboundType.right:
                    case ReboundType.back:
                        modScale = animationInventory.CalcScaleValue(ballInPoint, character.yaw, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.XYZ);
                        break;
                }
            }

            if (!GameModeHelper.singlePlay && !server)
            {
                // Remote peers in multiplayer replace x and z with a scale toward the synced
                // target position, keeping the y from the ball_in prediction.
                Vector3 posOfState = (Vector3)state.targetPosition;

                Vector3 modScaleWithNoEvent = animationInventory.CalcScaleValueWithOutEvent(posOfState, Vector3.one * SCALE_VALUE, AnimationInventory.ScaleOption.XYZ);

                modScale.x = modScaleWithNoEvent.x;
                modScale.z = modScaleWithNoEvent.z;
            }

            // Example: a computed y of 1.1 is raised to 1.3.
            if (modScale.y < SCALE_MIN_VALUE)
                modScale.y = SCALE_MIN_VALUE;

            return (Vec3)modScale;
        }
    }
}
