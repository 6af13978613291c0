/*
 * Rates how strongly an AI character should take a three-point jump shot and, when picked, queues
 * AIGoalJumpShoot under the ancestor goal. CalculateDesirability filters by court spot, rim
 * distance and defender, then assigns a fixed score by playing position. GetDesirability scales
 * that score by the character's configured probability. Optional static Lua functions can replace
 * or precede each method.
 */
using UnityEngine;
using LuaInterface;
using System;

namespace FB
{
    internal class AIGoalEvaluator_3PtsShoot : AIGoalEvaluator
    {
        public AIGoalEvaluator_3PtsShoot(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.ThreePtsShoot)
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
            // The result is score * prob / 100; for example, a guard's 50 with prob 80 gives 40.
            return CalculateDesirability(character) * aic.aiCoreData.aiEvaluatorDesc[0].prob / 100;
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

            // Height is dropped via YZero, so a jumping character is judged by its floor position;
            // inside the arc the shot would not count as a three, so the score is 0.
            if (Singleton<Stage>.Instance.IsInsideThreePointLine(character.position.YZero()))
            {
                return 0;
            }

            float rimCharacterDistance = AIControlUtil.GetRimCharacterDistance(character);

            // A distance of 7 or more from the rim scores 0, so only characters between the arc
            // and just under 7 units qualify.
            if (rimCharacterDistance >= 7)
            {
                return 0;
            }

            // A defender in front rules the shot out entirely.
            if (AIControlUtil.CheckFrontDepender(character))
            {
                return 0;
            }

            // PF and SF get 20, C gets 10, and every other position, including PG and SG, gets 50.
            if (character.gamePosition == Character.GamePosition.PF || character.gamePosition == Character.GamePosition.SF)
            {
                return 20;
            }
            else if (character.gamePosition == Character.GamePosition.C)
            {
                return 10;
            }
            else
            {
                return 50;
            }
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
            // The method reports true after queuing the shot and stamping the time.
            return true;
        }

        /// <summary>
        /// A non-null m_Hook_* replaces its method and returns the converted first Lua result; a
        /// non-null m_Fix_* runs first and then the C# body continues.
        /// </summary>
        private static LuaFunction m_Hook_GetDesirability = null;
        private static LuaFunction m_Fix_GetDesirability = null;
        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
