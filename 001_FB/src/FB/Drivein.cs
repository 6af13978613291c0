/*
 * Drives a drive-in toward the rim and what may follow it. Each start path picks a left or right
 * clip from the angle between the move input and the rim, turns the character to face the rim,
 * fills the shared state and arms the AnkleBreaker windows. StartDrivein is the multiplayer start
 * and ProcessSingleBehaviour the single-play one. Button presses made before the clip's "cancel"
 * event are latched into flags; that event turns them into transitions such as Crossover,
 * DriveinFakeBack or ReturnDrive, and OnDisable clears them. When the clip ends, the server uses
 * Update to wait up to MAX_DELAY for ball ownership before choosing Dribble or CharacterMove. As
 * elsewhere, most methods first consult a static Lua Hook, which replaces the body, and a Fix,
 * which runs first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using Config;

namespace FB
{
    /// <summary>
    /// 드라이브인 기술
    /// </summary>
    public class Drivein : CharacterBehaviour
    {
        /// <summary>
        /// Delay in game seconds used twice: the server's wait in OnEnableCoroutine and the delay
        /// of the start effect in PlayStartFx.
        /// </summary>
        private const float DRIVEIN_FAKEBACK_TIME = 0.15f;
        private const float RANGE = 3.5f;

        public float m_fStartTime;

        /// <summary>
        /// Set by both start methods; true selects the left category of the animation inventory.
        /// </summary>
        public bool bLeftDribble = true;
        /// <summary>
        /// Grace period, in seconds of GameTime.local, that Update allows after the clip ends for
        /// this character to own the ball before it walks.
        /// </summary>
        public const float MAX_DELAY = 0.05f;

        private float elapsedTime = 0.0f;

        /// <summary>
        /// Set once the server's delayed step in OnEnableCoroutine has run; cleared by OnEnable and
        /// by both start methods.
        /// </summary>
        private bool isNextSkill = false;
        /// <summary>
        /// True until the "cancel" anim event; the input handlers latch their flags only while it
        /// is true, and OnDisable sets it back.
        /// </summary>
        private bool beforeCancelEvent = true;
        /// <summary>
        /// Each latch here is read on an anim event and cleared in OnDisable. dribbleInput,
        /// driveinFakeback, driveinJumpshot and returnDrive are read on "cancel", and driveinLayup
        /// on "drivein_layup".
        /// </summary>
        private bool dribbleInput = false;
        private bool returnDrive = false;
        private bool driveinFakeback = false;
        private bool driveinJumpshot = false;
        private bool driveinLayup = false;
        /// <summary>
        /// Set by the "collision_start" anim event; OnCharacterCollision ignores contacts until
        /// then.
        /// </summary>
        private bool passedStartEvent = false;

        // lua custom begin
        static LuaFunction m_Hook_OnEnable = null;
        static LuaFunction m_Fix_OnEnable = null;
        static LuaFunction m_Hook_Initialize = null;
        static LuaFunction m_Fix_Initialize = null;
        /// <summary>
        /// Appended to the animation name for SG characters in SetAnimationInventory.
        /// </summary>
        const string LOW_POSTFIX = "low";
        static LuaFunction m_Hook_OnEnableCoroutine = null;
        static LuaFunction m_Fix_OnEnableCoroutine = null;
        static LuaFunction m_Hook_PlayStartFx = null;
        static LuaFunction m_Fix_PlayStartFx = null;
        static LuaFunction m_Hook_OnCharacterCollision = null;
        static LuaFunction m_Fix_OnCharacterCollision = null;
        static LuaFunction m_Hook_OnCrossInputChanged = null;
        static LuaFunction m_Fix_OnCrossInputChanged = null;
        static LuaFunction m_Hook_OnAnimEvent = null;
        static LuaFunction m_Fix_OnAnimEvent = null;
        static LuaFunction m_Hook_OnRectangleInputChanged = null;
        static LuaFunction m_Fix_OnRectangleInputChanged = null;
        static LuaFunction m_Hook_OnAnimEnd = null;
        static LuaFunction m_Fix_OnAnimEnd = null;
        static LuaFunction m_Hook_Update = null;
        static LuaFunction m_Fix_Update = null;
        static LuaFunction m_Hook_StartAction = null;
        static LuaFunction m_Fix_StartAction = null;
        static LuaFunction m_Hook_StartDrivein = null;
        static LuaFunction m_Fix_StartDrivein = null;
        static LuaFunction m_Hook_CanBehaviour = null;
        static LuaFunction m_Fix_CanBehaviour = null;
        static LuaFunction m_Hook_ProcessSingleBehaviour = null;
        static LuaFunction m_Fix_ProcessSingleBehaviour = null;
        static LuaFunction m_Hook_ProcessMultiBehaviour = null;
        static LuaFunction m_Fix_ProcessMultiBehaviour = null;
        static LuaFunction m_Hook_OnDisable = null;
        static LuaFunction m_Fix_OnDisable = null;
        // lua custom end

        public override ID charBehavID
        {
            get
            {
                return ID.Drivein;
            }
        }

        void OnEnable()
        {
            // lua custom begin
            if (m_Hook_OnEnable != null)
            {
                m_Hook_OnEnable.Call(this);
                return;
            }
            if (m_Fix_OnEnable != null)
            {
                m_Fix_OnEnable.Call(this);
            }
            // lua custom end
            elapsedTime = 0;
            // Cleared on every enable so the server's delayed step in OnEnableCoroutine can run
            // again. The motion ghost turned on next is turned off in OnDisable.
            isNextSkill = false;
            // 초기화
            character.OriginEnableMotionGhost();
        }

        public override bool Initialize()
        {
            // lua custom begin
            if (m_Hook_Initialize != null)
            {
                // A set hook returns its own result and skips both building the animation
                // inventory and the base initialization.
                return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }
            // lua custom end
            SetAnimationInventory();
            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // An existing inventory is reset and reused rather than replaced.
            if (animationInventory == null)
            {
                animationInventory = new AnimationInventory();
            }
            else
            {
                animationInventory.Reset();
            }

            // One category, named after the behaviour id, with left and right variants chosen
            // later through SetCategory.
            animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.LeftAndRight, new string[] { charBehavID.ToString() });

            string mecaniName = charBehavID.ToString();

            // lua custom begin
            if (character.gamePosition == Character.GamePosition.SG)
            {
                // Example: an SG character gets "Drivein" plus "low", lowercased to "driveinlow";
                // every other position uses "drivein".
                mecaniName += LOW_POSTFIX;
            }
            // lua custom end

            mecaniName = mecaniName.ToLower();
            animationInventory.AddItemToInventory(charBehavID.ToString(), mecaniName);
        }

        public override IEnumerator OnEnableCoroutine()
        {
            // lua custom begin
            if (m_Hook_OnEnableCoroutine != null)
            {
                // A set hook replaces the whole coroutine, which then ends at once.
                m_Hook_OnEnableCoroutine.Call(this);
                yield break;
            }
            if (m_Fix_OnEnableCoroutine != null)
            {
                m_Fix_OnEnableCoroutine.Call(this);
            }
            // lua custom end
            if (server)
            {
                // Only the server waits, for DRIVEIN_FAKEBACK_TIME of game time; started at 12.00,
                // it resumes at 12.15.
                yield return WaitForGameTime(GameTime.local + DRIVEIN_FAKEBACK_TIME);

                // If isNextSkill is already true after the wait, this run stops without notifying.
                if (isNextSkill)
                    yield break;

                isNextSkill = true;

                // Single play publishes the state change here; other modes only set the flag.
                if (GameModeHelper.singlePlay)
                {
                    NotifyStateChanged();
                }
            }
        }

        public override void PlayStartFx(bool bFever)
        {
            // lua custom begin
            if (m_Hook_PlayStartFx != null)
            {
                m_Hook_PlayStartFx.Call(this, bFever);
                return;
            }
            if (m_Fix_PlayStartFx != null)
            {
                m_Fix_PlayStartFx.Call(this, bFever);
            }
            // lua custom end
            if (charBehavID == ID.Drivein)
            {
                // The effect starts after the same DRIVEIN_FAKEBACK_TIME delay as the server's
                // step, through a coroutine that StopAllCoroutines in ProcessMultiBehaviour also
                // stops.
                StartCoroutine(DelayedPlayFx("fx_drivein", DRIVEIN_FAKEBACK_TIME));
            }
        }

        /// <summary>
        /// 드라이브인 충돌처리
        /// </summary>
        /// <param name="other"></param>
        public override void OnCharacterCollision(Character other)
        {
            // lua custom begin
            if (m_Hook_OnCharacterCollision != null)
            {
                m_Hook_OnCharacterCollision.Call(this, other);
                return;
            }
            if (m_Fix_OnCharacterCollision != null)
            {
                m_Fix_OnCharacterCollision.Call(this, other);
            }
            // lua custom end
            if (!GameModeHelper.isBasicTraining)
                return;

            // Contacts are handled only in basic training (checked above), on the server, and
            // after the "collision_start" event.
            if (server && passedStartEvent)
            {
                Vector3 vec = other.position - position;
                vec.y = 0;

                // The chance of getting past comes from this character's stats against the other;
                // this single roll is used only in the Defstance case.
                float percent = stat.GetCollisionCheck(other);
                bool isSuccess = RandomEx.Percent(percent);

                switch (other.state.behaviour)
                {
                    case ID.DefenseSteal:
                        {
                            // 쓰러지지 않음
                        }
                        break;
                    case ID.Defstance:
                        {
                            // Against a set defender, success sends the user back to Dribble and
                            // any other character falls away from the defender's position. On
                            // failure the same happens only when this character holds the ball;
                            // otherwise nothing changes.
                            if (isSuccess)
                            {
                                if (character == Character.user)
                                {
                                    skill.ProcessFBTransition(ID.Dribble);
                                }
                                else
                                {
                                    skill.GetFBBehaviour<Falldown>().StartFalldown(other.position);
                                }
                            }
                            else
                            {
                                if (ball.owner == character)
                                {
                                    if (character == Character.user)
                                    {
                                        skill.ProcessFBTransition(ID.Dribble);
                                    }
                                    else
                                    {
                                        skill.GetFBBehaviour<Falldown>().StartFalldown(other.position);
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        {
                            // Any other defender behaviour ends the drive-in the same way, without
                            // a roll.
                            if (character == Character.user)
                            {
                                skill.ProcessFBTransition(ID.Dribble);
                            }
                            else
                            {
                                skill.GetFBBehaviour<Falldown>().StartFalldown(other.position);
                            }
                        }
                        break;
                }

                // 기본연습일 경우
                if (gameManager.basicTrainingManager.currentTrainingBehaviour.charBehavID == this.charBehavID)
                {
                    // Reported as a failure only when the current training task is this drive-in.
                    BasicTrainingManager.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnFailed);
                }
            }
        }



        public override void OnCrossInputChanged(bool _passInput)
        {
            // lua custom begin
            if (m_Hook_OnCrossInputChanged != null)
            {
                m_Hook_OnCrossInputChanged.Call(this, _passInput);
                return;
            }
            if (m_Fix_OnCrossInputChanged != null)
            {
                m_Fix_OnCrossInputChanged.Call(this, _passInput);
            }
            // lua custom end
            if (beforeCancelEvent == true && _passInput == true)
            {
                // A pass press before the cancel point queues a fake-back.
                driveinFakeback = true;
            }
        }

        public override void OnTriangleInputChanged(bool _postupInput)
        {
            // Unlike the other input handlers this one has no Lua hook; a post-up press before the
            // cancel point queues ReturnDrive.
            if (beforeCancelEvent == true && _postupInput == true)
            {
                returnDrive = true;
            }
        }

        public override void OnAnimEvent(string evt)
        {
            // lua custom begin
            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(this, evt);
                return;
            }
            if (m_Fix_OnAnimEvent != null)
            {
                m_Fix_OnAnimEvent.Call(this, evt);
            }
            // lua custom end
            if (evt == "collision_start")
                passedStartEvent = true;
            // "startled" makes the AnkleBreaker play its startle; "collision_start" is tested
            // separately, so it never reaches the chain below.
            if (evt == "startled")
                skill.GetFBBehaviour<AnkleBreaker>().Startle();
            else if (evt == "cancel")
            {
                // Closes the input window first. Then each latched flag requests its transition in
                // this order: Crossover, DriveinFakeBack, DriveinJumpShot, ReturnDrive. More than
                // one can fire on the same event.
                beforeCancelEvent = false;

                if (dribbleInput == true)
                {
                    character.skill.ProcessFBTransition(ID.Crossover);
                }

                if (driveinFakeback == true)
                {
                    skill.ProcessFBTransition(ID.DriveinFakeBack);
                }

                if (driveinJumpshot == true)
                {
                    skill.ProcessFBTransition(ID.DriveinJumpShot);
                }

                if (returnDrive == true)
                {
                    character.skill.ProcessFBTransition(ID.ReturnDrive);
                }
            }
            else if (evt == "drivein_layup" && driveinLayup)
            {
                // A layup needs both this event and a triangle press seen earlier by the server's
                // Update.
                skill.ProcessFBTransition(ID.DriveinLayup);
            }
        }

        public override void OnRectangleInputChanged(bool _dribbleInput)
        {
            // lua custom begin
            if (m_Hook_OnRectangleInputChanged != null)
            {
                m_Hook_OnRectangleInputChanged.Call(this, _dribbleInput);
                return;
            }
            if (m_Fix_OnRectangleInputChanged != null)
            {
                m_Fix_OnRectangleInputChanged.Call(this, _dribbleInput);
            }
            // lua custom end
            if (beforeCancelEvent == true && _dribbleInput == true)
            {
                // A dribble press before the cancel point queues a Crossover.
                dribbleInput = true;
            }
        }

        public override void OnAnimEnd(string animEnd)
        {
            // lua custom begin
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animEnd);
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animEnd);
            }
            // lua custom end
            if (!character.animator.loop && character.skill.GetFBBehaviour<AnkleBreaker>() != null)
            {
                // The clip does not loop, so the ankle-break window is closed when it ends.
                character.skill.GetFBBehaviour<AnkleBreaker>().StopBreakingAnkles();
            }

            // In basic training the drive-in task advances each time the clip finishes.
            if (GameModeHelper.isBasicTraining && gameManager.basicTrainingManager.currentTrainingBehaviour.charBehavID == this.charBehavID)
                gameManager.basicTrainingManager.currentTrainingBehaviour.ProgressTask();

            if (server)
            {
                // The server stamps the end time and dribbles at once if it owns the ball.
                // Otherwise Update waits up to MAX_DELAY for ownership, then falls back to
                // CharacterMove.
                character.m_fEndDirveInTime = GameTime.local;

                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(ID.Dribble);
                }
            }
            else
            {
                // Clients decide at once from current ownership.
                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(ID.Dribble);
                }
                else
                {
                    skill.ProcessFBTransition(ID.CharacterMove);
                }
            }
        }

        void Update()
        {
            // lua custom begin
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }
            // lua custom end
            if (server)
            {
                // Zero means no drive-in end is pending; CanBehaviour and both branches below set
                // it back to zero.
                if (character.m_fEndDirveInTime > 0)
                {
                    float time = GameTime.local - character.m_fEndDirveInTime;

                    // Example: the clip ended at 20.00. At 20.03 an owner goes to Dribble and a
                    // non-owner waits for a later frame; at 20.06 anyone goes to CharacterMove.
                    if (time <= MAX_DELAY)
                    {
                        if (ball.IsOwner(charID))
                        {
                            character.m_fEndDirveInTime = 0;
                            skill.ProcessFBTransition(ID.Dribble);
                            return;
                        }
                    }
                    else if (time > MAX_DELAY)
                    {
                        character.m_fEndDirveInTime = 0;
                        skill.ProcessFBTransition(ID.CharacterMove);
                        return;
                    }
                }

                // These latches ignore beforeCancelEvent and are set on every server frame the
                // button is held.
                if (circleInput)
                    driveinJumpshot = true;

                if (triangleInput)
                    driveinLayup = true;
            }
        }

        public override void StartAction()
        {
            // lua custom begin
            if (m_Hook_StartAction != null)
            {
                m_Hook_StartAction.Call(this);
                return;
            }
            if (m_Fix_StartAction != null)
            {
                m_Fix_StartAction.Call(this);
            }
            // lua custom end
            if (!server)
            {
                // Clients arm the ankle-break and freeze windows here from the current clip's
                // event times. The server arms them in ProcessMultiBehaviour, and single play in
                // ProcessSingleBehaviour.
                skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), false);
                skill.GetFBBehaviour<AnkleBreaker>().Freeze(AnimEventTime(state.charanim, "freezeEnabled"), AnimEventTime(state.charanim, "freezeDisabled"), false);
            }
        }

        void StartDrivein()
        {
            // lua custom begin
            if (m_Hook_StartDrivein != null)
            {
                m_Hook_StartDrivein.Call(this);
                return;
            }
            if (m_Fix_StartDrivein != null)
            {
                m_Fix_StartDrivein.Call(this);
            }
            // lua custom end
            Vector3 v = transform.position;
            // Vector from the character to the rim; it serves both the side choice and the facing
            // yaw.
            Vector3 dribbleLeft = rim.position - v;

            elapsedTime = 0;
            isNextSkill = false;

            // Signed angle around up from the flattened rim direction to the move input; only the
            // open range from -135 to -45 degrees picks left. Example: -90 gives left, while -45
            // or 10 gives right.
            float angle = VectorEx.SignedAngle(VectorEx.YZero(dribbleLeft), moveInput, Vector3.up);
            if (angle > -135f && angle < -45f)
            {
                // left
                bLeftDribble = true;
            }
            else
            {
                // right
                bLeftDribble = false;
            }

            // The chosen category is set before animationInventory.name and feverStyle are read
            // into the state below.
            animationInventory.SetCategory(charBehavID.ToString(), bLeftDribble);

            float angleY = VectorEx.Yaw(rim.position - v);

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // 횡이동 중 스킬을 입력 했을 때 종종 TP 되는 문제를 한번에 해결하기 위해
            state.position = VectorEx.YZero(v);
            state.yaw = angleY;
            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.collision = true;
            state.feverStyle = animationInventory.feverStyle;

            // The destination is the world position at the end of the clip for this body shape
            // when facing angleY; it also becomes the state's target position.
            character.m_vDest = (CharacterAnimation.Find(character.table.bodyShape, animationInventory.name).GetWorldPositionByAnimEnd(character, angleY));
            state.targetPosition = character.m_vDest;
            // Stops current movement at the present position before the new state is published.
            character.CharacterStop(character.transform.position);
            NotifyStateChanged();

            // 초기화
            animationInventory.Reset();
        }

        /// <summary>
        /// 스킬 실행 조건 평가
        /// </summary>
        /// <returns></returns>
        public override bool CanBehaviour()
        {
            // lua custom begin
            if (m_Hook_CanBehaviour != null)
            {
                // A set hook's first result decides alone, and the server's clearing of
                // m_fEndDirveInTime is then skipped.
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }
            // lua custom end
            if (gameManager.state.behaviour == GameBehaviour.ID.AttackReady)
                return false;

            // Clears a pending end stamp left by an earlier drive-in, so Update does not act on it
            // during the new one.
            if (server)
                character.m_fEndDirveInTime = 0;

            return true;
        }

        public override void ProcessSingleBehaviour()
        {
            // lua custom begin
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
            // lua custom end
            if (character == Character.user || character.IsSelfDeepLearningAI)
                character.skill.fever.Recover(Fever.Action.DriveIn);

            // Same side choice as StartDrivein, but measured from position rather than
            // transform.position. Fever above is recovered only for the user or its self
            // deep-learning AI.
            Vector3 v = position;
            Vector3 dribbleLeft = rim.position - v;

            elapsedTime = 0;
            isNextSkill = false;

            float angle = VectorEx.SignedAngle(VectorEx.YZero(dribbleLeft), moveInput, Vector3.up);
            if (angle > -135f && angle < -45f)
            {
                // left
                bLeftDribble = true;
            }
            else
            {
                // right
                bLeftDribble = false;
            }

            animationInventory.SetCategory(charBehavID.ToString(), bLeftDribble);

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // 횡이동 중 스킬을 입력 했을 때 종종 TP 되는 문제를 한번에 해결하기 위해
            state.position = VectorEx.YZero(position);
            state.yaw = VectorEx.Yaw(rim.position - position);
            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            // The move input is kept in shootfutureposition, and the target comes from
            // GetMoveStopPosition rather than from the clip's end point as in StartDrivein.
            state.shootfutureposition = this.moveInput;
            state.collision = true;
            state.targetPosition = GetMoveStopPosition();
            state.feverStyle = animationInventory.feverStyle;

            // During the skill-play stage of single-play training, a drive-in with a fever style
            // reports success together with the clip length.
            if (GameModeHelper.singlePlay && GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay && state.feverStyle > 0)
            {
                float anim_time = GetAnimLength(state.charanim);
                Singleton<GameManager>.Instance.trainingManager.FeverStyleSuccess(state.feverStyle, anim_time);
            }

            // Single play arms the ankle-break and freeze windows here, then switches to this
            // behaviour.
            skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), false);
            skill.GetFBBehaviour<AnkleBreaker>().Freeze(AnimEventTime(state.charanim, "freezeEnabled"), AnimEventTime(state.charanim, "freezeDisabled"), false);

            ChangeCharacterBehavior(charBehavID);

            // 초기화
            animationInventory.Reset();
        }

        /// <summary>
        /// 멀티 스킬 실행
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            // lua custom begin
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
            // lua custom end
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                // In observer mode fever recovers only when this character is the observed target;
                // otherwise it recovers only for the user or its self AI.
                var SelectedObserveMode = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if (SelectedObserveMode != null && this.character == SelectedObserveMode)
                {
                    character.skill.fever.Recover(Fever.Action.DriveIn);
                }
            }
            else if (character == Character.user || character.IsSelfDeepLearningAI)
            {
                character.skill.fever.Recover(Fever.Action.DriveIn);
            }
            // Stops every coroutine on this component, such as a pending delayed start effect,
            // before StartDrivein builds the new state.
            StopAllCoroutines();
            StartDrivein();

            if (server)
            {
                skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), false);
                skill.GetFBBehaviour<AnkleBreaker>().Freeze(AnimEventTime(state.charanim, "freezeEnabled"), AnimEventTime(state.charanim, "freezeDisabled"), false);
            }
        }

        void OnDisable()
        {
            // lua custom begin
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(this);
                return;
            }
            if (m_Fix_OnDisable != null)
            {
                m_Fix_OnDisable.Call(this);
            }
            // lua custom end
            if (character != null && character.skill.GetFBBehaviour<AnkleBreaker>() != null)
            {
                character.skill.GetFBBehaviour<AnkleBreaker>().StopBreakingAnkles();
            }

            // The cancel window and every latch return to their start values for the next
            // drive-in. A set OnDisable hook skips these resets and the ghost disable.
            passedStartEvent = false;
            beforeCancelEvent = true;
            dribbleInput = false;
            // Pairs with OriginEnableMotionGhost in OnEnable.
            character.OriginDisableMotionGhost();
            driveinFakeback = false;
            driveinJumpshot = false;
            driveinLayup = false;
            returnDrive = false;
        }
    }
}
