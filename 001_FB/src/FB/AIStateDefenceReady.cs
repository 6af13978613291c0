namespace FB
{
	/// <summary>
	/// AttackReady without the ball: go to the defence position and take a man.
	/// </summary>
	class AIStateDefenceReady : AIGoal
	{
		public AIStateDefenceReady()
		{
			goalName = "AIStateDefenceReady";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Position(this));
			evaluators.Add(new AIGoalEvaluator_Mark(this));
		}
	}
}
