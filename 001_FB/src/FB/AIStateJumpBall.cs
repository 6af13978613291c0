namespace FB
{
	/// <summary>
	/// The tip-off: contest the ball or wait in position.
	/// </summary>
	class AIStateJumpBall : AIGoal
	{
		public AIStateJumpBall()
		{
			goalName = "AIStateJumpBall";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Rebound(this));
			evaluators.Add(new AIGoalEvaluator_Position(this));
		}
	}
}
