/*
 * Acts as the neutral tutorial state. On enable it shows the black screen, hides the common UI,
 * activates the helper according to isAITutorial, resets tasks, places the ball, user and helper
 * at the configured spots, and clears both status modes. Other steps read playerPosition from this
 * component. OnExit hides the black screen and returns the user to CharacterMove.
 */
using UnityEngine;

namespace FB
{
	public class FreeTutorial : TutorialBehaviour
	{
        #region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.None;
            }
        }

        [Header("Player")]
        public Vector3 playerPosition = Vector3.zero;
        public float playerRotation = 0f;

        [Header("NPC")]
        public Vector3 helperPosition  = Vector3.zero;
        public float helperRotation = 0f;

        [Header("Filter")]
        public GameObject blackScreen;
        #endregion

        public void SetCharacterPosition(Character character, Vector3 position, float rotation)
        {
            // A null character is skipped and no reset happens.
            if (character != null)
                character.Reset(position, rotation);
        }

        /// <summary>
        /// Unlike the other steps shown, this one does not call base.OnEnable.
        /// </summary>
        protected override void OnEnable()
        {
            if (!blackScreen.activeInHierarchy)
            {
                blackScreen.SetActive(true);
            }

            Singleton<GameManager>.Instance.ui.SetCommonUI(false);
            tutorialManager.ActiveHelper(isAITutorial);

            ResetTasks();
           
            SetPositionBall();
            SetCharacterPosition(user, playerPosition, playerRotation);
            SetCharacterPosition(helper, helperPosition, helperRotation);

			user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.None);
			helper.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.None);
			tutorialManager.dialogueManager.HideControlButton();
        }

		public override void OnExit()
		{
			if(blackScreen.activeInHierarchy)
			{
				blackScreen.SetActive(false);
			}

			if (user != null)
			{
				// The user is switched back to the CharacterMove behaviour before its status mode
				// is cleared.
				user.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
				user.stat.statuesEffect.Set (CharacterStatuesEffect.DefaultMode.None);
			}
			helper.stat.statuesEffect.Set (CharacterStatuesEffect.DefaultMode.None);
		}
	}
}
