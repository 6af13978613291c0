/*
 * Walks the character to a fixed point and judges progress on each evaluation. InvokeAction
 * records the start position, the straight-line distance and the stuck-check clock, marks the
 * target with a debug sphere and issues the move; Finally removes the sphere. Evaluation completes
 * when the character is close enough to the target or has travelled the initial distance from its
 * start, and it stops and fails if IsStuck finds too little motion over one check interval.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalMove : AIGoal {
        UnityEngine.Vector3 target;
        /// <summary>
        /// startPos, oldPos, movingDistance and stuckCheckTime are all set by InvokeAction, which
        /// must run before evaluation for them to hold real values.
        /// </summary>
        UnityEngine.Vector3 startPos = UnityEngine.Vector3.zero;
        UnityEngine.Vector3 oldPos = UnityEngine.Vector3.zero;
        float startTime;
        float movingDistance;
        float stuckCheckTime;
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_Finally;
        private static LuaFunction m_Fix_Finally;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;
        private static LuaFunction m_Hook_IsStuck_1;
        private static LuaFunction m_Fix_IsStuck_1;

        public AIGoalMove(UnityEngine.Vector3 target) {
            goalName = "AIGoalMove";
            startTime = Time.realtimeSinceStartup;
            this.target = target;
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
                // The sphere is keyed by the character ID, so Finally can remove it by the same
                // key.
                DebugUI.Sphere(character.charID.ToString(),target, 0.1f, Color.red);
                control.MoveTarget(target);
                movingDistance = Vector3.Distance(character.position, target);
                startPos = character.position;
                oldPos = character.position;
                stuckCheckTime = Time.realtimeSinceStartup;
            }
        }

        override public void Finally()
        {
            if (m_Hook_Finally != null)
            {
                m_Hook_Finally.Call(this);
            }
            else
            {
                if (m_Fix_Finally != null)
                {
                    m_Fix_Finally.Call(this);
                }
                DebugUI.RemoveSphere(character.charID.ToString());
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
                if (AIControlUtil.CloseEnough(character.position, target))
                {
                    return AIGOALSTATE.COMPLETE;
                }

                float distance = Vector3.Distance(character.position, startPos);
                // Measures distance from the start, not to the target; for example, a 6-unit move
                // that has carried the character 6 units away completes even if it ended off
                // course.
                if (distance >= movingDistance)
                {
                    return AIGOALSTATE.COMPLETE;
                }

                if (IsStuck())
                {
                    // Stops movement before failing so the issued move does not continue.
                    control.Stop();
                    return AIGOALSTATE.FAIL;
                }

                return AIGOALSTATE.INCOMPLETE;
            }
        }
        
        bool IsStuck() {
            if (m_Hook_IsStuck_1 != null)
            {
                return System.Convert.ToBoolean(m_Hook_IsStuck_1.Call(this)[0]);
            }
            else
            {
                if (m_Fix_IsStuck_1 != null)
                {
                    m_Fix_IsStuck_1.Call(this);
                }
                // Samples only once per stuckCheckInterval from the AI parameters; between samples
                // it returns false.
                if (stuckCheckTime + GetAICoreData().aiParameter.stuckCheckInterval < Time.realtimeSinceStartup)
                {
                    stuckCheckTime = Time.realtimeSinceStartup;
                    float distance = Vector3.Distance(character.position, oldPos);
                    oldPos = character.position;
                    // Moving less than 0.5 units since the last sample counts as stuck; for
                    // example, 0.3 units over one interval fails the goal.
                    if (distance < 0.5f)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
