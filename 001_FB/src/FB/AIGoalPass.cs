/*
 * Passes to a given character through a chest pass followed by AIGoalIdle with 1. A Lua hook
 * replaces MakeSubGoal when set; otherwise a fix function runs first and the C# body follows.
 */
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalPass : AIGoal
    {
        private Character target;
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        public AIGoalPass(Character target)
        {
            this.goalName = "AIGoalPass";
            this.target = target;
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
            // Sub-goals go in this order: the chest pass first, then the idle.
            base.AddSubGoal(new AIGoalChestPass(this.target));
            base.AddSubGoal(new AIGoalIdle(1f));
        }
    }
}
