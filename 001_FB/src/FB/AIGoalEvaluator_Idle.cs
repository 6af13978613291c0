/*
 * Scores the idle option and, when chosen, queues an idle sub-goal under the ancestor goal. The C#
 * score is a constant 1, so GetDesirability reduces to prob / 100 from the character's AIControl
 * data; for example prob 30 gives 0.3, small next to the 50 to 100 that several other evaluators
 * here return. Lua hooks, when set, replace a method's result with their first return value; fix
 * functions run first and the C# code continues.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
    /// Idle
	/// </summary>
	class AIGoalEvaluator_Idle : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_Idle(AIGoal ancestorGoal)
		:base(ancestorGoal, AICoreData.AIEvaluator.Idle)
		{
		}
		#endregion
		#region 인터페이스 구현
		public override double GetDesirability(Character character)
		{
			if(m_Hook_GetDesirability != null)
			{
				return Convert.ToDouble(m_Hook_GetDesirability.Call(this, character)[0]);
			}
			else if(m_Fix_GetDesirability != null)
			{
				m_Fix_GetDesirability.Call(this, character);
			}
			AIControl aiDatas = character.GetComponent<AIControl>();
			// The arithmetic is in double because CalculateDesirability returns double, so
			// dividing by 100 does not truncate.
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.Idle].prob / 100;
		}

		/// <summary>
		/// 현재 상태에 의한 desirability를 구한다.
		/// </summary>
		/// <returns>The desirability.</returns>
		/// <param name="character">Character.</param>
		protected override double CalculateDesirability(Character character)
		{
			if(m_Hook_CalculateDesirability != null)
			{
				return Convert.ToDouble(m_Hook_CalculateDesirability.Call(this, character)[0]);
			}
			else if(m_Fix_CalculateDesirability != null)
			{
				m_Fix_CalculateDesirability.Call(this, character);
			}

			return 1;
		}
		/// <summary>
		/// Goal를 추가한다.
		/// </summary>
		public override bool AddGoal()
		{
			if(m_Hook_AddGoal != null)
			{
				return Convert.ToBoolean(m_Hook_AddGoal.Call(this)[0]);
			}
			else if(m_Fix_AddGoal != null)
			{
				m_Fix_AddGoal.Call(this);
			}

            ancestorGoal.AddSubGoal(new AIGoalIdle(1.0f));

			lastEvaluationTime = Time.realtimeSinceStartup;
			// Returns true after adding AIGoalIdle and stamping lastEvaluationTime with unscaled
			// real time.
			return true;
		}
		#endregion
	}
}
