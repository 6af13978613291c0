/*
 * Scores a block attempt for an AI defender and queues AIGoalBlock when selected.
 * CalculateDesirability checks whether the ancestor goal's character can block, then weighs the
 * result by distance to the rim. GetDesirability scales that result by the probability in
 * aiEvaluatorDesc entry 18. Each method may be replaced or preceded by an optional static Lua
 * function.
 */
using LuaInterface;
using System;
using UnityEngine;

namespace FB
{
    internal class AIGoalEvaluator_Block : AIGoalEvaluator
    {
        public AIGoalEvaluator_Block(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Block)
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
            // For example, a base of 25 with prob 40 gives 25 * 40 / 100 = 10.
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

            // Blockable is asked about ancestorGoal.character, while the distance below is
            // measured for the character argument.
            if (AIControlUtil.Blockable(ancestorGoal.character))
            {
                float distance = AIControlUtil.GetRimCharacterDistance(character);

                // Beyond 6 units from the rim a block still scores 25; at 6 or closer it scores
                // 100.
                if (distance > 6)
                {
                    return 25;
                }

                return 100;
            }

            // A character that cannot block scores 0.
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

            // The block sub-goal takes no arguments, so any target it needs must come from
            // elsewhere.
            ancestorGoal.AddSubGoal(new AIGoalBlock());
            lastEvaluationTime = Time.realtimeSinceStartup;
            return true;
        }

        /// <summary>
        /// A non-null m_Hook_* replaces its method with the Lua result; a non-null m_Fix_* runs
        /// first and the C# body still runs.
        /// </summary>
        private static LuaFunction m_Hook_GetDesirability = null;
        private static LuaFunction m_Fix_GetDesirability = null;
        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
