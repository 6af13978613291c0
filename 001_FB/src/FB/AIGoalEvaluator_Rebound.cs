/*
 * Scores a rebound attempt from the ball's current shot state, with no prob scaling.
 * CalculateDesirability gives 50 only under four conditions: the ball is at least 2 high and
 * within 3 on the ground plane, it is in a shot, its animation marks it as not going in, and the
 * character's fsm has a Rebound component. Two private helpers apply stricter timing and height
 * tests to the same ball state.
 */
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_Rebound : AIGoalEvaluator
	{
		public AIGoalEvaluator_Rebound(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Rebound)
		{
		}
		public override double GetDesirability(Character character)
		{
			if (character == null)
			{
				return 0.0;
			}
			return this.CalculateDesirability(character);
		}
		protected override double CalculateDesirability(Character character)
		{
			// The cheap position tests run before the ball animation is looked up.
			if (Singleton<Ball>.Instance.position.y < 2.0 || Vector3.Distance(VectorEx.YZero(Singleton<Ball>.Instance.position), VectorEx.YZero(character.position)) > 3f)
			{
				return 0.0;
			}
			BallState state = Singleton<Ball>.Instance.state;
			BallAnimation ballAnimation = (state == null) ? null : BallAnimation.Find(state.animation);
			if (state == null || ballAnimation == null)
			{
				return 0.0;
			}
			if (state.behaviour != BallBehaviour.ID.SHOOT)
			{
				return 0.0;
			}
			if (ballAnimation.goalIn)
			{
				return 0.0;
			}
			if (character.fsm.GetComponent<Rebound>() == null)
			{
				return 0.0;
			}
			return 50.0;
		}
		public override bool AddGoal()
		{
			this.ancestorGoal.AddSubGoal(new AIGoalRebound());
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		private bool CanKnifeRebound(Character character)
		{
			BallState state = Singleton<Ball>.Instance.state;
			BallAnimation ballAnimation = BallAnimation.Find(state.animation);
			if (state == null || ballAnimation == null)
			{
				return false;
			}
			if (state.behaviour != BallBehaviour.ID.SHOOT)
			{
				return false;
			}
			if (ballAnimation.goalIn)
			{
				return false;
			}
			if (ballAnimation.FindEventLast("RimCollision") == null)
			{
				return false;
			}
			// The rim contact time is state.time plus the offset of the last RimCollision event,
			// and the window opens REBOUND_KNIFE_REBOUND_BIOS earlier. With state.time 10 and an
			// event at 1.2, rimTime is 11.2, and GameTime.local must lie in the window ending at
			// 11.2.
			float rimTime = state.time + ballAnimation.FindEventLast("RimCollision").time;
			if (GameTime.local < rimTime - AIConstant.REBOUND_KNIFE_REBOUND_BIOS || GameTime.local > rimTime)
			{
				return false;
			}
			// The rim must also be within reboundHandRange of the character on the ground plane.
			return Vector3.Distance(VectorEx.YZero(Singleton<Stage>.Instance.rim.position), VectorEx.YZero(character.position)) <= character.table.legacyStat.reboundHandRange;
		}
		private float CalculateDesirability_LoseBall(Character character)
		{
			BallState state = Singleton<Ball>.Instance.state;
			BallAnimation ballAnimation = BallAnimation.Find(state.animation);
			if (state == null || ballAnimation == null)
			{
				return 0f;
			}
			if (state.behaviour != BallBehaviour.ID.SHOOT)
			{
				return 0f;
			}
			if (ballAnimation.goalIn)
			{
				return 0f;
			}
			// Scoring 100 needs the ball within 1 horizontally and at least 2.8 high.
			if (Vector3.Distance(VectorEx.YZero(character.position), VectorEx.YZero(Singleton<Ball>.Instance.position)) > 1f)
			{
				return 0f;
			}
			if (Singleton<Ball>.Instance.position.y < 2.8)
			{
				return 0f;
			}
			return 100f;
		}
	}
}
