/*
 * Scores a close-range shot by distance to the rim and queues an inside-shoot sub-goal when
 * chosen. Within 1.5 of the rim the score is 90, cut to 10 when AIControlUtil reports a front
 * defender; farther out it stays at a token 0.1, so the option keeps a small nonzero weight
 * whenever prob is nonzero. Static Lua hooks can replace a method's result; fix functions run
 * first and the C# body continues.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
    /// 골대 근처 슛
	/// </summary>
	class AIGoalEvaluator_InsideShoot : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_InsideShoot(AIGoal ancestorGoal)
		:base(ancestorGoal, AICoreData.AIEvaluator.InsideShot)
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
			// Example: 1.0 from the rim with no front defender and prob 80 gives 90 * 80 / 100 =
			// 72.
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.InsideShot].prob / 100;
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
			float dist = Vector3.Distance(VectorEx.YZero(Singleton<Stage>.Instance.rim.position), VectorEx.YZero(character.position));
			// Strictly less than 1.5; a distance of exactly 1.5 falls to the 0.1 branch.
			if(dist < 1.5f)
			{
				if(AIControlUtil.CheckFrontDepender(character) == true)
				{
					return 10;
				}
				return 90;
			}
			// 0.1f widens to double as about 0.100000001, not exactly 0.1.
			return 0.1f;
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
			ancestorGoal.AddSubGoal(new AIGoalInsideShoot());
			lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		#endregion
	}
}
