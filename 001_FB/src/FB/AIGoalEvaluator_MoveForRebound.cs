/*
 * Sends the character toward where the ball will be at its rebound event. CalculateDesirability is
 * a constant 100 and GetDesirability is not overridden here, so the base class version is used.
 * AddGoal reads the ball's current animation, takes its position at the rebound event time, and
 * adds a move sub-goal unless the character is already close enough. Static Lua hooks replace
 * results; fix functions run first.
 */
using System;

using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
    /// Move for Rebound
	/// </summary>
	class AIGoalEvaluator_MoveForRebound : AIGoalEvaluator
	{
		private static LuaFunction m_Hook_CalculateDesirability = null;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;

		#region 생성자/소멸자
		public AIGoalEvaluator_MoveForRebound(AIGoal ancestorGoal)
		:base(ancestorGoal, AICoreData.AIEvaluator.MoveForRebound)
		{
		}
		#endregion
		#region 인터페이스 구현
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
			return 100.0;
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
			BallState ballState = Singleton<Ball>.Instance.state;
			// Each early return below leaves lastEvaluationTime unchanged and adds no sub-goal.
			if(ballState == null)
			{
				return false;
			}
			BallAnimation animation = BallAnimation.Find(ballState.animation);
			if(animation == null)
			{
				return false;
			}
			// Destination is the animation's position sampled at the rebound event's time.
			Vector3 destination = animation.GetPosition(animation.ReboundEvent().time);
			// 이미 충분히 가까우면 무시한다.
			if(AIControlUtil.CloseEnough(ancestorGoal.character.position, destination) == true)
			{
				// Skipping when CloseEnough is true avoids queueing a move to where the character
				// already stands.
				return false;
			}

			ancestorGoal.AddSubGoal(new AIGoalMove(destination));
			lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		#endregion
	}
}
