/*
 * Scores a layup at a fixed 91 whenever the character's Layup behaviour reports it can run, and
 * queues a layup sub-goal when chosen. The check goes through character.fsm.GetComponent<Layup>(),
 * so the score follows that component's CanBehaviour rule rather than any distance test here.
 * Static Lua hooks replace a method's result with their first return value; fix functions run
 * first and the C# body continues.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
	/// 레이업
	/// </summary>
	class AIGoalEvaluator_Layup : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_Layup(AIGoal ancestorGoal)
			: base(ancestorGoal, AICoreData.AIEvaluator.Layup) {}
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
			// Example: prob 100 keeps 91; prob 50 gives 45.5.
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.Layup].prob / 100;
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
			if(character.fsm.GetComponent<Layup>().CanBehaviour() == true)
			{
				return 91.0f;
			}
			return 0;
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
			ancestorGoal.AddSubGoal(new AIGoalLayup());
			lastEvaluationTime = Time.realtimeSinceStartup;
			// Returns true after queueing AIGoalLayup and stamping lastEvaluationTime.
			return true;
		}
		#endregion
	}
}
