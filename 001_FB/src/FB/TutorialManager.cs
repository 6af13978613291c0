/*
 * Runs a tutorial as a switch between TutorialBehaviour components found on the fsm object, keyed
 * by their character behaviour ID. Awake collects and disables them, and Initialize waits for each
 * one in turn before it creates the helper AI, sets up the UI, switches to the None behaviour and
 * starts the first dialogue. UpdateCurrentBehaviour tears down the active behaviour and brings up
 * the next one. Update fires OnCycle events on a timer, and static helpers let other code reach
 * the active behaviour through GameManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    public class TutorialManager : MonoBehaviour
    {
        #region serialize fields
        public UITutorialController uiController = null;
        public TutorialBehaviour current = null;
        public GameObject fsm = null;
        public DialogueManager dialogueManager = null;
        public TutorialSFXController tutorialSFXController = null;
        public GameObject Success = null;
        public string[] introKeys = null;
        #endregion

        #region field
        private Dictionary<CharacterBehaviour.ID, TutorialBehaviour> tutorialBundles = new Dictionary<CharacterBehaviour.ID, TutorialBehaviour>(new FastEnumIntEqualityComparer<CharacterBehaviour.ID>());
        /// <summary>
        /// Real-time mark that OnCycle delays are measured from; before the first ResetTime call it
        /// counts from five seconds after startup.
        /// </summary>
        private float cycleTime = 5.0f;
        private Character _helper = null;
        private Coroutine onEnableRoutine = null;
        #endregion

        #region property
        public Character helper
        {
            get { return _helper; }
        }
        #endregion

        #region unity event
        private void Awake()
        {
            // Dictionary.Add throws if two components share a charBehavID, so each ID may appear
            // only once.
            var reserved = fsm.GetComponents<TutorialBehaviour>();
            foreach (var tb in reserved)
            {
                tutorialBundles.Add(tb.charBehavID, tb);
                tb.enabled = false;
            }

            uiController.gameObject.SetActive(false);
        }
        #endregion

        #region method
        public Coroutine Initialize()
        {
            return StartCoroutine(_Initialize());
        }

        IEnumerator _Initialize()
        {
            // Behaviours are initialized one after another, and each waits for the previous
            // yielded coroutine to finish.
            foreach (var behaviour in tutorialBundles.Values)
                yield return behaviour.Initialize();

            _helper = CharacterManager.CreateAI(44, "playername_28");

            uiController.Initialize(tutorialBundles);
            // The None ID must have a registered behaviour, because the lookup in
            // UpdateCurrentBehaviour throws for an unknown key.
            UpdateCurrentBehaviour(CharacterBehaviour.ID.None);

            GameManager.Instance.manual = true;
            GameManager.Instance.ui.SetLoadingUI(false);
            uiController.gameObject.SetActive(true);
            GameManager.Instance.ui.SetCommonUI(false);
            GameManager.Instance.ui.plays.antenna.SetActive(false);

            Sound.PlayBGM();

            //Helper Talking
            dialogueManager.StartDialogue(dialogueManager.dialogueStruct[0].fileName);
        }

        private void Update()
        {
            if (current == null)
                return;

            // Uses unscaled real time. With cycleTime 10 and a delay of 3, OnCycle fires on every
            // frame after 13 seconds until ResetTime moves the mark forward.
            if (Time.realtimeSinceStartup - cycleTime > current.onCycleDelay)
                current.Invoke(TutorialBehaviour.TutorialEvent.OnCycle);
        }

        public void ResetTime()
        {
            cycleTime = Time.realtimeSinceStartup;
        }

        #region check
        /// <summary>
        /// Does nothing when no tutorial manager exists, so it can be called outside the tutorial.
        /// </summary>
        public static void Invoke(TutorialBehaviour.TutorialEvent trainingEvent)
        {
            if (GameManager.Instance.tutorialManager == null)
                return;

            GameManager.Instance.tutorialManager.current.Invoke(trainingEvent);
        }

        public static bool CheckConstrainedSkill(CharacterBehaviour.ID id, Character character)
        {
            if (GameManager.Instance.tutorialManager == null)
                return false;

            return GameManager.Instance.tutorialManager._CheckConstrainedSkill(id, character);
        }

        /// <summary>
        /// True only when the character is the user and the active behaviour lists the ID in
        /// constrained. A null character, any other character or no active behaviour gives false.
        /// </summary>
        bool _CheckConstrainedSkill(CharacterBehaviour.ID id, Character character)
        {
            if (character == null)
                return false;

            if (character != Character.user)
                return false;

            if (current == null)
                return false;

            foreach (var behaviourID in current.constrained)
            {
                if (behaviourID == id)
                    return true;
            }

            return false;
        }
        #endregion

        #region update
        /// <summary>
        /// Order matters here: the old behaviour's UI exit, stage reset, coroutine stop and OnExit
        /// all run before current is replaced, and the new one is enabled before its OnEnable
        /// coroutine and event start. The camera is reset in every case.
        /// </summary>
        public void UpdateCurrentBehaviour(CharacterBehaviour.ID id)
        {
            {
                HostController.UpdateGameBehaviour();
            }

            // DialogueManager를 사용하지 않으면 비활성화
            if (CharacterBehaviour.ID.None == id)
            {
                uiController.dialogueController.gameObject.SetActive(false);
            }
            else
            {
                uiController.dialogueController.gameObject.SetActive(true);
            }

            GameManager.Instance.ui.SetControlUI(true);

            Success.SetActive(false);

            // Unity's bool conversion treats both null and destroyed components as false.
            if (current)
            {
                uiController.OnExit(current.charBehavID);
                Stage.Instance.SetActiveStageObjects(false, false, false);

                // The routine was started on the old behaviour, so it must be stopped there before
                // current changes.
                if (onEnableRoutine != null)
                    current.StopCoroutine(onEnableRoutine);
                onEnableRoutine = null;
                current.enabled = false;
                current.OnExit();

                UIJoystick.Instance.SetJoysticActive(true);
            }

            // Throws KeyNotFoundException when no component registered this ID.
            current = tutorialBundles[id];

            if (current)
            {
                tutorialSFXController.Play(tutorialSFXController.audioSources.turnOver, tutorialSFXController.audioClips.turnOver);
                
                dialogueManager.ShowControlButton();

                current.enabled = true;
                CharacterManager.Instance.UpdateTeamUI();
                // Keeps the handle so the next switch can stop this coroutine.
                onEnableRoutine = current.StartCoroutine(current.OnEnableCoroutine());
                HostController.UpdateGameBehaviour(current.defaultGameBehaviour);

                uiController.OnEnter(current);

                GameManager.Instance.ui.screenTransition.Begin(UIScreenTransition.Mode.FadeIn, 1.0f);

                current.Invoke(TutorialBehaviour.TutorialEvent.OnEnable);
            }

            CameraManager.Instance.ResetCameraPosition();
        }

        public void UpdateCurrentBehaviourToFree()
        {
            UpdateCurrentBehaviour(CharacterBehaviour.ID.None);
        }

        /// <summary>
        /// Strips every "FB." from the name, so "FB.Name" becomes "Name". The parse
        /// ignores case and throws ArgumentException for an unknown name.
        /// </summary>
        public void UpdateGameBehaviour(string id)
        {
            string idString = id.Replace("FB.", string.Empty);
            HostController.UpdateGameBehaviour((GameBehaviour.ID)Enum.Parse(typeof(GameBehaviour.ID), idString, true));
        }

        public void ActiveHelper(bool value)
        {
            CharacterManager.ActiveCharacter(value, _helper);
        }
        #endregion
        #endregion
    }
}
