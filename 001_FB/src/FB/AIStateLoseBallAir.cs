namespace FB
{
	/// <summary>
	/// The ball is loose in the air: box out and go for the rebound.
	/// </summary>
	class AIStateLoseBallAir : AIGoal
	{
		public AIStateLoseBallAir()
		{
			goalName = "AIStateLoseBallAir";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Rebound(this));
			evaluators.Add(new AIGoalEvaluator_BoxOut(this));
			evaluators.Add(new AIGoalEvaluator_MoveForRebound(this));
		}
	}
}
