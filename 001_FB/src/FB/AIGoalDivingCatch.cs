/*
 * Makes the character do a diving catch and keeps the goal running while its behaviour stays
 * Divingcatch; any other behaviour, such as after the catch finishes, completes it. Both overrides
 * can be replaced by a Lua hook, or preceded by a Lua fix function.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalDivingCatch : AIGoal {
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;

        public AIGoalDivingCatch() {
            goalName = "Divingcatch";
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
                this.control.Divingcatch(character);
            }
        }

        override public AIGOALSTATE OnGoalEvaluation() {
            if (m_Hook_OnGoalEvaluation != null)
            {
                // The hook's first return value alone decides the state.
                return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];
            }
            else
            {
                if (m_Fix_OnGoalEvaluation != null)
                {
                    m_Fix_OnGoalEvaluation.Call(this);
                }
                CharacterBehaviour.ID id = this.control.GetCharacterBehaviour();
                // Completion relies on the behaviour having switched to Divingcatch by the first
                // evaluation; otherwise the goal completes at once.
                if (id != CharacterBehaviour.ID.Divingcatch)
                {
                    return AIGOALSTATE.COMPLETE;
                }
                return AIGOALSTATE.INCOMPLETE;
            }
        }
    }
}
