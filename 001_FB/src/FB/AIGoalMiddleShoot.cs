/*
 * An AI goal for a mid-range shot. MakeSubGoal takes the court map entry for
 * "ShotPosition"/"Middle", asks it for a suitable position, and instantiates every sub-goal type
 * AIManager registers for this goal. A Lua hook replaces MakeSubGoal when set; otherwise a fix
 * function runs first and the C# body follows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalMiddleShoot : AIGoal
    {
        private CourtMapInfo info;
        private Vector3 targetPostion;
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        public AIGoalMiddleShoot()
        {
            this.goalName = "AIGoalMiddleShoot";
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
            this.info = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "Middle");
            this.targetPostion = this.info.GetSuitablePosition();
            List<Type> aISubGoal = Singleton<AIManager>.Instance.GetAISubGoal(typeof(AIGoalMiddleShoot));
            foreach (Type type in aISubGoal)
            {
                // An AIGoalMove needs the target point in its constructor, which Activator's
                // parameterless creation cannot supply, so it is built directly.
                if (type.FullName == typeof(AIGoalMove).FullName)
                {
                    base.AddSubGoal(new AIGoalMove(this.targetPostion));
                }
                else
                {
                    base.AddSubGoal((AIGoal)Activator.CreateInstance(type));
                }
            }
        }
    }
}
