/*
 * Lets only a center near the basket choose to box out. CalculateDesirability returns 100 for a C
 * within 2 units of the rim and 0 for anyone else. GetDesirability scales this by the probability
 * in aiEvaluatorDesc entry 18, the entry the block evaluator also reads. When selected, AddGoal
 * queues AIGoalBoxOut on the ancestor goal and records the time.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace FB
{
    internal class AIGoalEvaluator_BoxOut : AIGoalEvaluator
    {
        public AIGoalEvaluator_BoxOut(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.BoxOut)
        {
        }

        public override double GetDesirability(Character character)
        {
            if (null != m_Hook_GetDesirability)
            {
                return Convert.ToDouble(m_Hook_GetDesirability.Call((object)(this), (object)(character))[0]);
            }
            if (null != m_Fix_GetDesirability)
            {
                m_Fix_GetDesirability.Call((object)(this), (object)(character));
            }

            AIControl aic = character.GetComponent<AIControl>();
            // For example, a base of 100 with prob 70 yields 70; a non-center yields 0 whatever
            // the prob.
            return CalculateDesirability(character) * aic.aiCoreData.aiEvaluatorDesc[18].prob / 100;
        }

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

            // Other positions skip the distance check and fall through to 0.
            if (character.gamePosition == Character.GamePosition.C)
            {
                float distance = AIControlUtil.GetRimCharacterDistance(character);

                // The comparison is strict, so exactly 2 units already fails.
                if (distance < 2)
                {
                    return 100;
                }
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

            ancestorGoal.AddSubGoal(new AIGoalBoxOut());
            lastEvaluationTime = Time.realtimeSinceStartup;
            return true;
        }

        /// <summary>
        /// A non-null m_Hook_* replaces its method and its first Lua result is converted and
        /// returned; a non-null m_Fix_* is called before the C# body.
        /// </summary>
        private static LuaFunction m_Hook_GetDesirability = null;
        private static LuaFunction m_Fix_GetDesirability = null;
        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
