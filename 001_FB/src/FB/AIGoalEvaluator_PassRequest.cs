/*
 * Offers a pass request while tryCount is positive. An unmarked character scores 80, which is
 * scaled by entry 14 of aiEvaluatorDesc as a percentage.
 */
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_PassRequest : AIGoalEvaluator
	{
		public AIGoalEvaluator_PassRequest(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.PassRequest)
		{
		}
		public override double GetDesirability(Character character)
		{
			AIControl component = character.GetComponent<AIControl>();
			return this.CalculateDesirability(character) * component.aiCoreData.aiEvaluatorDesc[14].prob / 100.0;
		}
		/// <summary>
		/// Rearms the single allowed request. AddGoal spends it, and CalculateDesirability then
		/// returns 0 until this runs again.
		/// </summary>
		public override void InitParameter()
		{
			this.tryCount = 1;
		}
		protected override double CalculateDesirability(Character character)
		{
			if (this.tryCount == 0)
			{
				return 0.0;
			}
			if (AIControlUtil.IsNoMark(character))
			{
				return 80.0;
			}
			return 0.0;
		}
		public override bool AddGoal()
		{
			this.ancestorGoal.AddSubGoal(new AIGoalPassRequest());
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			if (this.tryCount > 0)
			{
				this.tryCount--;
			}
			return true;
		}
	}
}
