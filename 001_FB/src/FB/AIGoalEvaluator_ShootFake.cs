/*
 * Scores a shoot-fake for the ball carrier and, when chosen, adds an AIGoalShootFake sub-goal.
 * CalculateDesirability returns 70 only when the character owns the ball, has not yet dribbled,
 * and the front-defender check passes. GetDesirability scales that by entry 8's prob percentage,
 * so 70 with prob 40 gives 28. Lua hooks on each method replace its result, while fixes run before
 * the C# body.
 */
using System;
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_ShootFake : AIGoalEvaluator
	{
		private static LuaInterface.LuaFunction m_Hook_GetDesirability = null;
		private static LuaInterface.LuaFunction m_Fix_GetDesirability;
		private static LuaInterface.LuaFunction m_Hook_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Fix_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Hook_AddGoal;
		private static LuaInterface.LuaFunction m_Fix_AddGoal;
		public AIGoalEvaluator_ShootFake(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.ShootFake)
		{
		}
		[LuaInterface.NoToLua]
		public override double GetDesirability(Character character)
		{
			if (m_Hook_GetDesirability != null)
			{
				return Convert.ToDouble(m_Hook_GetDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_GetDesirability != null)
			{
				m_Fix_GetDesirability.Call(new object[] { this, character });
			}
			return this.CalculateDesirability(character) * character.GetComponent<AIControl>().aiCoreData.aiEvaluatorDesc[8].prob / 100.0;
		}
		protected override double CalculateDesirability(Character character)
		{
			if (m_Hook_CalculateDesirability != null)
			{
				return Convert.ToDouble(m_Hook_CalculateDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_CalculateDesirability != null)
			{
				m_Fix_CalculateDesirability.Call(new object[] { this, character });
			}
			if (!AIControlUtil.IsBallOwner(Singleton<Ball>.Instance, character.charID))
			{
				return 0.0;
			}
			// Once the Dribble state reports dribbled, the fake scores 0, so it can only score
			// before the carrier has started dribbling.
			Dribble component = character.fsm.GetComponent<Dribble>();
			if (component.dribbled)
			{
				return 0.0;
			}
			if (AIControlUtil.CheckFrontDepender(character))
			{
				return 70.0;
			}
			return 0.0;
		}
		[LuaInterface.NoToLua]
		public override bool AddGoal()
		{
			if (m_Hook_AddGoal != null)
			{
				return Convert.ToBoolean(m_Hook_AddGoal.Call(new object[] { this })[0]);
			}
			if (m_Fix_AddGoal != null)
			{
				m_Fix_AddGoal.Call(new object[] { this });
			}
			this.ancestorGoal.AddSubGoal(new AIGoalShootFake());
			// Records when this evaluator last added its sub-goal, using real time since startup.
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
	}
}
