/*
 * Scores a break-through attempt for an AI attacker and queues AIGoalBreakThrough when selected;
 * the evaluator is built with the BreakThrough evaluator kind. CalculateDesirability gives full
 * weight only when a defender is in front and the spot suits a face-up. GetDesirability scales
 * that weight by aiEvaluatorDesc entry 10. Optional static Lua functions may replace or precede
 * each method.
 */
using System;
using LuaInterface;

namespace FB
{
    internal class AIGoalEvaluator_Faceup : AIGoalEvaluator
    {
        public AIGoalEvaluator_Faceup(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.BreakThrough)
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
            // For example, 100 with prob 30 gives 30, and 0.01 with the same prob gives 0.003.
            return CalculateDesirability(character) * aic.aiCoreData.aiEvaluatorDesc[10].prob / 100;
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

            // Both conditions are required for 100; otherwise a small 0.01 is returned rather than
            // 0.
            if (AIControlUtil.CheckFrontDepender(character) && AIControlUtil.IsFaceupPlace(character))
            {
                return 100;
            }

            return 0.01f;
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

            // A 50 percent roll sets the bKick flag passed to AIGoalBreakThrough, and each call
            // rolls anew.
            bool bKick = RandomEx.Percent(50);

            ancestorGoal.AddSubGoal(new AIGoalBreakThrough(bKick));
            lastEvaluationTime = UnityEngine.Time.realtimeSinceStartup;
            return true;
        }

        private static LuaFunction m_Hook_GetDesirability = null;
        private static LuaFunction m_Fix_GetDesirability = null;
        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
