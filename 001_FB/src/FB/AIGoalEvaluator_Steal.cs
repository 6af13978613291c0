/*
 * Scores a steal by predicting where the ball will be when the steal animation reaches its
 * "ball_in" event, then testing whether that point lies within the character's reach. Stealable
 * handles the attacker check, the animation timing and the ball prediction. Determine checks the
 * ball owner and does the geometric test. CalculateDesirability turns the result into 0, 45 or 80,
 * and GetDesirability scales that by entry 22's prob percentage. Lua hooks replace each method's
 * result; fixes run before the C# body.
 */
using System;
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_Steal : AIGoalEvaluator
	{
		private static LuaInterface.LuaFunction m_Hook_GetDesirability = null;
		private static LuaInterface.LuaFunction m_Fix_GetDesirability;
		private static LuaInterface.LuaFunction m_Hook_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Fix_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Hook_AddGoal;
		private static LuaInterface.LuaFunction m_Fix_AddGoal;
		private static LuaInterface.LuaFunction m_Hook_Stealable_1;
		private static LuaInterface.LuaFunction m_Fix_Stealable_1;
		private static LuaInterface.LuaFunction m_Hook_Determine;
		private static LuaInterface.LuaFunction m_Fix_Determine;
		/// <summary>
		/// Set on each Stealable call from the current move input, and used to pick which steal
		/// animation supplies the timing.
		/// </summary>
		private bool movingForward;
		public AIGoalEvaluator_Steal(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Steal)
		{
		}
		[LuaInterface.NoToLua]
		public override double GetDesirability(Character character)
		{
			if (m_Hook_GetDesirability != null)
			{
				return Convert.ToDouble(m_Hook_GetDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_GetDesirability != null)
			{
				m_Fix_GetDesirability.Call(new object[] { this, character });
			}
			return this.CalculateDesirability(character) * character.GetComponent<AIControl>().aiCoreData.aiEvaluatorDesc[22].prob / 100.0;
		}
		protected override double CalculateDesirability(Character character)
		{
			if (m_Hook_CalculateDesirability != null)
			{
				return Convert.ToDouble(m_Hook_CalculateDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_CalculateDesirability != null)
			{
				m_Fix_CalculateDesirability.Call(new object[] { this, character });
			}
			if (this.Stealable())
			{
				// A blockable situation scores 0 even when a steal is possible. Otherwise the
				// score is 45 when the character is more than 5 from the rim, and 80 at 5 or
				// closer.
				if (AIControlUtil.Blockable(this.ancestorGoal.character))
				{
					return 0.0;
				}
				float rimCharacterDistance = AIControlUtil.GetRimCharacterDistance(character);
				if (rimCharacterDistance > 5f)
				{
					return 45.0;
				}
				return 80.0;
			}
			else
			{
				return 0.0;
			}
		}
		[LuaInterface.NoToLua]
		public override bool AddGoal()
		{
			if (m_Hook_AddGoal != null)
			{
				return Convert.ToBoolean(m_Hook_AddGoal.Call(new object[] { this })[0]);
			}
			if (m_Fix_AddGoal != null)
			{
				m_Fix_AddGoal.Call(new object[] { this });
			}
			this.ancestorGoal.AddSubGoal(new AIGoalSteal());
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		private bool Stealable()
		{
			if (m_Hook_Stealable_1 != null)
			{
				return Convert.ToBoolean(m_Hook_Stealable_1.Call(new object[] { this })[0]);
			}
			if (m_Fix_Stealable_1 != null)
			{
				m_Fix_Stealable_1.Call(new object[] { this });
			}
			Character attacker = Character.GetAttacker();
			if (attacker == null)
			{
				return false;
			}
			if (!AIControlUtil.CheckFrontBallOffender(this.ancestorGoal.character))
			{
				return false;
			}
			// Move input with a squared length above 0.1 (a length above about 0.32) counts as
			// moving forward and selects the "steal_forward" clip.
			this.movingForward = (this.ancestorGoal.character.input.move.sqrMagnitude > 0.1f);
			string name = (!this.movingForward) ? "steal" : "steal_forward";
			CharacterAnimation.Event event2 = CharacterAnimation.Find(this.ancestorGoal.character.table.bodyShape, name).FindEvent("ball_in");
			// Predicts the ball at the moment the clip's ball_in event fires. It then converts
			// that point into the character's local frame so it can be compared with the event's
			// root and ball offsets.
			Vector3 ballPositionPublic = Singleton<Ball>.Instance.PredictPosition(this.ancestorGoal.character.state.time + event2.time, false);
			ballPositionPublic = VectorEx.WorldToLocalPoint(this.ancestorGoal.character.state.position, this.ancestorGoal.character.state.yaw, ballPositionPublic);
			Vector3 rootPosition = event2.rootPosition;
			Vector3 hand = rootPosition + event2.ballPosition;
			Vector3 vector = Vector3.zero;
			return this.Determine(rootPosition, hand, ballPositionPublic, ref vector);
		}
		private bool Determine(Vector3 root, Vector3 hand, Vector3 ballPos, ref Vector3 ballVelocity)
		{
			if (m_Hook_Determine != null)
			{
				object[] result = m_Hook_Determine.Call(new object[] { this, root, hand, ballPos });
				// Only the hook path writes ballVelocity, taking it from the hook's second return
				// value; the C# path leaves it unchanged.
				ballVelocity = (Vector3)result[1];
				return Convert.ToBoolean(result[0]);
			}
			if (m_Fix_Determine != null)
			{
				m_Fix_Determine.Call(new object[] { this, root, hand, ballPos });
			}
			Character owner = Singleton<Ball>.Instance.owner;
			if (owner == null)
			{
				return false;
			}
			if (owner.team == this.ancestorGoal.character.team)
			{
				return false;
			}
			// A steal is only possible against an opposing owner whose behaviour is Dribble, Keep,
			// Spinmove, Crossover or Postup.
			if (owner.state.behaviour != CharacterBehaviour.ID.Dribble && owner.state.behaviour != CharacterBehaviour.ID.Keep && owner.state.behaviour != CharacterBehaviour.ID.Spinmove && owner.state.behaviour != CharacterBehaviour.ID.Crossover && owner.state.behaviour != CharacterBehaviour.ID.Postup)
			{
				return false;
			}
			// Raising the root to the hand's height makes the capsule run level from root to hand,
			// with radius AIConstant.CharacterCapsuleRadius. The test therefore measures
			// horizontal reach at hand height.
			root.y = hand.y;
			float distance = 0f;
			return Math3d.CapsulePointIntersectionWithCapsuleEndPoints(root, hand, AIConstant.CharacterCapsuleRadius, ballPos, ref distance);
		}
	}
}
