/*
 * Chases the current attacker on each evaluation: it issues a move toward the attacker's latest
 * position and completes once within 1.5 units, clearing movement input; with no attacker it
 * fails.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    // チェイス行動ゴール
    class AIGoalChase : AIGoal {
        private static LuaFunction m_Hook_OnGoalEvaluation = null;
        private static LuaFunction m_Fix_OnGoalEvaluation;

        public AIGoalChase() {
            goalName = "AIGoalChase";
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
                Character target = Character.GetAttacker();

                if(target)
                {
                    // The move is reissued on every evaluation, so the destination follows the
                    // attacker as it moves.
                    AISequenceFactory.DoMove(character, target.position);
                    // For example, 1.2 units apart completes the goal; 1.5 or more keeps it
                    // incomplete.
                    if(Vector3.Distance(character.position,target.position) < 1.5f) {
                        character.input.move = new Vector3(0.0f,0.0f,0.0f);
                        return AIGOALSTATE.COMPLETE;
                    }
                } else {
                    return AIGOALSTATE.FAIL;
                }
                return AIGOALSTATE.INCOMPLETE;
            }
        }
    }
}
