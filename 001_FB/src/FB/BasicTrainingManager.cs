/*
 * Runs a basic training session. It gathers the training behaviours on the fsm object, keeps one
 * of them enabled as the current step, and routes game events and skill restrictions to that step.
 * Initialize must run first: it picks the training group, builds the behaviour dictionary, waits
 * for each behaviour to initialize, restores objective flags from saved progress, spawns three AI
 * characters and enters the second bundle entry. UpdateCurrentBehaviour switches steps, Update
 * fires OnCycle on the current step, and UpdateSaveFile writes per-step completion back to the
 * prefs.
 */
namespace FB
{
    #region Usings

    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections;
    using System;

    #endregion

    public class BasicTrainingManager : MonoBehaviour
    {
        /// <summary>
        /// None means resume the saved group, while One to Three become the group number through
        /// their int values in _Initialize.
        /// </summary>
        public enum TrainingLevel
        {
            None,
            One,
            Two,
            Three
        }

        #region Structs

        /// <summary>
        /// One entry per training group, indexed with currentGroup - 1, so group 1 reads element 0.
        /// </summary>
        [System.Serializable]
        public struct GroupDialogue
        {
            #region Fields

            public string[] introDialogueKeys;
            public string allClearDialogueKey;

            #endregion
        }

        #endregion

        public UIBasicTrainingController uiController;

        //Train sequence state machine
        public GameObject fsm;

        [HideInInspector] public BasicTrainingPrefs basicTrainingPrefs;

        //Current Task Element
        [HideInInspector] public BasicTrainingBehaviour currentTrainingBehaviour;

        /// <summary>
        /// Update measures elapsed realtime from this stamp. It holds 5 rather than a real
        /// timestamp until ResetTime is first called.
        /// </summary>
        private float cycleTime = 5f;

        /// <summary>
        /// Handle of the OnEnableCoroutine running on the current step, kept so
        /// UpdateCurrentBehaviour can stop it when leaving that step.
        /// </summary>
        private Coroutine onEnableCoroutine = null;

        [Header("Dialogue")] public GroupDialogue[] groupDialogue;

        //Key in Localization.xml
        public string successBoxKey;
        public string failBoxKey;

        #region Properties


        public Character helper
        {
            get { return _helper; }
        }
        private Character _helper = null;

        public Character supporter
        {
            get { return _supporter; }
        }
        private Character _supporter = null;

        public Character healer
        {
            get { return _healer; }
        }
        private Character _healer = null;
        #endregion

        /// <summary>
        /// Keyed by each behaviour's charBehavID, so two behaviours in the selected groups with the
        /// same ID would make Add throw during _Initialize.
        /// </summary>
        private Dictionary<CharacterBehaviour.ID, BasicTrainingBehaviour> trainingBehaviourBundle =
            new Dictionary<CharacterBehaviour.ID, BasicTrainingBehaviour>(new FastEnumIntEqualityComparer<CharacterBehaviour.ID>());
        public TrainingLevel trainingLevel;

        #region Unity

        /// <summary>
        /// Disables every training behaviour and hides the UI, so nothing runs until Initialize
        /// enables one step.
        /// </summary>
        void Awake()
        {
            basicTrainingPrefs = GetComponent<BasicTrainingPrefs>();
            BasicTrainingBehaviour[] behaviours = fsm.GetComponents<BasicTrainingBehaviour>();
            for (int i = 0; i < behaviours.Length; i++)
            {
                behaviours[i].enabled = false;
            }
            uiController.buttonHighlight.SetActive(false);
            uiController.gameObject.SetActive(false);
        }

        #endregion

        public Coroutine Initialize()
        {
            return StartCoroutine(_Initialize());
        }
        IEnumerator _Initialize()
        {
            // For example, trainingLevel Two sets currentGroup to 2, and None resumes from the
            // global sub type.
            if(trainingLevel != TrainingLevel.None)
            {
                //trainingLevel가 존재시 해당 단계의 basic training 실행.
                basicTrainingPrefs.currentGroup = (int)trainingLevel;                
            }
            else
            {
                //그렇지 않다면 기존에 진행중이던 단계 이어서 진행.
                basicTrainingPrefs.currentGroup = GlobalConfigureManager.BASIC_TRAINING_SUB_TYPE;
            }

            BasicTrainingBehaviour[] botBehaviours = fsm.GetComponents<BasicTrainingBehaviour>();

            for (var i = 0; i < botBehaviours.Length; i++)
            {
                
                // Group 0 behaviours are shared and always added. The first matching non-shared
                // behaviour becomes currentProgress when no progress is set.
                if (botBehaviours[i].basicTrainingGroup == 0 || botBehaviours[i].basicTrainingGroup == basicTrainingPrefs.currentGroup)
                {
                    if (basicTrainingPrefs.currentProgress == CharacterBehaviour.ID.None && botBehaviours[i].basicTrainingGroup != 0)
                    {
                        basicTrainingPrefs.currentProgress = botBehaviours[i].charBehavID;
                    }
                    trainingBehaviourBundle.Add(botBehaviours[i].charBehavID, botBehaviours[i]);
                }
            }
            foreach (var trainingBehaviour in trainingBehaviourBundle.Values)
            {
                // Each behaviour's Initialize is awaited before the next starts, in the
                // dictionary's enumeration order.
                yield return trainingBehaviour.Initialize();
            }
            bool[] allProgress = basicTrainingPrefs.allProgress;

            // Saved flags cover every bundle entry after index 0. For example, a 2-flag save with
            // a 4-entry bundle is replaced by 3 false flags, dropping the saved ones.
            if (allProgress.Length < trainingBehaviourBundle.Count - 1)
            {
                allProgress = new bool[trainingBehaviourBundle.Count - 1];
                for (int i = 0; i < allProgress.Length; i++)
                {
                    allProgress[i] = false;
                }
            }

            // Only the first objective of each entry from index 1 onward is restored, from flag i
            // - 1.
            for (int i = 1; i < trainingBehaviourBundle.Count; i++)
            {
                trainingBehaviourBundle.Values.ToList()[i].objectives[0].isFinished = allProgress[i - 1];
            }

            //서포터 임시 고정값.
            _helper = CharacterManager.CreateAI(44u, "playername_28");
            _supporter = CharacterManager.CreateAI(11u, "playername_4");
            _healer = CharacterManager.CreateAI(18u, "playername_11");
            uiController.Initialize(trainingBehaviourBundle);

            uiController.gameObject.SetActive(true);
            uiController.basicTrainingMenu.ShowArrow(basicTrainingPrefs.currentProgress, true);

            // Manual mode is switched on and the loading, common UI and antenna are hidden before
            // the first step is entered.
            Singleton<GameManager>.Instance.manual = true;
            Singleton<GameManager>.Instance.ui.SetLoadingUI(false);
            Singleton<GameManager>.Instance.ui.SetCommonUI(false);
            Singleton<GameManager>.Instance.ui.plays.antenna.SetActive(false);
            // Enters the entry at index 1, so the bundle needs at least two behaviours.
            UpdateCurrentBehaviour(trainingBehaviourBundle.Values.ToList()[1].charBehavID);
            uiController.basicTrainingDialogue.Hidedescription();
            if (Singleton<SoundManager>.Instance != null)
            {
                Singleton<SoundManager>.Instance.PlayBGM();
            }
            yield return null;
        }

        public void DisablePanel()
        {
            uiController.panel.SetActive(false);
        }

        #region CORE

        /// <summary>
        /// Raises the dialogue duration and fade-out to 100 so the intro stays visible. It then
        /// calls ShowDescription for every intro key of the group every 5 seconds until
        /// introSkipped is set, and finally restores the old duration and a fade-out of 3.
        /// </summary>
        IEnumerator BeginnerIntroCoroutine()
        {
            string[] introDialogueKeys = groupDialogue[basicTrainingPrefs.currentGroup - 1].introDialogueKeys;
            float temp = uiController.basicTrainingDialogue.duration;

            uiController.basicTrainingDialogue.duration = 100;
            uiController.basicTrainingDialogue.fadeOutTime = 100;

            while (!introSkipped)
            {
                foreach (string introDialogueKey in introDialogueKeys)
                {
                    uiController.basicTrainingDialogue.ShowDescription(introDialogueKey);
                }

                yield return new WaitForSeconds(5);
            }

            uiController.basicTrainingDialogue.duration = temp;
            uiController.basicTrainingDialogue.fadeOutTime = 3;
        }

        /// <summary>
        /// Only read between the intro's 5-second waits, so the loop ends at its next check after
        /// this is set.
        /// </summary>
        [HideInInspector] public bool introSkipped = false;

        public void StartBegginerIntro()
        {
            StartCoroutine(BeginnerIntroCoroutine());
        }

        /// <summary>
        /// Sets the skip flag and shortens the dialogue timings. The running intro loop exits when
        /// it next checks introSkipped.
        /// </summary>
        public void StopBeginnerIntro()
        {
            introSkipped = true;
            uiController.basicTrainingDialogue.fadeOutTime = 3;
            uiController.basicTrainingDialogue.duration = 2;
            StopCoroutine(BeginnerIntroCoroutine());
        }

        void Update()
        {
            if (currentTrainingBehaviour == null)
                return;

            // Example: with onCycleDuration 3 and ResetTime called at 10s realtime, OnCycle fires
            // on every frame after 13s until ResetTime is called again.
            if (Time.realtimeSinceStartup - cycleTime > currentTrainingBehaviour.onCycleDuration)
                currentTrainingBehaviour.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnCycle);
        }

        public void ResetTime()
        {
            cycleTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Static entry point that returns quietly when GameManager has no training manager. A
        /// current behaviour must already be set, since it is used without a null check.
        /// </summary>
        public static void Invoke(BasicTrainingBehaviour.BasicTrainingEvents trainingEvent)
        {
            if (Singleton<GameManager>.Instance.basicTrainingManager == null)
                return;

            Singleton<GameManager>.Instance.basicTrainingManager.currentTrainingBehaviour.Invoke(trainingEvent);
        }

        public static bool CheckConstrainedSkill(CharacterBehaviour.ID id, Character character)
        {
            if (Singleton<GameManager>.Instance.basicTrainingManager == null)
                return false;

            return Singleton<GameManager>.Instance.basicTrainingManager._CheckConstrainedSkill(id, character);
        }

        /// <summary>
        /// True only for the user character while the current step lists the given ID in
        /// restrictedBehaviours, compared by int value.
        /// </summary>
        bool _CheckConstrainedSkill(CharacterBehaviour.ID characterBehaviour, Character character)
        {
            if (character == null)
                return false;

            if (character != Character.user)
                return false;

            if (currentTrainingBehaviour == null)
                return false;

            foreach (CharacterBehaviour.ID item in currentTrainingBehaviour.restrictedBehaviours)
            {
                if ((int)item == (int)characterBehaviour)
                    return true;
            }

            return false;
        }
        #region Save
        /// <summary>
        /// Builds one flag per bundle entry after index 0. A step counts as done when each of its
        /// unfinished objectives has successCount at least goalCount; finished objectives are
        /// skipped. For example, goal 3 with success 2 makes the flag false.
        /// </summary>
        public void UpdateSaveFile()
        {
            bool[] returnValue = new bool[trainingBehaviourBundle.Count - 1];

            for (int i = 1; i < trainingBehaviourBundle.Count; i++)
            {
                bool temp = true;
                for (int j = 0; j < trainingBehaviourBundle.Values.ToList()[i].objectives.Count; j++)
                {
                    if (!trainingBehaviourBundle.Values.ToList()[i].objectives[j].isFinished)
                    {
                        temp &= trainingBehaviourBundle.Values.ToList()[i].objectives[j].goalCount <=
                                trainingBehaviourBundle.Values.ToList()[i].objectives[j].successCount;
                    }
                }

                returnValue[i - 1] = temp;
            }

            basicTrainingPrefs.allProgress = returnValue;
        }
        #endregion

        /// <summary>
        /// The old step is torn down in order: UI exit, stage objects off, its OnEnable coroutine
        /// stopped, position reset stopped, component disabled, then OnExit. After that the new
        /// step is looked up, and the lookup throws if the ID has no entry.
        /// </summary>
        public void UpdateCurrentBehaviour(CharacterBehaviour.ID characterBehaviour)
        {
            Singleton<CameraManager>.Instance.ResetCameraPosition();

            HostController.UpdateGameBehaviour();
            Singleton<GameManager>.Instance.ui.SetControlUI(true);

            if (currentTrainingBehaviour)
            {
                uiController.OnExit(currentTrainingBehaviour.charBehavID);
                Singleton<Stage>.Instance.SetActiveStageObjects(false, false, false);
                if (onEnableCoroutine != null)
                {
                    currentTrainingBehaviour.StopCoroutine(onEnableCoroutine);
                    onEnableCoroutine = null;
                }
                currentTrainingBehaviour.StopResetPosition();
                currentTrainingBehaviour.enabled = false;
                currentTrainingBehaviour.OnExit();
                Singleton<UIJoystick>.Instance.SetJoysticActive(true);
            }

            currentTrainingBehaviour = trainingBehaviourBundle[characterBehaviour];

            if (currentTrainingBehaviour)
            {
                currentTrainingBehaviour.enabled = true;
                Singleton<CharacterManager>.Instance.UpdateTeamUI();
                // The coroutine runs on the new behaviour itself, and its handle is kept so the
                // next switch can stop it.
                onEnableCoroutine = currentTrainingBehaviour.StartCoroutine(currentTrainingBehaviour.OnEnableCoroutine());
                HostController.UpdateGameBehaviour(currentTrainingBehaviour.gameBehaviour);
                uiController.OnEnter(currentTrainingBehaviour);
                currentTrainingBehaviour.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnEnable);
            }
        }
        /// <summary>
        /// Hides the panel and switches to the None-ID behaviour, which must be in the bundle,
        /// unless that behaviour is already current.
        /// </summary>
        public void UpdateToContrastBehaviour()
        {
            if(currentTrainingBehaviour.charBehavID != CharacterBehaviour.ID.None)
            {
                DisablePanel();
                UpdateCurrentBehaviour(CharacterBehaviour.ID.None);
            }
        }
        /// <summary>
        /// Strips the "FB." prefix and parses the rest case-insensitively as a GameBehaviour.ID. An
        /// unknown name makes Enum.Parse throw.
        /// </summary>
        public void UpdateGameBehaviour(string id)
        {
            string behaviourId = id.Replace("FB.", string.Empty);
            HostController.UpdateGameBehaviour((GameBehaviour.ID)System.Enum.Parse(typeof(GameBehaviour.ID), behaviourId, true));
        }

        /// <summary>
        /// Skips the None-ID step and returns false at the first step with any unfinished
        /// objective. An empty bundle gives true.
        /// </summary>
        public bool IsAllCleared()
        {
            bool isAllCleared = true;
            foreach (var trainingBehaviour in trainingBehaviourBundle)
            {
                if (trainingBehaviour.Value.charBehavID == CharacterBehaviour.ID.None)
                    continue;
                for (int i = 0; i < trainingBehaviour.Value.objectives.Count; i++)
                {
                    isAllCleared &= trainingBehaviour.Value.objectives[i].isFinished;
                }
                if (!isAllCleared)
                {
                    return isAllCleared;
                }
            }
            return isAllCleared;
        }

        #endregion

        #region supprt character active method

        /// <summary>
        /// Only one wait runs at a time, so a call made while a wait is pending is ignored along
        /// with its value.
        /// </summary>
        public void SetActiveHelper(bool value)
        {
            if(waitForPhysicsBall == null)
            {
                waitForPhysicsBall = StartCoroutine(WaitForPhysicsBall(value, _helper));
            }
        }

        public void SetActiveSupporter(bool value)
        {
            CharacterManager.ActiveCharacter(value, _supporter);
        }
        public void SetActiveHealer(bool value)
        {
            CharacterManager.ActiveCharacter(value, _healer);
        }

        private Coroutine waitForPhysicsBall = null;

        /// <summary>
        /// Polls each frame until the character no longer owns the ball, then applies the change
        /// and clears the handle so a new wait can start.
        /// </summary>
        IEnumerator WaitForPhysicsBall(bool value, Character character)
        {
            while (Singleton<Ball>.Instance.owner == character)
            {
                yield return null;
            }
            CharacterManager.ActiveCharacter(value, character);
            waitForPhysicsBall = null;
        }
        #endregion

    }
}
