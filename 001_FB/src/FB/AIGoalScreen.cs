/*
 * Sets an offensive screen for a fixed time: InvokeAction starts it and records startTime,
 * evaluation completes once playTime seconds of real time have passed, and OnLeaveGoal cancels AI
 * input and restarts CharacterMove. Lua hooks replace each method; Lua fixes run before it.
 */
using UnityEngine;
using LuaInterface;
namespace FB {
internal class AIGoalScreen : AIGoal {

	static LuaFunction m_Hook_InvokeAction = null;
	static LuaFunction m_Fix_InvokeAction;
	static LuaFunction m_Hook_OnGoalEvaluation;
	static LuaFunction m_Fix_OnGoalEvaluation;
	static LuaFunction m_Hook_OnLeaveGoal;
	static LuaFunction m_Fix_OnLeaveGoal;
	
	float playTime;
	float startTime;
	
	public AIGoalScreen(float playTime) {
		this.playTime = playTime;
		goalName = "AIGoalScreen";
	}
	
	public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
		control.OffenceScreen();
		// Evaluation measures from this moment, so it depends on InvokeAction having run first;
		// with playTime 1.5 and a start at 20.0, the goal completes after 21.5.
		startTime = Time.realtimeSinceStartup;
	}
	
	public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}
		if (Time.realtimeSinceStartup - startTime > playTime) {
			return AIGOALSTATE.COMPLETE;
		}
		return AIGOALSTATE.INCOMPLETE;
	}

	public override void OnLeaveGoal() {
		if (m_Hook_OnLeaveGoal != null)	{m_Hook_OnLeaveGoal.Call(this);return;} else if (m_Fix_OnLeaveGoal != null) {m_Fix_OnLeaveGoal.Call(this);}
		if (character) {
			AIBehaviourControl aiControl = character.GetComponent<AIBehaviourControl>();
			aiControl.CancelInput();
			character.fsm.GetComponent<CharacterMove>().StartMove();
		}
	}
}
}
