/*
 * Keeps a helper dribbling at its starting spot. Initialize puts it into Dribble and records its
 * position. While the helper owns the ball, each Update re-issues Dribble and walks it back if it
 * has drifted more than 0.3 units.
 */
using UnityEngine;

namespace FB
{
    public class DribbleTrainingAI : TrainingAI
    {
        private Vector3 pos = Vector3.zero;

        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index)
        {
            bool ret = base.Initialize(AIController, _traininigBehaviour, Ai_index);
            AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
            pos = AIController.helper[Ai_index].transform.position;

            return ret;
        }

        public override void Update()
        {
            // While anyone else holds the ball, only the base pass-request handling runs, so the
            // helper stays where it is until it gets the ball back.
            if (Singleton<Ball>.Instance.owner == AIController.helper[Ai_index])
            {
                AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);

                if (Vector3.Distance(AIController.helper[Ai_index].transform.position, pos) > 0.3f)
                {
                    AIController.helper[Ai_index].GetComponent<AIControl>().OnMove(pos);
                }
            }

            base.Update();
        }
    }
}
