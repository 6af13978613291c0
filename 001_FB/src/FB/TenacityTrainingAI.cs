/*
 * Runs a training helper whose role depends on who holds the ball. While the user owns it, the
 * helper joins the user's opponent team, follows the user around the rim, and tries a shot block
 * timed against the user's dunk animation. Once it dribbles again after blocking, it walks back to
 * its start. While the helper owns it, it joins the user's team, passes to the user once and holds
 * in Keep. The state field carries this progress across frames, and only the goal check at the top
 * of the user branch, or Initialize, resets it to None.
 */
using UnityEngine;

namespace FB {

    public class TenacityTrainingAI : TrainingAI {

        private enum State {
            None,        
            CharacterMove,
            ShotBlock,
            Keep,
        }

        private State state;
        /// <summary>
        /// Time of the "ball_in" event in the helper's block_forward animation; it stays 0 when the
        /// animation or event is missing.
        /// </summary>
        private float ballInTime;
        private Vector3 rimPosition;
        private Vector3 startPosition = new Vector3();
        /// <summary>
        /// Last spot the helper was ordered to, so a new follow order is issued only when the
        /// target really moves.
        /// </summary>
        private Vector3 targetPosition = new Vector3();
        private AIControl aiControl;
        private const string AI_TRAINING = "AIStateTraining";
        /// <summary>
        /// Distance from the rim at which the helper stands while following the user.
        /// </summary>
        private const float DIST_OFFSET = 1.1f;
        private const float DIST_TO_CHECK = 0.1f;


        // Use this for initialization
        public override bool Initialize(TrainingAIController AIController, TrainingBehaviour _traininigBehaviour, int Ai_index) {
            state = State.None;

            var anim = CharacterAnimation.Find(AIController.helper[Ai_index].table.bodyShape, "block_forward");
            if (anim != null) {
                var animEvent = anim.FindEvent("ball_in");
                if (animEvent != null) {
                    ballInTime = animEvent.time;
                }
            }

            // Rim position passed through YZero, used as the centre for the follow distances.
            rimPosition = Singleton<Stage>.Instance.rim.position.YZero();
            startPosition = AIController.helper[Ai_index].position;
            aiControl = AIController.helper[Ai_index].GetComponent<AIControl>();
            return base.Initialize(AIController, _traininigBehaviour, Ai_index); 
        }

        // Update is called once per frame
        public override void Update() {
            //mobile training has user and he's owner of the ball
            if(Character.user != null && Singleton<Ball>.Instance.IsOwner(Character.user.charID)) {

            // When the current and next AI goals are both the training goal, the state returns to
            // None; this is what frees CharacterMove and Keep, which otherwise never change on
            // their own.
            if(aiControl.current.goalName == AI_TRAINING && aiControl.nextGoal != null && aiControl.nextGoal.goalName == AI_TRAINING)
            {
                state = State.None;
            }

                //owner is user, set help to AI
                if(AIController.helper[Ai_index].team == Character.user.team) {
                    CharacterManager.ChangeCharacterTeam(AIController.helper[Ai_index], Character.user.opponentTeam);
                }

                switch(state) {
                    case State.None:  
                        //is user dunking
                        if(CharacterBehaviourEx.IsAction(Character.user.state.behaviour, CharacterState.ActionType.Dunk)) {
                            //check if ai is blocking
                            if(!CharacterBehaviourEx.IsAction(AIController.helper[Ai_index].state.behaviour, CharacterState.ActionType.Block)) {
                                var row = ShootDataTable.Find_name(Character.user.state.charanim);
                                
                                // The block window opens ballInTime earlier, so the block
                                // animation's ball_in moment lines up with it. For example, a dunk
                                // started at 10 with block_enableStart 0.8 and ballInTime 0.3
                                // allows the block from 10.5.
                                if(row != null && (GameTime.local >= Character.user.state.time + row.block_enableStart - ballInTime)) {

                                    // The state advances only if the transition succeeds;
                                    // otherwise the check runs again next frame.
                                    if(AIController.helper[Ai_index].skill.ProcessFBTransition(CharacterBehaviour.ID.ShotBlock, true)) {
                                        state = State.ShotBlock;
                                    }                                    
                                }   
                            }
                                                        
                        }
                        else {
                            //if user is not dunking ==> follow him around the rim
                            float distToRim = Vector3.Distance(Character.user.position, rimPosition);

                            // The helper follows only while the user is within 5 of the rim but
                            // farther than 0.6.
                            if(distToRim <= 5f && distToRim > 0.6f) {
                                Vector3 Target = new Vector3();
                                // Point 1.1 from the rim toward the user. With the rim at the
                                // origin and the user at (3,0,4), the direction is (0.6,0,0.8),
                                // giving a target of (0.66,0,0.88).
                                Target = rimPosition + (Character.user.position - rimPosition).normalized * DIST_OFFSET;
                                float distToTarget = Vector3.Distance(Target, targetPosition);

                                // Moves of the target of 0.1 or less are ignored, which avoids
                                // resending OnMove every frame.
                                if(distToTarget > DIST_TO_CHECK) {
                                    targetPosition = Target;
                                    aiControl.OnMove(Target);
                                    state = State.CharacterMove;
                                }                               
                            }
                        }
                        break;
                    case State.CharacterMove:
                        break;
                    case State.ShotBlock:
                        //once the ai dribbles again ==> we move back to old position
                        if(CharacterBehaviourEx.GetActionType(AIController.helper[Ai_index].state.behaviour) == CharacterState.ActionType.Dribble) {
                            aiControl.OnMove(startPosition);
                            state = State.CharacterMove;
                        }
                        break;
                }
            }else{
                //ai is owner, set help to user
                if(Character.user != null && Singleton<Ball>.Instance.IsOwner(AIController.helper[Ai_index].charID)) {

                    switch(state) {
                        // The pass has already been made; the helper stays here until the goal
                        // check resets the state.
                        case State.Keep:
                            break;
                        default:

                            //set AI in user team
                            if(AIController.helper[Ai_index].team != Character.user.team) {
                                CharacterManager.ChangeCharacterTeam(AIController.helper[Ai_index], Character.user.team);
                            }

                            aiControl.OnPass(Character.user);
                            state = State.Keep;
                            break;
                    }        
                }
            }
        }

        public override void AT_Behaviour() {
            base.AT_Behaviour();
        }
    } 
}
