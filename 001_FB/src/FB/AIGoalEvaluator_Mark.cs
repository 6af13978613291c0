/*
 * Scores marking the character's assigned target and queues a mark sub-goal when chosen. The score
 * is 50 in general, 0 without a target, and 0 when both players are centers and the target stands
 * more than 6 from the rim; KeepArea scores that far-center case with its own threshold. AddGoal
 * returns false even after adding AIGoalMark, as HelpTeam also returns false. Static Lua hooks can
 * replace results; fix functions run first and the C# body continues.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
	/// 붙기(Nomark와 겹칠 수 있다)
	/// </summary>
	class AIGoalEvaluator_Mark : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_Mark(AIGoal ancestorGoal)
		:base(ancestorGoal, AICoreData.AIEvaluator.Mark)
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
			// Example: prob 40 gives 50 * 40 / 100 = 20.
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.Mark].prob / 100;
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
			Character targetCharacter = AIControlUtil.GetMyTarget(character);
			if(targetCharacter == null)
			{
				return 0;
			}
	
			// C끼리 일 때, 
			if(character.gamePosition == Character.GamePosition.C && targetCharacter.gamePosition == Character.GamePosition.C)
			{
				// Rim distance of the target, not the marker; exactly 6 still allows marking
				// because the test is strictly greater.
				float distanceToRim = AIControlUtil.GetRimCharacterDistance(targetCharacter);
				// 상대가 림에서 멀리 있으면 Mark 하지 않는다.
				if(distanceToRim > 6)
				{
					return 0;
				}
			}

			return 50;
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
			ancestorGoal.AddSubGoal(new AIGoalMark());
			lastEvaluationTime = Time.realtimeSinceStartup;
			return false;
		}
		#endregion
	}
}
