/*
 * Scores moving an AI character to the spot that AIControlUtil.GetSutablePosition returns, and
 * adds an AIGoalPosition toward it. CalculateDesirability stores that spot in targetPosition on
 * every run. Outside the two lose-ball states it prefers a direct reachable move, then a one-unit
 * step toward the spot, and it scores ball owners at PG or SG lowest. AddGoal uses the stored spot
 * on its first call and recomputes it on each later call, because targetPointChanged is set after
 * the first.
 */
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_Position : AIGoalEvaluator
	{
		private Vector3 targetPosition;
		private bool targetPointChanged;
		public AIGoalEvaluator_Position(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Position)
		{
		}
		protected override double CalculateDesirability(Character character)
		{
			this.targetPosition = AIControlUtil.GetSutablePosition(this.ancestorGoal.character);
			AIControl aic = this.ancestorGoal.character.GetComponent<AIControl>();
			float distance = Vector3.Distance(VectorEx.YZero(this.targetPosition), VectorEx.YZero(character.position));
			// Already within 1 of the spot on the ground plane gives a minimal score before any
			// state checks.
			if (distance < 1f)
			{
				return 1.0;
			}
			if (aic.current.goalName == "AIStateLoseBallAir" && !AIControlUtil.Is1On1())
			{
				return this.CalculateDesirability_LoseBallAir(character);
			}
			if (aic.current.goalName == "AIStateLoseBall" && !AIControlUtil.Is1On1())
			{
				return this.CalculateDesirability_LoseBall(character);
			}
			// An owner that cannot reach the spot directly falls through to the one-step test
			// below, as does a non-owner.
			if (AIControlUtil.IsBallOwner(Singleton<Ball>.Instance, character.charID))
			{
				if (AIControlUtil.IsMovable(character, this.targetPosition))
				{
					if (character.gamePosition == Character.GamePosition.PG || character.gamePosition == Character.GamePosition.SG)
					{
						return 10.0;
					}
					return 30.0;
				}
			}
			else
			{
				if (AIControlUtil.IsMovable(character, this.targetPosition))
				{
					return 60.0;
				}
			}
			// Unit direction toward the spot on the ground plane. Adding it to the position tests
			// a point one unit away; a spot 5 ahead gives a test point 1 ahead.
			Vector3 normalized = (VectorEx.YZero(this.targetPosition) - VectorEx.YZero(character.position)).normalized;
			if (AIControlUtil.IsMovable(character, normalized + character.position))
			{
				if (character.gamePosition == Character.GamePosition.PG || character.gamePosition == Character.GamePosition.SG)
				{
					return 5.0;
				}
				return 20.0;
			}
			else
			{
				return 6.0;
			}
		}
		public override bool AddGoal()
		{
			if (this.targetPointChanged)
			{
				this.targetPosition = AIControlUtil.GetSutablePosition(this.ancestorGoal.character);
			}
			this.ancestorGoal.AddSubGoal(new AIGoalPosition(this.targetPosition));
			this.targetPointChanged = true;
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		private double CalculateDesirability_LoseBallAir(Character character)
		{
			// Only PG or SG can score here: 100 if any teammate is C, PF or SF, otherwise 0. Other
			// positions get 0.
			if (character.gamePosition == Character.GamePosition.PG || character.gamePosition == Character.GamePosition.SG)
			{
				System.Collections.Generic.List<Character> allByTeam = Character.GetAllByTeam(character.team);
				if (allByTeam == null)
				{
					return 0.0;
				}
				using (System.Collections.Generic.List<Character>.Enumerator enumerator = allByTeam.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Character teammate = enumerator.Current;
						if (!(teammate == character))
						{
							if (teammate.gamePosition == Character.GamePosition.C || teammate.gamePosition == Character.GamePosition.PF || teammate.gamePosition == Character.GamePosition.SF)
							{
								return 100.0;
							}
						}
					}
				}
			}
			return 0.0;
		}
		private double CalculateDesirability_LoseBall(Character character)
		{
			// The score is 30 when the character is more than 4 from the ball on the ground plane,
			// and 0 when closer.
			if (Vector3.Distance(VectorEx.YZero(character.position), VectorEx.YZero(Singleton<Ball>.Instance.position)) > 4f)
			{
				return 30.0;
			}
			return 0.0;
		}
	}
}
