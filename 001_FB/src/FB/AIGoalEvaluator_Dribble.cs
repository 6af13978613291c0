/*
 * Scores a short drive toward the rim for an AI ball handler, and queues AIGoalMoveWithCheck to a
 * point 2 units closer to the rim. CalculateDesirability stores that step in the toRim field,
 * checks that the point is reachable, and scores by playing position. AddGoal adds toRim to the
 * character's current floor position, so CalculateDesirability must have run first.
 * GetDesirability scales the score by aiEvaluatorDesc entry 11.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace FB
{
    internal class AIGoalEvaluator_Dribble : AIGoalEvaluator
    {
        /// <summary>
        /// Floor-plane offset of length 2 pointing at the rim, set by CalculateDesirability and
        /// reused by AddGoal.
        /// </summary>
        private Vector3 toRim;
        public AIGoalEvaluator_Dribble(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Dribble)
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
            return CalculateDesirability(character) * aic.aiCoreData.aiEvaluatorDesc[11].prob / 100;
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

            float distance = Vector3.Distance(Singleton<Stage>.Instance.rim.position.YZero(), character.position.YZero());

            // Within 2.5 units of the rim the drive is not considered, so the score is 0.
            if (distance < 2.5f)
            {
                return 0;
            }

            // For example, a character at (0,0,10) with the rim at (0,h,0) gives (0,0,-10), which
            // normalizes to (0,0,-1) and scales to (0,0,-2), so the check targets (0,0,8).
            toRim = Singleton<Stage>.Instance.rim.position.YZero() - ancestorGoal.character.position.YZero();

            toRim.Normalize();
            toRim *= 2;

            if (!AIControlUtil.IsMovable(character, toRim + ancestorGoal.character.position.YZero()))
            {
                return 0;
            }

            // Guards score 10; every other position scores 30.
            if (character.gamePosition == Character.GamePosition.PG || character.gamePosition == Character.GamePosition.SG)
            {
                return 10;
            }

            return 30;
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

            // The destination is rebuilt from the current position, so it lies 2 units along the
            // stored direction from wherever the character stands now.
            ancestorGoal.AddSubGoal(new AIGoalMoveWithCheck(toRim + ancestorGoal.character.position.YZero()));
            lastEvaluationTime = Time.realtimeSinceStartup;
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
