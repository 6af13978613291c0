/*
 * Drives a helper through a repeated dunk for block practice, using a three-step state machine.
 * Initialize picks a dunk type from the animation name passed to the constructor. It places
 * destination on the line from the rim toward the starting spot, at that type's distance, and
 * equips DirectDunk with the chosen animation. Update moves from Moving to Dribbling once the
 * helper has the ball and the AI's current and next goals are both the training goal, then fires
 * AT_Behaviour, and after the dunk sends the helper back to departure. Update does not call the
 * base Update.
 */
using UnityEngine;

namespace FB
{
    public class DunkBlockTrainingAI : TrainingAI 
    {
        /// <summary>
        /// Moving waits for the ball, Dribbling waits to dunk, and Dunk returns the helper home on
        /// the next Update.
        /// </summary>
        public enum State
        {
            Moving,
            Dribbling,
            Dunk
        }

        public State currentState;
        private Vector3 departure;
        private Vector3 destination;
        /// <summary>
        /// Cached from the helper's AIControl component before base.Initialize; Update reads its
        /// goals every frame.
        /// </summary>
        private AIControl aiControl;
        private string selectedFailedBallAnimation = string.Empty;
        private string dunkAnimation = string.Empty;
        private const string AIGOALMOVE = "AIGoalMove";
        private const string AITRAINING = "AIStateTraining";
        /// <summary>
        /// Added on every axis of destination, including height.
        /// </summary>
        const float GAP = 0.1f;

        /// <summary>
        /// dunkAnimation must be set here because Initialize looks it up in SkillFeverStyleTable.
        /// </summary>
        public DunkBlockTrainingAI(string value)
        {
            this.dunkAnimation = value;
        }

        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index)
        {
            aiControl = AIController.helper[Ai_index].GetComponent<AIControl>();
            bool ret = base.Initialize(AIController, _traininigBehaviour, Ai_index);
            currentState = State.Moving;
            Vector3 goal = Singleton<Stage>.Instance.rim.position.YZero();
            // Departure is the helper's position at setup; the helper returns there after each
            // dunk.
            departure = AIController.helper[Ai_index].position;

            if (traininigBehaviour != null)
            {
                selectedFailedBallAnimation = traininigBehaviour.table.aiShoot;
            }
            else
            {
                ret = false;
            }

            // Without a table row, three known animation names map to a type and any other name
            // falls back to Middunk. With a row, the row's category is title-cased and converted
            // to Dunk.Type.
            SkillFeverStyleTable.Row skillFeverStyle = SkillFeverStyleTable.Find_animation(this.dunkAnimation);
            Dunk.Type type;
            if (skillFeverStyle == null)
            {
                switch(dunkAnimation)
                {
                    case "dunk_twohand":
                        type = Dunk.Type.Neardunk;
                        break;
                    case "dunk_windmill":
                        type = Dunk.Type.Middunk;
                        break;
                    case "dunk_farBasic":
                        type = Dunk.Type.Fardunk;
                        break;
                    default:
                        type = Dunk.Type.Middunk;
                        break;
                }
            }
            else
            {
                type = skillFeverStyle.category.ToTitleCase().Convert<Dunk.Type>();
            }

            // Distance from the rim per type: near 2, mid 3.5, far 5, and any other type 3.5.
            float distance;
            switch (type)
            {
                case Dunk.Type.Neardunk:
                    distance = 2.0f;
                    break;
                case Dunk.Type.Middunk:
                    distance = 3.5f;
                    break;
                case Dunk.Type.Fardunk:
                    distance = 5.0f;
                    break;
                default:
                    distance = 3.5f;
                    break;
            }

            // Example: with the rim at the origin, the helper at (0,0,10) and Middunk, the
            // direction (0,0,1) times 3.5 gives (0,0,3.5); adding 0.1 on each axis gives
            // (0.1,0.1,3.6).
            destination = goal + (departure - goal).normalized * distance + Vector3.one * GAP;

            // Generates DirectDunk if the helper lacks it, then fixes its clip using the type name
            // and this animation.
            this.EquipCharacterBehaviour(AIController, CharacterBehaviour.ID.DirectDunk);
            AIController.helper[Ai_index].skill.GetFBBehaviour<Dunk>().FixAnimationClip(type.ToString(), this.dunkAnimation);
            AIController.helper[Ai_index].skill.GetFBBehaviour<Dunk>().SetAnimationInventory(true);

            return ret;
        }

        public override void Update()
        {
            bool goalMove = false;

            // goalMove is true only when AIControl is in the training goal with another training
            // goal queued next. It gates both moving off and dunking.
            if (aiControl.current.goalName == AITRAINING && aiControl.nextGoal != null && aiControl.nextGoal.goalName == AITRAINING)
            {
                goalMove = true;
            }

            switch (this.currentState)
            {
                case State.Moving:
                    if (Singleton<Ball>.Instance.owner == AIController.helper[Ai_index] && goalMove)
                    {
                        aiControl.OnMove(destination);
                        currentState = State.Dribbling;
                    }
                    break;

                case State.Dribbling:
                    // No dunk is started while the recorder is in Play mode.
                    if (goalMove && AIController.recorder.mode != Recorder.Mode.Play)
                    {
                        AT_Behaviour();
                    }
                    break;

                // Reached on the Update after AT_Behaviour. It re-enables ball animation lookup
                // and walks the helper back; the cycle restarts once the helper regains the ball.
                case State.Dunk:
                    Singleton<GameManager>.Instance.animationContainer.EnableBallAnimFind();
                    aiControl.OnMove(departure);
                    currentState = State.Moving;
                    break;
            }
        }

        public override void AT_Behaviour()
        {
            base.AT_Behaviour();

            // Disables the failed-ball animation before the dunk starts; the Dunk state re-enables
            // it.
            Singleton<GameManager>.Instance.animationContainer.DisableBallAnimFind(selectedFailedBallAnimation);
            AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.DirectDunk, false);
            this.currentState = State.Dunk;
        }
    }
}
