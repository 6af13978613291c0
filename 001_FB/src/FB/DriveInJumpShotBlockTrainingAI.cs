/*
 * Runs a helper through a repeated drive-in jump shot between two fixed court points for block
 * practice. Without the ball, it walks to departure. With the ball, it walks to destination; on
 * arriving within 0.3 units, AT_Behaviour records the action, disables the configured failed-ball
 * animation and starts DriveinJumpShot. The animation is re-enabled after DISABLE_TIME seconds of
 * continued ownership. Update does not call the base Update, so pass requests are not handled
 * here.
 */
using UnityEngine;

namespace FB
{
    public class DriveInJumpShotBlockTrainingAI : TrainingAI
    {
        private Vector3 departure = Vector3.zero;
        private Vector3 destination = Vector3.zero;
        private bool isShoot = false;
        /// <summary>
        /// Animation name taken from the training table's aiShoot entry; it stays empty when no
        /// training behaviour is supplied.
        /// </summary>
        private string selectedFailedBallAnimation = string.Empty;

        /// <summary>
        /// Seconds since the shot. It only advances while the helper owns the ball, so the count
        /// pauses while someone else holds it.
        /// </summary>
        private float elapsedTime = 0f;
        const float DISABLE_TIME = 3f;

        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index)
        {
            bool ret = base.Initialize(AIController, _traininigBehaviour, Ai_index);
            departure = new Vector3(-4.0f, 0.0f, 8.0f);
            destination = new Vector3(-3.0f, 0.0f, 8.0f);

            // Without a training behaviour, Initialize reports failure, although both court points
            // are already set.
            if (traininigBehaviour != null)
            {
                selectedFailedBallAnimation = traininigBehaviour.table.aiShoot;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        public override void Update()
        {
            if (Singleton<Ball>.Instance.owner == AIController.helper[Ai_index])
            {
                if (isShoot)
                {
                    elapsedTime += Time.deltaTime;
                    if (elapsedTime >= DISABLE_TIME)
                    {
                        Singleton<GameManager>.Instance.animationContainer.EnableBallAnimFind();
                        isShoot = false;
                    }
                }

                // YZero drops height so only floor distance counts. The !isShoot guard prevents a
                // second shot while one is pending; in that case the helper is simply sent toward
                // destination again.
                if (Vector3.Distance(AIController.helper[Ai_index].position.YZero(), destination) < 0.3f && !isShoot)
                {
                    AT_Behaviour();
                }
                else
                {
                    AIController.helper[Ai_index].GetComponent<AIControl>().OnMove(destination);
                }
            }
            else
            {
                if (Vector3.Distance(AIController.helper[Ai_index].position.YZero(), departure) > 0.3f)
                {
                    AIController.helper[Ai_index].GetComponent<AIControl>().OnMove(departure);
                }
            }
        }

        public override void AT_Behaviour()
        {
            base.AT_Behaviour();

            // Passes the selected animation name to DisableBallAnimFind before the jump shot
            // starts; Update calls EnableBallAnimFind to undo this after DISABLE_TIME.
            Singleton<GameManager>.Instance.animationContainer.DisableBallAnimFind(selectedFailedBallAnimation);

            AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.DriveinJumpShot, false);
            isShoot = true;
            elapsedTime = 0f;
        }
    }
}
