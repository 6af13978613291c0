/*
 * Wraps a rebound attempt: InvokeAction asks control to rebound, and evaluation stays incomplete
 * while the character's behaviour is still Rebound. Finally stops the character only if it is in
 * CharacterMove. Each method hands its work to a static Lua hook, or runs a Lua fix before its own
 * body.
 */
using UnityEngine;
using LuaInterface;
namespace FB {
internal class AIGoalRebound : AIGoal {

	static LuaFunction m_Hook_InvokeAction = null;
	static LuaFunction m_Fix_InvokeAction;
	static LuaFunction m_Hook_Finally;
	static LuaFunction m_Fix_Finally;
	static LuaFunction m_Hook_OnGoalEvaluation;
	static LuaFunction m_Fix_OnGoalEvaluation;
	
	public AIGoalRebound() {
		goalName = "AIGoalRebound";
	}
	
	public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
		control.Rebound();
	}
	
	public override void Finally() {
		if (m_Hook_Finally != null)	{m_Hook_Finally.Call(this);return;} else if (m_Fix_Finally != null) {m_Fix_Finally.Call(this);}
		if (control.GetCharacterBehaviour() == CharacterBehaviour.ID.CharacterMove) {
			control.Stop();
		}
	}
	
	public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}
		if (control.GetCharacterBehaviour() != CharacterBehaviour.ID.Rebound) {
			// Move input is zeroed on completion, so the last move direction is not kept after the
			// rebound.
			character.input.move = Vector3.zero;
			return AIGOALSTATE.COMPLETE;
		}
		return AIGOALSTATE.INCOMPLETE;
	}

}
}
