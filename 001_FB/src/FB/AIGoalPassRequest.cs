/*
 * Asks for the ball by calling the control's pass request once when the action runs.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalPassRequest : AIGoal {
        /// <summary>
        /// As in the other goals, a set hook replaces a method's body, while the fix function runs
        /// before that body with its return value ignored.
        /// </summary>
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnLeaveGoal;
        private static LuaFunction m_Fix_OnLeaveGoal;

        public AIGoalPassRequest() {
            goalName = "AIGoalPassRequest";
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
                control.PassRequest();
            }
        }

        override public void OnLeaveGoal() {
            if (m_Hook_OnLeaveGoal != null)
            {
                m_Hook_OnLeaveGoal.Call(this);
            }
            else
            {
                // Without a hook, leaving the goal does nothing beyond the optional Lua fix
                // function.
                if (m_Fix_OnLeaveGoal != null)
                {
                    m_Fix_OnLeaveGoal.Call(this);
                }
            }
        }
    }
}
