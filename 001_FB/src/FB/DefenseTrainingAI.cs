/*
 * Holds a helper at its starting spot in Defstance for defense training. Initialize records that
 * spot and marks the user. Update walks the helper back whenever it drifts more than 0.3 units
 * away, then re-enters Defstance once on arrival.
 */
using UnityEngine;

namespace FB
{
    public class DefenseTrainingAI : TrainingAI
    {
        private Vector3 pos = Vector3.zero;
        /// <summary>
        /// True once Defstance has been re-entered at the home spot. It is cleared whenever the
        /// helper is moved, so the stance is triggered once per return rather than every frame.
        /// </summary>
        private bool isDefense = false;

        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index)
        {
            bool ret = base.Initialize(AIController, _traininigBehaviour, Ai_index);
            AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance, false);
            pos = AIController.helper[Ai_index].transform.position;
            AIController.helper[Ai_index].state.markTarget = Character.user.charID;
            return ret;
        }

        public override void Update()
        {
            Character ch = AIController.helper[Ai_index];
            float Dist = Vector3.Distance(ch.transform.position, pos);

            // Example: if the helper is pushed 1 unit away, it is sent home and isDefense clears;
            // once it is within 0.3 units, the next branch runs exactly once.
            if (Dist > 0.3f)
            {
                ch.GetComponent<AIControl>().OnMove(pos);
                isDefense = false;
            }
            else if (Dist <= 0.3f && !isDefense)
            {
                isDefense = true;
                ch.skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance, false);
            }

            base.Update();
        }
    }
}
