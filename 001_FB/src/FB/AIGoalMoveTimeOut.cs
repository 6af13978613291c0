/*
 * Moves the character to a fixed point. InvokeAction issues the move, and each evaluation fails if
 * AIControlUtil reports the point not movable, or completes with movement input cleared once the
 * character is close enough. Finally stops the character through the control.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    class AIGoalMoveTimeOut : AIGoal {
        UnityEngine.Vector3 target;
        UnityEngine.Vector3 startPos;
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_Finally;
        private static LuaFunction m_Fix_Finally;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;

        public AIGoalMoveTimeOut(UnityEngine.Vector3 target) {
            // Reports the same goal name as the plain move goal, so name-based checks cannot tell
            // the two apart.
            goalName = "AIGoalMove";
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
                startPos = character.position;
                // The start position is captured before the move is issued.
                control.MoveTarget(target);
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
                // The stop is issued here rather than at each outcome.
                control.Stop();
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
                // Checked before arrival, so a point that becomes unmovable fails even when the
                // character is already next to it.
                if (!AIControlUtil.IsMovable(character, target))
                {
                    return AIGOALSTATE.FAIL;
                }
                if (AIControlUtil.CloseEnough(character.position, target))
                {
                    // Clears input on arrival; Finally additionally stops the control.
                    character.input.move = Vector3.zero;
                    return AIGOALSTATE.COMPLETE;
                }
                return AIGOALSTATE.INCOMPLETE;
            }
        }
    }
}
