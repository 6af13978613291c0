/*
 * Scores how much an AI character wants to pass, and picks the receiver that AddGoal later hands
 * to AIGoalPass. GetDesirability treats the prob of entry 6 in aiEvaluatorDesc as a percentage of
 * the raw score, so a prob of 50 halves it. CalculateDesirability branches on the ancestor
 * character's current state name. One branch rates a pass by game position; the other rates a
 * clear-out pass by comparing rim distances with rimThreeLineDistance. The target field is shared
 * state: CalculateDesirability clears it and the branches may fill it, so AddGoal must run after
 * an evaluation.
 */
using System.Collections.Generic;
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_Pass : AIGoalEvaluator
	{
		private Character target;
		/// <summary>
		/// Reference distance from the rim; BallClear scoring measures each player's gap to this
		/// value.
		/// </summary>
		private float rimThreeLineDistance = 8f;
		public AIGoalEvaluator_Pass(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Pass)
		{
		}
		public override double GetDesirability(Character character)
		{
			AIControl component = character.GetComponent<AIControl>();
			return this.CalculateDesirability(character) * component.aiCoreData.aiEvaluatorDesc[6].prob / 100.0;
		}
		protected override double CalculateDesirability(Character character)
		{
			// Cleared first so that a receiver from an earlier evaluation is not passed on when
			// this evaluation finds none.
			this.target = null;
			// This is float 0.01 widened to double. It is kept when the state name matches neither
			// branch, giving a tiny but nonzero score.
			double result = 0.00999999977648258;
			if (AIControlUtil.Is1On1())
			{
				return 0.0;
			}
			AIControl component = this.ancestorGoal.character.GetComponent<AIControl>();
			if (component.current.goalName == "AIStateBall")
			{
				result = (double)this.CalculateDesirability_Ball(character);
			}
			else
			{
				if (component.current.goalName == "AIStateBallBallClear")
				{
					result = this.CalculateDesirability_BallClear(character);
				}
			}
			// A branch that found nothing returns 0, which is lifted to 1 so passing stays a low
			// option; only the 1-on-1 check returns 0.
			if (result == 0.0)
			{
				result = 1.0;
			}
			return result;
		}
		public override bool AddGoal()
		{
			// target is whatever the last CalculateDesirability left, which can be null when the
			// chosen branch set none.
			this.ancestorGoal.AddSubGoal(new AIGoalPass(this.target));
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		private double CalculateDesirability_Ball(Character character)
		{
			float result = 0f;
			switch (character.gamePosition)
			{
			case Character.GamePosition.PG:
			case Character.GamePosition.SG:
				result = this.GetGuardPassProb(character);
				break;
			case Character.GamePosition.C:
				result = this.GetCenterPassProb(character);
				break;
			case Character.GamePosition.PF:
			case Character.GamePosition.SF:
				result = this.GetForwardPassProb(character);
				break;
			}
			return (double)result;
		}
		private double CalculateDesirability_BallClear(Character character)
		{
			List<Character> allByTeam = Character.GetAllByTeam(character.team);
			if (allByTeam == null)
			{
				return 0.0;
			}
			float rimCharacterDistance = AIControlUtil.GetRimCharacterDistance(character);
			float distance = Mathf.Abs(this.rimThreeLineDistance - rimCharacterDistance);
			// The character stands near the reference line, at a rim distance between 7 and 9. It
			// scores 10 if CheckInRangeDepender reports a hit within 1, otherwise 1, and no target
			// is set.
			if (distance < 1f)
			{
				if (AIControlUtil.CheckInRangeDepender(character, 1f))
				{
					return 10.0;
				}
				return 1.0;
			}
			else
			{
				Character receiver = null;
				float bestScore = 0f;
				// Teammates are scored only when this character is within 2 of the rim. A teammate
				// 6 from the rim is 2 off the line and scores 50; one at 7.8 scores 100. Strict >
				// keeps the first of equal scores.
				if (rimCharacterDistance < 2f)
				{
					using (List<Character>.Enumerator enumerator = allByTeam.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							Character current = enumerator.Current;
							float score = 0f;
							if (!(current == character))
							{
								float currentRimDistance = AIControlUtil.GetRimCharacterDistance(current);
								distance = Mathf.Abs(this.rimThreeLineDistance - currentRimDistance);
								if (distance < 0.5f)
								{
									score = 100f;
								}
								else if (distance < 3.5f)
								{
									score = 50f;
								}
								if (score > bestScore)
								{
									bestScore = score;
									receiver = current;
								}
							}
						}
					}
				}
				this.target = receiver;
				// If no teammate is near the line, the first teammate farther than 2 from this
				// character is chosen for 30. Otherwise bestScore is returned, which is 0 when the
				// rim distance is 2 or more.
				if (bestScore == 0f && rimCharacterDistance < 2f)
				{
					foreach (Character current in allByTeam)
					{
						if (!(current == character))
						{
							distance = AIControlUtil.GetDistance(character, current);
							if (distance > 2f)
							{
								this.target = current;
								return 30.0;
							}
						}
					}
				}
				return (double)bestScore;
			}
		}
		private float GetGuardPassProb(Character character)
		{
			List<Character> allByTeam = Character.GetAllByTeam(character.team);
			if (allByTeam == null)
			{
				return 0f;
			}
			// With a front defender, the receiver is the farthest teammate for whom
			// CheckInRangeDepender with 1.5 is false. If there is none, the method falls through
			// to 1.
			if (AIControlUtil.CheckFrontDepender(character))
			{
				Character receiver = null;
				float maxDistance = 0f;
				using (List<Character>.Enumerator enumerator = allByTeam.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Character current = enumerator.Current;
						if (!(current == character))
						{
							if (!AIControlUtil.CheckInRangeDepender(current, 1.5f))
							{
								float distance = AIControlUtil.GetDistance(character, current);
								if (distance > maxDistance)
								{
									receiver = current;
									maxDistance = distance;
								}
							}
						}
					}
				}
				if (receiver)
				{
					this.target = receiver;
					return 100f;
				}
			}
			else
			{
				// With no front defender, the score is 80 in the center area with a
				// CheckInRangeDepender hit within 2, and otherwise 1.
				if (AIControlUtil.IsCenterArea(character) && AIControlUtil.CheckInRangeDepender(character, 2f))
				{
					return 80f;
				}
			}
			return 1f;
		}
		/// <summary>
		/// Both position-specific entry points delegate to GetGuardPassProb, so C, PF and SF score
		/// exactly like PG and SG.
		/// </summary>
		private float GetCenterPassProb(Character character)
		{
			return this.GetGuardPassProb(character);
		}
		private float GetForwardPassProb(Character character)
		{
			return this.GetGuardPassProb(character);
		}
	}
}
