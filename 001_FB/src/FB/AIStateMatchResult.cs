namespace FB
{
	/// <summary>
	/// The match is over: stand still.
	/// </summary>
	class AIStateMatchResult : AIGoal
	{
		public AIStateMatchResult()
		{
			goalName = "AIStateMatchResult";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Idle(this));
		}
	}
}
