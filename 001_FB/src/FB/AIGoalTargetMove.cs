/*
 * Moves toward the character with id targetId until AIControlUtil.CloseEnoughDefence holds.
 * InvokeAction issues the first move, each evaluation refreshes the target position and moves
 * again, and Finally stops the character. Lua hooks replace each method, and Lua fixes run before
 * it.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
internal class AIGoalTargetMove : AIGoal {

	static LuaFunction m_Hook_InvokeAction = null;
	static LuaFunction m_Fix_InvokeAction;
	static LuaFunction m_Hook_Finally;
	static LuaFunction m_Fix_Finally;
	static LuaFunction m_Hook_OnGoalEvaluation;
	static LuaFunction m_Fix_OnGoalEvaluation;

	Vector3 startPos;
	Vector3 targetPos;

	int targetId;

	/// <summary>
	/// The default -1 means no target: evaluation then never completes on its own, while
	/// InvokeAction still looks up (uint)-1, which is uint.MaxValue.
	/// </summary>
	public AIGoalTargetMove(int targetId = -1) {
		goalName = "AIGoalTargetMove";
		this.targetId = targetId;
	}

	public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
		Character target = AIControlUtil.GetTarget((uint)targetId);
		if (target == null) {
			return;
		}
		targetPos = target.position;
		if (!AIControlUtil.CloseEnoughDefence(character, target)) {
			control.MoveTarget(targetPos);
		}
	}

	public override void Finally() {
		if (m_Hook_Finally != null)	{m_Hook_Finally.Call(this);return;} else if (m_Fix_Finally != null) {m_Fix_Finally.Call(this);}
		control.Stop();
	}

	/// <summary>
	/// 评估
	/// </summary>
	public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}
		if (targetId != -1) {
			Character target = AIControlUtil.GetTarget((uint)targetId);

			// A target that can no longer be found ends the goal.
			if (target == null) {
				return AIGOALSTATE.COMPLETE;
			}
			targetPos = target.position;

			if (AIControlUtil.CloseEnoughDefence(character, target)) {
				control.Stop();
				return AIGOALSTATE.COMPLETE;
			}
			control.MoveTarget(targetPos);
		}
		return AIGOALSTATE.INCOMPLETE;
	}
}
}
