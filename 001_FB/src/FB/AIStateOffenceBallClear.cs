namespace FB
{
	/// <summary>
	/// A teammate takes the ball out in a ball clear: stay open for the pass.
	/// </summary>
	class AIStateOffenceBallClear : AIGoal
	{
		public AIStateOffenceBallClear()
		{
			goalName = "AIStateOffenceBallClear";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_PassRequest(this));
			evaluators.Add(new AIGoalEvaluator_Position(this));
			evaluators.Add(new AIGoalEvaluator_Idle(this));
		}
	}
}
