/*
 * Base class for scripted tutorial steps: each subclass names its character behaviour and reacts
 * to gameplay events routed through Invoke, which resets the manager's timer and fires the
 * matching inspector-wired UnityEvent. Enabling the component hides the play buttons, places the
 * user at the default position and passes the AI flag to the helper. The listener that hands
 * control back to the manager on finish is only added by Initialize. Progress lives in the tasks
 * list: ProgressTask counts each goal up to its condition and, once every task is complete, plays
 * a success sound and schedules OnFinished after onFinishedDelay. ShowPointer and HidePointer
 * place the dialogue manager's two pointer objects beside named on-screen controls.
 */
namespace FB {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    public abstract class TutorialBehaviour : MonoBehaviour
    {
        /// <summary>
        /// One value per UnityEvent field below; Invoke switches on it to pick which to fire, and
        /// OnEnable, OnCycle and OnFinished also do built-in work first.
        /// </summary>
        public enum TutorialEvent
        {
            OnPickup,
            OnPass,
            OnEnable,
            OnCycle,
            OnFinished,
            OnPhysics,
            OnShoot,
            OnGoalIn
        }

        public enum HelperMode
        {
            Stay,
            Move,
            ShootReady,
            Marked,
            Pickup,
            DriveinReady,
            Drivein,
            Defence
        }

        /// <summary>
        /// Identifies the subclass's character behaviour; OnCycle skips the announcer voice when it
        /// is Player, and OnCurrentBehaviourChanged passes it to the manager.
        /// </summary>
        public abstract CharacterBehaviour.ID charBehavID { get; }

        /// <summary>
        /// These shortcuts re-read the singletons on every access, so nothing is cached between
        /// calls.
        /// </summary>
        protected GameState state { get { return Singleton<GameManager>.Instance.state; } }
        protected TutorialManager tutorialManager { get { return Singleton<GameManager>.Instance.tutorialManager; } }
        protected UITutorialController uiController { get { return Singleton<GameManager>.Instance.tutorialManager.uiController; } }
        protected Character user { get { return Character.user; } }
        protected Character helper { get { return tutorialManager.helper; } }
        protected Ball ball { get { return Singleton<Ball>.Instance; } }
        /// <summary>
        /// Yaw of the offset from the rim to the user, passed to Reset as the facing for the user
        /// and for the helper's one-argument overload.
        /// </summary>
        protected float rimYaw { get { return VectorEx.Yaw(Character.user.position - Singleton<Stage>.Instance.rim.position); } }

        [Header("Events")]
        [SerializeField] UnityEvent onEnable;
        [SerializeField] UnityEvent onPickup;
        [SerializeField] UnityEvent onPass;
        [SerializeField] UnityEvent onCycle;
        [SerializeField] UnityEvent onShoot;
        [SerializeField] UnityEvent onGoalIn;
        [SerializeField] UnityEvent onPhysics;
        [SerializeField] UnityEvent onFinished;

        [Header("Infos")] public string titleKey = "Training";
        public CharacterBehaviour.ID[] constrained;
        public UIControl.ControlID[] restrictedControls;
        /// <summary>
        /// Goals of this step; ProgressTask and isCompleteTask index into it, so callers must pass
        /// an index within its range.
        /// </summary>
        public List<TaskData> tasks;
        public string OnFinishedComment;

        // 게임 시작시 초기화될 상태
        public GameBehaviour.ID defaultGameBehaviour = GameBehaviour.ID.Playing;
        /// <summary>
        /// Used as the user's start position on enable and as the target of the parameterless
        /// SetPositionBall.
        /// </summary>
        [SerializeField] protected Vector3 defaultBallPosition = new Vector3(0f, 0f, 6.75f);
        public float onCycleDelay = 1f;
        /// <summary>
        /// Seconds between the last task completing in ProgressTask and the delayed OnFinished
        /// event.
        /// </summary>
        public float onFinishedDelay = 5f;
        public bool isAITutorial = false;
        public HelperMode helperMode;

        /// <summary>
        /// Centre and radius of the area SetBallPositionByRandom picks from via
        /// Stage.GetRandomPosition.
        /// </summary>
        [Header("Ball Random Position")] public Vector3 ballPosition = new Vector3(0f, 0f, 11f);
        public float positionRadious = 2f;

        /// <summary>
        /// Lets ResetTasks skip a null or empty list.
        /// </summary>
        protected bool isTaskExist { get { return tasks != null && tasks.Count > 0; } }

        /// <summary>
        /// Adds UpdateCurrentBehaviourToFree as an onFinished listener, then yields immediately;
        /// subclasses can override it for staged setup as a coroutine.
        /// </summary>
        public virtual System.Collections.IEnumerator Initialize()
        {
            onFinished.AddListener(tutorialManager.UpdateCurrentBehaviourToFree);
            yield break;
        }

        /// <summary>
        /// Runs on activation: hides the play button root, shows the user at defaultBallPosition
        /// facing by rimYaw, and passes isAITutorial to ActiveHelper.
        /// </summary>
        protected virtual void OnEnable()
        {
            Singleton<GameManager>.Instance.ui.plays.buttonRoot.SetActive(false);
            SetActiveUser(true);
            SetUserPosition(defaultBallPosition);
            tutorialManager.ActiveHelper(isAITutorial);
        }
        /// <summary>
        /// Cancels every coroutine on this component, including a pending delayed OnFinished, so
        /// leaving a step early drops its scheduled finish.
        /// </summary>
        public virtual void OnExit() { StopAllCoroutines(); }

        protected void SetActiveUser(bool value) { if (user != null) user.gameObject.SetActive(value); }
        protected void SetUserPosition() { if (user != null) user.Reset(defaultBallPosition, rimYaw); } // 기본을 하프 코트 중앙 위치(3점슛 밖)으로 설정.
        protected void SetUserPosition(Vector3 position) { if (user != null) user.Reset(position, rimYaw); }
        /// <summary>
        /// Besides toggling the ball, reparents it under the GameManager when that manager exists
        /// and is active, and sets local scale back to one after the parent change.
        /// </summary>
        protected void SetActiveBall(bool value) 
        { 
            ball.gameObject.SetActive(value);
            if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.gameObject.activeSelf)
            {
                ball.transform.SetParent(Singleton<GameManager>.Instance.transform);
                ball.transform.localScale = Vector3.one;
            }
        }
        protected void SetHelperPosition(Vector3 position) { if (helper != null) helper.Reset(position, rimYaw); }
        protected void SetHelperPosition(Vector3 position, float yaw) { if (helper != null) helper.Reset(position, yaw); }
        public void SetPositionBall() { SetPositionBall(defaultBallPosition); }
        /// <summary>
        /// Activates the ball before asking the host to move it.
        /// </summary>
        protected void SetPositionBall(Vector3 position) 
        {
            SetActiveBall(true);
            HostController.Instance.host.ResetBallPosition(position);
        }
        /// <summary>
        /// Does nothing once the task at taskIndex is complete; otherwise places the ball at a
        /// random point within positionRadious of ballPosition.
        /// </summary>
        public void SetBallPositionByRandom(int taskIndex = 0)
        {
            if (isCompleteTask(taskIndex)) return;
            SetPositionBall(Stage.GetRandomPosition(ballPosition, positionRadious, true, false));
        }

        /// <summary>
        /// Every event, delayed or not, first resets the manager's timer.
        /// </summary>
        public void Invoke(TutorialEvent tutorialEvent) 
        {
            tutorialManager.ResetTime();
            switch (tutorialEvent)
            {
                case TutorialEvent.OnPickup:    onPickup.Invoke();   break;

                case TutorialEvent.OnPass:      onPass.Invoke();     break;

                // Tasks are cleared before onEnable listeners run, so handlers see fresh counts;
                // the game behaviour is passed by enum name, e.g. GameBehaviour.ID.Playing becomes
                // the string "Playing".
                case TutorialEvent.OnEnable:    
                    tutorialManager.UpdateGameBehaviour(defaultGameBehaviour.ToString());
                    ResetTasks();
                    onEnable.Invoke();
                    break;

                case TutorialEvent.OnCycle: 
                    // Random.Range with int bounds excludes the upper bound, so the index runs
                    // from 0 to Length-1 of mcVoices.
                    if(charBehavID != CharacterBehaviour.ID.Player) tutorialManager.tutorialSFXController.Play(tutorialManager.tutorialSFXController.audioSources.mcu, tutorialManager.tutorialSFXController.audioClips.mcVoices[UnityEngine.Random.Range(0, tutorialManager.tutorialSFXController.audioClips.mcVoices.Length)]);
                    onCycle.Invoke();
                    break;

                case TutorialEvent.OnFinished:
                    // Checked before ResetTasks, which would otherwise clear isComplete and leave
                    // the skill name shown; it needs at least one task.
                    if(isCompleteTask(0)) Singleton<GameManager>.Instance.ui.plays.skillName.gameObject.SetActive(false);
                    ArcadeTargetInfo.cameraMovement.Reset();
                    ResetTasks();
                    onFinished.Invoke();
                    break;

                case TutorialEvent.OnShoot:     onShoot.Invoke();   break;

                case TutorialEvent.OnGoalIn:    onGoalIn.Invoke();  break;

                case TutorialEvent.OnPhysics:   onPhysics.Invoke(); break;
            }
        }

        IEnumerator OnGoalInCoroutine()
        {
            yield return new WaitForSeconds(2.0f);
            onGoalIn.Invoke();
        }

        /// <summary>
        /// Schedules the event as a coroutine on this component, so OnExit drops the pending call.
        /// </summary>
        public void Invoke(TutorialEvent trainingEvent, float delay) { StartCoroutine(DelayedInvoke(trainingEvent, delay)); }
        IEnumerator DelayedInvoke(TutorialEvent trainingEvent, float delay)
        {
            yield return new WaitForSeconds(delay);
            Invoke(trainingEvent);
        }

        /// <summary>
        /// Only runtime progress is cleared; conditionCount stays as configured.
        /// </summary>
        protected void ResetTasks() 
        {
            if (isTaskExist)
            {
                foreach (var taskData in tasks) 
                {
                    taskData.currentCount = 0;
                    taskData.isComplete = false;
                }
            }
        }

        protected bool isCompleteTask(int taskIndex) { return tasks[taskIndex].isComplete; }
        /// <summary>
        /// Example: conditionCount 3 and currentCount 2 give 3, show a notification and mark the
        /// task complete; a further call leaves the count at 3, shows nothing, and wasComplete
        /// blocks a second finish.
        /// </summary>
        public virtual void ProgressTask(int taskIndex)
        {
            // Captured before counting, so only the call that turns this task complete can trigger
            // the finish.
            bool wasComplete = tasks[taskIndex].isComplete;
            if (tasks[taskIndex].currentCount < tasks[taskIndex].conditionCount)
            {
                tasks[taskIndex].currentCount++;
                Singleton<GameManager>.Instance.ui.commons.notifies.Show("TutorialComments", 1f);
            }

            // A conditionCount of zero or less marks the task complete on the first call without
            // counting.
            if (tasks[taskIndex].currentCount >= tasks[taskIndex].conditionCount)
                tasks[taskIndex].isComplete = true;

            // 모든 Task 완료에 대한 검사(이 Tutorial이 완료되었는가)
            bool nextCondition = true;
            // AND over all tasks; any incomplete task makes the result false.
            foreach (var taskData in tasks)
                nextCondition &= taskData.isComplete;

            if (nextCondition && !wasComplete)
            {
                tutorialManager.tutorialSFXController.Play(tutorialManager.tutorialSFXController.audioSources.success, tutorialManager.tutorialSFXController.audioClips.success);
                // Delayed by onFinishedDelay (5 s by default), during which OnExit can still
                // cancel it.
                Invoke(TutorialEvent.OnFinished, onFinishedDelay);
            }
        }

        /// <summary>
        /// Default coroutine hook that yields immediately; subclasses override it.
        /// </summary>
        public virtual System.Collections.IEnumerator OnEnableCoroutine() { yield break; }

        public void OnCurrentBehaviourChanged() { tutorialManager.UpdateCurrentBehaviour(charBehavID); }

        public void ShowPointer(string objectNameToPoint) { ShowPointer(objectNameToPoint, 150f, 75f); }
        /// <summary>
        /// Each case wants a sign for a pointer's x scale; when the current sign differs, that
        /// scale and the offset's x are negated, mirroring the pointer about its target. Fever and
        /// Dunk also place pointer2 beside a second control.
        /// </summary>
        public void ShowPointer(string objectNameToPoint, float x, float y)
        {
            // Pointer1 is reset first so a rotation left by an earlier Scoreboard call does not
            // carry over.
            tutorialManager.dialogueManager.pointer1.transform.position = Vector3.zero;
            tutorialManager.dialogueManager.pointer1.transform.rotation = Quaternion.Euler(Vector3.zero);

            Vector3 pointPosition = new Vector3(x, y);

            Vector3 targetPosition = Vector3.zero;
            Vector3 target2Position = Vector3.zero;
            bool isTargetPosReversed = false;
            bool isTarget2PosReversed = false;

            bool isTarget2PointerActive = false;
            bool isT1PointerSwingController = true;

            switch(objectNameToPoint)
            {
                case "Joystick":
                    // Index 0 of the play controls serves Joystick, Fever and Dunk; Circle uses 1,
                    // and Fever's second target uses 5.
                    targetPosition = Singleton<GameManager>.Instance.ui.plays.controls.controls[0].controlObject.gameObject.transform.position;

                    if (tutorialManager.dialogueManager.pointer1.transform.localScale.x < 0)
                        isTargetPosReversed = true;
                    break;
                case "Circle":
                    targetPosition = Singleton<GameManager>.Instance.ui.plays.controls.controls[1].controlObject.gameObject.transform.position;
                    // Subtracting (-50, 0, 0) raises x by 50, e.g. x 400 becomes 450.
                    targetPosition = targetPosition - new Vector3(-50, 0, 0);

                    if (tutorialManager.dialogueManager.pointer1.transform.localScale.x > 0)
                        isTargetPosReversed = true;
                    break;
                case "Fever":
                    targetPosition = Singleton<GameManager>.Instance.ui.plays.controls.controls[0].controlObject.gameObject.transform.position;

                    if (tutorialManager.dialogueManager.pointer1.transform.localScale.x < 0)
                        isTargetPosReversed = true;

                    // Fever's pointer1 gets the non-controller swing type.
                    isT1PointerSwingController = false;
                        

                    target2Position = Singleton<GameManager>.Instance.ui.plays.controls.controls[5].controlObject.gameObject.transform.position;
                    target2Position = target2Position - new Vector3(-40, 0, 0);

                    if (tutorialManager.dialogueManager.pointer2.transform.localScale.x > 0)
                        isTarget2PosReversed = true;

                    isTarget2PointerActive = true;
                    break;
                case "Scoreboard":
                    targetPosition = Singleton<GameManager>.Instance.ui.commons.scoreBoard.root.transform.position;

                    if (tutorialManager.dialogueManager.pointer1.transform.localScale.x < 0)
                        isTargetPosReversed = true;

                    isT1PointerSwingController = true;

                    // With the default offset (150, 75) this gives (-200, -125), before any
                    // mirroring.
                    pointPosition.x -= 350;
                    pointPosition.y -= 200;
                    tutorialManager.dialogueManager.pointer1.transform.rotation = Quaternion.Euler(0, 0, 225);

                    // Scoreboard also turns on the dialogue manager's dm_scoreboard object.
                    tutorialManager.dialogueManager.dm_scoreboard.gameObject.SetActive(true);
                    break;
                case "Dunk":
                    targetPosition = Singleton<GameManager>.Instance.ui.plays.controls.controls[0].controlObject.gameObject.transform.position;

                    if (tutorialManager.dialogueManager.pointer1.transform.localScale.x < 0)
                        isTargetPosReversed = true;

                    target2Position = Singleton<GameManager>.Instance.ui.plays.controls.controls[1].controlObject.gameObject.transform.position;
                    target2Position = target2Position - new Vector3(-50, 0, 0);

                    if (tutorialManager.dialogueManager.pointer2.transform.localScale.x > 0)
                        isTarget2PosReversed = true;

                    isTarget2PointerActive = true;
                    break;

                // Unknown names leave the target at the origin, so pointer1 ends at the bare
                // offset.
                default:
                    break;
            }

            if (isTargetPosReversed)
            {
                // Only x keeps its magnitude; y scale is forced to 1 and z to 0.
                tutorialManager.dialogueManager.pointer1.transform.localScale = new Vector3(tutorialManager.dialogueManager.pointer1.transform.localScale.x * -1, 1);
                pointPosition = new Vector3(pointPosition.x * -1, pointPosition.y);
            }

            tutorialManager.dialogueManager.pointer1.transform.position = targetPosition + pointPosition;

            // Swing type is only set when the pointer is switched on; an already visible pointer
            // keeps its previous one.
            if (!tutorialManager.dialogueManager.pointer1.gameObject.activeInHierarchy)
            {
                tutorialManager.dialogueManager.pointer1.gameObject.SetActive(true);
                tutorialManager.dialogueManager.pointer1.SetSwingType(isT1PointerSwingController);
            }

            if (isTarget2PointerActive)
            {
                if (isTarget2PosReversed)
                {
                    tutorialManager.dialogueManager.pointer2.transform.localScale = new Vector3(tutorialManager.dialogueManager.pointer2.transform.localScale.x * -1, 1);
                    // pointPosition may already have been mirrored for pointer1, so two flips
                    // cancel: 150 becomes -150 for pointer1 and 150 again for pointer2.
                    pointPosition = new Vector3(pointPosition.x * -1, pointPosition.y);
                }

                tutorialManager.dialogueManager.pointer2.transform.position = target2Position + pointPosition;

                if (!tutorialManager.dialogueManager.pointer2.gameObject.activeInHierarchy)
                {
                    tutorialManager.dialogueManager.pointer2.gameObject.SetActive(true);
                    tutorialManager.dialogueManager.pointer2.SetSwingType(true);
                }
            }            
        }

        /// <summary>
        /// Deactivates whichever of the two pointers is visible.
        /// </summary>
        public void HidePointer()
        {
            if (tutorialManager.dialogueManager.pointer1.gameObject.activeInHierarchy) tutorialManager.dialogueManager.pointer1.gameObject.SetActive(false);
            if (tutorialManager.dialogueManager.pointer2.gameObject.activeInHierarchy) tutorialManager.dialogueManager.pointer2.gameObject.SetActive(false);
        }
    }
}
