/*
 * Rates a post-up at 70 when the character owns the ball, CheckFrontDepender holds and the
 * character stands strictly between 3 and 5 from the rim; otherwise the score is 0. The result is
 * scaled by entry 7 of aiEvaluatorDesc as a percentage.
 */
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_PostUp : AIGoalEvaluator
	{
		public AIGoalEvaluator_PostUp(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.PostUp)
		{
		}
		public override double GetDesirability(Character character)
		{
			AIControl component = character.GetComponent<AIControl>();
			return this.CalculateDesirability(character) * component.aiCoreData.aiEvaluatorDesc[7].prob / 100.0;
		}
		protected override double CalculateDesirability(Character character)
		{
			if (AIControlUtil.CheckFrontDepender(character) && Singleton<Ball>.Instance.IsOwner(character.charID))
			{
				float rimCharacterDistance = AIControlUtil.GetRimCharacterDistance(character);
				if (rimCharacterDistance > 3f && rimCharacterDistance < 5f)
				{
					return 70.0;
				}
			}
			return 0.0;
		}
		public override bool AddGoal()
		{
			this.ancestorGoal.AddSubGoal(new AIGoalPostUp());
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
	}
}
