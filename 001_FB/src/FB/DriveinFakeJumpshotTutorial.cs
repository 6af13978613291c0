/*
 * Sets up the drive-in fake jump shot step. On enable it places the ball at random, gives the user
 * Winner status and activates the stage objects tied to the user's fever zone. RecoverFever fills
 * the user's fever to maximum, and OnExit resets the arcade camera movement.
 */
using UnityEngine;

namespace FB
{
	public class DriveinFakeJumpshotTutorial : TutorialBehaviour
	{
        #region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.DriveinFakeJumpShot; }

        }
        #endregion

        protected override void OnEnable()
        {
            base.OnEnable();

            SetBallPositionByRandom();
            
			user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);

			Stage stage = Singleton<Stage>.Instance;
			stage.SetActiveStageObjects(user.skill.fever.zone, true);
		}

        public void RecoverFever()
        {
            Character.user.skill.fever.MaximumFever();
        }

		public override void OnExit()
		{
			ArcadeTargetInfo.cameraMovement.Reset ();
		}
	}
}
