/*
 * Turns the character toward the attacker and starts a steal, then stays incomplete until the
 * behaviour leaves Steal. Lua hooks replace, and Lua fixes precede, both methods.
 */
using UnityEngine;
using LuaInterface;
namespace FB {
internal class AIGoalSteal : AIGoal {

	static LuaFunction m_Hook_InvokeAction = null;
	static LuaFunction m_Fix_InvokeAction;
	static LuaFunction m_Hook_OnGoalEvaluation;
	static LuaFunction m_Fix_OnGoalEvaluation;
	
	public AIGoalSteal() {
		goalName = "AIGoalSteal";
	}
	
	public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
		// Facing is set before Steal is called, so the steal starts with the new heading.
		AIControlUtil.FaceToAttacker(character);
		control.Steal();
	}
	
	public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}
		if (control.GetCharacterBehaviour() != CharacterBehaviour.ID.Steal) {
			return AIGOALSTATE.COMPLETE;
		}
		return AIGOALSTATE.INCOMPLETE;
	}

}
}
