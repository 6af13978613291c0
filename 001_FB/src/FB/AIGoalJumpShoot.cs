/*
 * Fires a shot through the control's Shoot command when the goal's action runs; it defines no
 * evaluation of its own.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalJumpShoot : AIGoal {
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;

        public AIGoalJumpShoot() {
            goalName = "AIGoalJumpShoot";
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
                // Skipped entirely when the Lua hook is set.
                this.control.Shoot();
            }
        }
    }
}
