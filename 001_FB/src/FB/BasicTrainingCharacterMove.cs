/*
 * Runs a movement drill: the ball is activated at one of the pickupPositions, and each call for an
 * unfinished task picks the next spot with RandomEx.SelectNewIndex, starting from the current
 * index.
 */
using UnityEngine;
using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingCharacterMove : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.CharacterMove;
            }
        }

        int currentIndex;
        public Vector3[] pickUpPositions;

        protected override void OnEnable()
        {
            base.OnEnable();

            PlaceTheBall(0);
        }

        public void PlaceTheBall(int taskIndex)
        {
            if (!isCompleteTask(taskIndex))
            {
                SetActiveBall(true);
                currentIndex = RandomEx.SelectNewIndex(pickUpPositions, currentIndex);
                SetBallPosition(pickUpPositions[currentIndex]);
            }
        }

        /// <summary>
        /// The hint appears only while the user is not dribbling. While the user dribbles, the
        /// manager's timer is reset instead.
        /// </summary>
        public void ShowDescriptionIfUsernotHoldBall(string description)
        {
            if (Character.user.currentBehaviour.charBehavID != CharacterBehaviour.ID.Dribble)
            {
                uiController.basicTrainingDialogue.ShowDescription(description);
            }
            else
            {
                basicTrainingManager.ResetTime();
            }
        }
    }
}
