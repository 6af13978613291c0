/*
 * Performs a pass in a single evaluation: it passes to the given target or, with none, uses the
 * control's parameterless pass, and then reports completion at once.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    // 胸パスゴール
    class AIGoalChestPass : AIGoal {

        private Character target = null;
        private static LuaFunction m_Hook_OnGoalEvaluation = null;
        private static LuaFunction m_Fix_OnGoalEvaluation;

        /// <summary>
        /// The target defaults to null, which selects the parameterless pass overload.
        /// </summary>
        public AIGoalChestPass(Character target = null) {
            goalName = "AIGoalChestPass";
            this.target = target;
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
                if (this.target == null)
                {
                    this.control.Pass();
                }
                else
                {
                    this.control.Pass(this.target);
                }

                // Completes unconditionally; the result of the pass call is not checked.
                return AIGOALSTATE.COMPLETE;
            }
        }
    }
}
