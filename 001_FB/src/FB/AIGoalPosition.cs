/*
 * Moves to a target point and checks once per updateTick whether the way is blocked. When the
 * target is not movable, it probes a spot 2 units from the character toward the target; if that
 * probe is also not movable, it stops control and completes. startTime is set in the constructor,
 * so the first check comes one tick after construction. Each method runs its Lua hook in its
 * place, or else a fix function first and then the C# body.
 */
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalPosition : AIGoal
    {
        private Vector3 targetPoint;
        private Vector3 prePosition;
        /// <summary>
        /// Seconds between blockage checks in OnSubGoalEvaluation.
        /// </summary>
        private float updateTick = 1f;
        private float startTime;
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        private static LuaFunction m_Hook_OnSubGoalEvaluation;
        private static LuaFunction m_Fix_OnSubGoalEvaluation;
        public AIGoalPosition(Vector3 targetPoint)
        {
            this.goalName = "AIGoalPosition";
            this.targetPoint = targetPoint;
            this.startTime = Time.realtimeSinceStartup;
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
            this.prePosition = base.character.position.YZero();
        }

        public override AIGoal.AIGOALSTATE OnSubGoalEvaluation()
        {
            LuaFunction function = m_Hook_OnSubGoalEvaluation;
            if (function != null)
            {
                return (AIGoal.AIGOALSTATE)function.Call(new object[] { this })[0];
            }
            function = m_Fix_OnSubGoalEvaluation;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            if ((Time.realtimeSinceStartup - this.startTime) > this.updateTick)
            {
                this.startTime = Time.realtimeSinceStartup;
                this.prePosition = base.character.position.YZero();
                // The short probe runs only when the target itself is not movable, so a reachable
                // target never ends the goal here.
                if (!AIControlUtil.IsMovable(base.character, this.targetPoint))
                {
                    Vector3 probe = this.targetPoint.YZero() - base.character.position.YZero();
                    probe.Normalize();
                    // For a character at (0,0,0) and a target at (0,0,10), the probe offset is
                    // (0,0,2).
                    probe = probe * 2f;
                    // The probe is added to the unflattened position, so it keeps the character's
                    // own height.
                    if (!AIControlUtil.IsMovable(base.character, probe + base.character.position))
                    {
                        base.control.Stop();
                        return AIGoal.AIGOALSTATE.COMPLETE;
                    }
                }
            }
            return AIGoal.AIGOALSTATE.INCOMPLETE;
        }
    }
}
