/*
 * Drives the training screen's menu. Initialize fills the character list and the chosen
 * character's skills, and OnTrainingStateChanged reshapes the menu for each TrainingManager state.
 * Handlers either switch views directly or pass a new state to the training manager. The shared
 * plays root is shown or hidden from several places. Instance is assigned in Start, so it stays
 * null until Start has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FB;

namespace FB
{
	public class UITrainingMenu : MonoBehaviour 
    {
        /// <summary>
        /// Set on the first OnExit and never cleared here, so quitting is requested at most once.
        /// </summary>
        public bool firstclick;
		public static UITrainingMenu Instance = null;

        void Start()
        {
            Instance = this;
        }

		[SerializeField]
		Color onAutoColor;
		[SerializeField]
		Color offAutoColor;
       

		[SerializeField]
		UITrainingCharacterSelecter characterSelecter;
		[SerializeField]
		UITrainingSkillView uiTrainingSkillView;
		public UITrainingSkillView skillView {
			get {
				return uiTrainingSkillView;
			}
		}
        public GameObject skillInfo;

		[SerializeField]
		UITrainingSkillDescription uiTrainingSkillDescription;
		public UITrainingSkillDescription description {
			get {
				return uiTrainingSkillDescription;
			}
		}

        public GameObject characterViewItem;

		[SerializeField]
		GameObject workProgressPanel;

		[SerializeField]
		UnityEngine.UI.Toggle autoPlay;
		[SerializeField]
		Animator autoAnimator;
		[SerializeField]
		UnityEngine.UI.Image autoArrow;

		[SerializeField]
		UnityEngine.UI.Button resetTraining;

		[SerializeField]
		UnityEngine.UI.Button exit;
		
		public void Initialize(List<CharacterData> characterDatas, int targetCharacterIndex, int feverID)
		{
			// The returned character is the one actually selected, which is the first entry when
			// the target ID is missing.
			var playingCharacter = characterSelecter.GenerateCharacterViewList(characterDatas, targetCharacterIndex);
			UpdateSkillList(playingCharacter.characterID, feverID);

            Singleton<GameManager>.Instance.ui.plays.buttonRoot.SetActive(false);
        }

		public void Awake()
		{
            skillView.SetActive(false);
        }

		/// <summary>
		/// Showing the skill view hides the auto and reset buttons, and hiding it brings them back.
		/// </summary>
		public void OnSkillViewToggle(bool value)
		{
			skillView.SetActive(value);
			SetActiveButton(!value);
		}

		public void OnShowSkillView()
		{
			characterViewItem.SetActive(false);
			skillView.SetActive(true);
			SetActiveButton(false);
		}

		public void OnCloseSkillView()
		{
			skillView.SetActive(false);
			SetActiveButton(true);
		}

		public void OnReset()
		{
			// This reapplies the current state rather than changing it, and the skill cooldown is
			// then deactivated as well.
			Singleton<GameManager>.Instance.trainingManager.UpdateTrainingState(Singleton<GameManager>.Instance.trainingManager.trainingState);


			if (Character.user != null)
			{
				Character.user.skill.cooldownTime.Deactivate();
			}
		}

		public void OnAutoUse(bool active)
		{
			if (Character.user != null)
			{
				// The cooldown is cleared on every toggle change, before either branch runs.
				Character.user.skill.cooldownTime.Deactivate();
			}

			if (active)
			{
				autoArrow.color = onAutoColor;
				autoAnimator.enabled = true;

				// In Description the auto visuals turn on but the state is left alone, so the
				// description pages stay up.
				if (Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.Description)
				{
					return;
				}

				Singleton<GameManager>.Instance.trainingManager.UpdateTrainingState(TrainingManager.State.AutoUse);
			}
			else
			{
				autoArrow.color = offAutoColor;
				autoAnimator.enabled = false;
				Singleton<GameManager>.Instance.trainingManager.UpdateTrainingState(TrainingManager.State.SkillPlay);
			}
			
		}

		public void OnExit()
		{
            if (!firstclick)
            {
                firstclick = true;
                UIGame.OnQuitGame();
            }
            
		}

		public void OnCharacterChanged (CharacterData characterData, int feverID)
		{
			characterSelecter.OnCharacterChanged(characterData);
			UpdateSkillList(characterData.characterID, feverID);
			// The skill buttons are reset with 0 after the skill list has been replaced for the
			// new character.
			skillView.UpdateSkillViewButtons(0);
            Singleton<GameManager>.Instance.ui.plays.controls.feverButton.UpdateFeverText();
        }
		public void OnTrainingStateChanged(int id, TrainingManager.State trainingState)
		{
			// Every state starts with the skill view closed.
			skillView.SetActive (false);

			switch (trainingState)
			{
				case TrainingManager.State.Free:
					SetActiveMenuItems(true);
					// In Free the toggle stays visible but its component is disabled, so it does
					// not respond to clicks.
					autoPlay.enabled = false;
					skillView.UpdateSkillViewButtons(0);
					description.gameObject.SetActive(false);
					break;
				case TrainingManager.State.SkillPlay:
					SetActiveMenuItems(true);
					autoPlay.enabled = true;
					// Setting isOn raises the toggle's value-changed event when the value actually
					// changes.
					autoPlay.isOn = false;
					skillView.UpdateSkillViewButtons(id);
					description.gameObject.SetActive(false);
					break;
				case TrainingManager.State.Description:
					// Description and AutoUse hide all menu items and then show again only the
					// auto toggle and the exit button.
					SetActiveMenuItems(false);
					autoPlay.gameObject.SetActive(true);
					autoPlay.enabled = true;
					autoPlay.isOn = true;
					Singleton<GameManager>.Instance.ui.plays.root.SetActive(true);
					// The description pages come from the sDescription key of the skill item with
					// this id.
					description.Generate(skillView.GetItem(id).table.sDescription);
					exit.gameObject.SetActive(true);
					break;
				case TrainingManager.State.AutoUse:
					SetActiveMenuItems(false);
					skillView.UpdateSkillViewButtons(id);
					autoPlay.gameObject.SetActive(true);
					autoPlay.enabled = true;
					description.gameObject.SetActive(false);
					exit.gameObject.SetActive(true);
					break;
			}
		}

		public void ActiveWorkProgressPanel (bool value)
		{
			workProgressPanel.SetActive (value);
		}

		public void UpdateSkillList(int characterID, int feverID = 0)
		{
            var availableSkills = UserSkillDataInterface.GetPlayerSkills(characterID);

            // When a list is missing, the error is logged and the skill view keeps its previous
            // items.
            if (availableSkills == null)
			{
				TypeDebug.err(TypeDebug.LogType.Exception, "Availabe skill list does not exist. Check out SkillDataManager.");
				return;
			}

            var learnedSkills = UserSkillDataInterface.GetLearnedSkills(characterID);

            if (learnedSkills == null)
			{
				TypeDebug.err(TypeDebug.LogType.Exception, "Learned skill list does not exist. Check out SkillDataManager or UsersDataManager.");
				return;
			}

			skillView.UpdateItems(availableSkills, learnedSkills, feverID);
		}

		public void SetActiveButton(bool value)
		{
			autoPlay.gameObject.SetActive(value);
			resetTraining.gameObject.SetActive(value);

			// When the buttons are shown, the plays root stays hidden while the skill view or
			// character list is open. Otherwise it follows value.
			if (value && uiTrainingSkillView.gameObject.activeInHierarchy)
			{
				Singleton<GameManager>.Instance.ui.plays.root.SetActive(false);
			}
			else if (value && characterSelecter.characterView.activeInHierarchy)
			{
                Singleton<GameManager>.Instance.ui.plays.root.SetActive(false);
            }
            else
			{
				Singleton<GameManager>.Instance.ui.plays.root.SetActive(value);
			}
		}

		private void SetActiveMenuItems(bool value)
		{
			characterSelecter.gameObject.SetActive(value);
            skillInfo.SetActive(value);
			autoPlay.gameObject.SetActive(value);
			resetTraining.gameObject.SetActive(value);
			exit.gameObject.SetActive(value);
            // The work progress panel is hidden on every call, whether items are being shown or
            // hidden.
            ActiveWorkProgressPanel(false);
        }

	}
}
