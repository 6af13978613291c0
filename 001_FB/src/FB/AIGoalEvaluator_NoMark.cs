/*
 * Scores an open jump shot for the ball holder and queues a jump-shot sub-goal when chosen.
 * CalculateDesirability is a chain of gates, any failing one giving 0: no 1-on-1 state, the
 * character owns the ball, rim distance at most 8, and the nearest enemy at least nomarkShotRange
 * away; centers and power forwards must also be in the center area. Passing all of them gives 100.
 * Static Lua hooks replace results; fix functions run first.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
    /// No Mark
	/// </summary>
	class AIGoalEvaluator_NoMark : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_NoMark(AIGoal ancestorGoal)
		:base(ancestorGoal, AICoreData.AIEvaluator.NoMark)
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
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.NoMark].prob / 100;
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
			// Is1On1 takes no character, so in that state no character scores this option.
			if(AIControlUtil.Is1On1() == true)
			{
				return 0;
			}

			// 공 소유하고 있어야 한다.
			if(Singleton<Ball>.Instance.IsOwner(character.charID) == false)
			{
				return 0;
			}

			// 너무 림과 멀면 AddGoal 하지 않는다.
			float distanceToRim = AIControlUtil.GetRimCharacterDistance(character);
			// A distance of exactly 8 passes; 8.01 returns 0.
			if(distanceToRim > 8f)
			{
				return 0;
			}
			// 가장 가까운 적이 노마크 슛 거리 이상 떨어져 있어야 한다.
			float minDist = AIControlUtil.GetMinEnemyDistnace(character);
			// Example: nomarkShotRange 3 with the nearest enemy at 3.5 passes, at 2.9 it returns
			// 0; equality passes because of >=.
			if(minDist >= character.GetComponent<AIControl>().aiCoreData.aiParameter.nomarkShotRange)
			{
				if(character.gamePosition == Character.GamePosition.C || character.gamePosition == Character.GamePosition.PF)
				{
					if(AIControlUtil.IsCenterArea(character) == false)
					{
						return 0;
					}
				}
				return 100;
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

			ancestorGoal.AddSubGoal(new AIGoalJumpShoot());
			lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		#endregion
	}
}
