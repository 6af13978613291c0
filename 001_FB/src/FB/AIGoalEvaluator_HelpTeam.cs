/*
 * Scores the help-team option for a character and, when it is chosen, only records the evaluation
 * time without queueing any sub-goal. Each entry point first checks a static Lua function: a set
 * hook replaces the C# result with its first return value, while a set fix is called and the C#
 * code then continues. Without hooks the C# score is always 0, so GetDesirability yields 0
 * whatever prob holds.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace FB
{
	/// <summary>
	/// 도움(내가 마크하고 있지 않은 경우
	/// </summary>
	class AIGoalEvaluator_HelpTeam : AIGoalEvaluator
	{
		/// <summary>
		/// Static, so a hook assigned here applies to every instance of this evaluator; null means
		/// the C# path runs.
		/// </summary>
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_HelpTeam(AIGoal ancestorGoal)
			: base(ancestorGoal, AICoreData.AIEvaluator.HelpTeam) {}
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
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.HelpTeam].prob / 100;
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

			return 0;
		}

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
			lastEvaluationTime = Time.realtimeSinceStartup;
			// Returns false although the time was stamped with unscaled real time; no sub-goal is
			// added on this path.
			return false;
		}
		#endregion
	}
}
