/*
 * Starts a layup and keeps the goal incomplete while the character's behaviour is Layup,
 * completing once the behaviour moves on. Each override either hands over entirely to its Lua hook
 * or runs its Lua fix function first.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalLayup : AIGoal {
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;

        public AIGoalLayup() {
            goalName = "AIGoalLayup";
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
                // The layup command is issued once; evaluation only observes its result.
                this.control.Layup();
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
                CharacterBehaviour.ID id = this.control.GetCharacterBehaviour();
                // If the behaviour has not switched to Layup by the first evaluation, the goal
                // completes at once.
                if (id != CharacterBehaviour.ID.Layup)
                {
                    return AIGOALSTATE.COMPLETE;
                }
                return AIGOALSTATE.INCOMPLETE;
            }
        }
    }
}
