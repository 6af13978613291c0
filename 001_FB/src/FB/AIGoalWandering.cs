/*
 * Picks a roaming spot: the three-point area point for guards, a random position for others. If
 * the spot is not movable, it zeroes the move input and adds no sub-goal; otherwise it queues a
 * 0.1 idle and then a move there. A Lua hook replaces MakeSubGoal when set; otherwise a fix
 * function runs first.
 */
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalWandering : AIGoal
    {
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        public AIGoalWandering()
        {
            this.goalName = "AIGoalWandering";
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
            Vector3 zero = Vector3.zero;
            if (AIControlUtil.IsGuard(base.character))
            {
                zero = AIControlUtil.Get3PointArea();
            }
            else
            {
                zero = AIControlUtil.RandomPosiiton();
            }
            if (!AIControlUtil.IsMovable(base.character, zero))
            {
                // Movement stops by clearing input, not through control.Stop, and no sub-goal is
                // added.
                base.character.input.move = Vector3.zero;
            }
            else
            {
                base.AddSubGoal(new AIGoalIdle(0.1f));
                base.AddSubGoal(new AIGoalMove(zero));
            }
        }
    }
}
