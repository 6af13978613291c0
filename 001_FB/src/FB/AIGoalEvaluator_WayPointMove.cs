/*
 * Offers a fixed low score of 10 for a path-following move. When chosen, it asks AIPath for a path
 * from the character's position and adds an AIGoalWayPointMove sub-goal over it. GetDesirability
 * is not overridden here, so the base class version applies. Lua hooks replace results; fixes run
 * before the C# body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_WayPointMove : AIGoalEvaluator
	{
		private static LuaInterface.LuaFunction m_Hook_CalculateDesirability = null;
		private static LuaInterface.LuaFunction m_Fix_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Hook_AddGoal;
		private static LuaInterface.LuaFunction m_Fix_AddGoal;
		private List<Vector3> wayPoints = new List<Vector3>();
		public AIGoalEvaluator_WayPointMove(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.WayPointMove)
		{
		}
		protected override double CalculateDesirability(Character character)
		{
			if (m_Hook_CalculateDesirability != null)
			{
				return Convert.ToDouble(m_Hook_CalculateDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_CalculateDesirability != null)
			{
				m_Fix_CalculateDesirability.Call(new object[] { this, character });
			}
			return 10.0;
		}
		[LuaInterface.NoToLua]
		public override bool AddGoal()
		{
			if (m_Hook_AddGoal != null)
			{
				return Convert.ToBoolean(m_Hook_AddGoal.Call(new object[] { this })[0]);
			}
			if (m_Fix_AddGoal != null)
			{
				m_Fix_AddGoal.Call(new object[] { this });
			}
			Vector3[] array = AIPath.FindPath(this.ancestorGoal.character.position, -1f);
			// With no path, AddGoal returns false without adding a sub-goal or updating
			// lastEvaluationTime.
			if (array == null)
			{
				return false;
			}
			// The list is reused across calls, so the previous path is cleared before the new one
			// is copied in.
			this.wayPoints.Clear();
			this.wayPoints.AddRange(array);
			this.ancestorGoal.AddSubGoal(new AIGoalWayPointMove(this.wayPoints));
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
	}
}
