/*
 * Decides whether an AI character should clear the ball toward open space, and queues
 * AIGoalBallClear with a chosen target. CalculateDesirability both scores the option and stores
 * the destination in escapeRoute, which AddGoal then reads. CalculateDesirability must therefore
 * run on the same instance before AddGoal.
 */
using UnityEngine;
using LuaInterface;
using System;

namespace FB
{
    internal class AIGoalEvaluator_BallClear : AIGoalEvaluator
    {
        /// <summary>
        /// Holds the destination for the clear, written by CalculateDesirability and read by
        /// AddGoal; it is Vector3.zero until first set.
        /// </summary>
        private Vector3 escapeRoute;

        public AIGoalEvaluator_BallClear(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.BallClear)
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

            // In a one-on-one the score is 100 without touching escapeRoute, so AddGoal uses
            // whatever the field held before.
            if (AIControlUtil.Is1On1())
            {
                return 100;
            }

            escapeRoute = AIControlUtil.Get3LineEscapeRoute(character);

            // Vector3.zero here means no escape route was found along the three-point line.
            if (escapeRoute == Vector3.zero)
            {
                bool bHave = AIControlUtil.CheckInRangeDepender(character, 1);

                if (bHave) //在此范围内
                {
                    // With a defender within range 1, the three-point area becomes the fallback
                    // target and scores 50.
                    escapeRoute = AIControlUtil.Get3PointArea();
                    return 50;
                }
                else //不在此范围内
                {
                    // With no route and no close defender, the score is a token 0.1 and
                    // escapeRoute stays zero.
                    return 0.1f;
                }
            }

            return 100;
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

            ancestorGoal.AddSubGoal(new AIGoalBallClear(escapeRoute));
            lastEvaluationTime = Time.realtimeSinceStartup;
            return true;
        }

        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
