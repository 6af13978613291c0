/*
 * Triggers a post spin through the control once when the action runs, and defines no evaluation of
 * its own.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalPostSpin : AIGoal {
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;

        public AIGoalPostSpin() {
            goalName = "AIGoalPostSpin";
        }

        override public void InvokeAction() {
            // A set Lua hook runs instead of the spin; a fix function runs before it.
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
                this.control.PostSpin();
            }
        }
    }
}
