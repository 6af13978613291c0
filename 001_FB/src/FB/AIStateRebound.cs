namespace FB
{
	/// <summary>
	/// A missed shot comes off the rim: take position and rebound.
	/// </summary>
	class AIStateRebound : AIGoal
	{
		public AIStateRebound()
		{
			goalName = "AIStateRebound";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Rebound(this));
			evaluators.Add(new AIGoalEvaluator_BoxOut(this));
			evaluators.Add(new AIGoalEvaluator_PreOccupyReboundPosition(this));
		}
	}
}
