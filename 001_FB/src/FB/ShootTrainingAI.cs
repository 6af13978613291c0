/*
 * Makes a helper shoot as soon as it owns the ball. AT_Behaviour records the action, passes the
 * configured failed-ball animation to DisableBallAnimFind and starts Shoot. Only a successful
 * transition sets isShooted and restarts the timer, so a refused shot is retried on the next
 * frame. After DISABLE_TIME seconds, the animation lookup is re-enabled and the helper may shoot
 * again.
 */
using UnityEngine;

namespace FB
{
    public class ShootTrainingAI : TrainingAI
    {
        private bool isShooted = false;
        private string selectedFailedBallAnimation = string.Empty;
        private float elapsedTime = 0f;

        const float DISABLE_TIME = 1f;

        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index)
        {
            bool ret = base.Initialize(AIController, _traininigBehaviour, Ai_index);
            // The training behaviour must not be null here, since its table is read directly.
            selectedFailedBallAnimation = traininigBehaviour.table.aiShoot;

            return ret;
        }

        public override void Update()
        {
            if (Singleton<Ball>.Instance.owner == AIController.helper[Ai_index] && !isShooted)
            {
                AT_Behaviour();
            }

            // Unlike the ownership check above, the timer keeps running whoever holds the ball.
            if (isShooted)
            {
                elapsedTime += Time.deltaTime;
                if (elapsedTime >= DISABLE_TIME)
                {
                    Singleton<GameManager>.Instance.animationContainer.EnableBallAnimFind();
                    isShooted = false;
                }
            }

            base.Update();
        }

        public override void AT_Behaviour()
        {
            // Ownership is checked before recording, so nothing is recorded when the helper lacks
            // the ball.
            if (Singleton<Ball>.Instance.owner != AIController.helper[Ai_index])
            {
                return;
            }

            base.AT_Behaviour();

            Singleton<GameManager>.Instance.animationContainer.DisableBallAnimFind(selectedFailedBallAnimation);

            if (AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, true))
            {
                isShooted = true;
                elapsedTime = 0.0f;
            }
        }
    }
}
