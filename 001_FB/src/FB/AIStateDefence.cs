namespace FB
{
	/// <summary>
	/// The other team has the ball: mark, guard, steal, block, help and box out.
	/// </summary>
	class AIStateDefence : AIGoal
	{
		public AIStateDefence()
		{
			goalName = "AIStateDefence";
		}

		public override void Init(Character character)
		{
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Mark(this));
			evaluators.Add(new AIGoalEvaluator_DefStance(this));
			evaluators.Add(new AIGoalEvaluator_DefFaceup(this));
			evaluators.Add(new AIGoalEvaluator_Steal(this));
			evaluators.Add(new AIGoalEvaluator_Block(this));
			evaluators.Add(new AIGoalEvaluator_HelpTeam(this));
			evaluators.Add(new AIGoalEvaluator_BoxOut(this));
			evaluators.Add(new AIGoalEvaluator_Idle(this));
		}
	}
}
