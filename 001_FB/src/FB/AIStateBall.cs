namespace FB
{
	/// <summary>
	/// Ball-handler goal. Its evaluator set depends on game mode, gamePosition and
	/// virtualGamePosition.
	/// </summary>
	class AIStateBall : AIGoal
	{
		private static LuaInterface.LuaFunction m_Hook_Init = null;
		private static LuaInterface.LuaFunction m_Fix_Init;
		private static LuaInterface.LuaFunction m_Hook_OnGoalEvaluation;
		private static LuaInterface.LuaFunction m_Fix_OnGoalEvaluation;

		public AIStateBall()
		{
			goalName = "AIStateBall";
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

			// Pass is left out in one-on-one games.
			if(AIControlUtil.Is1On1() == false)
				evaluators.Add(new AIGoalEvaluator_Pass(this));	// 대응 behavior : pass, home pass 제외 (+ 우선순위는 최하위)
			evaluators.Add(new AIGoalEvaluator_Position(this));
			evaluators.Add(new AIGoalEvaluator_ShootFake(this));		// ***** ShootFake
			evaluators.Add(new AIGoalEvaluator_AttackTimeOut(this));
			evaluators.Add(new AIGoalEvaluator_Idle(this));
			// gamePosition decides post-up (C, SF, PF) and, outside one-on-one, C's center-area
			// play. virtualGamePosition separately adds face-up for SF and PG, so one character
			// can get both post-up and face-up.
			switch(character.gamePosition)
            {
            case Character.GamePosition.C:
                evaluators.Add(new AIGoalEvaluator_PostUp(this));	// ***** PostUp behavior
                if(AIControlUtil.Is1On1() == false)
					evaluators.Add(new AIGoalEvaluator_CenterAreaPlay(this));
				break;
            case Character.GamePosition.SF:
				evaluators.Add(new AIGoalEvaluator_PostUp(this));	// ***** PostUp
				break;
			case Character.GamePosition.PF:
                    evaluators.Add(new AIGoalEvaluator_PostUp(this));	// ***** PostUp behavior
                break;
			}
			switch(character.virtualGamePosition)
			{
			case Character.GamePosition.SF:
			case Character.GamePosition.PG:
				evaluators.Add(new AIGoalEvaluator_Faceup(this));
				break;
			}
			evaluators.Add(new AIGoalEvaluator_InsideDunk(this));		// ***** InsideDunk behavior (layup 이 있을 경우는 dunk 를 하지 않도록 하기 위해서
			evaluators.Add(new AIGoalEvaluator_Layup(this));			// ***** Layup behavior
			evaluators.Add(new AIGoalEvaluator_NoMark(this));			// ***** NoMark behavior ( 자신에게 대응하는 수비가 없을 때, 가장 가까운 dribble 거리 안에 있는 가드에게 딱붙는 등의 behavior )
			evaluators.Add(new AIGoalEvaluator_Dribble(this));			// ***** Dribble behavior
			evaluators.Add(new AIGoalEvaluator_InsideShoot(this));		// ***** InsideShoot behavior ( layup 범위 이내의 random shoot, post up 에서 fade away 하는 2차 shoot script 보다 우선하도록 )
			evaluators.Add(new AIGoalEvaluator_3PtsShoot(this));		// ***** 3PtsShoot
			evaluators.Add(new AIGoalEvaluator_MiddleShoot(this));		// ***** MiddleShoot
			evaluators.Add(new AIGoalEvaluateDodge(this));	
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
                
			// A pending pass is handled before any evaluator runs. When it goes through, the goal
			// completes without evaluation this tick.
			if(AIControlUtil.ProcessPass(character, control))
			{
				return AIGoal.AIGOALSTATE.COMPLETE;
			}
			return base.OnGoalEvaluation();
		}
	}
}
