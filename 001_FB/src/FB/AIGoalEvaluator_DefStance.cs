/*
 * Scores a defensive stance against the character's assigned attacker and queues AIGoalDefStance
 * when selected. CalculateDesirability returns 90 only when a target exists and the defender is no
 * farther from the rim than that target. The defender must also be within 2 units of the target
 * and within 45 degrees of it as seen from the rim, and the target must be within 5 units of the
 * rim. Any failed check gives 0, and GetDesirability is not overridden.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace FB
{
    internal class AIGoalEvaluator_DefStance : AIGoalEvaluator
    {
        public AIGoalEvaluator_DefStance(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.DefStance)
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

            Character myTarget = AIControlUtil.GetMyTarget(character);

            if (myTarget == null)
            {
                return 0;
            }

            float targetDistance = AIControlUtil.GetRimCharacterDistance(myTarget);
            float myDistance = AIControlUtil.GetRimCharacterDistance(character);

            if (myDistance > targetDistance)
            {
                return 0;
            }

            float distance = AIControlUtil.GetDistance(myTarget, character);

            // For example, a target 4 units from the rim, with the defender 3 from the rim, 1.5
            // from the target and at 20 degrees, scores 90; a target at 6 units fails only the
            // final test.
            if (distance > 2)
            {
                return 0;
            }

            // The vectors run from each character to the rim on the floor plane, so the angle
            // measures how far the defender sits off the line from the target to the rim.
            Vector3 one = Singleton<Stage>.Instance.rim.position.YZero() - character.position.YZero();
            Vector3 two = Singleton<Stage>.Instance.rim.position.YZero() - myTarget.position.YZero();

            float degree = Vector3.Angle(one, two);

            if (degree > 45)
            {
                return 0;
            }

            if (targetDistance > 5)
            {
                return 0;
            }

            return 90;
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

            ancestorGoal.AddSubGoal(new AIGoalDefStance());
            lastEvaluationTime = Time.realtimeSinceStartup;
            // This returns false after queuing the sub-goal.
            return false;
        }

        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
