/*
 * Stops the character and waits idleTime seconds of real time before completing.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalIdle : AIGoal {
        float idleTime;
        /// <summary>
        /// Recorded at construction, not in InvokeAction, so time spent before the goal activates
        /// counts toward the wait.
        /// </summary>
        float startTime;
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;

        public AIGoalIdle(float idleTime) {
            goalName = "AIGoalIdle";
            this.idleTime = idleTime;
            startTime = Time.realtimeSinceStartup;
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
                // Stop is issued once; after that the goal only waits.
                this.control.Stop();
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
                // For example, a goal created at 3.0 with idleTime 2.0 completes once the clock
                // reaches 5.0, and an idleTime of zero or less completes on the first evaluation.
                if (Time.realtimeSinceStartup - startTime >= idleTime)
                {
                    return AIGOALSTATE.COMPLETE;
                }
                return AIGOALSTATE.INCOMPLETE;
            }
        }
    }
}
