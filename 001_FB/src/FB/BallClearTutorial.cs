/*
 * Runs the ball-clear step of the tutorial. On enable it hides the scoreboard, sets the user's and
 * helper's status modes, places both characters and the ball, and spawns a hidden marker object.
 * SetPickedUpValue starts a coroutine that waits until the user owns the ball and then sets
 * isPickedUp. From then on, Update shows the marker at ballClearDestPosition every frame. When the
 * ball's owner has its server flag set and stands outside the three-point line, Update hides the
 * ball-clear prompts, progresses task 0 and latches isComplete. OnExit hides the marker and stops
 * the pending coroutine.
 */
using UnityEngine;
using System.Collections;


namespace FB
{
    public class BallClearTutorial : TutorialBehaviour
    {

        /// <summary>
        /// Assigned as a prefab reference; OnEnable overwrites it with the spawned instance, so
        /// after enable it points at the scene copy.
        /// </summary>
        public GameObject emptyTutorialObject;
        public Vector3 ballClearDestPosition = Vector3.zero;

        [Header("Helper")]
        public Vector3 helperPosition = Vector3.zero;
        public float helperYaw = 0f;

        /// <summary>
        /// Set by SetValueCoroutine once the user holds the ball; it gates both the marker display
        /// and the completion check in Update.
        /// </summary>
        bool isPickedUp = false;
        /// <summary>
        /// Latched true when the clear is detected, so ProgressTask(0) fires only once; it also
        /// lets the second wait in SetValueCoroutine end early.
        /// </summary>
        bool isComplete = false;

		Coroutine coroutine = null;

		#region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.Dribble; }
        }
		#endregion

        protected override void OnEnable()
        {
            base.OnEnable();

            tutorialManager.dialogueManager.dm_scoreboard.gameObject.SetActive(false);

            isPickedUp = false;
            isComplete = false;

            user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
            helper.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Loser);

            SetHelperPosition(helperPosition.YZero(), helperYaw);
            // The user's start position is read from the FreeTutorial component on the tutorial
            // manager's state machine, so that component must exist there.
            SetUserPosition(tutorialManager.fsm.GetComponent<FreeTutorial>().playerPosition);
            SetBallPositionByRandom();

            // The clone is deactivated right away and stays hidden until isPickedUp turns on in
            // Update.
            emptyTutorialObject = Instantiate(emptyTutorialObject) as GameObject;
            if (emptyTutorialObject != null)
                emptyTutorialObject.gameObject.SetActive(false);
        }

        void Update()
        {
			if(isComplete)
				return;

            if (isPickedUp)
            {
                emptyTutorialObject.gameObject.SetActive(true);
                SetLineMachineToBallClearPosition();

                // The owner's position is flattened with YZero before the three-point test, so
                // height has no effect on the result.
                if (ball.owner != null && ball.owner.server && !Stage.Instance.IsInsideThreePointLine(ball.owner.position.YZero()))
                {
                    Stage.Instance.ballClearPrefab.SetActive(false);
					Singleton<GameManager>.Instance.ui.commons.notifies.Hide("BallClear_Attack");
					Singleton<GameManager>.Instance.ui.commons.notifies.Hide("BallClear_Defence");
                    ProgressTask(0);
					isComplete = true;
                }
            }
        }
        public void HelperShoot()
        {
            if (ball.IsOwner(helper.charID))
            {
                helperMode = HelperMode.ShootReady;
            }
            if (helperMode == HelperMode.ShootReady && ball.state.behaviour == BallBehaviour.ID.OWNED)
            {
                helper.GetComponent<AIControl>().OnShot();
                helperMode = HelperMode.Stay;
            }
        }
		public void SetLineMachineToBallPosition()
		{
			SetLineMachinePosition(ball.transform.position);
		}
		public void SetLineMachineToBallClearPosition()
		{
			SetLineMachinePosition(ballClearDestPosition);
		}

		void SetLineMachinePosition(Vector3 position)
		{
			if (emptyTutorialObject != null)
			{
				Vector3 temp = position;
				// The height is fixed at 0.75 whatever the source y is; for example, a ball at (3,
				// 0.2, 5) puts the marker at (3, 0.75, 5).
				temp.y = 0.75f;
				emptyTutorialObject.transform.position = temp;
			}
		}

        public void SetPickedUpValue (bool value)
        {
			// Only the latest coroutine handle is kept, so a second call overwrites it and OnExit
			// can stop only the most recent one.
			coroutine = StartCoroutine (SetValueCoroutine (value));
        }

        public void SetGameBehaviourToBallClear()
        {
            // Nothing happens unless the user currently owns the ball.
            if (ball.owner == Character.user)
            {
                uiController.dialogueController.ShowDescription("tutorial_system_msg_105");

				HostController.UpdateGameBehaviour (GameBehaviour.ID.BallClear);
            }
        }

		IEnumerator SetValueCoroutine(bool value)
		{
			// First wait: the coroutine polls once per frame until the user owns the ball, then
			// applies the value.
			while (ball.owner != Character.user)
				yield return null;

			isPickedUp = value;

			// The second wait changes no state; it only keeps the coroutine alive until the game
			// behaviour becomes BallClear or isComplete is set.
			while (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.BallClear)
			{
				yield return null;
				if (isComplete)
				{
					break;
				}
			}
		}

		public override void OnExit()
		{
			emptyTutorialObject.SetActive (false);
			if (coroutine != null)
				StopCoroutine (coroutine);
		}
    }
}
