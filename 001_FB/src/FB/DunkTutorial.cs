/*
 * Sets up the dunk step. On enable it places the ball at random, gives the user Winner status,
 * enables only the third stage-object group and moves the user to team 0.
 */
using UnityEngine;

namespace FB
{
	public class DunkTutorial : TutorialBehaviour
	{
        #region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Dunk;
            }
        }
        #endregion

        protected override void OnEnable()
        {
            base.OnEnable();

            SetBallPositionByRandom();
			user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
            Stage.Instance.SetActiveStageObjects(false, false, true);
			CharacterManager.ChangeCharacterTeam (Character.user, 0);
		}
	}
}
