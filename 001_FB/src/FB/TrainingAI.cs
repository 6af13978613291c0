/*
 * Base class for the helper-character training AIs. Initialize stores the controller, helper index
 * and training behaviour, which subclasses read through AIController.helper[Ai_index]. Update
 * answers a user's pass request: when the user has the ball and is on the helper's team, it starts
 * CharacterMove and sets the helper's cross input unless the helper is already asking for the
 * ball. AT_Behaviour records actions through the controller, and EquipCharacterBehaviour gives the
 * helper a behaviour it lacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    public class TrainingAI
    {
        public enum AIMode
        {
            None,
            Shoot,
            Drivein,
            Pass
        }
        protected AIMode mode;
        protected TrainingBehaviour traininigBehaviour;
        protected TrainingAIController AIController;
        protected int Ai_index;

            /// <summary>
            /// Must run before any other member, since they all index AIController.helper with
            /// Ai_index. The base version always returns true; subclasses may return false.
            /// </summary>
            public virtual bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index)
        {
            this.AIController = AIController;
            this.Ai_index = Ai_index;
            traininigBehaviour = _traininigBehaviour;
            return true;
        }

        public virtual void Update()
        {
            if (AIController.passRequested[Ai_index] && Singleton<Ball>.Instance.owner == Character.user
                && Character.user.team == AIController.helper[Ai_index].team)
            {
                // Starts CharacterMove only when the helper has a current behaviour and it is not
                // already CharacterMove.
                if (AIController.helper[Ai_index].currentBehaviour != null
                    && AIController.helper[Ai_index].currentBehaviour.charBehavID != CharacterBehaviour.ID.CharacterMove)
                {
                    AIController.helper[Ai_index].skill.GetFBBehaviour<CharacterMove>().StartMove();
                }

                // Input is left untouched once the helper is already flagged as asking for the
                // ball.
                if (!AIController.helper[Ai_index].state.giveMeTheBall)
                {
                    AIController.helper[Ai_index].input.cross = true;
                }
            }
        }

        /// <summary>
        /// Subclasses call this when they act, so each scripted action goes through the
        /// controller's recorder.
        /// </summary>
        public virtual void AT_Behaviour()
        {
            AIController.AI_recorder();
        }

        protected void EquipCharacterBehaviour(TrainingAIController trainingAIController, CharacterBehaviour.ID characterBehaviourID)
        {
            // Does nothing if the helper already has this behaviour.
            CharacterBehaviour currentCharacterBehaviour = trainingAIController.helper[Ai_index].skill.GetFBBehaviour(characterBehaviourID);
            if (currentCharacterBehaviour == null)
            {
                // Generates the behaviour at level 1, then initializes it and its cooldown entry.
                trainingAIController.helper[Ai_index].skill.GenerateFBBehaviour((uint)characterBehaviourID, 1);
                trainingAIController.helper[Ai_index].skill.GetFBBehaviour(characterBehaviourID).Initialize();
                trainingAIController.helper[Ai_index].skill.cooldownTime.InitializeStructs(characterBehaviourID);

                List<CharacterBehaviour> characterBehaviours = new List<CharacterBehaviour>() { Character.user.GetFBBehaviour(characterBehaviourID) };
                List<SkillInfo> relatedSkill = trainingAIController.helper[Ai_index].skill.GetRelatedSkillInfoList((int)characterBehaviourID);
                // Each related skill is generated for the helper at its listed level, after which
                // all of the helper's behaviours are reinitialized.
                for (int relatedCount = 0; relatedCount < relatedSkill.Count; relatedCount++)
                {
                    characterBehaviours.Add(trainingAIController.helper[Ai_index].skill.GenerateFBBehaviour(relatedSkill[relatedCount].id, relatedSkill[relatedCount].level));
                }
                trainingAIController.helper[Ai_index].InitializeCharacterBehaviours(true);
            }
        }
    }
}
