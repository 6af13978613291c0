/*
 * Keeps a helper character in the AutoDefstance behaviour for training. Initialize switches the
 * helper into that behaviour and sets the user as its mark target. Each Update re-enters the
 * stance whenever the behaviour reports it can run.
 */
using UnityEngine;

namespace FB
{
    public class AutoDefstanceTrainingAI : TrainingAI
    {
        private Vector3 pos = Vector3.zero;

        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index)
        {
            bool ret = base.Initialize(AIController, _traininigBehaviour, Ai_index);
            AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.AutoDefstance, false);
            pos = AIController.helper[Ai_index].transform.position;
            // Sets the user's character ID as the helper's mark target.
            AIController.helper[Ai_index].state.markTarget = Character.user.charID;
            return ret;
        }

        public override void Update()
        {
            // Re-entering on every frame the behaviour is available puts the helper back in the
            // stance after any other action ends; AnkleBreaker is excluded so that reaction is not
            // cut short.
            if (AIController.helper[Ai_index].skill.GetFBBehaviour<AutoDefstance>().CanBehaviour()
                && AIController.helper[Ai_index].currentBehaviour.charBehavID != CharacterBehaviour.ID.AnkleBreaker)
            {
                AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.AutoDefstance, false);
            }

            // The base Update still answers the user's pass requests.
            base.Update();

        }
    }
}
