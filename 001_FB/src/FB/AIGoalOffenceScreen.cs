/*
 * Runs a two-step screen as a sub-goal sequence. MakeSubGoal first adds a move toward the ball
 * owner; when that completes, OnGoalCompleted queues a screen sub-goal with argument 1.0, and the
 * goal finishes after the screen completes. The level field makes each step happen only once.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    // オフェンススクリーンゴール
    class AIGoalOffenceScreen : AIGoal {
        /// <summary>
        /// 0 before the move, 1 while moving to the owner, 2 while screening.
        /// </summary>
        int level = 0;
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        private static LuaFunction m_Hook_OnGoalCompleted;
        private static LuaFunction m_Fix_OnGoalCompleted;

        public AIGoalOffenceScreen() {
            goalName = "AIGoalOffenceScreen";
            forceGoal = true;
        }

        override protected void MakeSubGoal() {
            if (m_Hook_MakeSubGoal != null)
            {
                m_Hook_MakeSubGoal.Call(this);
            }
            else
            {
                if (m_Fix_MakeSubGoal != null)
                {
                    m_Fix_MakeSubGoal.Call(this);
                }
                if (level == 0)
                {
                    // Reads the ball owner when the sub-goal is created, casting the owner's
                    // charID to int for the move goal.
                    AddSubGoal(new AIGoalTargetMove((int)Ball.Instance.owner.charID));
                    level = 1;
                }
            }
        }

        override public AIGOALSTATE OnGoalCompleted() {
            if (m_Hook_OnGoalCompleted != null)
            {
                return (AIGOALSTATE)m_Hook_OnGoalCompleted.Call(this)[0];
            }
            else
            {
                if (m_Fix_OnGoalCompleted != null)
                {
                    m_Fix_OnGoalCompleted.Call(this);
                }
                if (level == 1)
                {
                    AddSubGoal(new AIGoalScreen(1.0f));
                    level = 2;
                    // Returning incomplete keeps the goal alive so the new screen sub-goal runs.
                    return AIGOALSTATE.INCOMPLETE;
                }
                return AIGOALSTATE.COMPLETE;
            }
        }
    }
}
