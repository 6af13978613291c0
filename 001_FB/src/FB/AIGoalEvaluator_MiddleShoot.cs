/*
 * Scores a mid-range jump shot for power and small forwards inside the three-point line and queues
 * a jump-shot sub-goal when chosen. Positions other than PF and SF score 0, as does any spot where
 * Stage.IsInsideThreePointLine returns false. An open PF or SF scores 50 and a guarded one 10, as
 * judged by AIControlUtil.IsNoMark. Static Lua hooks replace results; fix functions run first.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
    /// 중거리 슛
	/// </summary>
	class AIGoalEvaluator_MiddleShoot : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_MiddleShoot(AIGoal ancestorGoal)
		:base(ancestorGoal, AICoreData.AIEvaluator.MiddleShot)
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
			// Example: an open SF with prob 60 gets 50 * 60 / 100 = 30.
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.MiddleShot].prob / 100;
		}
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
			if(!Singleton<Stage>.Instance.IsInsideThreePointLine(VectorEx.YZero(character.position)))
			{
				return 0;
			}
			// 중거리 슛을 하지 않는 자들은 배제
			if(character.gamePosition == Character.GamePosition.PF || character.gamePosition == Character.GamePosition.SF)
			{
				if(AIControlUtil.IsNoMark(character) == true)
				{
					return 50.0;
				}
				return 10.0;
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
			// Same AIGoalJumpShoot that NoMark queues; only the scoring differs.
			ancestorGoal.AddSubGoal(new AIGoalJumpShoot());
			lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		#endregion
	}
}
