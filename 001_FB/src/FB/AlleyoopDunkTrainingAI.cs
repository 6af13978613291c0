/*
 * Drives a training helper that answers an alley-oop pass with a dunk and then walks back to where
 * it started. Initialize sets the helper's status effect, equips the AlleyoopDunk behaviour and
 * records its start position. Each Update clears the performed flag when the ball is not shooting.
 * It triggers the dunk once the pass is in flight and the skill reports success, then asks
 * MoveToTargetPosition to return the helper. The canMove flag links a dunk trigger to the single
 * return move request that follows it.
 */
namespace FB {
    using UnityEngine;

    public class AlleyoopDunkTrainingAI : TrainingAI {

        /// <summary>
        /// The helper is sent back only when it is farther than this from its start, so small drift
        /// does not cause a move.
        /// </summary>
        private const float DISTANCE_OFFSET = 0.3f;

        /// <summary>
        /// Keeps the dunk to one trigger per shot; it is cleared again only once the ball leaves
        /// the SHOOT behaviour.
        /// </summary>
        private bool performed = false;

        private Vector3 targetPosition = Vector3.zero;    
        private AIControl aiControl;
        private bool canMove = false;

        private Ball ball
        {
            get { return Singleton<Ball>.Instance; }
        }
    
        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index) {
            AIController.helper[Ai_index].stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner, 0);

            EquipCharacterBehaviour(AIController, CharacterBehaviour.ID.AlleyoopDunk);

			var ret = base.Initialize (AIController, _traininigBehaviour, Ai_index);

            // Read after base.Initialize, so the position the helper has at that point becomes its
            // return spot.
            targetPosition = AIController.helper[Ai_index].transform.position;
            aiControl = AIController.helper[Ai_index].GetComponent<AIControl>();
            return ret;
        }

        public override void Update() {

            //have to check if ball is not shooting because user could come back to training and ball will not shoot
            if (ball != null && ball.state.behaviour != BallBehaviour.ID.SHOOT) {
                performed = false;
            }

            if (CanAlleyoopDunk()) {
                if (AIController.recorder.mode != Recorder.Mode.Play) {
                    AT_Behaviour();
                }
                else if (AIController.recorder.mode == Recorder.Mode.Standalone) {
                    AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.AlleyoopDunk, false);
                    canMove = true;
                }
            }

            MoveToTargetPosition();

            base.Update();
        }

        public override void AT_Behaviour() {
            base.AT_Behaviour();

            if (performed == false) {
                AIController.helper[Ai_index].skill.GetFBBehaviour<AlleyoopDunk>().ProcessSingleBehaviour();
                canMove = true;
                performed = true;
            }
        }

        private bool CanAlleyoopDunk() {
            // Requires a shooting ball of type PASS_ALLEYOOP and an allowed dunk skill; even then
            // the answer comes from the skill's Succees flag.
            if (ball.state.behaviour == BallBehaviour.ID.SHOOT && ball.state.type == BallBehaviour.Type.PASS_ALLEYOOP && AIController.helper[Ai_index].skill.CanFBBehaviour(CharacterBehaviour.ID.AlleyoopDunk)) {
                var skill = AIController.helper[Ai_index].skill.GetFBBehaviour<AlleyoopDunk>();
                return skill.Succees;
            }

            return false;
        }

        private void MoveToTargetPosition() {

            if (canMove) {
                // Waits until the helper is back in CharacterMove. For example, if it ends the
                // dunk 0.5 from its start, one OnMove is issued and canMove clears; within 0.3,
                // canMove stays set and the check repeats every frame.
                if (AIController.helper[Ai_index].state.behaviour == CharacterBehaviour.ID.CharacterMove &&  Vector3.Distance(AIController.helper[Ai_index].transform.position, targetPosition) > DISTANCE_OFFSET ) {
                    AIController.helper[Ai_index].GetComponent<AIControl>().OnMove(targetPosition);
                    canMove = false;
                }
            } 
        }
    } 
}
