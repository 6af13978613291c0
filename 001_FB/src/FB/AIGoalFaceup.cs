/*
 * Starts a face-up through the control and keeps the goal running for delayTime seconds, measured
 * in real time from the base class's timeAfterStart.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalFaceup : AIGoal {
        /// <summary>
        /// Seconds to stay in the goal after timeAfterStart; with zero, the goal completes as soon
        /// as real time reaches timeAfterStart.
        /// </summary>
        float delayTime = 0.0f;
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;

        public AIGoalFaceup(float delayTime) {
            goalName = "AIGoalFaceup";
            this.delayTime = delayTime;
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
                // Only the start command is sent here; the face-up is not reissued during
                // evaluation.
                control.Faceup();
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
                // For example, timeAfterStart 5.0 with delayTime 1.5 completes once
                // realtimeSinceStartup reaches 6.5, and equality counts as done.
                if (timeAfterStart + delayTime <= Time.realtimeSinceStartup)
                {
                    return AIGOALSTATE.COMPLETE;
                }
                return AIGOALSTATE.INCOMPLETE;
            }
        }
    }
}
