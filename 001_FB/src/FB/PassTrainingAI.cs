/*
 * Makes a helper pass the ball on as soon as it gets it, at most once per possession. Update calls
 * AT_Behaviour when the helper owns the ball, has not passed yet, Pass can run and the recorder is
 * not in Play mode. isPassed is cleared when the user gets the ball, when the team-change flag is
 * set and someone else has it, or when anyone else owns it.
 */
using UnityEngine;

namespace FB
{
    public class PassTrainingAI : TrainingAI
    {
        /// <summary>
        /// Set after a pass so the helper does not pass again before the ball has moved on.
        /// </summary>
        private bool isPassed = false;

        public override void Update()
        {
            if (Singleton<Ball>.Instance.owner == AIController.helper[Ai_index] && !isPassed
                && AIController.helper[Ai_index].skill.GetFBBehaviour<Pass>().CanBehaviour()
                && AIController.recorder.mode != Recorder.Mode.Play)
            {
                AT_Behaviour();
            }

            if (Singleton<Ball>.Instance.owner == Character.user)
            {
                isPassed = false;
            }
            else if (AIController.Ai_ChangeTeam && Singleton<Ball>.Instance.owner != AIController.helper[Ai_index])
            {
                isPassed = false;
            }
            else if (Singleton<Ball>.Instance.owner != AIController.helper[Ai_index]
                && Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.OWNED)
            {
                isPassed = false;
            }

            base.Update();
        }

        public override void AT_Behaviour()
        {
            base.AT_Behaviour();

            // Ownership is checked after the base call, so the action is recorded even when the
            // helper no longer has the ball.
            if (Singleton<Ball>.Instance.owner != AIController.helper[Ai_index])
            {
                return;
            }

            // A teammate of the user passes to the user. Otherwise the pass goes to the other
            // helper slot: index 1 for helper 0, and index 0 for any other index.
            if (Character.user.team == AIController.helper[Ai_index].team)
            {
                AIController.helper[Ai_index].GetComponent<AIControl>().OnPass(Character.user);
            }
            else
            {
                int other;

                if (Ai_index == 0)
                {
                    other = 1;
                }
                else
                {
                    other = 0;
                }
                AIController.helper[Ai_index].GetComponent<AIControl>().OnPass(AIController.helper[other]);
            }

            isPassed = true;
        }
    }
}
