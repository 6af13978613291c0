/*
 * Starts a drive-in toward the side chosen at construction by calling the control once, with an
 * optional Lua hook or fix function around the call.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalDrivein : AIGoal {
        /// <summary>
        /// Direction flag passed unchanged to the control's Drivein call.
        /// </summary>
        bool left = true;
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;

        public AIGoalDrivein(bool left) {
            goalName = "AIGoalDrivein";
            this.left = left;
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
                control.Drivein(left);
            }
        }
    }
}
