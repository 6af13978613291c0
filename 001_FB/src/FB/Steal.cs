/*
 * Runs a defender's steal and a step-back as character behaviours. For a steal, the code picks a
 * mode and fills the character state with an animation, a yaw and a stop position, then decides
 * whether the ball is knocked loose or taken. In single play that decision waits in
 * OnEnableCoroutine on the server until just before the "ball_in" animation event. In multi play
 * MultiStealByMode decides at once and stores the result, ball start position and velocity in
 * state. OnAnimEnd and Update share character.m_fEndStealTime to hand the stealer over to Keep or
 * CharacterMove. Stepback builds a backward-moving state facing a look target, and each of its
 * main methods can be replaced or preceded by a static Lua function.
 */
using LuaInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    /// <summary>
    /// Defensive steal behaviour; the mode field carries the chosen steal variant from StartSteal
    /// through the server-side outcome until OnAnimEnd resets it.
    /// </summary>
    public  class Steal : CharacterBehaviour
    {
        /// <summary>
        /// GetForceToAdd casts the mode to int to select a physics preset, so reordering these
        /// members changes which preset each mode gets.
        /// </summary>
        public enum Mode
        {
            None,
            Steal,          // 일반 스틸(가만히 서서 뺏는 스틸)
            MovingSteal,    // 움직이며 뺏는 스틸
            StealAndCatch,  // 움직이며 뺏으면 무조건 뺏어서 내 볼로 만들 수 있는 (슛 불가능)
            JustMotion      // 수비수끼리 스틸하는 경우
        }

        /// <summary>
        /// Set by StartSteal, may be rewritten by DetermineModeAndSuccess (Steal to StealAndCatch),
        /// read by GetStealPercent and GetForceToAdd, and reset to None on the server in OnAnimEnd.
        /// </summary>
        private Mode mode = Mode.None;

        /// <summary>
        /// Window in seconds after the steal animation ends; if the stealer owns the ball within
        /// it, Update moves on to Keep, otherwise to CharacterMove.
        /// </summary>
        public const float MAX_DELAY = 0.05f;
        private const float LIMIT_LATENCY = 0.15f;

        private const float STEAL_ANGLE = 100; // stealTest.cs clone 여러개를 대조해서 확인해볼 결과, 100이 적당함.

        /// <summary>
        /// Used as the percent handed to RandomEx.Percent in the training branches, in place of the
        /// stat-based GetStealPercent.
        /// </summary>
        private const float PERCENT_FOR_BASIC_TRAINING = 100; //freeplay에서 스틸은 모드 상관 없이 퍼센트로 랜덤.
        [SerializeField]
        private float stealedBallPower = 5;   // 스틸 성공했을때 날아갈 힘 5
        /// <summary>
        /// When true, GetForceToAdd asks PhysicsPreset for a force; a non-zero result replaces the
        /// velocity Determine computed.
        /// </summary>
        public bool usePhysicsPreset;


        /// <summary>
        /// Animation whose "ball_in" event times the single-play outcome check in
        /// OnEnableCoroutine; the multi path looks up the event on the mode's own animation
        /// instead.
        /// </summary>
        protected string anim = "steal";

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.Steal; }
        }


        protected StatSetTable.Row stealRow { get { return StatSetTable.steal; } }

        /// <summary>
        /// Registers the Steal ID with PhysicsPreset before base initialization, so SelectPreset in
        /// GetForceToAdd has presets for this behaviour.
        /// </summary>
        override public bool Initialize()
        {
            Singleton<PhysicsPreset>.Instance.Initialize(charBehavID);
            return base.Initialize();
        }

        /// <summary>
        /// Outcome check for single play only: waits until shortly before the ball_in event, and
        /// then only the server predicts where hand and ball will be at that moment and resolves
        /// the steal.
        /// </summary>
        public override IEnumerator OnEnableCoroutine()
        {
            if (!GameModeHelper.singlePlay)
                yield break;

            CharacterAnimation.Event ballIn = AnimEvent(anim, "ball_in");

            // Wakes 0.1 s before the event, e.g. state.time 10.0 and ballIn.time 0.4 resume at
            // game time 10.3, so requests are sent ahead of the contact moment.
            yield return WaitForGameTime(state.time + ballIn.time - 0.1f);

            if (server)
            {
                // Predicted ball position at the ball_in moment, passed to Determine as its
                // ballPos argument.
                Vector3 newBallPos = ball.PredictPosition(state.time + ballIn.time);

                Vector3 predictedCharacterPos = character.PredictPosition(state.time + ballIn.time);
                // Hand position: the event's local ball offset rotated by the state yaw and placed
                // at the predicted character position; it is also the start point for a
                // knocked-away ball.
                Vector3 predictedBallPos = predictedCharacterPos.LocalToWorldPoint(state.yaw, ballIn.ballPosition);
                Vector3 stealedBallVelocity = Vector3.zero;

                // JustMotion never resolves anything; Determine also fills stealedBallVelocity
                // with the random knock-away direction when it succeeds.
                if (mode != Mode.JustMotion && Determine(
                    character,
                    mode == Mode.MovingSteal,
                    predictedCharacterPos,
                    predictedBallPos,
                    newBallPos,
                    ref stealedBallVelocity,
                    stat.stealArmLength,
                    stealedBallPower
                    )) 
                {
                    // Rolls the random success and may switch the mode field to Steal or
                    // StealAndCatch, so the mode checks below read the updated value.
                    var IsByModeSteal = DetermineModeAndSuccess(mode);

                    // Fever is recovered whenever Determine accepts the steal, even if the random
                    // roll then fails.
                    if ((character == Character.user) || character.IsSelfDeepLearningAI)
                        character.skill.fever.Recover(Fever.Action.Steal);

                    if (IsByModeSteal)
                    {
                        //fever steal
                        if (mode == Mode.StealAndCatch)
                        {
                            // Catch variant: the stealer asks to own the ball at the ball_in time
                            // instead of launching it.
                            ball.SendOwnBallRequest(charID, state.time + ballIn.time, CharacterBehaviour.ID.Steal);
                        }
                        else
                        {
                            //movingsteal 일때 외곽에서 서는 스틸일때 강제 각도 조절-_-
                            if (mode == Mode.Steal || mode == Mode.MovingSteal)
                            {
                                // A zero vector from GetForceToAdd means "no preset", so
                                // Determine's random velocity is kept.
                                Vector3 calAngle = GetForceToAdd();
                                stealedBallVelocity = calAngle == Vector3.zero ? stealedBallVelocity : calAngle;
                            }

                            // Launches the ball from the predicted hand position at the ball_in
                            // time with the chosen velocity.
                            ball.SendPhysicsBallRequest(charID, state.time + ballIn.time, charBehavID, predictedBallPos, stealedBallVelocity);

                            if (DebugUI.isOn)
                                DebugUI.Line("StealVeloicty", predictedBallPos, predictedBallPos + predictedBallPos.LocalToWorldVector(state.yaw, stealedBallVelocity));
                        }

                        // In training a successful moving steal is reported as a MoveSteal state
                        // change.
                        if (GameModeHelper.isTraining && mode == Mode.MovingSteal)
                            Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.MoveSteal);
                    }
                }
            }
        }

        /// <summary>
        /// Moving steals only roll a success percent. Standing steals are forced to Steal, and in
        /// single play a successful roll is split again between plain Steal (index 0) and
        /// StealAndCatch (index 1). Recorder playback in training forces success.
        /// </summary>
        private bool DetermineModeAndSuccess(Mode _mode)
        {
            mode = _mode;
            var result = false;

            //움직이면서 스틸에 성공하면 무조건 movingsteal이다. 
            if (mode == Mode.MovingSteal)
            {
                var percent = 0f;
                // Training is checked before basic training, so if both flags hold, the fixed
                // training percent wins.
                if (GameModeHelper.isTraining)
                    percent = PERCENT_FOR_BASIC_TRAINING;
                else if (GameModeHelper.isBasicTraining)
                {
                    // The basic-training AutoDefstance lesson gets percent 0 for moving steals;
                    // other lessons get the fixed percent.
                    if (gameManager.basicTrainingManager.currentTrainingBehaviour.charBehavID == CharacterBehaviour.ID.AutoDefstance)
                        percent = 0;
                    else
                        percent = PERCENT_FOR_BASIC_TRAINING;
                }
                else
                    percent = GetStealPercent();

                result = RandomEx.Percent(percent);

                return result;
            }

            //가만히 서서 스틸에 성공하면 catch를 할 수 있을 수도 있다.
            mode = Mode.Steal;

            // Example: GetStealPercent 60 gives explodeProbLevel 6, so on success the weights
            // become [54, 6] and StealAndCatch is picked with weight 6.
            var percentForSteal = 0f;
            var explodeProbLevel = 0f;

            if (GameModeHelper.isBasicTraining)
            {
                // Basic training sets the catch weight to 0, so a success there has weight 0 for
                // StealAndCatch.
                percentForSteal = PERCENT_FOR_BASIC_TRAINING;
                explodeProbLevel = 0;
            }
            else
            {
                percentForSteal = GetStealPercent();
                explodeProbLevel = percentForSteal * 0.1f;
            }


            // Outside single play, result stays false here unless the recorder override below sets
            // it.
            if (GameModeHelper.singlePlay)
            {
                // A failed roll shows the steal hint in the play helper UI for this character.
                result = RandomEx.Percent(percentForSteal);

                if (result)
                {
                    percentForSteal -= explodeProbLevel;

                    int stealmode = RandomEx.Range(new float[] { percentForSteal, explodeProbLevel });

                    if (stealmode == 1)
                        mode = Mode.StealAndCatch;
                }
                else
                    Singleton<GameManager>.Instance.ui.plays.playHelper.Show(character.charID, UIPlayHelper.Category.Steal, 100);
            }

            // During recorder playback the recorded outcome is replayed, so success is forced true
            // regardless of the roll.
            if (GameModeHelper.isTraining)
            {
                if (Singleton<GameManager>.Instance.trainingManager.GetRecorderMode() == Recorder.Mode.Play)
                    result = true;
            }

            return result;
        }


        /// <summary>
        /// 물리프리셋이 On 되어있을때, 스틸각도 파라미터 > FBScript 적용 시키기
        /// </summary>
        /// <returns></returns>
        public Vector3 GetForceToAdd()
        {
            // Returns Vector3.zero when presets are off or none exists for this behaviour ID and
            // mode; callers treat zero as "keep the computed velocity". The force is oriented by
            // the character's current yaw.
            var forceToAdd = Vector3.zero;

            if (usePhysicsPreset)
            {
                var forceParam = Singleton<PhysicsPreset>.Instance.SelectPreset(charBehavID, (int)mode);

                if (forceParam.HasValue)
                    forceToAdd = Singleton<PhysicsPreset>.Instance.GetForceToAdd(forceParam.Value, character.yaw);
            }

            return forceToAdd;
        }


        // move steal이 가능한 범위
        private static float GetStealDistance(bool isMoving)
        {
            // Allowed distance between the stealer's and the ball owner's transform positions: 2.2
            // when moving, 1.8 when standing.
            return isMoving ? 2.2f : 1.8f;
        }

        //movingForward, stealer position, stealer handpos, ball pos, ref ball velocity
        public static bool Determine(Character character, bool movingForward, Vector3 root, Vector3 hand, Vector3 ballPos, ref Vector3 ballVelocity, float capsuleRadius, float stealedPower = 5f)
        {
            // Static check shared by the single and multi paths. It requires an opposing owner in
            // a dribble-type action or Receive and within reach. It writes a random horizontal
            // knock-away velocity of length stealedPower into ballVelocity. Recorder playback
            // returns true before any velocity is written, leaving the caller's value (zero in
            // both callers).
            Character receiver = Singleton<Ball>.Instance.owner;

            if (receiver == null)
                return false;

            if (receiver.team == character.team)
                return false;

            // move dribble 타입의 동작 중이라면 허용.
            if (CharacterBehaviourEx.GetActionType(receiver.state.behaviour) != CharacterState.ActionType.Dribble &&
                receiver.state.behaviour != CharacterBehaviour.ID.Receive) // overhead case)
                return false;

            // Recorder playback skips the distance test and velocity calculation entirely.
            if (GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.GetRecorderMode() == Recorder.Mode.Play)
                return true;


            // Flattening root to the hand's height makes the offset horizontal, so its cross
            // product with up is a horizontal vector; if hand and root coincide horizontally, the
            // offset is zero and the resulting velocity is zero.
            root.y = hand.y;

            var distance = 0f;
            var result = true;
            if (GameModeHelper.singlePlay)
            {
                // Distance uses the current transforms, not the predicted root and hand passed in.
                distance = Vector3.Distance(receiver.transform.position, character.transform.position);

                if (distance > GetStealDistance(movingForward))
                    return false;
            }
            else
            {
                distance = Vector3.Distance(receiver.transform.position, character.transform.position);
                if (distance > GetStealDistance(movingForward))
                    return false;
            }


            // Cross(offset, up) turns the hand offset 90 degrees: an offset of (0,0,1) gives
            // (-1,0,0), which the random rotation then swings about the up axis.
            Vector3 ballOffset = hand - root;
            Vector3 ballReflection = Vector3.Cross(ballOffset, Vector3.up);

            /*
            " movingForward 는 실제 달리면서 스틸 한 것보다  오프셋을 줘서, 대부분의 공이 캐릭터 정면 왼쪽으로 날라가게 하고
             MovingSteal_F 클립 동작에 태클 모양이 나오지 않았으면 좋겠다."

             - 0 ~ 69% 확률 : -30 ~ 45 중 랜덤     (약 49~50% 확률 : -30 ~ 0  /  나머지:45 ~ 90)
             - 70% ~ 100% 확률 : 45 ~ 90 중 랜덤   (약 50% 확률 : -30 ~ 0  /  나머지:45 ~ 90)
            */
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                // With the 70% chance (int Range 0 to 99 below 70), the angle is a float from -30
                // (moving) or -60 (standing) up to 45 degrees.
                float funcStartAngle = movingForward ? -30 : -60;
                float resultAngle = UnityEngine.Random.Range(funcStartAngle, 45);

                ballReflection = Quaternion.AngleAxis(resultAngle, Vector3.up) * ballReflection;
            }
            else
            {
                // Both arguments are int literals, so Unity's int overload picks a whole-degree
                // angle from 45 to 89.
                float resultAngle = UnityEngine.Random.Range(45, 90);

                ballReflection = Quaternion.AngleAxis(resultAngle, Vector3.up) * ballReflection;
            }

            // Example: direction (-1,0,0) unrotated with power 5 gives a velocity of (-5,0,0).
            ballReflection = ballReflection.normalized * stealedPower;

            Vector3 result1 = ballReflection;
            ballVelocity = result1;

            return result;
        }

        /// <summary>
        /// Server-only hand-over after the steal animation: OnAnimEnd stamps m_fEndStealTime, and a
        /// zero value means no hand-over is pending. Example: end at 12.00; at 12.03 the stealer
        /// goes to Keep if it owns the ball, and at 12.06 it goes to CharacterMove.
        /// </summary>
        private void Update()
        {
            if (!server)
                return;

            // server만 호출됩니다.
            if ((character.m_fEndStealTime > 0) == false)
                return;

            // stealing의 경우 캐릭터의 애니메이션 길이가 조금 길수 있기 때문에 evt_opponentAnimEnd를 날린후 이어받는 것으로 처리  
            float diff = (float)(GameTime.local - character.m_fEndStealTime);

            //0.05초 딜레이에 안에 볼을 소유하면 이어서 keep으로
            if (diff <= MAX_DELAY)
            {
                // Clearing the stamp before the transition stops later frames from also sending
                // the stealer to CharacterMove.
                if (ball.IsOwner(charID))
                {
                    character.m_fEndStealTime = 0;
                    skill.ProcessFBTransition(CharacterBehaviour.ID.Keep);
                }
            }
            //아니면 b_charmove로
            else
            {
                if (diff > MAX_DELAY)
                {
                    character.m_fEndStealTime = 0;
                    skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);

                    return;
                }
            }
        }

        /// <summary>
        /// Clients use the default handling. The server clears the mode, starts the MAX_DELAY
        /// window that Update watches, and moves straight to Keep if the ball is already owned.
        /// </summary>
        public override void OnAnimEnd(string animEnd)
        {
            if (!server)
            {
                DefaultAnimEnd(animEnd);

                return;
            }

            mode = Mode.None;

            if (server)
            {
                character.m_fEndStealTime = GameTime.local;

                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(CharacterBehaviour.ID.Keep);
                }
            }
        }

        /// <summary>
        /// 각 무브/스틸 스킬에서 각각 해당 스틸 퍼센티지를 계산해서 리턴합니다.
        /// </summary>
        /// <returns></returns>
        /// 
        public virtual float GetStealPercent()
        {
            //move나 스틸단독으로 발동될때 볼을 소유하지 않으면 항상 0
            if (ball.owner == null)
                return 0;

            // Non-moving steals use the base stat with zero modifiers. Moving steals pass the
            // MoveStealPrb and MoveStealAbs mentor stats, and get a 1.5 multiplier against a
            // stealable owner in the overhead receive animation (e.g. 40 becomes 60).
            var percent = 0f;
            var percentForBase = 0f;

            if (mode != Mode.MovingSteal)
            {
                percentForBase = stat.GetStealPercent(ball.owner, 0f, 0f, true);

                percent = percentForBase;
            }
            else
            {
                //훈스틸 뱐수 적용
                var applyScripMoveStealPrb = character.GetApplySpecificStat(MentorBehaviour.ID.MoveStealPrb, 0);
                var applyScripMoveStealAbs = character.GetApplySpecificStat(MentorBehaviour.ID.MoveStealAbs, 0);

                percentForBase = stat.GetStealPercent(ball.owner, applyScripMoveStealPrb, applyScripMoveStealAbs, true);

                percent = percentForBase;

                if (CanStealFrom(ball.owner) && ball.owner.state.mecanim == CharacterAnimationID.RECEIVE_OVERHEAD)
                    percent *= 1.5f;
            }

            return percent;
        }


        /// <summary>
        /// Only defenders may steal; accepting also clears m_fEndStealTime so a stale hand-over
        /// from an earlier steal cannot fire in Update.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (character.IsAttackTeam())
                return false;

            if (character.opponentTeam != character.team)
            {
                character.m_fEndStealTime = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 스틸
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            // With fever input, the StealAndCatch behaviour is tried first; if that transition is
            // taken, the normal steal does not start.
            if (feverInput && skill.ProcessFBTransition(CharacterBehaviour.ID.StealAndCatch))
                return;

            StartSteal();
        }

        /// <summary>
        /// Same as the multi entry; StartSteal picks the single or multi path itself.
        /// </summary>
        public override void ProcessSingleBehaviour()
        {
            if (feverInput && skill.ProcessFBTransition(CharacterBehaviour.ID.StealAndCatch))
                return;

            StartSteal();
        }


        /// <summary>
        /// 스틸 가능한 leigns 상태 체크
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool CanStealFrom(Character receiver)
        {
            // The owner must be an opponent who is not passing, and the ball must be in the OWNED
            // state. A receiving owner counts only in the overhead receive after landing, while
            // owning the ball, and once the real ball-in time has passed.
            if (receiver == null || receiver.state == null)
                return false;

            if (receiver.team == character.team)
                return false;

            if (receiver.state.behaviour == CharacterBehaviour.ID.Pass)
                return false;

            BallState ballState = Singleton<Ball>.Instance.state;

            if (ballState == null)
                return false;

            if (ballState.behaviour != BallBehaviour.ID.OWNED)
                return false;

            // receive 플레이 시 슛 가능한 땐 스틸로 강제로 빼앗아갈 수 있도록 예외처리. 
            if (receiver.state.behaviour == CharacterBehaviour.ID.Receive)
            {
                if (receiver.state.mecanim == CharacterAnimationID.RECEIVE_OVERHEAD &&
                    receiver.skill.GetFBBehaviour<Receive>().isLand &&
                    Singleton<Ball>.Instance.IsOwner(receiver.charID))
                {
                    float realBallInTime = receiver.skill.GetFBBehaviour<Receive>().m_fRealBallInTime;

                    // isLand는 catch시 false로 변경 됩니다.
                    if (realBallInTime > 0 && GameTime.local > realBallInTime)
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// An unstealable owner (or none) still plays the animation as JustMotion. Otherwise
        /// MoveSteal's CheckMovingSteal at the current time decides between MovingSteal and Steal.
        /// </summary>
        public void StartSteal()
        {
            //상대가 블련 안가짐 그냥 모션만 하고 끝냄
            if (!CanStealFrom(ball.owner))
            {
                mode = Mode.JustMotion;
                StealByMode(mode);

                return;
            }

            if (skill.GetFBBehaviour<MoveSteal>() != null && skill.GetFBBehaviour<MoveSteal>().CheckMovingSteal(GameTime.local))
                mode = Mode.MovingSteal;
            else
                mode = Mode.Steal;

            StealByMode(mode);
        }

        /// <summary>
        /// The single path only publishes state, and the outcome is resolved later in
        /// OnEnableCoroutine. The multi path resolves the outcome immediately.
        /// </summary>
        private void StealByMode(Mode _mode)
        {
            if (GameModeHelper.singlePlay)
                SingleStealByMode(_mode);
            else
                MultiStealByMode(_mode);
        }

        /// <summary>
        /// Standing and catch steals face the ball, moving steals face the move input, and
        /// JustMotion keeps the current yaw; Mode.None leaves an empty animation name and yaw 0.
        /// </summary>
        private void DetermineAnimAndYawByMode(Mode _mode, out string animName, out float yaw)
        {
            yaw = 0.0f;
            animName = String.Empty;

            switch (_mode)
            {
                case Mode.Steal:
                case Mode.StealAndCatch:
                    {
                        animName = CharacterAnimationID.STEAL;
                        yaw = VectorEx.Yaw(ball.position - position);
                        break;
                    }
                case Mode.MovingSteal:
                    {
                        animName = CharacterAnimationID.STEAL_FORWARD;
                        yaw = VectorEx.Yaw(moveInput);
                        break;
                    }
                case Mode.JustMotion:
                    {
                        animName = CharacterAnimationID.STEAL;
                        yaw = state.yaw;
                        break;
                    }
            }
        }

        //빵내내 필드와 싱글용 입니다. (GameMode.GetLocalGameMode() != GameMode.Multi)
        //빵내내의 local과 밸어쑈도 single로 사용됩니다.
        private void SingleStealByMode(Mode _mode)
        {
            //1. 각 분기에서 할일
            //- mode 별로 animName이, 그리고 각도가 다를수 있으니, 아래 코드를 아예 각 분기에서 수행해도 무방함.
            float yaw = 0.0f;
            // Sets state only; the success roll and ball requests happen afterwards on the server
            // in OnEnableCoroutine, which relies on state.time and state.yaw written here.
            string animName = String.Empty;
            DetermineAnimAndYawByMode(_mode, out animName, out yaw);

            //2. 서버에 보낼 state 에 셋팅
            state.behaviour = (_mode == Mode.MovingSteal) ? CharacterBehaviour.ID.MoveSteal : charBehavID;//모드 별로 다른 behaviour로 보내야하는 경우에 각 분기에서 수행
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // Position is published with y forced to zero.
            state.position = (Vec3)position.YZero();
            state.yaw = yaw;
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.mecanim = animName;
            state.charanim = animName;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = 0;                                                   //action별로 해당되는 feverStyle이 없다면, state에서 이 value는 zero로 해줌. (ex. steal->none(0), catch or steal-> catchsteal(1))
            state.targetPosition = (Vec3)GetMoveStopPosition(); //멈춰서 해서든 움직여서 해서든, 스틸의 경우, targetPosition을 항상 넣어줌.

            // Publishes the filled state; nothing after this depends on its result.
            NotifyStateChanged();
        }

        //온라인(멀티)에서만 수행되는 스틸
        private void MultiStealByMode(Mode _mode)
        {
            //1. 각 분기에서 할일
            //- mode 별로 animName이, 그리고 각도가 다를수 있으니, 아래 코드를 아예 각 분기에서 수행해도 무방함.
            float yaw = 0.0f;
            // Resolves the steal immediately with Determine and carries the result in
            // state.success, ballPos and ballVelocity for later ball handling.
            // DetermineModeAndSuccess's random roll and catch variant are not used on this path.
            string animName = String.Empty;
            DetermineAnimAndYawByMode(_mode, out animName, out yaw);

            
            //ball_in 이벤트 시간 이전까지는 인풋 무시 (끊어치는것 방지)
            DisableInputForSeconds(GetAnimLength(animName));

            //2. 계산 로직 - 이 부분의 경우, steal성공이든 실패든, movingsteal로 분류할 수 있기에, 일단 조건상관X, 연산수행
            state.time = GameTime.local;
            // state.time (set just above) and yaw must be written before the predictions below,
            // which are taken at state.time plus the ball_in event time.
            state.yaw = yaw;
            CharacterAnimation.Event ballIn = AnimEvent(animName, "ball_in");
            Vector3 newBallPos = ball.PredictPosition(state.time + ballIn.time);

            Vector3 predictedCharacterPos = character.PredictPosition(state.time + ballIn.time);
            var predictedBallPos = predictedCharacterPos.LocalToWorldPoint(state.yaw, ballIn.ballPosition);
            Vector3 stealedBallVelocity = Vector3.zero;

            //여기서 determine 결과를 가지고 있어야, animevent로 날 ball로 세팅 로직이 동작함
            state.success = false;
            // Success here only means Determine accepted the steal; JustMotion and rejected steals
            // publish success false with a zero ball velocity.
            if (_mode != Mode.JustMotion && Determine(character, _mode == Mode.MovingSteal, predictedCharacterPos, predictedBallPos, newBallPos, ref stealedBallVelocity, stat.stealArmLength, stealedBallPower))
            {
                if (_mode == Mode.MovingSteal || _mode == Mode.Steal)
                {
                    Vector3 calAngle = GetForceToAdd();
                    stealedBallVelocity = calAngle == Vector3.zero ? stealedBallVelocity : calAngle;
                }

                state.success = true;

                // Fever recovery happens at input time on this path, not at the ball_in moment.
                if ((character == Character.user) || character.IsSelfDeepLearningAI)
                    character.skill.fever.Recover(Fever.Action.Steal);
            }


            //3. 서버에 보낼 state 에 셋팅
            state.behaviour = (_mode == Mode.MovingSteal) ? CharacterBehaviour.ID.MoveSteal : charBehavID;      //모드 별로 다른 behaviour로 보내야하는 경우에 각 분기에서 수행
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // Unlike the single path, the transform position is published without flattening y.
            state.position = (Vec3)gameObject.transform.position;//position 값은, determine값과 상관없이 action의 trigger 함수에서 수행
            state.yaw = yaw;
            state.velocity = (Vec3)Vector3.zero;                //velocity 값은, determine값과 상관없이 action의 trigger 함수에서 수행
            state.targetVelocity = (Vec3)Vector3.zero;          //targetVelocity 값은, determine값과 상관없이 action의 trigger 함수에서 수행
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = 0;       //action별로 해당되는 feverStyle이 없다면, state에서 이 value는 zero로 해줌. (ex. steal->none(0), catch or steal-> catchsteal(1))
            state.ballPos = (Vec3)predictedBallPos;                 //차후 처리되어 클라로 전송될 ball animation 시작 위치
            state.ballVelocity = (Vec3)stealedBallVelocity;            //차후 처리되어 클라로 전송될 ball animation의 tranform 변화 정보를 담고있는 구조체.
            state.mecanim = animName;                     //action별로 해당되는 mecanim이 다르다면, 각 분기에서 해당 value를 수행
            state.charanim = animName;
            state.targetPosition = (Vec3)GetMoveStopPosition(); //멈춰서 해서든 움직여서 해서든, 스틸의 경우, targetPosition을 항상 넣어줌.

            // 멈추기
            character.CharacterStop(character.transform.position);

            // Called after the stop above, so the published state follows it.
            NotifyStateChanged();
        }
    }

    /// <summary>
    /// Step-back behaviour that moves the character backward away from a look target; each main
    /// method first checks a static Lua function slot.
    /// </summary>
    public  class Stepback : CharacterBehaviour
    {
        /// <summary>
        /// For each method, a non-null Hook replaces the method body and returns at once, while a
        /// non-null Fix is called first and the C# body then continues. The slots are static, so
        /// they apply to every instance.
        /// </summary>
        private static LuaFunction m_Hook_CanBehaviour = null;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_Update;
        private static LuaFunction m_Fix_Update;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_OnAnimEnd;
        private static LuaFunction m_Fix_OnAnimEnd;
        private static LuaFunction m_Hook_SingleStartStepback;
        private static LuaFunction m_Fix_SingleStartStepback;
        private static LuaFunction m_Hook_MultiStartStepback;
        private static LuaFunction m_Fix_MultiStartStepback;

        private string clipName = CharacterAnimationID.STEP_BACK;

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.Stepback; }
        }

        /// <summary>
        /// A hook's first return value is converted to bool and used as the answer; without a hook,
        /// a step-back is always allowed.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);

            if (m_Fix_CanBehaviour != null)
                m_Fix_CanBehaviour.Call(this);

            return true;
        }

        /// <summary>
        /// Server ends the step-back once the time since m_fStartAniTime exceeds the current clip
        /// length, e.g. a 0.8 s clip started at 5.0 ends on the first frame after 5.8, stopping in
        /// place and switching to CharacterMove.
        /// </summary>
        protected void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }

            if (m_Fix_Update != null)
                m_Fix_Update.Call(this);

            if (server)
            {
                CharacterAnimation anim = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
                var diff = GameTime.local - character.m_fStartAniTime;

                if (diff > anim.clip.length)
                {
                    character.CharacterStop(character.transform.position);
                    skill.ProcessFBTransition(ID.CharacterMove);
                }
            }
        }

        /// <summary>
        /// Rectangle input during a step-back tries a Chipout.
        /// </summary>
        public override void OnRectangleInput()
        {
            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Chipout))
                return;
        }

        /// <summary>
        /// Fever input tries these transitions in order, and the first one accepted wins.
        /// </summary>
        public override void OnFeverInput()
        {
            if (skill.ProcessFBTransition(CharacterBehaviour.ID.PowerRebound))
                return;

            if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverTabDunk))
                return;

            if (skill.ProcessFBTransition(CharacterBehaviour.ID.BlockAndCatch))
                return;

            if (skill.ProcessFBTransition(CharacterBehaviour.ID.FeverVolleyballBlocking))
                return;
        }

        /// <summary>
        /// Only a press counts; a release is ignored. Rebound is tried before ShotBlock.
        /// </summary>
        public override void OnCircleInputChanged(bool _shootInput)
        {
            if (!_shootInput)
                return;

            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound))
                return;

            if (skill.ProcessFBTransition(CharacterBehaviour.ID.ShotBlock))
                return;
        }

        /// <summary>
        /// Player-triggered step-backs always take the rim as the look target.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessMultiBehaviour != null)
                m_Fix_ProcessMultiBehaviour.Call(this);

            StartStepback(rim.position);
        }

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessSingleBehaviour != null)
                m_Fix_ProcessSingleBehaviour.Call(this);

            StartStepback(rim.position);
        }

        /// <summary>
        /// A client in a no-move step-back returns without any transition. In multi play, arriving
        /// within 0.05 of the target position marks the step-back ended and stops at m_vDest. All
        /// other cases switch to CharacterMove.
        /// </summary>
        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animEnd);
                return;
            }

            if (m_Fix_OnAnimEnd != null)
                m_Fix_OnAnimEnd.Call(this, animEnd);

            if (!character.server && character.m_bIsNoMoveStepBack)
            {
                return;
            }

            if (!GameModeHelper.singlePlay)
            {
                float distance = Vector3.Distance(character.transform.position, character.state.targetPosition);
                if (distance < 0.05f)
                {
                    character.m_bEndofStepBack = true;
                    character.CharacterStop(character.m_vDest);
                }
            }

            character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
        }

        /// <summary>
        /// 스텝백 시작시 호출되는 초기화 함수.
        /// </summary>
        /// <param name="lookAt"> carmera 시선 </param>
        /// <param name="isInput"> 입력 key를 누른 상태인지 </param>
        public void StartStepback(Vector3 lookAt, bool isInput = true, bool isNoMove = false)
        {
            // isNoMove only reaches the multi path; single play always moves.
            if (GameModeHelper.singlePlay)
                SingleStartStepback(lookAt, isInput);
            else
                MultiStartStepback(lookAt, isInput, isNoMove);
        }

        /// <summary>
        /// Faces the look target and sets a target velocity pointing away from it at 0.4 times the
        /// speed stat, e.g. speed 5 gives 2 units per second backward.
        /// </summary>
        public void SingleStartStepback(Vector3 lookAt, bool isInput)
        {
            if (m_Hook_SingleStartStepback != null)
            {
                m_Hook_SingleStartStepback.Call(this, lookAt, isInput);
                return;
            }

            if (m_Fix_SingleStartStepback != null)
                m_Fix_SingleStartStepback.Call(this, lookAt, isInput);

            Sound.Play("crash", character);
            // heading runs from the character to the look target; the yaw uses it as is, and the
            // velocity uses its opposite.
            Vector3 heading = lookAt - position;

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.position = (Vec3)position.YZero();
            state.yaw = VectorEx.Yaw(heading);
            state.time = GameTime.local;            
            // Position is flattened to y zero, and charanim is cleared so only the mecanim clip
            // drives the animation.
            state.targetVelocity = (Vec3)(-1.0f * heading.normalized * table.legacyStat.speed * 0.4f);
            state.mecanim = clipName;
            state.charanim = null;
            state.rootAnimScale = null;
            state.forceAnimPlay = true;
            state.lookTarget = 0;
            state.feverStyle = 0;
            state.targetPosition = (Vec3)GetMoveStopPosition();
            NotifyStateChanged();
        }

        //not single
        public void MultiStartStepback(Vector3 lookAt, bool isInput, bool isNoMove)
        {
            // Input is disabled for the clip length only when isInput is false. The moving variant
            // publishes a backward target velocity. The no-move variant zeroes velocity, sets
            // charanim, and also sends the state directly on this character's client channel.
            if (m_Hook_MultiStartStepback != null)
            {
                m_Hook_MultiStartStepback.Call(this, lookAt, isInput, isNoMove);
                return;
            }

            if (m_Fix_MultiStartStepback != null)
                m_Fix_MultiStartStepback.Call(this, lookAt, isInput, isNoMove);

            //Flow: 입력 -> 스탭백 입력 -> 로컬에서 스텝백수행(Start) -> 애니메이션 종료(End) 스텝백 할떄까지 넣은 변수 초기화-> 스텝백 완전히 종료(None)
            // 스탭백 입력을 끊어 칠 수 없도록 DisableInput
            if (!isInput)
                DisableInputForSeconds(GetAnimLength(CharacterAnimationID.STEP_BACK));

            // The current transform position is used as the root, not the cached position the
            // single path uses.
            Vector3 root = transform.position;

            Sound.Play("crash", character);

            Vector3 heading = lookAt - root;

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            // Projecting onto the up plane drops the height, matching the single path's flattened
            // position.
            state.position = (Vec3)Vector3.ProjectOnPlane(root, Vector3.up);
            state.yaw = VectorEx.Yaw(heading);
            state.time = GameTime.local;
            state.mecanim = clipName;
            state.rootAnimScale = null;
            state.forceAnimPlay = true;
            state.lookTarget = 0;
            state.feverStyle = 0;
            state.targetPosition = (Vec3)GetMoveStopPosition();

            // The moving variant leaves velocity untouched and sets only the backward target
            // velocity before publishing.
            if (isNoMove == false)
            {
                state.charanim = null;
                state.targetVelocity = (Vec3)(-1.0f * heading.normalized * table.legacyStat.speed * 0.4f);
                NotifyStateChanged();
            }
            else if(isNoMove == true)
            {
                // The no-move variant plays the clip in place with both velocities zeroed.
                state.velocity = (Vec3)Vector3.zero;
                state.targetVelocity = (Vec3)Vector3.zero;
                state.charanim = clipName;

                // After publishing with the true flag, the same state is also sent on this
                // character's client channel.
                NotifyStateChanged(true);
                Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            }
        }
    }
}
