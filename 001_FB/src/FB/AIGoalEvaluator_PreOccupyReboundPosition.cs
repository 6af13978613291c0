/*
 * Scores taking a rebound position and adds a sub-goal toward a fixed point. The point comes from
 * the court map for position C and is read once in the constructor. Every character using one
 * instance of this evaluator is therefore sent to the same spot for that instance's lifetime.
 */
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_PreOccupyReboundPosition : AIGoalEvaluator
	{
		private CourtMapInfo info;
		private Vector3 targetPoint;
		public AIGoalEvaluator_PreOccupyReboundPosition(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.PreOccupyReboundPosition)
		{
			this.info = AIDataWarehouse.Instance.GetCourtMapByGamePosition(Character.GamePosition.C);
			this.targetPoint = this.info.GetSuitablePosition();
		}
		protected override double CalculateDesirability(Character character)
		{
			// Checked first, so a Blockable character gets 20 even in a 1-on-1 game.
			if (AIControlUtil.Blockable(character))
			{
				return 20.0;
			}
			if (AIControlUtil.Is1On1())
			{
				return 100.0;
			}
			if (character.gamePosition == Character.GamePosition.C)
			{
				return 95.0;
			}
			float rimCharacterDistance = AIControlUtil.GetRimCharacterDistance(character);
			if (rimCharacterDistance < 4f)
			{
				return 90.0;
			}
			return 1.0;
		}
		public override bool AddGoal()
		{
			this.ancestorGoal.AddSubGoal(new AIGoalPreOccupyReboundPositionepArea(this.targetPoint));
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return false;
		}
	}
}
