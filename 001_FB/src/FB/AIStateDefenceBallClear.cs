namespace FB
{
	/// <summary>
	/// The other team takes the ball out in a ball clear: mark and try to steal.
	/// </summary>
	class AIStateDefenceBallClear : AIGoal
	{
		public AIStateDefenceBallClear()
		{
			goalName = "AIStateDefenceBallClear";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Mark(this));
			evaluators.Add(new AIGoalEvaluator_DefStance(this));
			evaluators.Add(new AIGoalEvaluator_Steal(this));
			evaluators.Add(new AIGoalEvaluator_Idle(this));
		}
	}
}
