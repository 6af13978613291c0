/*
 * Sets up the tutorial (training-mode) overlay and switches player controls for each tutorial
 * step. Initialize must run first: it shows this overlay while hiding the listed game UI, caches
 * the play controls that OnEnter and OnExit use, decides whether the exit button appears and
 * prepares the skill popup. OnEnter restricts controls for a step. OnExit plays the exit click
 * sound and restores all controls, and Exit quits the game view. SetUIObjects, OnEnter and Exit
 * can be replaced by a set m_Hook_ Lua function, or preceded by m_Fix_.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
	public class UITutorialController : MonoBehaviour
    {
        public Button exitButton; // "exit training mode" button. 
        public UITutorialProgressBar progressBar;
        public UITutorialProgressBar locator;
        /// <summary>
        /// Cached by Initialize and used by OnEnter and OnExit, so both need Initialize to have run
        /// first.
        /// </summary>
        UIControl control;

		public GameObject[] disabledUIWhenTrainigMode;
        
        public UITutorialDialogueController dialogueController;

		[Header("Skill information")]
        public UITutorialSkillInformation skillInformation;

        /// <summary>
        /// Step number passed to the reward check that decides whether the exit button is shown.
        /// </summary>
        public int stepToCheck = 1;

        public bool Initialize(Dictionary<CharacterBehaviour.ID, TutorialBehaviour> bundles)
        {
			SetUIObjects(true);

            control = Singleton<GameManager>.Instance.ui.plays.controls;

			// The exit button shows only when the reward check for stepToCheck passes and the
			// current event group isn't 1000.
			exitButton.gameObject.SetActive(InGameGuideRewardInterface.IfReceiveRewardByStep(stepToCheck) && !(EventCenterManager.current_group == 1000));

			skillInformation.Initialize();

			// Always reports success.
			return true;
        }

        void SetUIObjects(bool value)
        {
            if (m_Hook_SetUIObjects != null)
            {
                m_Hook_SetUIObjects.Call(this, value);
                return;
            }

            if (m_Fix_SetUIObjects != null)
            {
                m_Fix_SetUIObjects.Call(this, value);
            }

            // Each listed object gets the opposite state of this overlay, so true hides the game
            // UI and shows the tutorial.
            foreach (GameObject ui in disabledUIWhenTrainigMode)
			{
				ui.gameObject.SetActive(!value);
			}
			
			gameObject.SetActive(value);
        }

        public void OnEnter(TutorialBehaviour trainingBehaviour)
        {
            if (m_Hook_OnEnter != null)
            {
                m_Hook_OnEnter.Call(this, trainingBehaviour);
                return;
            }

            if (m_Fix_OnEnter != null)
            {
                m_Fix_OnEnter.Call(this, trainingBehaviour);
            }

            control.DeactivateControls(trainingBehaviour.restrictedControls);
        }
        
        public void OnExit(CharacterBehaviour.ID id)
        {
            Singleton<GameManager>.Instance.tutorialManager.tutorialSFXController.Play(Singleton<GameManager>.Instance.tutorialManager.tutorialSFXController.audioSources.button, Singleton<GameManager>.Instance.tutorialManager.tutorialSFXController.audioClips.exitButtonClick);
            
            control.ActivateAllControls();
        }

        public void Exit()
        {
            if (m_Hook_Exit != null)
            {
                m_Hook_Exit.Call(this);
                return;
            }

            if (m_Fix_Exit != null)
            {
                m_Fix_Exit.Call(this);
            }

            UIGame.OnQuitGame();
        }

        #region Auto Generated Code

        public UITutorialController() : base() { }

        private static LuaInterface.LuaFunction m_Hook_SetUIObjects = null;
        private static LuaInterface.LuaFunction m_Fix_SetUIObjects = null;
        private static LuaInterface.LuaFunction m_Hook_OnEnter = null;
        private static LuaInterface.LuaFunction m_Fix_OnEnter = null;
        private static LuaInterface.LuaFunction m_Hook_Exit = null;
        private static LuaInterface.LuaFunction m_Fix_Exit = null;
        #endregion
    }
}
