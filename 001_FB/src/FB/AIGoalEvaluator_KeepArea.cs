/*
 * Scores holding formation position for a center guarding a center who stands far from the rim,
 * and queues a keep-area sub-goal when chosen. CalculateDesirability looks up the character's
 * target through AIControlUtil; no target, or any pairing other than C against C, scores 0. Only
 * when that target's rim distance exceeds INGAME_CENTER_MAX_DEFENSE_DISTANCE does it score 60.
 * Mark handles the same pairing with a literal 6 and returns 0 there. Static Lua hooks can replace
 * results; fix functions run first.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
	/// 정해진 진형 장소에 있는 Character, CPU용
	/// </summary>
	class AIGoalEvaluator_KeepArea : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_KeepArea(AIGoal ancestorGoal)
			: base(ancestorGoal, AICoreData.AIEvaluator.KeepArea) {}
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
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.KeepArea].prob / 100;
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

			if(character.gamePosition == Character.GamePosition.C && targetCharacter.gamePosition == Character.GamePosition.C)
			{
				// Distance is measured for the target, not for the character itself.
				float distanceToRim = AIControlUtil.GetRimCharacterDistance(targetCharacter);
				// 상대가 림에서 멀리 있으면
				if(distanceToRim > AIControlUtil.INGAME_CENTER_MAX_DEFENSE_DISTANCE)
				{
					// Example: prob 50 turns this into 60 * 50 / 100 = 30 in GetDesirability.
					return 60;
				}
			}

			// Reached for non-center pairings and for a near target; the test is strictly greater,
			// so a distance equal to the constant scores 0.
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
			ancestorGoal.AddSubGoal(new AIGoalKeepArea());
			lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		#endregion
	}
}
