/*
 * Rates going for the ball without any prob scaling. The teammate nearest the ball on the ground
 * plane scores highest; the others score by position and distance.
 */
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_PickUp : AIGoalEvaluator
	{
		public AIGoalEvaluator_PickUp(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Pickup)
		{
		}
		public override double GetDesirability(Character character)
		{
			AIControl component = character.GetComponent<AIControl>();
			return this.CalculateDesirability(character);
		}
		protected override double CalculateDesirability(Character character)
		{
			float ballDistance = Vector3.Distance(character.position, VectorEx.YZero(Singleton<Ball>.Instance.position));
			Character nearest = null;
			// Starting at 100 means no character more than 100 away is counted. The loop includes
			// this character itself, since it shares its own team.
			float minDistance = 100f;
			using (System.Collections.Generic.List<Character>.Enumerator enumerator = Character.GetAll().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Character current = enumerator.Current;
					if (character.team == current.team)
					{
						float distance = Vector3.Distance(VectorEx.YZero(current.position), VectorEx.YZero(Singleton<Ball>.Instance.position));
						if (distance < minDistance)
						{
							minDistance = distance;
							nearest = current;
						}
					}
				}
			}
			if (nearest == character)
			{
				return 88.0;
			}
			// Tests the ancestor goal's character for position C, not the argument.
			if (this.ancestorGoal.character.gamePosition == Character.GamePosition.C)
			{
				return 10.0;
			}
			// Ball more than 4 away: the score is 32 if GetMinBallCharacterDistance exceeds 4,
			// else 2. A ball within 4 gives 80.
			if (ballDistance > 4f)
			{
				minDistance = AIControlUtil.GetMinBallCharacterDistance();
				if (minDistance > 4f)
				{
					return 32.0;
				}
				return 2.0;
			}
			else
			{
				return 80.0;
			}
		}
		public override bool AddGoal()
		{
			this.ancestorGoal.AddSubGoal(new AIGoalPickUp());
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
	}
}
