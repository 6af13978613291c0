/*
 * Runs a move-to-target step. On enable the ball is hidden and a trigger object is spawned at
 * respawnPosition[0]. Each ProgressTask call moves the trigger to the respawn point indexed by the
 * task's current count and replays its particle at the previous point. When the count reaches
 * conditionCount, the trigger is marked complete and its model hidden. OnExit deactivates the
 * trigger.
 */
using UnityEngine;

namespace FB
{
	public class JoystickTutorial : TutorialBehaviour
	{
		[Header("Prefab")]
		public TutorialTriggerObject tutorialTriggerObject;

		public string messageText;
		public Vector3[] respawnPosition;

		bool isComplete = false;

		#region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.Pickup; }
        }
		#endregion

		protected override void OnEnable()
		{
			base.OnEnable();

			SetActiveBall(false);

			// Replaces the prefab reference with the new instance and gives it a reference back to
			// this behaviour.
			tutorialTriggerObject = Instantiate (tutorialTriggerObject);
			tutorialTriggerObject.gameObject.SetActive (true);
			tutorialTriggerObject.tutorialBehaviour = this;
			tutorialTriggerObject.transform.position = respawnPosition[0];
		}

		Vector3 SetPositionRandomly()
		{
			// Returns a random stage position around the trigger's current spot within
			// positionRadious.
			return Stage.GetRandomPosition(tutorialTriggerObject.transform.position, positionRadious, true);
		}

		public override void ProgressTask(int taskIndex)
		{
			base.ProgressTask(taskIndex);

			// With conditionCount 3, counts 1 and 2 move the trigger to respawnPosition[1] and
			// [2], and count 3 takes the else branch. respawnPosition therefore needs at least
			// conditionCount entries.
			if (tasks[taskIndex].currentCount < tasks[taskIndex].conditionCount)
			{
				PlaceObject (tasks[taskIndex].currentCount);

				if (tutorialTriggerObject.particle != null)
				{
					if (!tutorialTriggerObject.particle.isPlaying)
						tutorialTriggerObject.particle.Stop ();

					tutorialTriggerObject.particle.Play();
				}
			}
			else
			{
				if (tutorialTriggerObject.particle != null)
					tutorialTriggerObject.particle.transform.position = respawnPosition[tasks[taskIndex].conditionCount - 1];
				
				if (tutorialTriggerObject.model.activeSelf && tutorialTriggerObject.particle != null)
				{
					if (!tutorialTriggerObject.particle.isPlaying)
						tutorialTriggerObject.particle.Stop ();

					tutorialTriggerObject.particle.Play();
				}
				tutorialTriggerObject.isComplete = true;
				tutorialTriggerObject.model.SetActive (false);
			}
		}

		void PlaceObject(int i)
		{
			tutorialTriggerObject.transform.position = respawnPosition[i];
			if (tutorialTriggerObject.particle != null)
				tutorialTriggerObject.particle.transform.position = respawnPosition[i- 1];
		}

		public override void OnExit()
		{
			tutorialTriggerObject.gameObject.SetActive (false);
		}
	}
}
