/*
 * When the ball enters this trigger while shot, outside the tutorial, it plays a sound and asks
 * the ball's physics to send it back off the backboard.
 */
using UnityEngine;

namespace FB
{
    public class BackboardBlocker : MonoBehaviour
    {
        private const float BACK_MAGNITUDE = 15.0f;

        private void OnTriggerEnter(Collider other)
        {
            // Only the singleton ball's own collider passes this check, so other colliders
            // entering the trigger are ignored.
            if (!GameModeHelper.isTutorial && other == Singleton<Ball>.Instance.GetComponent<Collider>())
            {
                Ball ball = other.GetComponent<Ball>();
                if (ball != null)
                {
                    if (ball.state.behaviour == BallBehaviour.ID.OWNED)
                    {
                        return;
                    }
                    else if (ball.state.behaviour == BallBehaviour.ID.SHOOT)
                    {
                        Sound.Play("backboard_back", ball.audioSource);

                        float prevLocalTime = GameTime.local - 0.03f;
                        Vector3 currentPosition = ball.PredictPosition(GameTime.local, false);
                        Vector3 previousPosition = ball.PredictPosition(prevLocalTime, false);
                        // Velocity is estimated from two predicted positions 0.03s apart: a
                        // 0.1-unit z step becomes 1.5.
                        Vector3 velocity = (currentPosition - previousPosition) * BACK_MAGNITUDE;

                        // Reflecting about Vector3.forward negates only z, so (1, 2, -3) becomes
                        // (1, 2, 3).
                        Vector3 newVelocity = Vector3.Reflect(velocity, Vector3.forward);
                        ball.SendPhysicsBallRequest(0u, GameTime.local, CharacterBehaviour.ID.None, ball.position, newVelocity);
                    }
                }
            }
        }
    }
}
