/*
 * Evaluates a defender squaring up to an attacker who is facing up, and queues AIGoalDefFaceup
 * when selected. CalculateDesirability requires a target, and requires the defender to be no
 * farther from the rim than that target. Both must also lie within 45 degrees of each other as
 * seen from the rim. GetDesirability returns 0 unless its Lua hook is set, and it does not call
 * CalculateDesirability.
 */
using LuaInterface;
using System;
using UnityEngine;

namespace FB
{
    internal class AIGoalEvaluator_DefFaceup : AIGoalEvaluator
    {
        public AIGoalEvaluator_DefFaceup(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.DefFaceUp)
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

            // Without a hook the score is fixed at 0.
            return 0;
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

            // With no assigned target there is nothing to face, so the score is 0.
            Character myTarget = AIControlUtil.GetMyTarget(character);

            if (myTarget == null)
            {
                return 0;
            }

            float targetDistance = AIControlUtil.GetRimCharacterDistance(myTarget);
            float myDistance = AIControlUtil.GetRimCharacterDistance(character);

            // The defender must be at least as close to the rim as the target, meaning on the
            // basket side; equal distances pass.
            if (myDistance > targetDistance)
            {
                return 0;
            }

            float distance = AIControlUtil.GetDistance(myTarget, character);

            // Both vectors point from a character to the rim on the floor plane; a defender
            // straight between the target and the rim gives an angle of 0, while one 90 degrees
            // off to the side fails the 45 degree limit.
            Vector3 one = Singleton<Stage>.Instance.rim.position.YZero() - character.position.YZero();
            Vector3 two = Singleton<Stage>.Instance.rim.position.YZero() - myTarget.position.YZero();

            float degree = Vector3.Angle(one, two);

            if (degree > 45)
            {
                return 0;
            }

            // Only an attacker currently in the Faceup behaviour scores 100.
            if (myTarget.state.behaviour == CharacterBehaviour.ID.Faceup)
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

            ancestorGoal.AddSubGoal(new AIGoalDefFaceup());
            lastEvaluationTime = Time.realtimeSinceStartup;
            // This returns false after queuing the sub-goal.
            return false;
        }

        private static LuaFunction m_Hook_GetDesirability = null;
        private static LuaFunction m_Fix_GetDesirability = null;
        private static LuaFunction m_Hook_CalculateDesirability = null;
        private static LuaFunction m_Fix_CalculateDesirability = null;
        private static LuaFunction m_Hook_AddGoal = null;
        private static LuaFunction m_Fix_AddGoal = null;
    }
}
