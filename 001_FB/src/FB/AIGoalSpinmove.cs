/*
 * Starts a spin move through control and keeps the goal incomplete while the character's behaviour
 * remains Spinmove; any other behaviour ends it. Lua hooks replace, and Lua fixes run before, both
 * methods.
 */
using UnityEngine;
using LuaInterface;
namespace FB {
internal class AIGoalSpinmove : AIGoal {

	static LuaFunction m_Hook_InvokeAction = null;
	static LuaFunction m_Fix_InvokeAction;
	static LuaFunction m_Hook_OnGoalEvaluation;
	static LuaFunction m_Fix_OnGoalEvaluation;
	
	public AIGoalSpinmove() {
		goalName = "AIGoalSpinmove";
	}
	
	public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
		// The direction is fixed; this goal never requests a left spin.
		control.Spinmove(UserControl.SpinDirection.Right);
	}
	
	public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}
		if (control.GetCharacterBehaviour() != CharacterBehaviour.ID.Spinmove) {
			return AIGOALSTATE.COMPLETE;
		}
		return AIGOALSTATE.INCOMPLETE;
	}

}
}
