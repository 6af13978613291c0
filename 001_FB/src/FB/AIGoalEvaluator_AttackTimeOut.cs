/*
 * Forces a jump shot when time is nearly up. CalculateDesirability returns the top score of 100
 * once either the match clock or the attack clock drops below 2 seconds, and 0 otherwise.
 * GetDesirability is not overridden here. AddGoal queues AIGoalJumpShoot.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace FB
{
    internal class AIGoalEvaluator_AttackTimeOut : AIGoalEvaluator
    {
        public AIGoalEvaluator_AttackTimeOut(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.TimeOutAttack)
        { }

        protected override double CalculateDesirability(Character character)
        {
            if (null != m_Hook_CalculateDesirability)
            {
                return Convert.ToDouble(m_Hook_CalculateDesirability.Call((object)(this), (object)(character))[0]);
            }
            if (null != m_Fix_CalculateDesirability)
            {
                m_Fix_CalculateDesirability.Call((object)(this), (object)(character));
            }

            if (Singleton<GameManager>.Instance.state.matchRemainTime < 2f)
            {
                return 100;
            }

            // Either clock alone is enough; for example, 30 seconds left in the match but 1.5
            // seconds on the attack still scores 100.
            if (Singleton<GameManager>.Instance.state.attackRemainTime < 2f)
            {
                return 100;
            }

            return 0;
        }

        public override bool AddGoal()
        {
            if (null != m_Hook_AddGoal)
            {
                return Convert.ToBoolean(m_Hook_AddGoal.Call((object)(this))[0]);
            }
            if (null != m_Fix_AddGoal)
            {
                m_Fix_AddGoal.Call((object)(this));
            }

            ancestorGoal.AddSubGoal(new AIGoalJumpShoot());
            lastEvaluationTime = Time.realtimeSinceStartup;
            // This returns false after queuing, whereas several other evaluators return true; the
            // sub-goal is added either way.
            return false;
        }

        /// <summary>
        /// A set m_Hook_* replaces its method outright, while a set m_Fix_* is called before the C#
        /// body runs.
        /// </summary>
        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
