/*
 * Runs one basic-training drill: it places the user, up to three AI companions (helper, supporter,
 * healer) and the ball, turns training events into team changes, dialogue and UnityEvents, and
 * counts successes and failures on the first objective. Nearly every method first checks a pair of
 * static Lua functions: a set Hook receives the instance and arguments and replaces the C# body,
 * while a set Fix runs first and the body then continues. OnEnable sets the scene up and Invoke
 * handles events; failures from Invoke or from the two timer coroutines reach ProgressTask, which
 * can schedule OnFinished and a delayed reset. OnExit clears counters and stops the follow and
 * dribble-timer coroutines.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using System.Collections;
using LuaInterface;

namespace FB
{
    /// <summary>
    /// Base for concrete drills; a subclass must name the character behaviour it teaches through
    /// charBehavID, which selects its menu item when objective 0 is finished successfully and is
    /// reported to the manager by OnCurrentBehaviourChanged.
    /// </summary>
    public abstract class BasicTrainingBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Events a drill reacts to through Invoke; every value except OnFailed fires the
        /// UnityEvent of the same name after its own handling, while OnFailed is handled in code by
        /// showing a failure or time-out message and counting a failed attempt.
        /// </summary>
        public enum BasicTrainingEvents
        {
            OnPickup,
            OnPass,
            OnEnable,
            OnCycle,
            OnFinished,
            OnPhysics,
            OnShoot,
            OnGoalIn,
            OnFailed,
            OnCancel,
        }
        /// <summary>
        /// Character positions for helper, supporter and healer
        /// 0 : Stay
        /// 1 : Move
        /// 2 : Shoot Ready
        /// </summary>
        public enum HelperMode
        {
            Stay,
            Move,
            ShootReady,
            Marked,
            Pickup,
            DriveinReady,
            Drivein,
            Defence,
        }

        /// <summary>
        /// Lua override slots, one Hook/Fix pair per method, with the _1 and _1_2 suffixes telling
        /// overloads of the same method apart. Being static, a function stored here applies to
        /// every drill instance and subclass at once. A Hook's call replaces the method
        /// (isCompleteTask returns the Hook's first return value); a Fix runs before the normal
        /// body, which then still executes.
        /// </summary>
        static LuaFunction m_Hook_Awake = null;
        static LuaFunction m_Fix_Awake;
        static LuaFunction m_Hook_Initialize;
        static LuaFunction m_Fix_Initialize;
        static LuaFunction m_Hook_OnEnable;
        static LuaFunction m_Fix_OnEnable;
        static LuaFunction m_Hook_SetActiveUser;
        static LuaFunction m_Fix_SetActiveUser;
        static LuaFunction m_Hook_SetUserPosition;
        static LuaFunction m_Fix_SetUserPosition;
        static LuaFunction m_Hook_SetUserPosition_1;
        static LuaFunction m_Fix_SetUserPosition_1;
        static LuaFunction m_Hook_SetUserPosition_1_2;
        static LuaFunction m_Fix_SetUserPosition_1_2;
        static LuaFunction m_Hook_SetHelperPosition;
        static LuaFunction m_Fix_SetHelperPosition;
        static LuaFunction m_Hook_SetHelperPosition_1;
        static LuaFunction m_Fix_SetHelperPosition_1;
        static LuaFunction m_Hook_SetHelperPosition_1_2;
        static LuaFunction m_Fix_SetHelperPosition_1_2;
        static LuaFunction m_Hook_SetSupporterPosition;
        static LuaFunction m_Fix_SetSupporterPosition;
        static LuaFunction m_Hook_SetSupporterPosition_1;
        static LuaFunction m_Fix_SetSupporterPosition_1;
        static LuaFunction m_Hook_SetSupporterPosition_1_2;
        static LuaFunction m_Fix_SetSupporterPosition_1_2;
        static LuaFunction m_Hook_SetHealerPosition;
        static LuaFunction m_Fix_SetHealerPosition;
        static LuaFunction m_Hook_SetHealerPosition_1;
        static LuaFunction m_Fix_SetHealerPosition_1;
        static LuaFunction m_Hook_SetHealerPosition_1_2;
        static LuaFunction m_Fix_SetHealerPosition_1_2;
        static LuaFunction m_Hook_SetCharacterPosition;
        static LuaFunction m_Fix_SetCharacterPosition;
        static LuaFunction m_Hook_SetActiveBall;
        static LuaFunction m_Fix_SetActiveBall;
        static LuaFunction m_Hook_SetBallPosition;
        static LuaFunction m_Fix_SetBallPosition;
        static LuaFunction m_Hook_SetBallPosition_1;
        static LuaFunction m_Fix_SetBallPosition_1;
        static LuaFunction m_Hook_SetBallPositionRandomly;
        static LuaFunction m_Fix_SetBallPositionRandomly;
        static LuaFunction m_Hook_Invoke;
        static LuaFunction m_Fix_Invoke;
        static LuaFunction m_Hook_Invoke_1;
        static LuaFunction m_Fix_Invoke_1;
        static LuaFunction m_Hook_DelayedInvoke;
        static LuaFunction m_Fix_DelayedInvoke;
        static LuaFunction m_Hook_ShowDialogue;
        static LuaFunction m_Fix_ShowDialogue;
        static LuaFunction m_Hook_StartCountDown;
        static LuaFunction m_Fix_StartCountDown;
        static LuaFunction m_Hook_CountDownCoroutine;
        static LuaFunction m_Fix_CountDownCoroutine;
        static LuaFunction m_Hook_StopCountDown;
        static LuaFunction m_Fix_StopCountDown;
        static LuaFunction m_Hook_StartWaitingTimePenalty;
        static LuaFunction m_Fix_StartWaitingTimePenalty;
        static LuaFunction m_Hook_StopWaitingTimePenalty;
        static LuaFunction m_Fix_StopWaitingTimePenalty;
        static LuaFunction m_Hook_WaitingTimePenaltyCoroutine;
        static LuaFunction m_Fix_WaitingTimePenaltyCoroutine;
        static LuaFunction m_Hook_ResetTasks;
        static LuaFunction m_Fix_ResetTasks;
        static LuaFunction m_Hook_isCompleteTask;
        static LuaFunction m_Fix_isCompleteTask;
        static LuaFunction m_Hook_StopResetPosition;
        static LuaFunction m_Fix_StopResetPosition;
        static LuaFunction m_Hook_ProgressCoroutine;
        static LuaFunction m_Fix_ProgressCoroutine;
        static LuaFunction m_Hook_OnCurrentBehaviourChanged;
        static LuaFunction m_Fix_OnCurrentBehaviourChanged;
        static LuaFunction m_Hook_MovetoPickUp;
        static LuaFunction m_Fix_MovetoPickUp;
        static LuaFunction m_Hook_StartFollowing;
        static LuaFunction m_Fix_StartFollowing;
        static LuaFunction m_Hook_StopFollowing;
        static LuaFunction m_Fix_StopFollowing;
        static LuaFunction m_Hook_FollowingCoroutine;
        static LuaFunction m_Fix_FollowingCoroutine;
        static LuaFunction m_Hook_StartSupporterFollowingCoroutine;
        static LuaFunction m_Fix_StartSupporterFollowingCoroutine;
        static LuaFunction m_Hook_StopSupporterFollowingCoroutine;
        static LuaFunction m_Fix_StopSupporterFollowingCoroutine;
        static LuaFunction m_Hook_StartCharacterFollowing;
        static LuaFunction m_Fix_StartCharacterFollowing;
        static LuaFunction m_Hook_StopCharacterFollowing;
        static LuaFunction m_Fix_StopCharacterFollowing;
        static LuaFunction m_Hook_CharacterFollowingCoroutine;
        static LuaFunction m_Fix_CharacterFollowingCoroutine;
        static LuaFunction m_Hook_CommandCharacterToShoot;
        static LuaFunction m_Fix_CommandCharacterToShoot;
        static LuaFunction m_Hook_OnExit;
        static LuaFunction m_Fix_OnExit;

        public int basicTrainingGroup;
        public abstract CharacterBehaviour.ID charBehavID { get; }
        [Header("Dialogue")]
        public string menuItemKey = string.Empty;
        /// <summary>
        /// Localization keys for the training dialogue: successKey is shown when OnFinished finds
        /// objective 0 complete, failedKey or timeOutKey on OnFailed depending on whether a timer
        /// caused it, and progressKey after each successful ProgressTask.
        /// </summary>
        public string successKey = string.Empty;
        public string failedKey = string.Empty;
        public string timeOutKey = string.Empty;
        public string progressKey = string.Empty;
        [Header("Delay")]
        protected float onFinishedDelay = 3f;
        public float onCycleDuration = 1f;
        /// <summary>
        /// Seconds ProgressCoroutine waits after a counted attempt before it may move characters
        /// and ball back to their start; during this wait ProgressTask ignores new calls.
        /// </summary>
        public float positionResetDelay = 2f;
        [Header("Activity")]
        public GameBehaviour.ID gameBehaviour = GameBehaviour.ID.Playing;

        /// <summary>
        /// Listeners set in the inspector; Invoke fires the one matching the event after doing its
        /// own work for that event.
        /// </summary>
        [Header("Events")]
        [SerializeField]
        UnityEvent onEnable;
        [SerializeField]
        UnityEvent onPickup;
        [SerializeField]
        UnityEvent onPass;
        [SerializeField]
        UnityEvent onCycle;
        [SerializeField]
        UnityEvent onShoot;
        [SerializeField]
        UnityEvent onGoalIn;
        [SerializeField]
        UnityEvent onPhysics;
        [SerializeField]
        UnityEvent onFinished;
        [SerializeField]
        UnityEvent onFailed;
        [SerializeField]
        UnityEvent onCancel;

        [Header("Character Position")]
        [SerializeField]
        protected Vector3 startUserPosition = new Vector3(0, 0, 6.75f);
        [SerializeField]
        protected Vector3 startHelperPosition = new Vector3(0, 0, 6.75f);
        [SerializeField]
        protected Vector3 startSupporterPosition = new Vector3(0, 0, 6.75f);
        [SerializeField]
        protected Vector3 startHealerPosition = new Vector3(0, 0, 6.75f);
        /// <summary>
        /// Yaw paired with each start position; the one-argument helper, supporter and healer
        /// overloads also reuse these, while the one-argument user overload uses rimYaw instead.
        /// </summary>
        [SerializeField]
        protected float startUserYaw = 0;
        [SerializeField]
        protected float startHelperYaw = 0;
        [SerializeField]
        protected float startSupporterYaw = 0;
        [SerializeField]
        protected float startHealerYaw = 0;

        [Header("Ball Position")]
        [SerializeField]
        protected Vector3 startBallPosition = new Vector3(0, 0, 6.75f);
        /// <summary>
        /// Radius for SetBallPositionRandomly, which picks its point around (0, 0, 11) rather than
        /// around startBallPosition.
        /// </summary>
        public float randomRadius = 2;

        [Header("Helper")]
        public bool needAHelper = false;
        public bool isHelperTheSame = false;
        public int helperModelIndex = 0;
        public HelperMode helperMode = HelperMode.Pickup;

        [Header("Supporter")]
        public bool needASupporter = false;
        public bool isSupporterTheSame = false;
        public int supporterModelIndex = 0;
        public HelperMode supporterMode = HelperMode.Move;

        [Header("Healer")]
        public bool needAHealer = false;
        public bool isHealerTheSame = false;
        public int healerModelIndex = 0;
        public HelperMode healerMode = HelperMode.Move;

        public CharacterBehaviour.ID[] restrictedBehaviours;
        /// <summary>
        /// Control whose button receives the UI highlight in OnEnable; None leaves the highlight
        /// hidden.
        /// </summary>
        public UIControl.ControlID highligtedControl;
        /// <summary>
        /// The objectives.
        /// </summary>
        public List<BasicTrainingObjective> objectives;

        /// <summary>
        /// These accessors read the singletons on each use and cache nothing, so they follow
        /// whatever instances exist at call time; helper, supporter and healer give null when there
        /// is no training manager.
        /// </summary>
        protected GameState state { get { return GameManager.Instance.state; } }
        protected BasicTrainingManager basicTrainingManager { get { return GameManager.Instance.basicTrainingManager; } }
        protected UIBasicTrainingController uiController { get { return GameManager.Instance.basicTrainingManager.uiController; } }
        protected Character user { get { return Character.user; } }
        protected Character helper { get { return basicTrainingManager != null ? basicTrainingManager.helper : null; } }
        protected Character supporter { get { return basicTrainingManager != null ? basicTrainingManager.supporter : null; } }
        protected Character healer { get { return basicTrainingManager != null ? basicTrainingManager.healer : null; } }
        protected Ball ball { get { return Ball.Instance; } }
        /// <summary>
        /// Yaw of the vector from the rim to the user's current position, computed at call time.
        /// </summary>
        protected float rimYaw { get { return VectorEx.Yaw(Character.user.position - Stage.Instance.rim.position); } }

        /// <summary>
        /// Only ResetTasks checks this; CountDownCoroutine, StopCountDown, ProgressTask,
        /// isCompleteTask and the OnFinished case index objectives directly and need at least one
        /// entry.
        /// </summary>
        protected bool isTaskExist
        {
            get
            {
                return objectives != null && objectives.Count > 0;
            }
        }

        protected void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(new object[] { this });
                return;
            }
            if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(new object[] { this });
            }

            // The component starts disabled, so the scene setup in OnEnable waits until something
            // enables this drill; a Hook returns before this line and leaves the component
            // enabled.
            enabled = false;
        }

        /// <summary>
        /// Runs as a coroutine but ends in its first step. When a dialog exists, its OK button gets
        /// two listeners, run in the order added: the manager's UpdateToContrastBehaviour, then
        /// ResetTasks, so closing the result dialog raised in Invoke(OnFinished) clears the
        /// objective counters.
        /// </summary>
        public virtual IEnumerator Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                m_Hook_Initialize.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }

            if (UIDialog.Instance != null)
            {
                UIDialog.Instance.okButton.onClick.AddListener(basicTrainingManager.UpdateToContrastBehaviour);
                UIDialog.Instance.okButton.onClick.AddListener(ResetTasks);
            }
            yield break;
        }

        protected virtual void OnEnable()
        {
            if (m_Hook_OnEnable != null)
            {
                m_Hook_OnEnable.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnEnable != null)
            {
                m_Fix_OnEnable.Call(new object[] { this });
            }

            // Hides the normal play buttons while the drill sets up.
            Singleton<GameManager>.Instance.ui.plays.buttonRoot.SetActive(false);

            SetActiveUser(true);
            // The user is placed with its configured start yaw, not rimYaw.
            SetUserPosition(startUserPosition, startUserYaw);
            Singleton<GameManager>.Instance.ui.plays.controls.feverButton.gameObject.SetActive(false);
            // The highlight is hidden first so it stays hidden when highligtedControl is None;
            // otherwise it is moved under that control's button, its transform reset, and shown.
            uiController.buttonHighlight.SetActive(false);

            if (uiController.buttonHighlight != null && highligtedControl != UIControl.ControlID.None)
            {
                // The ControlID enum value is used directly as the index into the controls array,
                // so enum order must match array order.
                Transform buttonTaf = Singleton<GameManager>.Instance.ui.plays.controls.controls[(int)highligtedControl].controlObject.gameObject.transform;
                uiController.buttonHighlight.transform.SetParent(buttonTaf);
                uiController.buttonHighlight.transform.Reset();
                uiController.buttonHighlight.SetActive(true);
            }

            // The ball goes to startBallPosition through the host controller; nothing happens if
            // there is none.
            SetBallPosition();
            // Companions are set active or inactive from the need flags each time the drill is
            // enabled.
            basicTrainingManager.SetActiveHelper(needAHelper);
            basicTrainingManager.SetActiveSupporter(needASupporter);
            basicTrainingManager.SetActiveHealer(needAHealer);

            if (needAHelper)
            {
                SetHelperPosition();
                // A model index of 0 or below falls back to a fixed default model for this role;
                // the third argument is 0 in every call here.
                if (helperModelIndex > 0)
                    Character.ApplyModelToCharacter(helper, helperModelIndex, 0);
                else
                    Character.ApplyModelToCharacter(helper, 44, 0);
            }

            if (needASupporter)
            {
                SetSupporterPosition();
                if (supporterModelIndex > 0)
                    Character.ApplyModelToCharacter(supporter, supporterModelIndex, 0);
                else
                    Character.ApplyModelToCharacter(supporter, 11, 0);
            }

            if (needAHealer)
            {
                SetHealerPosition();
                if (healerModelIndex > 0)
                    Character.ApplyModelToCharacter(healer, healerModelIndex, 0);
                else
                    Character.ApplyModelToCharacter(healer, 18, 0);
            }

            // Teams are assigned for all three roles whatever the need flags say: the user's team
            // when the role's isXTheSame flag is set, otherwise the opponent of the user's team.
            CharacterManager.ChangeCharacterTeam(helper, isHelperTheSame ? user.team : Character.OpponentTeam(user.team));
            CharacterManager.ChangeCharacterTeam(supporter, isSupporterTheSame ? user.team : Character.OpponentTeam(user.team));
            CharacterManager.ChangeCharacterTeam(healer, isHealerTheSame ? user.team : Character.OpponentTeam(user.team));
        }

        protected void SetActiveUser(bool value)
        {
            if (m_Hook_SetActiveUser != null)
            {
                m_Hook_SetActiveUser.Call(new object[] { this, value });
                return;
            }
            if (m_Fix_SetActiveUser != null)
            {
                m_Fix_SetActiveUser.Call(new object[] { this, value });
            }

            // Does nothing when there is no user.
            if (user != null)
            {
                user.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Returns the user to startUserPosition and startUserYaw; ProgressCoroutine calls it
        /// during a failure reset.
        /// </summary>
        public void SetUserPosition()
        {
            if (m_Hook_SetUserPosition != null)
            {
                m_Hook_SetUserPosition.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetUserPosition != null)
            {
                m_Fix_SetUserPosition.Call(new object[] { this });
            }

            if (user != null)
            {
                SetCharacterPosition(user, startUserPosition, startUserYaw);
            }
        }

        /// <summary>
        /// Sets the user position.
        /// </summary>
        protected void SetUserPosition(Vector3 position)
        {
            if (m_Hook_SetUserPosition_1 != null)
            {
                m_Hook_SetUserPosition_1.Call(new object[] { this, position });
                return;
            }
            if (m_Fix_SetUserPosition_1 != null)
            {
                m_Fix_SetUserPosition_1.Call(new object[] { this, position });
            }

            if (user != null)
            {
                // Facing comes from rimYaw, which is computed from where the user stands before
                // this move, not from the new position.
                SetCharacterPosition(user, position, rimYaw);
            }
        }

        /// <summary>
        /// Sets the user position.
        /// </summary>
        protected void SetUserPosition(Vector3 position, float yaw)
        {
            if (m_Hook_SetUserPosition_1_2 != null)
            {
                m_Hook_SetUserPosition_1_2.Call(new object[] { this, position, yaw });
                return;
            }
            if (m_Fix_SetUserPosition_1_2 != null)
            {
                m_Fix_SetUserPosition_1_2.Call(new object[] { this, position, yaw });
            }

            if (user != null)
            {
                SetCharacterPosition(user, position, yaw);
            }
        }

        public void SetHelperPosition()
        {
            if (m_Hook_SetHelperPosition != null)
            {
                m_Hook_SetHelperPosition.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetHelperPosition != null)
            {
                m_Fix_SetHelperPosition.Call(new object[] { this });
            }


            if (helper != null)
            {
                SetCharacterPosition(helper, startHelperPosition, startHelperYaw);
            }
        }

        /// <summary>
        /// Sets the helper position.
        /// </summary>
        protected void SetHelperPosition(Vector3 position)
        {
            if (m_Hook_SetHelperPosition_1 != null)
            {
                m_Hook_SetHelperPosition_1.Call(new object[] { this, position });
                return;
            }
            if (m_Fix_SetHelperPosition_1 != null)
            {
                m_Fix_SetHelperPosition_1.Call(new object[] { this, position });
            }


            if (helper != null)
            {
                // Unlike the one-argument user overload, this keeps startHelperYaw; the
                // one-argument supporter and healer versions do the same with their own start yaw.
                SetCharacterPosition(helper, position, startHelperYaw);
            }
        }

        /// <summary>
        /// Sets the helper position.
        /// </summary>
        protected void SetHelperPosition(Vector3 position, float yaw)
        {
            if (m_Hook_SetHelperPosition_1_2 != null)
            {
                m_Hook_SetHelperPosition_1_2.Call(new object[] { this, position, yaw });
                return;
            }
            if (m_Fix_SetHelperPosition_1_2 != null)
            {
                m_Fix_SetHelperPosition_1_2.Call(new object[] { this, position, yaw });
            }


            if (helper != null)
            {
                SetCharacterPosition(helper, position, yaw);
            }
        }

        public void SetSupporterPosition()
        {
            if (m_Hook_SetSupporterPosition != null)
            {
                m_Hook_SetSupporterPosition.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetSupporterPosition != null)
            {
                m_Fix_SetSupporterPosition.Call(new object[] { this });
            }


            if (supporter != null)
            {
                SetCharacterPosition(supporter, startSupporterPosition, startSupporterYaw);
            }
        }

        /// <summary>
        /// Sets the supporter position.
        /// </summary>
        protected void SetSupporterPosition(Vector3 position)
        {
            if (m_Hook_SetSupporterPosition_1 != null)
            {
                m_Hook_SetSupporterPosition_1.Call(new object[] { this, position });
                return;
            }
            if (m_Fix_SetSupporterPosition_1 != null)
            {
                m_Fix_SetSupporterPosition_1.Call(new object[] { this, position });
            }


            if (supporter != null)
            {
                SetCharacterPosition(supporter, position, startSupporterYaw);
            }
        }

        /// <summary>
        /// Sets the supporter position.
        /// </summary>
        protected void SetSupporterPosition(Vector3 position, float yaw)
        {
            if (m_Hook_SetSupporterPosition_1_2 != null)
            {
                m_Hook_SetSupporterPosition_1_2.Call(new object[] { this, position, yaw });
                return;
            }
            if (m_Fix_SetSupporterPosition_1_2 != null)
            {
                m_Fix_SetSupporterPosition_1_2.Call(new object[] { this, position, yaw });
            }


            if (supporter != null)
            {
                SetCharacterPosition(supporter, position, yaw);
            }
        }

        public void SetHealerPosition()
        {
            if (m_Hook_SetHealerPosition != null)
            {
                m_Hook_SetHealerPosition.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetHealerPosition != null)
            {
                m_Fix_SetHealerPosition.Call(new object[] { this });
            }


            if (healer != null)
            {
                SetCharacterPosition(healer, startHealerPosition, startHealerYaw);
            }
        }

        /// <summary>
        /// Sets the healer position.
        /// </summary>
        protected void SetHealerPosition(Vector3 position)
        {
            if (m_Hook_SetHealerPosition_1 != null)
            {
                m_Hook_SetHealerPosition_1.Call(new object[] { this, position });
                return;
            }
            if (m_Fix_SetHealerPosition_1 != null)
            {
                m_Fix_SetHealerPosition_1.Call(new object[] { this, position });
            }


            if (healer != null)
            {
                SetCharacterPosition(healer, position, startHealerYaw);
            }
        }

        /// <summary>
        /// Sets the healer position.
        /// </summary>
        protected void SetHealerPosition(Vector3 position, float yaw)
        {
            if (m_Hook_SetHealerPosition_1_2 != null)
            {
                m_Hook_SetHealerPosition_1_2.Call(new object[] { this, position, yaw });
                return;
            }
            if (m_Fix_SetHealerPosition_1_2 != null)
            {
                m_Fix_SetHealerPosition_1_2.Call(new object[] { this, position, yaw });
            }


            if (healer != null)
            {
                SetCharacterPosition(healer, position, yaw);
            }
        }

        /// <summary>
        /// Every Set*Position overload ends here, so a Hook here intercepts all character placement
        /// that the outer methods do not already hook; a null character is skipped.
        /// </summary>
        void SetCharacterPosition(Character character, Vector3 position, float yaw)
        {
            if (m_Hook_SetCharacterPosition != null)
            {
                m_Hook_SetCharacterPosition.Call(new object[] { this, character, position, yaw });
                return;
            }
            if (m_Fix_SetCharacterPosition != null)
            {
                m_Fix_SetCharacterPosition.Call(new object[] { this, character, position, yaw });
            }


            if (character != null)
            {
                character.Reset(position, yaw);
            }
        }

        protected void SetActiveBall(bool value)
        {
            if (m_Hook_SetActiveBall != null)
            {
                m_Hook_SetActiveBall.Call(new object[] { this, value });
                return;
            }
            if (m_Fix_SetActiveBall != null)
            {
                m_Fix_SetActiveBall.Call(new object[] { this, value });
            }

            // The ball is reparented under GameManager with unit scale whenever GameManager exists
            // and its object is active, whether the ball is being shown or hidden.
            ball.gameObject.SetActive(value);
            if (GameManager.Instance != null && GameManager.Instance.gameObject.activeSelf) {
                ball.transform.SetParent(GameManager.Instance.transform);
                ball.transform.localScale = Vector3.one;
            }
        }

        public void SetBallPosition()
        {
            if (m_Hook_SetBallPosition != null)
            {
                m_Hook_SetBallPosition.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetBallPosition != null)
            {
                m_Fix_SetBallPosition.Call(new object[] { this });
            }


            // Routes through the Vector3 overload, so that overload's Hook and Fix apply as well.
            SetBallPosition(startBallPosition);
        }

        protected void SetBallPosition(Vector3 position)
        {
            if (m_Hook_SetBallPosition_1 != null)
            {
                m_Hook_SetBallPosition_1.Call(new object[] { this, position });
                return;
            }
            if (m_Fix_SetBallPosition_1 != null)
            {
                m_Fix_SetBallPosition_1.Call(new object[] { this, position });
            }

            // Placement goes through the host's ResetBallPosition; without a HostController
            // instance the call does nothing.
            if (HostController.Instance != null)
                HostController.Instance.host.ResetBallPosition(position);
        }

        public void SetBallPositionRandomly(int taskIndex)
        {
            if (m_Hook_SetBallPositionRandomly != null)
            {
                m_Hook_SetBallPositionRandomly.Call(new object[] { this, taskIndex });
                return;
            }
            if (m_Fix_SetBallPositionRandomly != null)
            {
                m_Fix_SetBallPositionRandomly.Call(new object[] { this, taskIndex });
            }


            // A completed task leaves the ball where it is; an index outside objectives throws
            // from the list indexer.
            if (isCompleteTask(taskIndex))
                return;

            // The random point is centred on (0, 0, 11), not on startBallPosition, with
            // randomRadius passed as the radius; the two flags are passed through unchanged.
            SetBallPosition(Stage.GetRandomPosition(new Vector3(0, 0, 11), randomRadius, true, false));
        }

        /// <summary>
        /// Invoke events.
        /// </summary>
        /// <param name="basicTrainingEvent">Training event.</param>
        public void Invoke(BasicTrainingEvents basicTrainingEvent)
        {
            if (m_Hook_Invoke != null)
            {
                m_Hook_Invoke.Call(new object[] { this, basicTrainingEvent });
                return;
            }
            if (m_Fix_Invoke != null)
            {
                m_Fix_Invoke.Call(new object[] { this, basicTrainingEvent });
            }

            // Every event that reaches the C# body resets the manager's timer before anything
            // else.
            basicTrainingManager.ResetTime();

            switch (basicTrainingEvent)
            {
                case BasicTrainingEvents.OnPickup:

                    // Pickup rebalances teams around whoever now holds the ball, so ball.owner
                    // must be set. Any owner that is neither the user, the helper nor the healer
                    // is treated as the supporter.
                    Character character = null;
                    bool isTheSame = false;

					// The new owner is first moved onto the current attacking team, so whoever
					// picks up the ball becomes the attacker.
					if (ball.owner.team != state.attackTeam)
		                CharacterManager.ChangeCharacterTeam(ball.owner, state.attackTeam);
					
					if (ball.owner != user) {
						if (ball.owner == helper) {
							character = helper;
							isTheSame = isHelperTheSame;
						} else if (ball.owner == healer) {
							character = healer;
							isTheSame = isHealerTheSame;
						} else {
							character = supporter;
							isTheSame = isSupporterTheSame;
						}
                        // The user then takes the owner's team if that companion's flag says same
                        // team, else the owner's opponent. Example: the helper picks up with
                        // isHelperTheSame false; the helper joins attackTeam and the user goes to
                        // the other team.
                        if (isTheSame)
                            CharacterManager.ChangeCharacterTeam(user, character.team);
                        else
                            CharacterManager.ChangeCharacterTeam(user, character.opponentTeam);
					} else {
                        // When the user holds the ball, each companion is placed relative to the
                        // user by its own flag, matching the assignment done in OnEnable.
                        if (isHelperTheSame)
                            CharacterManager.ChangeCharacterTeam(helper, user.team);
                        else
                            CharacterManager.ChangeCharacterTeam(helper, user.opponentTeam);

                        if (isSupporterTheSame)
                            CharacterManager.ChangeCharacterTeam(supporter, user.team);
                        else
                            CharacterManager.ChangeCharacterTeam(supporter, user.opponentTeam);

                        if (isHealerTheSame)
                            CharacterManager.ChangeCharacterTeam(healer, user.team);
						else
							CharacterManager.ChangeCharacterTeam(healer, user.opponentTeam);
					}
                    if (GameManager.Instance.state.attackTeam != ball.owner.team) {
                        GameManager.Instance.state.attackTeam = ball.owner.team;
                    }
                    // onPickup fires only after all team changes and the attackTeam update.
                    onPickup.Invoke();
                    break;
                case BasicTrainingEvents.OnPass:
                    onPass.Invoke();
                    break;
                case BasicTrainingEvents.OnEnable:
                    // Sets the game behaviour named by gameBehaviour and hides the description
                    // before the listeners run.
                    basicTrainingManager.UpdateGameBehaviour(gameBehaviour.ToString());
                    basicTrainingManager.uiController.basicTrainingDialogue.Hidedescription();
                    onEnable.Invoke();
                    break;
                case BasicTrainingEvents.OnCycle:
                    onCycle.Invoke();
                    break;
                case BasicTrainingEvents.OnFinished:
                    // The camera movement is reset before the result is judged.
                    ArcadeTargetInfo.cameraMovement.Reset();
                    // Only objective 0 decides the result. The success box needs successCount to
                    // reach goalCount: with goalCount 5, five successes give the success box, mark
                    // the objective finished, update the menu item and save; three successes and
                    // two failures give the fail box. Either way the dialog is shown, and its OK
                    // button runs the listeners added in Initialize.
                    if (isCompleteTask(0))
                    {
                        uiController.basicTrainingDialogue.ShowDescription(successKey);
                        string key = null;

                        if (objectives[0].goalCount <= objectives[0].successCount)
                        {
                            key = basicTrainingManager.successBoxKey;

                            objectives[0].isFinished = true;
                            uiController.basicTrainingMenu.GetBasicTrainingItem(charBehavID).UpdateProgress(true);
                            basicTrainingManager.UpdateSaveFile();
						}
						else
						{
							key = basicTrainingManager.failBoxKey;
						}

						uiController.panel.SetActive(true);
						UIDialog.ShowOk(Localization.Localize(key));
                    }
                    // onFinished fires even when objective 0 is not complete, in which case no
                    // result dialog appears.
                    onFinished.Invoke();
                    break;
                case BasicTrainingEvents.OnShoot:
                    onShoot.Invoke();
                    break;
                case BasicTrainingEvents.OnGoalIn:
                    basicTrainingManager.UpdateGameBehaviour("Playing");
                    onGoalIn.Invoke();
                    break;
                case BasicTrainingEvents.OnPhysics:
                    onPhysics.Invoke();
                    break;
                case BasicTrainingEvents.OnFailed:
                    // isFailedByTime is set by either timer just before it invokes OnFailed; it
                    // selects the time-out message and is cleared here so the next ordinary
                    // failure shows failedKey. ProgressTask(true) then counts the failure and
                    // schedules a position reset.
                    if (!isFailedByTime)
                        uiController.basicTrainingDialogue.ShowDescription(failedKey);
                    else
                        uiController.basicTrainingDialogue.ShowDescription(timeOutKey);
                    isFailedByTime = false;
                    ProgressTask(true);
                    break;
                case BasicTrainingEvents.OnCancel:
                    onCancel.Invoke();
                    break;
            }
        }

        public void Invoke(BasicTrainingEvents trainingEvent, float delay)
        {
            if (m_Hook_Invoke_1 != null)
            {
                m_Hook_Invoke_1.Call(new object[] { this, trainingEvent, delay });
                return;
            }
            if (m_Fix_Invoke_1 != null)
            {
                m_Fix_Invoke_1.Call(new object[] { this, trainingEvent, delay });
            }

            // Each call starts its own coroutine, so several delayed events can be pending at
            // once.
            StartCoroutine(DelayedInvoke(trainingEvent, delay));
        }

        IEnumerator DelayedInvoke(BasicTrainingEvents trainingEvent, float delay)
        {
            if (m_Hook_DelayedInvoke != null)
            {
                m_Hook_DelayedInvoke.Call(new object[] { this, trainingEvent, delay });
                yield break;
            }
            if (m_Fix_DelayedInvoke != null)
            {
                m_Fix_DelayedInvoke.Call(new object[] { this, trainingEvent, delay });
            }


            // The event fires after delay seconds of scaled time.
            yield return new WaitForSeconds(delay);

            Invoke(trainingEvent);
        }
        /// <summary>
        /// Countdown state: count is the objective-0 attempt count seen when the current window
        /// opened, countDownTime the seconds elapsed in that window, isCountDownEnabled keeps the
        /// loop running and isCountDownStarted marks an open window. countDownLimitTime is the
        /// number of seconds allowed between attempts.
        /// </summary>
        int count;
        float countDownTime;
        bool isCountDownEnabled;
        bool isCountDownStarted = true;
        protected float countDownLimitTime = 20;
        /// <summary>
        /// Passes the key straight to the training dialogue; subclasses may override it.
        /// </summary>
        public virtual void ShowDialogue(string key)
        {
            if (m_Hook_ShowDialogue != null)
            {
                m_Hook_ShowDialogue.Call(new object[] { this, key });
                return;
            }
            if (m_Fix_ShowDialogue != null)
            {
                m_Fix_ShowDialogue.Call(new object[] { this, key });
            }


            uiController.basicTrainingDialogue.ShowDescription(key);
        }

        Coroutine countDownCoroutine;

        public void StartCountDown()
        {
            if (m_Hook_StartCountDown != null)
            {
                m_Hook_StartCountDown.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartCountDown != null)
            {
                m_Fix_StartCountDown.Call(new object[] { this });
            }

            // Restarting stops any running countdown first, so only one loop updates the shared
            // countdown state; the window fields themselves are not cleared here.
            isCountDownEnabled = true;
            if (countDownCoroutine != null)
                StopCoroutine(countDownCoroutine);
            countDownCoroutine = StartCoroutine(CountDownCoroutine());
        }

        IEnumerator CountDownCoroutine()
        {
            if (m_Hook_CountDownCoroutine != null)
            {
                m_Hook_CountDownCoroutine.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_CountDownCoroutine != null)
            {
                m_Fix_CountDownCoroutine.Call(new object[] { this });
            }


            // While a window is open, an attempt counted since the snapshot closes it, and the
            // next frame reopens it with a fresh snapshot and zero time. If countDownLimitTime
            // seconds pass without a new attempt, OnFailed fires as a time-out. Example: with
            // limit 20 and no attempt for 20 s, the time-out runs ProgressTask(true), which raises
            // currentCount, and the following frame starts a new 20 s window.
            while (isCountDownEnabled)
            {
                if (isCountDownStarted)
                {
                    // Because the window is closed rather than restarted here, the frame that
                    // detects progress still adds time but cannot fire a time-out.
                    if (count != objectives[0].currentCount)
                        isCountDownStarted = false;
                    countDownTime += Time.deltaTime;
                    if (countDownTime >= countDownLimitTime && isCountDownStarted)
                    {
                        isCountDownStarted = false;
                        countDownTime = 0;
                        isFailedByTime = true;
                        Invoke(BasicTrainingEvents.OnFailed);
                    }
                }
                else
                {
                    count = objectives[0].currentCount;
                    isCountDownStarted = true;
                    countDownTime = 0;
                }
                yield return null;
            }
            isFailedByTime = false;
            countDownCoroutine = null;
        }

        public void StopCountDown()
        {
            if (m_Hook_StopCountDown != null)
            {
                m_Hook_StopCountDown.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopCountDown != null)
            {
                m_Fix_StopCountDown.Call(new object[] { this });
            }

            // Stopping also re-arms the window from the current count with zero time, so a later
            // StartCountDown starts a full interval; objectives must hold at least one entry.
            isFailedByTime = false;
            isCountDownEnabled = false;
            if (countDownCoroutine != null)
                StopCoroutine(countDownCoroutine);
            count = objectives[0].currentCount;
            isCountDownStarted = true;
            countDownTime = 0;
        }

        [Header("Waiting Time Penalty")]
        public float timeLimit = 20;
        protected bool hasBall = false;
        protected float startTime = 0;
        Coroutine waitingTimePenaltyCoroutine;

        public virtual void StartWaitingTimePenalty()
        {
            if (m_Hook_StartWaitingTimePenalty != null)
            {
                m_Hook_StartWaitingTimePenalty.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartWaitingTimePenalty != null)
            {
                m_Fix_StartWaitingTimePenalty.Call(new object[] { this });
            }


            // Restarting replaces the running coroutine but keeps hasBall and startTime, so an
            // armed timer continues its count.
            if (waitingTimePenaltyCoroutine != null) StopCoroutine(waitingTimePenaltyCoroutine);
            waitingTimePenaltyCoroutine = StartCoroutine(WaitingTimePenaltyCoroutine());
        }

        public virtual void StopWaitingTimePenalty()
        {
            if (m_Hook_StopWaitingTimePenalty != null)
            {
                m_Hook_StopWaitingTimePenalty.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopWaitingTimePenalty != null)
            {
                m_Fix_StopWaitingTimePenalty.Call(new object[] { this });
            }


            // The counters are cleared only when a coroutine was running.
            if (waitingTimePenaltyCoroutine != null)
            {
                startTime = 0;
                hasBall = false;
                StopCoroutine(waitingTimePenaltyCoroutine);
                waitingTimePenaltyCoroutine = null;
            }
        }

        /// <summary>
        /// Set by either timer right before it invokes OnFailed; the OnFailed case reads and clears
        /// it.
        /// </summary>
        bool isFailedByTime;

        /// <summary>
        /// Virtual, so a subclass can replace the dribble-timer rules while StartWaitingTimePenalty
        /// and StopWaitingTimePenalty keep managing the handle.
        /// </summary>
        protected virtual IEnumerator WaitingTimePenaltyCoroutine()
        {
            if (m_Hook_WaitingTimePenaltyCoroutine != null)
            {
                m_Hook_WaitingTimePenaltyCoroutine.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_WaitingTimePenaltyCoroutine != null)
            {
                m_Fix_WaitingTimePenaltyCoroutine.Call(new object[] { this });
            }


            // Polls every frame until stopped. Disarmed, it arms once the user owns the ball and
            // its current behaviour is a dribble action. Armed, it disarms when the ball has no
            // owner, the helper holds it or the user stops dribbling; otherwise it adds the frame
            // time. Example with timeLimit 20: 20 s of unbroken dribbling shows timeOutKey and
            // invokes OnFailed, then the timer disarms until the next dribble.
            while (true)
            {
                if (!this.hasBall)
                {
                    if (ball.owner != null && ball.owner == user && user.currentBehaviour.charBehavID.IsAction(CharacterState.ActionType.Dribble))
                    {
                        hasBall = true;
                    }
                }
                else
                {
                    if (ball.owner == null || ball.owner == helper || !user.currentBehaviour.charBehavID.IsAction(CharacterState.ActionType.Dribble))
                    {
                        startTime = 0;
                        hasBall = false;
                    }
                    else
                    {
                        this.startTime += Time.deltaTime;

                        if (this.startTime >= this.timeLimit)
                        {
                            isFailedByTime = true;
                            uiController.basicTrainingDialogue.ShowDescription(timeOutKey);
                            Invoke(BasicTrainingEvents.OnFailed);
                            startTime = 0;
                            hasBall = false;
                        }
                    }
                }

                yield return null;
            }
        }

        /// <summary>
        /// Logic for judging task
        /// </summary>
        protected void ResetTasks()
        {
            if (m_Hook_ResetTasks != null)
            {
                m_Hook_ResetTasks.Call(new object[] { this });
                return;
            }
            if (m_Fix_ResetTasks != null)
            {
                m_Fix_ResetTasks.Call(new object[] { this });
            }


            if (isTaskExist)
            {
                foreach (BasicTrainingObjective objective in objectives)
                {
                    objective.currentCount = 0;
                    objective.successCount = 0;
                    objective.failCount = 0;
                    objective.isCompleted = false;
                }
            }
        }

        protected bool isCompleteTask(int taskIndex)
        {
            if (m_Hook_isCompleteTask != null)
            {
                // The Hook's first return value is converted to bool and returned; a Fix's return
                // value is discarded.
                return Convert.ToBoolean(m_Hook_isCompleteTask.Call(new object[] { this, taskIndex })[0]);
            }
            if (m_Fix_isCompleteTask != null)
            {
                m_Fix_isCompleteTask.Call(new object[] { this, taskIndex });
            }

            // Throws for an index outside objectives.
            return objectives[taskIndex].isCompleted;
        }

        /// <summary>
        /// Handle of the pending reset; while it is non-null ProgressTask ignores calls.
        /// </summary>
        protected Coroutine progressCoroutine;

        /// <summary>
        /// Counts one attempt on objective 0. While a reset from an earlier attempt is pending,
        /// calls are ignored, so a second result within positionResetDelay is not counted. Once the
        /// objective is complete, later calls do nothing.
        /// </summary>
        public virtual void ProgressTask(bool isFailed = false, bool resetPosition = false)
        {
            if (progressCoroutine != null)
            {
                return;
            }

            if (!objectives[0].isCompleted)
            {
                // currentCount stops at goalCount, and each counted attempt adds to exactly one of
                // successCount and failCount.
                if (objectives[0].currentCount < objectives[0].goalCount)
                {
                    objectives[0].currentCount += 1;
                    if (!isFailed)
                    {
                        objectives[0].successCount++;
                        uiController.basicTrainingDialogue.ShowDescription(progressKey);
                        GameManager.Instance.ui.commons.notifies.Show("TutorialComments", 1);
                    }

                    else
                    {
                        objectives[0].failCount++;
                        GameManager.Instance.ui.commons.notifies.Show("TutorialComments", 1);
                    }
                    uiController.basicTrainingTask.CompleteCurrentTask(isFailed);
                }

                uiController.PlayParticleSystem(isFailed);

                // Example with goalCount 3: the third counted attempt sets currentCount to 3 and
                // completes the objective; if every other objective is also complete, OnFinished
                // fires after onFinishedDelay.
                if (objectives[0].currentCount >= objectives[0].goalCount)
                    objectives[0].isCompleted = true;

                // Every objective must be complete for OnFinished, though only objective 0 is
                // advanced here.
                bool judge = true;
                foreach (BasicTrainingObjective objective in objectives)
                {
                    judge &= objective.isCompleted;
                }
                if (judge)
                {
                    Invoke(BasicTrainingEvents.OnFinished, onFinishedDelay);
                }

                if (progressCoroutine != null)
                    return;
                // The reset coroutine starts on every counted call, success included; it only
                // moves things when the attempt failed or resetPosition is set, but it still
                // blocks further calls for positionResetDelay.
                progressCoroutine = StartCoroutine(ProgressCoroutine(isFailed, resetPosition));
            }
        }

        public void StopResetPosition()
        {
            if (m_Hook_StopResetPosition != null)
            {
                m_Hook_StopResetPosition.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopResetPosition != null)
            {
                m_Fix_StopResetPosition.Call(new object[] { this });
            }


            // Cancelling the pending reset also reopens ProgressTask at once, since that method
            // checks progressCoroutine.
            if (progressCoroutine != null)
            {
                StopCoroutine(progressCoroutine);
                progressCoroutine = null;
            }
        }

        /// <summary>
        /// When set, ProgressCoroutine still waits and clears its handle but leaves characters and
        /// ball in place.
        /// </summary>
        protected bool ignoreResetPosition;

        IEnumerator ProgressCoroutine(bool isFailed, bool resetPosition)
        {
            if (m_Hook_ProgressCoroutine != null)
            {
                m_Hook_ProgressCoroutine.Call(new object[] { this, isFailed, resetPosition });
                yield break;
            }
            if (m_Fix_ProgressCoroutine != null)
            {
                m_Fix_ProgressCoroutine.Call(new object[] { this, isFailed, resetPosition });
            }

            // Uses scaled time; e.g. positionResetDelay 2 means two seconds before the reset and
            // before ProgressTask accepts another result.
            yield return new WaitForSeconds(positionResetDelay);

            if (isFailed || resetPosition)
            {
                if (!ignoreResetPosition)
                {
                    // A running countdown gets a fresh window here, so the time spent waiting for
                    // the reset does not count toward a time-out.
                    if (countDownCoroutine != null)
                    {
                        count = objectives[0].currentCount;
                        isCountDownStarted = true;
                        countDownTime = 0;
                    }
                    SetUserPosition();
                    SetHelperPosition();
                    SetSupporterPosition();
                    SetHealerPosition();
                    SetBallPosition();
                }
            }

            // Clearing the handle last reopens ProgressTask.
            progressCoroutine = null;
        }

        /// <summary>
        /// Empty extension points for subclasses; nothing in this class calls them.
        /// </summary>
        public virtual IEnumerator OnEnableCoroutine()
        {
            yield break;
        }

        public virtual void OnAnimEnd(string curAnimStateName)
        {
        }

        public virtual void OnAnimEvent(string eventName)
        {
        }

        public void OnCurrentBehaviourChanged()
        {
            if (m_Hook_OnCurrentBehaviourChanged != null)
            {
                m_Hook_OnCurrentBehaviourChanged.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnCurrentBehaviourChanged != null)
            {
                m_Fix_OnCurrentBehaviourChanged.Call(new object[] { this });
            }

            // Tells the manager which character behaviour this drill teaches.
            basicTrainingManager.UpdateCurrentBehaviour(charBehavID);
        }

        public void MovetoPickUp(Character character, HelperMode mode){
            if (m_Hook_MovetoPickUp != null)
            {
                m_Hook_MovetoPickUp.Call(new object[] { this, character, mode });
                return;
            }
            if (m_Fix_MovetoPickUp != null)
            {
                m_Fix_MovetoPickUp.Call(new object[] { this, character, mode });
            }

            // When the ball is in physics flight or loose, the character's AIControl is told to
            // pick it up; the character needs an AIControl component.
            if (ball.state.behaviour == BallBehaviour.ID.PHYSICS || ball.IsLooseBall())
            {
                mode = HelperMode.Pickup;
                character.GetComponent<AIControl>().OnPickup();
            }
            else
            {
                mode = HelperMode.Stay;
            }
        }
        
        #region extended method for helping character

        /// <summary>
        /// This method makes the helper always follow the ball owner,
        /// can be replaced with some different functional variable
        /// </summary>
        Coroutine followingCoroutine;

        public void StartFollowing()
        {
            if (m_Hook_StartFollowing != null)
            {
                m_Hook_StartFollowing.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartFollowing != null)
            {
                m_Fix_StartFollowing.Call(new object[] { this });
            }


            // Toggles following by ball ownership: while the helper lacks the ball, one follow
            // coroutine is started and repeat calls do not add another; once the helper has the
            // ball, the coroutine is stopped. helper must exist.
            if (!ball.IsOwner(helper.charID))
            {
                if (followingCoroutine == null)
                    followingCoroutine = StartCoroutine(FollowingCoroutine(helper, helperMode));
            }
            else
            {
                if (followingCoroutine != null)
                    StopCoroutine(followingCoroutine);
                followingCoroutine = null;
            }
        }

        public void StopFollowing()
        {
            if (m_Hook_StopFollowing != null)
            {
                m_Hook_StopFollowing.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopFollowing != null)
            {
                m_Fix_StopFollowing.Call(new object[] { this });
            }


            if (followingCoroutine != null)
                StopCoroutine(followingCoroutine);
            followingCoroutine = null;
        }

        /// <summary>
        /// Default chasing action of helper
        /// </summary>
        IEnumerator FollowingCoroutine(Character character, HelperMode mode)
        {
            if (m_Hook_FollowingCoroutine != null)
            {
                m_Hook_FollowingCoroutine.Call(new object[] { this, character, mode });
                yield break;
            }
            if (m_Fix_FollowingCoroutine != null)
            {
                m_Fix_FollowingCoroutine.Call(new object[] { this, character, mode });
            }


            // Once a second, a character not holding the ball heads for the ball's ground-level
            // position, in CharacterMove when AIControlUtil says it is not close enough to defend
            // the user and in Defstance when it is. A tick where it holds the ball does nothing.
            // Runs until stopped.
            while (true)
            {
                if (ball.owner != character)
                {
                    if (!AIControlUtil.CloseEnoughDefence(character, user))
                    {
                        character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                        character.GetComponent<AIControl>().OnMove(ball.position.YZero());
                        mode = HelperMode.Move;
                    }
                    else
                    {
                        character.skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance, false);
                        character.GetComponent<AIControl>().OnMove(ball.position.YZero());
                        mode = HelperMode.Move;
                    }
                }

                yield return new WaitForSeconds(1);
            }
        }

        Coroutine supporterFollowingCoroutine;

        public void StartSupporterFollowingCoroutine()
        {
            if (m_Hook_StartSupporterFollowingCoroutine != null)
            {
                m_Hook_StartSupporterFollowingCoroutine.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartSupporterFollowingCoroutine != null)
            {
                m_Fix_StartSupporterFollowingCoroutine.Call(new object[] { this });
            }


            // Same toggle as StartFollowing, for the supporter with supporterMode and its own
            // handle, so helper and supporter can follow at the same time.
            if (!ball.IsOwner(supporter.charID))
            {
                if (supporterFollowingCoroutine == null)
                    supporterFollowingCoroutine = StartCoroutine(FollowingCoroutine(supporter, supporterMode));
            }
            else
            {
                if (supporterFollowingCoroutine != null)
                    StopCoroutine(supporterFollowingCoroutine);
                supporterFollowingCoroutine = null;
            }
        }

        public void StopSupporterFollowingCoroutine()
        {
            if (m_Hook_StopSupporterFollowingCoroutine != null)
            {
                m_Hook_StopSupporterFollowingCoroutine.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopSupporterFollowingCoroutine != null)
            {
                m_Fix_StopSupporterFollowingCoroutine.Call(new object[] { this });
            }


            if (supporterFollowingCoroutine != null)
                StopCoroutine(supporterFollowingCoroutine);
            supporterFollowingCoroutine = null;
        }

        /// <summary>
        /// This method is used for the second helper
        /// The second helper will always try to move when the fist helper has the ball
        /// </summary>
        Coroutine characterFollowingCoroutine;

        public void StartCharacterFollowing()
        {
            if (m_Hook_StartCharacterFollowing != null)
            {
                m_Hook_StartCharacterFollowing.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartCharacterFollowing != null)
            {
                m_Fix_StartCharacterFollowing.Call(new object[] { this });
            }


            // Gated on the helper not owning the ball, but the coroutine is given the supporter;
            // inside it the helper is the one that moves, toward the supporter whenever the
            // supporter holds the ball.
            if (!ball.IsOwner(helper.charID))
            {
                if (characterFollowingCoroutine == null)
                    characterFollowingCoroutine = StartCoroutine(CharacterFollowingCoroutine(supporter, helperMode));
            }
            else
            {
                if (characterFollowingCoroutine != null)
                    StopCoroutine(characterFollowingCoroutine);
                characterFollowingCoroutine = null;
            }
        }

        public void StopCharacterFollowing()
        {
            if (m_Hook_StopCharacterFollowing != null)
            {
                m_Hook_StopCharacterFollowing.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopCharacterFollowing != null)
            {
                m_Fix_StopCharacterFollowing.Call(new object[] { this });
            }


            if (characterFollowingCoroutine != null)
                StopCoroutine(characterFollowingCoroutine);
            characterFollowingCoroutine = null;
        }

        IEnumerator CharacterFollowingCoroutine(Character character, HelperMode mode)
        {
            if (m_Hook_CharacterFollowingCoroutine != null)
            {
                m_Hook_CharacterFollowingCoroutine.Call(new object[] { this, character, mode });
                yield break;
            }
            if (m_Fix_CharacterFollowingCoroutine != null)
            {
                m_Fix_CharacterFollowingCoroutine.Call(new object[] { this, character, mode });
            }


            while (true)
            {
                // Each second, if the given character has the ball, the helper heads for that
                // character's ground position, in CharacterMove when not close enough to defend it
                // and in Defstance when close.
                if (ball.owner == character)
                {
                    if (!AIControlUtil.CloseEnoughDefence(character, helper))
                    {
                        helper.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                        helper.GetComponent<AIControl>().OnMove(character.position.YZero());
                        mode = HelperMode.Move;
                    }
                    else
                    {
                        helper.skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance, false);
                        helper.GetComponent<AIControl>().OnMove(character.position.YZero());
                        mode = HelperMode.Move;
                    }
                }

                yield return new WaitForSeconds(1);
            }
        }

        /// <summary>
        /// When the ball owner of the character reach to the destination, let it to shoot
        /// Force the mode of character manually
        /// </summary>
        public void CommandCharacterToShoot(Character character, Vector3 destination, HelperMode mode)
        {
            if (m_Hook_CommandCharacterToShoot != null)
            {
                m_Hook_CommandCharacterToShoot.Call(new object[] { this, character, destination, mode });
                return;
            }
            if (m_Fix_CommandCharacterToShoot != null)
            {
                m_Fix_CommandCharacterToShoot.Call(new object[] { this, character, destination, mode });
            }


            // Shoots when the character owns the ball, stands close enough to destination on the
            // ground plane and the ball is in the OWNED state, or at once when the caller passes
            // ShootReady. Example: passing Move while the character carries the ball but is still
            // far away does nothing. The character needs an AIControl.
            if (ball.IsOwner(character.charID) && AIControlUtil.CloseEnough(VectorEx.YZero(character.position), VectorEx.YZero(destination)))
            {
                if (ball.state.behaviour == BallBehaviour.ID.OWNED)
                {
                    mode = HelperMode.ShootReady;
                }

            }

            if (mode == HelperMode.ShootReady)
            {
                character.GetComponent<AIControl>().OnShot();
                mode = HelperMode.Stay;
            }
        }

        #endregion


        public virtual void OnExit()
        {
            if (m_Hook_OnExit != null)
            {
                m_Hook_OnExit.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnExit != null)
            {
                m_Fix_OnExit.Call(new object[] { this });
            }


            // Teardown clears the objective counters, stops the three follow coroutines and the
            // dribble timer, and puts the ball back at startBallPosition.
            ResetTasks();
            StopCharacterFollowing();
            StopFollowing();
            StopSupporterFollowingCoroutine();
            StopWaitingTimePenalty();
            SetBallPosition();
        }
    }
}
