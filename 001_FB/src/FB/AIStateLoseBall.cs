namespace FB
{
	/// <summary>
	/// Nobody has the ball and it is on the floor: pick it up.
	/// </summary>
	class AIStateLoseBall : AIGoal
	{
		public AIStateLoseBall()
		{
			goalName = "AIStateLoseBall";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_PickUp(this));
			evaluators.Add(new AIGoalEvaluator_MoveForRebound(this));
		}
	}
}
