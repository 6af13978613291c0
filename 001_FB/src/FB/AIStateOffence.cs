namespace FB
{
	/// <summary>
	/// A teammate has the ball: get open, ask for it, screen and be ready for the rebound.
	/// </summary>
	class AIStateOffence : AIGoal
	{
		public AIStateOffence()
		{
			goalName = "AIStateOffence";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_PassRequest(this));
			evaluators.Add(new AIGoalEvaluator_Screen(this));
			evaluators.Add(new AIGoalEvaluator_ThreeLineMoving(this));
			evaluators.Add(new AIGoalEvaluator_KeepArea(this));
			evaluators.Add(new AIGoalEvaluator_PreOccupyReboundPosition(this));
			evaluators.Add(new AIGoalEvaluator_Position(this));
			evaluators.Add(new AIGoalEvaluator_Idle(this));
		}
	}
}
