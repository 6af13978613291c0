/*
 * Runs the two-point shot step, with the helper feeding the user. Whenever the ball is in physics
 * state, the helper goes to pick it up. Once the helper holds the ball, PickupByHelper sends it to
 * an entry chosen from helperPositions. Update makes the pass when the helper is close enough to
 * that spot. On enable the user joins team 1 and only the first stage-object group is active.
 */
using UnityEngine;

namespace FB
{
	public class TwopointShotTutorial : TutorialBehaviour
	{
		public Vector3[] helperPositions;

		int helperIndex = 0;
		/// <summary>
		/// True while the helper is walking to a pass spot; cleared once the pass is made.
		/// </summary>
		bool isAvailablePass = false;

        #region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Shoot;
            }
        }
        #endregion

        protected override void OnEnable()
		{
			base.OnEnable ();

            CharacterManager.ChangeCharacterTeam (Character.user, 1);
			user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
			SetBallPositionByRandom();
			Stage stage = Singleton < Stage >.Instance;
			stage.SetActiveStageObjects(true, false, false);
		}

		void Update()
		{
			if (isAvailablePass)
			{
				if (AIControlUtil.CloseEnough(helper.position, helperPositions[helperIndex]))
				{
					helper.GetComponent<AIControl>().OnPass(user);
                    isAvailablePass = false;
                }
                else
                {
                    // While the helper is still travelling, this call does nothing, because
                    // isAvailablePass is already true.
                    PickupByHelper(0);
                }
			}
			MovetoPickUp();
		}

		public void MovetoPickUp()
		{
			if(ball.state.behaviour == BallBehaviour.ID.PHYSICS)
            {
                helperMode = HelperMode.Pickup;
                helper.GetComponent<AIControl>().OnPickup();
            }
            else
            {
                helperMode = HelperMode.Stay;
            }
		}
		public void PickupByHelper(int taskIndex)
		{
			// Requires that the helper holds the ball, no pass is pending, and task taskIndex is
			// not yet complete.
			if (ball.owner == helper && !isAvailablePass && !isCompleteTask(taskIndex))
			{
                helperIndex = RandomEx.SelectNewIndex(helperPositions, helperIndex);
				helper.GetComponent<AIControl>().OnMove(helperPositions[helperIndex].YZero());
				isAvailablePass = true;
            }
		}
	}
}
