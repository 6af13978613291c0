/*
 * Sends the character to a given rebound spot through a single AIGoalMove sub-goal. A Lua hook
 * replaces MakeSubGoal when set; otherwise a fix function runs first and the move is added.
 */
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalPreOccupyReboundPositionepArea : AIGoal
    {
        private Vector3 targetPoint;
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        public AIGoalPreOccupyReboundPositionepArea(Vector3 targetPoint)
        {
            this.goalName = "AIGoalPreOccupyReboundPositionepArea";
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
        }
    }
}
