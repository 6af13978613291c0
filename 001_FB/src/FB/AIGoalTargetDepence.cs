/*
 * Moves a defender into position against its assigned target: MakeSubGoal picks the target and, if
 * the current position fails VerifyDefencePosition, steps toward it. Each evaluation then either
 * stops and completes once the position passes, or moves toward a freshly computed defence
 * position. Lua hooks replace, and fixes precede, both methods.
 */
using UnityEngine;
using LuaInterface;
namespace FB {
internal class AIGoalTargetDepence : AIGoal {

	static LuaFunction m_Hook_MakeSubGoal = null;
	static LuaFunction m_Fix_MakeSubGoal;
	static LuaFunction m_Hook_OnGoalEvaluation;
	static LuaFunction m_Fix_OnGoalEvaluation;

	Vector3 startPos;
	Character targetChar;
	Vector3 targetPos;

	float deltaTime;

	public AIGoalTargetDepence() {
		goalName = "AIGoalTargetDepence";
	}

	protected override void MakeSubGoal() {
		if (m_Hook_MakeSubGoal != null)	{m_Hook_MakeSubGoal.Call(this);return;} else if (m_Fix_MakeSubGoal != null) {m_Fix_MakeSubGoal.Call(this);}
		startPos = character.position;

		targetChar = AIControlUtil.GetMyTarget(character);
		// With no target, no movement is issued here.
		if (targetChar == null) {
			return;
		}

		targetPos = AIControlUtil.GetSutableDepencePosition(character, targetChar);

		if (!AIControlUtil.VerifyDefencePosition(character, targetChar)) {
			Vector3 dir = targetChar.position - character.position;
			dir.Normalize();
			control.MoveDir(dir);
		}
	}

	/// <summary>
	/// 评估
	/// </summary>
	public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}

		if (AIControlUtil.VerifyDefencePosition(character, targetChar)) {
			// The defender turns to face the attacker only when the target's move input is near
			// zero: a squared length of at most 0.1, roughly 0.32 in length.
			if (targetChar.input.move.sqrMagnitude <= 0.1f) {
				AIControlUtil.FaceToAttacker(character);
			}
			control.Stop();
			return AIGOALSTATE.COMPLETE;
		}

		targetPos = AIControlUtil.GetSutableDepencePosition(character, targetChar);
		control.MoveTarget(targetPos);
		deltaTime = 0;
		return AIGOALSTATE.INCOMPLETE;
	}
}
}
