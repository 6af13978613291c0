/*
 * Sets up the three-point shot step. On enable the user gets Winner status and the ball is placed
 * at a random spot.
 */
using UnityEngine;

namespace FB
{
	public class ThreepointShotTutorial : TutorialBehaviour
	{
		public string descriptionWhen2PointShot;
		public string descriptionWhen3PointShot;

        #region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.ThreePointFreeThrow; }
        }
        #endregion

        protected override void OnEnable()
		{
			base.OnEnable ();
			user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
			SetBallPositionByRandom();
		}
		
	}
}
