/*
 * Defends against the marked player. On start it moves to a point 2 units from that player toward
 * the rim, then watches the player's behaviour on each evaluation. While the player faces up, the
 * defender faces the attacker once its sub-goals finish. When the player drives in, it runs to the
 * player's predicted position 2.5 seconds ahead and, on arrival, holds a defensive stance for 2
 * seconds. The level field sequences these phases, and sub-goal completion is read through the
 * base evaluation.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    // DFでフェイスアップを行うゴール
    class AIGoalDefFaceup : AIGoal {
        uint targetId;
        /// <summary>
        /// Phase marker: 0 watching, 1 running to the predicted drive-in position, 2 holding the
        /// stance.
        /// </summary>
        int level = 0;
        /// <summary>
        /// Real time at which the stance phase began, taken from Time.realtimeSinceStartup.
        /// </summary>
        float startTime;
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;
        private static LuaFunction m_Hook_OnLeaveGoal;
        private static LuaFunction m_Fix_OnLeaveGoal;
        private static LuaFunction m_Hook_MoveToFaceupDefencePosition;
        private static LuaFunction m_Fix_MoveToFaceupDefencePosition;
        
        public AIGoalDefFaceup() {
            goalName = "AIGoalDefFaceup";
            forceGoal = true;
        }

        override public void InvokeAction() {
            if (m_Hook_InvokeAction != null)
            {
                m_Hook_InvokeAction.Call(this);
            }
            else
            {
                if (m_Fix_InvokeAction != null)
                {
                    m_Fix_InvokeAction.Call(this);
                }
                MoveToFaceupDefencePosition();
            }
        }

        override public AIGOALSTATE OnGoalEvaluation() {
            if (m_Hook_OnGoalEvaluation != null)
            {
                return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];
            }
            else
            {
                if (m_Fix_OnGoalEvaluation != null)
                {
                    m_Fix_OnGoalEvaluation.Call(this);
                }
                // Enters the stance phase only when level is 1 and the base evaluation reports the
                // move sub-goal as complete.
                if(level == 1 && base.OnGoalEvaluation() == AIGOALSTATE.COMPLETE) {
                    control.Stop();
                    control.DefStance(targetId);
                    startTime = Time.realtimeSinceStartup;
                    level = 2;
                }
                if(level == 2) {
                    // Holds the stance for just over 2 seconds of real time; for example, a stance
                    // started at 10.0 completes once the clock passes 12.0.
                    if(Time.realtimeSinceStartup - startTime > 2.0f) {
                        return AIGOALSTATE.COMPLETE;
                    }
                    return AIGOALSTATE.INCOMPLETE;
                }

                Character target = AIControlUtil.GetMyTarget(character);

                // With no marked player there is nothing to defend, so the goal ends.
                if(target == null) {
                    return AIGOALSTATE.COMPLETE;
                }

                if (target.state.behaviour == CharacterBehaviour.ID.Faceup) {
                    // 歩き状態でにらみ合うように
                    if (base.OnGoalEvaluation() == AIGOALSTATE.COMPLETE) {
                        AIControlUtil.FaceToAttacker(character);
                    }
                    return AIGOALSTATE.INCOMPLETE;
                }
                else if (target.state.behaviour == CharacterBehaviour.ID.Drivein)
                {
                    AIBehaviourControl behaviour = character.GetComponent<AIBehaviourControl>();
                    // Restarts the character's move component before pursuing the driver.
                    if (character)
                    {
                        character.fsm.GetComponent<CharacterMove>().StartMove();
                    }


                    // Aims at where the driver is predicted to be 2.5 seconds past the local game
                    // time, not at where it is now.
                    Vector3 position = target.PredictPosition(GameTime.local + 2.5f);
                    AddSubGoal(new AIGoalMove(position));
                    level = 1;

                    return AIGOALSTATE.INCOMPLETE;
                }
                // Any other behaviour of the marked player ends the goal.
                return AIGOALSTATE.COMPLETE;
            }
        }

        override public void OnLeaveGoal()
        {
            if (m_Hook_OnLeaveGoal != null)
            {
                m_Hook_OnLeaveGoal.Call(this);
            }
            else
            {
                if (m_Fix_OnLeaveGoal != null)
                {
                    m_Fix_OnLeaveGoal.Call(this);
                }
                // Restarts movement on exit so the character is not left stopped after the stance
                // phase.
                if (character)
                {
                    character.fsm.GetComponent<CharacterMove>().StartMove();
                }
            }
        }

        void MoveToFaceupDefencePosition()
        {
            if (m_Hook_MoveToFaceupDefencePosition != null)
            {
                m_Hook_MoveToFaceupDefencePosition.Call(this);
            }
            else
            {
                if (m_Fix_MoveToFaceupDefencePosition != null)
                {
                    m_Fix_MoveToFaceupDefencePosition.Call(this);
                }
                Character targetCharacter = AIControlUtil.GetMyTarget(character);
                if (targetCharacter == null)
                {
                    return;
                }

                // Places the defender on the floor line from the marked player to the rim, 2 units
                // from the player; for example, player at (0,0,0) and rim at (0,3,4) flatten to a
                // direction of (0,0,1), giving (0,0,2).
                Vector3 targetPos = targetCharacter.position;
                Transform rim = Stage.Instance.rim;
                // Y is flattened so the offset stays horizontal.
                Vector3 dir = rim.position.YZero() - targetPos.YZero();
                dir.Normalize();
                Vector3 defencePos = targetPos + dir * 2.0f;
                AddSubGoal(new AIGoalMove(defencePos));
            }
        }

    }
}
