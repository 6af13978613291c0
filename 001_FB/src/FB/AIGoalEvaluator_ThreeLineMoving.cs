/*
 * Scores a scripted walk along a fixed arc of court points for guards and, when chosen, adds an
 * AIGoalWayPointMove sub-goal over that path. The constructor fills wayPoints once through
 * InitPoints, and AddGoal passes that same list object to every new sub-goal.
 * CalculateDesirability gives 80 to PG and SG and 0 to every other position. GetDesirability
 * scales that by entry 16's prob percentage; for example, 80 with prob 25 gives 20. Lua hooks
 * replace results; fixes run before the C# body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_ThreeLineMoving : AIGoalEvaluator
	{
		private static LuaInterface.LuaFunction m_Hook_GetDesirability = null;
		private static LuaInterface.LuaFunction m_Fix_GetDesirability;
		private static LuaInterface.LuaFunction m_Hook_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Fix_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Hook_AddGoal;
		private static LuaInterface.LuaFunction m_Fix_AddGoal;
		private static LuaInterface.LuaFunction m_Hook_InitPoints;
		private static LuaInterface.LuaFunction m_Fix_InitPoints;
		/// <summary>
		/// Filled only in the constructor; nothing here clears or changes it afterwards.
		/// </summary>
		private List<Vector3> wayPoints = new List<Vector3>();
		public AIGoalEvaluator_ThreeLineMoving(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.ThreeLineMoving)
		{
			this.InitPoints();
		}
		[LuaInterface.NoToLua]
		public override double GetDesirability(Character character)
		{
			if (m_Hook_GetDesirability != null)
			{
				return Convert.ToDouble(m_Hook_GetDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_GetDesirability != null)
			{
				m_Fix_GetDesirability.Call(new object[] { this, character });
			}
			return this.CalculateDesirability(character) * character.GetComponent<AIControl>().aiCoreData.aiEvaluatorDesc[16].prob / 100.0;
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
			if (character.gamePosition == Character.GamePosition.PG || character.gamePosition == Character.GamePosition.SG)
			{
				return 80.0;
			}
			return 0.0;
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
			this.ancestorGoal.AddSubGoal(new AIGoalWayPointMove(this.wayPoints));
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		private void InitPoints()
		{
			if (m_Hook_InitPoints != null)
			{
				// A hook here replaces the whole fill, because the early return skips the built-in
				// points and leaves the list however the hook leaves it.
				m_Hook_InitPoints.Call(new object[] { this });
				return;
			}
			if (m_Fix_InitPoints != null)
			{
				m_Fix_InitPoints.Call(new object[] { this });
			}
			// Eleven points at y = 0 run from x = -6.43, z = 12 around to x = 6.29, z = 11.86. The
			// point with the lowest z is x = -0.074, z = 4.89, so together they form an arc.
			this.wayPoints.Add(new Vector3(-6.43f, 0f, 12f));
			this.wayPoints.Add(new Vector3(-6.44f, 0f, 9.7f));
			this.wayPoints.Add(new Vector3(-5.29f, 0f, 7.57f));
			this.wayPoints.Add(new Vector3(-3.64f, 0f, 6.19f));
			this.wayPoints.Add(new Vector3(-1.57f, 0f, 5.03f));
			this.wayPoints.Add(new Vector3(-0.074f, 0f, 4.89f));
			this.wayPoints.Add(new Vector3(1.57f, 0f, 5.17f));
			this.wayPoints.Add(new Vector3(3.87f, 0f, 6.16f));
			this.wayPoints.Add(new Vector3(5.73f, 0f, 8.07f));
			this.wayPoints.Add(new Vector3(6.29f, 0f, 10.38f));
			this.wayPoints.Add(new Vector3(6.29f, 0f, 11.86f));
		}
	}
}
