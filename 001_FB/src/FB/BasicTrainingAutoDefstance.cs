/*
 * A training step that times how long the user holds the AutoDefstance behaviour and completes its
 * objective after five seconds of holding it, while a helper character wanders between preset
 * points. Each frame, Update runs the hold check first. If the helper is moving and has reached
 * its target, Update then picks a different point from helperPositions and sends the helper there.
 * PickupByHelper starts the same wandering when the helper owns the ball and the given task is not
 * complete.
 */
namespace FB
{
    #region Using

    using UnityEngine;

    #endregion

    public class BasicTrainingAutoDefstance : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.AutoDefstance; }
        }

        #region Fields 
        [Header("Helper Sub")]
        public int helperIndex;
        public Vector3[] helperPositions;

        private bool autoDefstanceReady = false;
        private float autoDefstanceStartTime = 0.0f;
        private const float AUTO_DEFSTANCE_END_TIME = 5.0f;

        float moveElapsedTime = 0.0f;
        #endregion
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        void Update()
        {
            AutoDefStanceCheck();
            if (helperMode == HelperMode.Move && AIControlUtil.CloseEnough(helper.position, helperPositions[helperIndex]))
            {
                helperIndex = RandomEx.SelectNewIndex(helperPositions, helperIndex);
                helper.GetComponent<AIControl>().OnMove(helperPositions[helperIndex]);
                helperMode = HelperMode.Move;
            }
        }
        #region  Method

        void AutoDefStanceCheck()
        {
            // The timer only arms on a frame where the user is in this exact behaviour, so
            // AnkleBreaker on its own cannot start it.
            if (!autoDefstanceReady)
            {
                if (user.currentBehaviour.charBehavID == this.charBehavID)
                {
                    autoDefstanceReady = true;
                    autoDefstanceStartTime = 0.0f;
                }
            }
            else
            {
                // Once the timer is armed, AnkleBreaker counts as keeping the stance, and any
                // other behaviour disarms it and clears the time.
                if (user.currentBehaviour.charBehavID == this.charBehavID ||
                   user.currentBehaviour.charBehavID == CharacterBehaviour.ID.AnkleBreaker)
                {
                    //AutoDefStance가 설정 되었을 상태에서 해당 스킬을 5초이상 유지하면 Flag 해제
                    autoDefstanceStartTime += Time.deltaTime;

                    // Disarming after reporting means one report per five-second hold, and the
                    // user must re-enter the behaviour to start a new count from zero.
                    if (autoDefstanceStartTime >= AUTO_DEFSTANCE_END_TIME)
                    {
                        //Objective 완료
                        ProgressTask(false, true);
                        autoDefstanceReady = false;
                        autoDefstanceStartTime = 0.0f;
                    }
                }
                else
                {
                    autoDefstanceReady = false;
                    autoDefstanceStartTime = 0.0f;
                }
            }
        }


        public void PickupByHelper(int taskIndex)
        {
            // The move only happens while the helper holds the ball and the task at taskIndex is
            // still open.
            if (ball.owner == helper && !isCompleteTask(taskIndex))
            {
                helperIndex = RandomEx.SelectNewIndex(helperPositions, helperIndex);
                helper.GetComponent<AIControl>().OnMove(helperPositions[helperIndex]);
                helperMode = HelperMode.Move;
            }
        }
        #endregion
    }
}
