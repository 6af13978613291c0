/*
 * Scores and queues a dodge for an AI character. GetDesirability scales the base score from
 * CalculateDesirability by a per-character probability. When this evaluator is chosen, AddGoal
 * pushes a move onto the ancestor goal, toward a position taken from the three-point shot map.
 * Each method first consults an optional static Lua function, which can either replace it or run
 * ahead of it.
 */
using System;
using LuaInterface;

namespace FB
{
    internal class AIGoalEvaluateDodge : AIGoalEvaluator
    {
        public AIGoalEvaluateDodge(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Dodge)
        {
        }

        /// <summary>
        /// The multiplication runs left to right, so the double score is multiplied before the
        /// division by 100 and no integer truncation occurs; for example, a score of 1 with prob 60
        /// gives 0.6.
        /// </summary>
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

            // The character is expected to carry an AIControl component, because aic is
            // dereferenced on the next line.
            AIControl aic = character.GetComponent<AIControl>();
            return CalculateDesirability(character) * aic.aiCoreData.aiEvaluatorDesc[9].prob / 100;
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

            // A defender in front yields the AIConstant.BALL_TECH_PROB score; otherwise the score
            // is a flat 1.
            if (AIControlUtil.CheckFrontDepender(character))
            {
                return AIConstant.BALL_TECH_PROB;
            }

            return 1;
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

            CourtMapInfo courtMapInfo = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points");
            // The position comes from the court map entry keyed by the two strings above, so the
            // dodge target depends on that map data rather than on the character's current spot.
            UnityEngine.Vector3 toBreakThroughPosition = courtMapInfo.GetSuitablePosition(25);

            ancestorGoal.AddSubGoal(new AIGoalDynamicMove(toBreakThroughPosition));
            // Stamping lastEvaluationTime records when this evaluator last produced a goal.
            lastEvaluationTime = UnityEngine.Time.realtimeSinceStartup;
            return true;
        }

        /// <summary>
        /// A non-null m_Hook_* replaces its method and the first Lua return value becomes the
        /// result; a non-null m_Fix_* is called first and the C# body still runs afterwards.
        /// </summary>
        private static LuaFunction m_Hook_GetDesirability = null;
        private static LuaFunction m_Fix_GetDesirability = null;
        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
