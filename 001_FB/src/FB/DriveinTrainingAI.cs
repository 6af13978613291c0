/*
 * Drives a helper that owns the ball past the user with a chosen behaviour. Initialize stores that
 * behaviour, ensures the helper has it through EquipCharacterBehaviour and records the home
 * position. Each Update, while the helper has the ball and is not already in that behaviour, it
 * takes one of three actions: it backs away dribbling when the user is too close, triggers the
 * behaviour when GetMarkingCharacters finds a marker within the drive-in angle and area, or walks
 * home. Without the ball, it walks home. The base Update then handles pass requests.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    public class DriveinTrainingAI : TrainingAI
    {
        /// <summary>
        /// Checked before every OnMove so that a move already under way is not restarted.
        /// </summary>
        private const string AIGOALMOVE = "AIGoalMove";
        private Vector3 pos = Vector3.zero;
        /// <summary>
        /// Back-off threshold. It is 1 normally and widens to 2 after backing off, so the helper
        /// keeps retreating until the user is 2 units away; the drive branch and the walk-home
        /// branch reset it to 1.
        /// </summary>
        private float Dist = 1.0f;
        private CharacterBehaviour.ID currentBehaviourID;

        /// <summary>
        /// This is an overload, not an override, so callers must use it to set currentBehaviourID;
        /// the three-argument Initialize leaves that field at its default.
        /// </summary>
        public bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index, CharacterBehaviour.ID currentBehaviourID)
        {
            this.currentBehaviourID = currentBehaviourID;
            bool ret = base.Initialize(AIController, _traininigBehaviour, Ai_index);
            // Runs after base.Initialize because EquipCharacterBehaviour indexes the helper with
            // Ai_index, which the base call sets.
            this.EquipCharacterBehaviour(AIController, currentBehaviourID);

            pos = AIController.helper[Ai_index].transform.position;

            return ret;
        }

        public override void Update()
        {
            if (Singleton<Ball>.Instance.owner == AIController.helper[Ai_index])
            {
                // Computed on every owned frame but used only by the drive branch.
                List<Character> chars = AIController.helper[Ai_index].stat.GetMarkingCharacters(
                    AIController.helper[Ai_index].position, Character.user.transform.position, AIController.helper[Ai_index].stat.global.driveinAngle,
                    AIController.helper[Ai_index].stat.global.driveinArea);

                if (Vector3.Distance(AIController.helper[Ai_index].transform.position, Character.user.transform.position) < Dist
                    && AIController.helper[Ai_index].state.behaviour != currentBehaviourID)
                {
                    // delta points from the helper to the user, so moving to position minus delta
                    // times 10 sends the helper ten times that gap directly away. Example: a user
                    // 0.5 units ahead gives a target 5 units behind.
                    Vector3 delta = Character.user.transform.position - AIController.helper[Ai_index].transform.position;

                    // Switches to Dribble so the retreat is made while dribbling.
                    AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);

                    if (AIController.helper[Ai_index].GetComponent<AIControl>().current.goalName != AIGOALMOVE)
                    {
                        AIController.helper[Ai_index].GetComponent<AIControl>().OnMove(AIController.helper[Ai_index].transform.position - delta * 10.0f);
                    }
                    Dist = 2.0f;
                }
                else if (AIController.helper[Ai_index].state.behaviour != currentBehaviourID && chars.Count > 0)
                {
                    AIController.helper[Ai_index].skill.ProcessFBTransition(currentBehaviourID, false);
                    Dist = 1.0f;
                }
                else if (Vector3.Distance(AIController.helper[Ai_index].transform.position, pos) > 0.3f && AIController.helper[Ai_index].state.behaviour != currentBehaviourID)
                {
                    if (AIController.helper[Ai_index].GetComponent<AIControl>().current.goalName != AIGOALMOVE)
                    {
                        AIController.helper[Ai_index].GetComponent<AIControl>().OnMove(pos);
                    }
                    Dist = 1.0f;
                }
            }
            else if (Vector3.Distance(AIController.helper[Ai_index].transform.position, pos) > 0.3f)
            {
                if (AIController.helper[Ai_index].GetComponent<AIControl>().current.goalName != AIGOALMOVE)
                {
                    AIController.helper[Ai_index].GetComponent<AIControl>().OnMove(pos);
                }
            }

            base.Update();
        }
    }
}
