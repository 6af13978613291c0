namespace FB
{
	/// <summary>
	/// Nothing to do (the ball owner in AttackReady, a violation): stand still.
	/// </summary>
	class AIStateIdle : AIGoal
	{
		public AIStateIdle()
		{
			goalName = "AIStateIdle";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Idle(this));
		}
	}
}
