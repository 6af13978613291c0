/*
 * Performs a shot fake only when AIControlUtil.CheckFrontDepender passes; otherwise isNeed turns
 * false and the goal completes on its first evaluation. While the fake runs, behaviour stays Shoot
 * and the goal is incomplete. Lua hooks replace, and fixes precede, each method.
 */
using UnityEngine;
using LuaInterface;
namespace FB {
internal class AIGoalShootFake : AIGoal {

	static LuaFunction m_Hook_InvokeAction = null;
	static LuaFunction m_Fix_InvokeAction;
	static LuaFunction m_Hook_OnGoalEvaluation;
	static LuaFunction m_Fix_OnGoalEvaluation;
	
	/// <summary>
	/// Stays true unless InvokeAction skipped the fake.
	/// </summary>
	bool isNeed = true;
	public AIGoalShootFake() {
		goalName = "AIGoalShootFake";
	}
	
	public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
		float random = Random.Range(0, 100);
		if (AIControlUtil.CheckFrontDepender(character)) {
			control.ShootFake();
		}else {
			isNeed = false;
		}
	}
	
	public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}
		if (!isNeed) {
			return AIGOALSTATE.COMPLETE;
		}
		CharacterBehaviour.ID b = control.GetCharacterBehaviour();
		if (b != CharacterBehaviour.ID.Shoot) {
			return AIGOALSTATE.COMPLETE;
		}
		return AIGOALSTATE.INCOMPLETE;
	}

}
}
