/*
 * Moves toward a point but ends early once the way ahead is blocked. MakeSubGoal adds the move and
 * stores a flattened offset of length 2 pointing from the starting position toward the target.
 * Each OnSubGoalEvaluation probes that offset ahead of the current position, and when the spot is
 * not movable it stops control and completes. The offset is fixed when the sub-goal is made and
 * does not turn as the character moves. Each method runs its Lua hook in its place, or else a fix
 * function first and then the C# body.
 */
using System;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalMoveWithCheck : AIGoal
    {
        private Vector3 targetPoint;
        private Vector3 offset;
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        private static LuaFunction m_Hook_OnSubGoalEvaluation;
        private static LuaFunction m_Fix_OnSubGoalEvaluation;
        public AIGoalMoveWithCheck(Vector3 targetPoint)
        {
            this.goalName = "AIGoalMoveWithCheck";
            this.targetPoint = targetPoint;
        }

        protected override void MakeSubGoal()
        {
            LuaFunction function = m_Hook_MakeSubGoal;
            if (function != null)
            {
                function.Call(new object[] { this });
                return;
            }
            function = m_Fix_MakeSubGoal;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            base.AddSubGoal(new AIGoalMove(this.targetPoint));
            this.offset = this.targetPoint.YZero() - base.character.position.YZero();
            this.offset.Normalize();
            // Starting at (0,0,0) with a target of (3,0,4), the unit vector (0.6,0,0.8) becomes
            // the offset (1.2,0,1.6). Starting on the target gives a zero offset, and the probe is
            // then the current spot.
            this.offset = this.offset * 2f;
        }

        public override AIGOALSTATE OnSubGoalEvaluation()
        {
            LuaFunction function = m_Hook_OnSubGoalEvaluation;
            if (function != null)
            {
                return (AIGOALSTATE)function.Call(new object[] { this })[0];
            }
            function = m_Fix_OnSubGoalEvaluation;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            if (!AIControlUtil.IsMovable(base.character, base.character.position.YZero() + this.offset))
            {
                base.control.Stop();
                return AIGOALSTATE.COMPLETE;
            }
            return AIGOALSTATE.INCOMPLETE;
        }
    }
}
