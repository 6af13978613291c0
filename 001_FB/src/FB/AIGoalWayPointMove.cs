/*
 * Walks a character along waypoints, starting at the nearest one and stepping up or down the list
 * in a randomly chosen direction. Each step is an AIGoalDynamicMove subgoal; when one completes,
 * OnGoalCompleted moves the index and queues the next, until the index runs off either end. Lua
 * hooks replace, and fixes precede, each method.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
namespace FB {
internal class AIGoalWayPointMove : AIGoal {

	static LuaFunction m_Hook_InvokeAction = null;
	static LuaFunction m_Fix_InvokeAction;
	static LuaFunction m_Hook_OnGoalCompleted;
	static LuaFunction m_Fix_OnGoalCompleted;
	static LuaFunction m_Hook_SetupStartPoint;
	static LuaFunction m_Fix_SetupStartPoint;

	float startTime;

	int wayPointIndex;
	List<Vector3> wayPoints = new List<Vector3>();

	bool rightMove;

	public AIGoalWayPointMove(List<Vector3> wayPoints) {
		goalName = "AIGoalWayPointMove";
		forceGoal = true;
		startTime = Time.realtimeSinceStartup;

		this.wayPoints = wayPoints;
		// If rightMove is true the walk goes toward higher indices; if false, toward lower ones.
		rightMove = RandomEx.Percent(50);
	}

	public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
		SetupStartPoint();
		if (wayPointIndex < wayPoints.Count) {
			AddSubGoal(new AIGoalDynamicMove(wayPoints[wayPointIndex]));
		}
	}

	public override AIGOALSTATE OnGoalCompleted() {
		if (m_Hook_OnGoalCompleted != null)	{return (AIGOALSTATE)m_Hook_OnGoalCompleted.Call(this)[0];} else if (m_Fix_OnGoalCompleted != null) {m_Fix_OnGoalCompleted.Call(this);}

		if (rightMove) {
			wayPointIndex++;
		} else {
			wayPointIndex--;
		}

		// For example, with 4 points and a downward walk from index 0, the index becomes -1 and
		// the goal completes.
		if (wayPointIndex < 0 || wayPointIndex >= wayPoints.Count) {
			return AIGOALSTATE.COMPLETE;
		}

		AddSubGoal(new AIGoalDynamicMove(wayPoints[wayPointIndex]));
		return AIGOALSTATE.INCOMPLETE;
	}

	void SetupStartPoint() {
		if (m_Hook_SetupStartPoint != null)	{m_Hook_SetupStartPoint.Call(this);return;} else if (m_Fix_SetupStartPoint != null) {m_Fix_SetupStartPoint.Call(this);}
		// Only points closer than 100 can be chosen; if none is, wayPointIndex keeps its earlier
		// value, 0 for a new goal. The character's position is flattened with YZero before each
		// distance.
		float dis = 100;
		int tempIndex = 0;
		foreach (Vector3 target in wayPoints) {
			float tempDis = Vector3.Distance(character.position.YZero(), target);
			if (tempDis < dis) {
				wayPointIndex = tempIndex;
				dis = tempDis;
			}
			tempIndex++;
		}
	}
}
}
