/*
 * Turns this object each frame to face either the ball or the character that owns it. The choice
 * depends on the targetBallOwner flag and on the ball's state: a loose ball uses the
 * PostRimProcess settings, and an out-of-play ball is looked at directly. Optional damping moves
 * the aim point part of the way from the previous frame's target.
 */
using UnityEngine;
using FB;

namespace FB
{
    public class LookAtBall : MonoBehaviour
    {
        public bool targetBallOwner;

        public PostRimProcessInfo PostRimProcess;

        private Vector3 lastTarget = Vector3.zero;

        void Update ()
        {
            Ball ball = Singleton<Ball>.Instance;
            if (!ball) return;

            Vector3 target = Vector3.zero;
            Character owningCharacter = Character.GetByID(ball.state.charID);

            bool targetPlayer = false;
            bool performLookAtDamping = false;

            targetPlayer = targetBallOwner;

            if(!targetPlayer)
            {
                // For a loose ball, PostRimProcess decides between ball and owner and whether to
                // damp.
                bool looseBall = ball.IsLooseBall(GameTime.local);
                if(looseBall)
                {
                    targetPlayer = !PostRimProcess.isTargetBall;
                    performLookAtDamping = PostRimProcess.isLookAtDamping;
                }else
                {
                    // Otherwise the ball itself is the target only once its state time has passed
                    // and nobody owns it.
                    bool outofplayBall = ball.state.time <= GameTime.local 
                        && ball.state.behaviour != BallBehaviour.ID.OWNED;
                    targetPlayer = !outofplayBall;
                }
            }

            // With no owning character found, the ball is used even when the owner was chosen.
            if (targetPlayer && owningCharacter != null)
            {
                // Aims one unit above the character's origin.
                target = owningCharacter.transform.position + new Vector3(0, 1, 0);
            }
            else
            {
                target = ball.position;
            }

            if (performLookAtDamping)
            {
                // The velocity starts at zero every frame, so no speed carries over and each frame
                // moves only part of the way toward the target.
                Vector3 v = Vector3.zero;
                target = Vector3.SmoothDamp(lastTarget, target, ref v, PostRimProcess.lookAtDampTime);
            }
            

            transform.LookAt(target);
            // The damped point is stored, so the next frame damps from where the view actually
            // aimed.
            lastTarget = target;
        }

        [System.Serializable]
        public class PostRimProcessInfo
        {
            public bool isTargetBall = true;
            public bool isLookAtDamping = true;
            public float lookAtDampTime = 0.2f;
        }
    }
}
