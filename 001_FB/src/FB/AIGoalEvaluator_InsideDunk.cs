/*
 * Decides whether a character can dunk and, if so, scores it at 100 and queues a dunk sub-goal.
 * CanDunk reads the character from the ancestor goal rather than the argument given to
 * CalculateDesirability, and tests in order: stick input, angle toward the rim, near range,
 * obstacles, middle range, far range. Each range match also writes _type. Static Lua hooks can
 * replace a method's result, and fix functions run before the C# body.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
    /// Dunk
	/// </summary>
	class AIGoalEvaluator_InsideDunk : AIGoalEvaluator
	{
		private const float DIRECTION_ANGLE = 90.0f;
		private const float OBSTACLE_ANGLE = 30.0f;
		private const float RANGE_TWOHAND_DUNK = 2.0f;
		/// <summary>
		/// Set by CanDunk to the range band that matched; left unchanged when CanDunk returns
		/// false.
		/// </summary>
		private Dunk.Type _type;
		private static LuaFunction m_Hook_GetDesirability = null;
		private static LuaFunction m_Fix_GetDesirability;
		private static LuaFunction m_Hook_CalculateDesirability;
		private static LuaFunction m_Fix_CalculateDesirability;
		private static LuaFunction m_Hook_AddGoal;
		private static LuaFunction m_Fix_AddGoal;
		private static LuaFunction m_Hook_CanDunk;
		private static LuaFunction m_Fix_CanDunk;
		private static LuaFunction m_Hook_CanDunk_1;
		private static LuaFunction m_Fix_CanDunk_1;
		#region 생성자/소멸자
		public AIGoalEvaluator_InsideDunk(AIGoal ancestorGoal)
		:base(ancestorGoal, AICoreData.AIEvaluator.InsideDunk)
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
			// With CanDunk true and prob 70 the result is 100 * 70 / 100 = 70.
			return CalculateDesirability(character) * aiDatas.aiCoreData.aiEvaluatorDesc[(int)AICoreData.AIEvaluator.InsideDunk].prob / 100;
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
			if(CanDunk())
			{
				return 100.0;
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
			ancestorGoal.AddSubGoal(new AIGoalDunk());
			lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		#endregion
		#region 로컬 메서드
		/// <summary>
		/// 덩크 가능 판정
		/// </summary>
		private bool CanDunk()
		{
			if(m_Hook_CanDunk_1 != null)
			{
				return Convert.ToBoolean(m_Hook_CanDunk_1.Call(this)[0]);
			}
			else if(m_Fix_CanDunk_1 != null)
			{
				m_Fix_CanDunk_1.Call(this);
			}
			Character character = ancestorGoal.character;
			// Input with squared length below 0.1 (length under about 0.32) counts as no movement,
			// so a character not steering never dunks.
			if(character.input.move.sqrMagnitude < 0.1f)
			{
				return false;
			}
			
			float dist = Vector3.Distance(VectorEx.YZero(Singleton<Stage>.Instance.rim.position), VectorEx.YZero(character.position));
			Vector3 dir = VectorEx.YZero(Singleton<Stage>.Instance.rim.position) - VectorEx.YZero(character.position);
			float angle = Vector3.Angle(character.input.move, dir);
			// Input must point within 30 degrees of the rim direction; input along x with the rim
			// at 20 degrees passes, at 40 degrees returns false.
			if(angle > OBSTACLE_ANGLE)
			{
				return false;
			}

			// Near range is tested before the obstacle check, so a near dunk succeeds even when
			// CheckObstacleTowardToTarget would report a blocker.
			if(Define.IsInNearDunkDist(dist))
			{
				_type = Dunk.Type.Neardunk;
				return true;
			}

			// 림까지의 덩크 체크
			if(CharacterCollisionManager.CheckObstacleTowardToTarget(character, Singleton<Stage>.Instance.rim.position, DIRECTION_ANGLE, 0.5f))
			{
				return false;
			}
			
			// Middle and far ranges are reached only after the obstacle check with DIRECTION_ANGLE
			// and 0.5 returned false.
			if(Define.IsInMiddleDunkDist(dist))
			{
				_type = Dunk.Type.Middunk;
				return true;
			}
			
			if(Define.IsInFarDunkDist(dist))
			{
				_type = Dunk.Type.Fardunk;
				return true;
			}
			// Outside all three Define ranges no dunk is possible.
			return false;
		}

		#endregion
	}
}
