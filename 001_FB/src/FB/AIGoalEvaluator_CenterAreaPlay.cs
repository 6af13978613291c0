/*
 * Makes a center who holds the ball in the center area pass out when a defender is close. The
 * evaluator is constructed with the Pass evaluator kind. CalculateDesirability applies four gates,
 * each returning 0 on failure, and otherwise scores 50. AddGoal picks a teammate to receive the
 * pass and queues AIGoalPass, or bails out if none is found.
 */
using UnityEngine;
using LuaInterface;
using System;

namespace FB
{
    internal class AIGoalEvaluator_CenterAreaPlay : AIGoalEvaluator
    {
        public AIGoalEvaluator_CenterAreaPlay(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Pass)
        {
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

            // The gates run in order: the character owns the ball, plays C, stands in the center
            // area, and has a defender within range 2.
            if (Singleton<Ball>.Instance.owner != character)
            {
                return 0;
            }

            if (character.gamePosition != Character.GamePosition.C)
            {
                return 0;
            }

            if (!AIControlUtil.IsCenterArea(character))
            {
                return 0;
            }

            if (!AIControlUtil.CheckInRangeDepender(character, 2))
            {
                return 0;
            }

            return 50;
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

            // The receiver is chosen for ancestorGoal.character, not for the character that was
            // scored.
            Character passTarget = AIControlUtil.GetSutablePassMemeber(ancestorGoal.character);

            // Unity's bool conversion treats a null or destroyed Character as false; then no goal
            // is added, lastEvaluationTime is left alone, and false is returned.
            if (!passTarget)
            {
                return false;
            }

            ancestorGoal.AddSubGoal(new AIGoalPass(passTarget));
            lastEvaluationTime = Time.realtimeSinceStartup;
            return true;
        }

        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
