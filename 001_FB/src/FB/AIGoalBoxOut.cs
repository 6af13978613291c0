/*
 * Drives a box-out goal. InvokeAction starts the box-out through the control, OnGoalEvaluation
 * polls the character's current behaviour and finishes once it is no longer box-out, and
 * OnLeaveGoal cancels pending input. Each override first defers to an optional Lua hook that
 * replaces its body, or else runs an optional Lua fix function before the C# body.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    // AIがボックスアウト行動を行うためのゴール
    class AIGoalBoxOut : AIGoal {
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;
        private static LuaFunction m_Hook_OnLeaveGoal;
        private static LuaFunction m_Fix_OnLeaveGoal;

        public AIGoalBoxOut() {
            goalName = "AIGoalBoxOut";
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
                this.control.Boxout();
            }
        }

        override public AIGOALSTATE OnGoalEvaluation() {
            if (m_Hook_OnGoalEvaluation != null)
            {
                // The hook's first return value is cast to the goal state, so it alone decides the
                // outcome.
                return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];
            }
            else
            {
                if (m_Fix_OnGoalEvaluation != null)
                {
                    m_Fix_OnGoalEvaluation.Call(this);
                }
                CharacterBehaviour.ID id = this.control.GetCharacterBehaviour();
                if (id != CharacterBehaviour.ID.Boxout)
                {
                    // Clears the movement input so the character does not keep drifting after the
                    // box-out ends.
                    character.input.move = Vector3.zero;
                    return AIGOALSTATE.COMPLETE;
                }
                return AIGOALSTATE.INCOMPLETE;
            }
        }

        override public void OnLeaveGoal() {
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
                // Unity object check: cancelling is skipped when the control is missing or
                // destroyed.
                if (this.control)
                {
                    this.control.CancelInput();
                }
            }
        }
    }
}
