namespace FB
{
	/// <summary>
	/// A training helper between commands: it has no evaluators and stands by until the lesson
	/// gives it a goal (AIControl then comes back here when that goal ends).
	/// </summary>
	class AIStateTraining : AIGoal
	{
		public AIStateTraining()
		{
			goalName = "AIStateTraining";
		}
	}
}
