/*
 * Goal that cancels the character's pending AI input on entry, then evaluates with a ball-clear
 * evaluator followed by a pass evaluator. Each evaluation first tries AIControlUtil.ProcessPass
 * and reports COMPLETE if that returns true. Otherwise the base evaluation decides. A Lua hook can
 * replace each override, and a Lua fix can run before it.
 */
using UnityEngine;

namespace FB
{
	class AIStateBallBallClear : AIGoal
	{
		private static LuaInterface.LuaFunction m_Hook_Init = null;
		private static LuaInterface.LuaFunction m_Fix_Init;
		private static LuaInterface.LuaFunction m_Hook_OnEnterGoal;
		private static LuaInterface.LuaFunction m_Fix_OnEnterGoal;
		private static LuaInterface.LuaFunction m_Hook_OnGoalEvaluation;
		private static LuaInterface.LuaFunction m_Fix_OnGoalEvaluation;

		public AIStateBallBallClear()
		{
			goalName = "AIStateBallBallClear";
		}

		public override void Init(Character character)
		{
		    if(m_Hook_Init != null)
            {
                m_Hook_Init.Call(new object[]{this, character});
                return;
            }
            
            if(m_Fix_Init != null)
            {
                m_Fix_Init.Call(new object[]{this, character});
            }
                
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_BallClear(this));
			evaluators.Add(new AIGoalEvaluator_Pass(this));	// 대응 behavior : pass, home pass
		}

		public override void OnEnterGoal()
		{
		    if(m_Hook_OnEnterGoal != null)
            {
                m_Hook_OnEnterGoal.Call(new object[]{this});
                return;
            }
            
            if(m_Fix_OnEnterGoal != null)
            {
                m_Fix_OnEnterGoal.Call(new object[]{this});
            }
                
			// The control is looked up again on entry, and the Unity null check skips cancelling
			// when the character has no AIBehaviourControl.
			control = character.GetComponent<AIBehaviourControl>();
			if(control) control.CancelInput();
		}

		public override AIGoal.AIGOALSTATE OnGoalEvaluation()
		{
		    if(m_Hook_OnGoalEvaluation != null)
            {
                return (AIGoal.AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(new object[]{this})[0];
            }
            
            if(m_Fix_OnGoalEvaluation != null)
            {
                m_Fix_OnGoalEvaluation.Call(new object[]{this});
            }
                
			// A true result ends this evaluation as COMPLETE and skips the base evaluation.
			if(AIControlUtil.ProcessPass(character, control))
			{
				return AIGoal.AIGOALSTATE.COMPLETE;
			}
			return base.OnGoalEvaluation();
		}
	}
}
