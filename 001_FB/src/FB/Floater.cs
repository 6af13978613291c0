/*
 * Runs the floater shot toward the rim. CanBehaviour admits it from movement toward the rim,
 * CalculateProbability combines the floater mentor stats, and the process methods compute the
 * release point from the "ball_out" event of the "floater" animation. Multi play publishes the
 * state through NotifyStateChanged with the animation names cleared, then sends it immediately
 * with the names. Single play sends a range-shot request and notifies. Lua hook and fix pairs can
 * replace or precede each override.
 */
namespace FB {
	using UnityEngine;
	using System;
	using Newtonsoft.Json;
	using LuaInterface;

	public class Floater : CharacterBehaviour {
		private static LuaFunction m_Hook_CanBehaviour = null;
		private static LuaFunction m_Fix_CanBehaviour;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaFunction m_Hook_CalculateProbability;
		private static LuaFunction m_Fix_CalculateProbability;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;

		public override CharacterBehaviour.ID charBehavID {
			get {
				return CharacterBehaviour.ID.Floater;
			}
		}

		public float minDistance = 3.5f;
		public float maxDistance = 6.75f;

		public override bool CanBehaviour() {
			if (m_Hook_CanBehaviour != null) {
				return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null) {
				m_Fix_CanBehaviour.Call(this);
			}

			// Input with a squared magnitude below 0.1, which is a length under about 0.32, counts
			// as no movement.
			if (moveInput.sqrMagnitude < 0.1f)
				return false;

			// The direction to the rim is flattened to the ground plane. A move input more than
			// Define.ANGLE degrees away from it rejects the floater.
			Vector3 ballOwnerDirection = rim.position.YZero() - position.YZero();
			float angle = Vector3.Angle(moveInput, ballOwnerDirection);
			if (angle > Define.ANGLE)
				return false;

			// A character whose previous behaviour was Keep cannot start a floater.
			if (prevState.behaviour == ID.Keep)
				return false;

			return IsWithinCorrectArea();
		}

		public override void ProcessMultiBehaviour() {
			if (m_Hook_ProcessMultiBehaviour != null) {
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null) {
				m_Fix_ProcessMultiBehaviour.Call(this);
			}

			// This local hides the position member, so the rest of this method uses the
			// transform's position.
			Vector3 position = transform.position;
			string mecanimName = "floater";
			string categoryName = "floater";
			float yaw = (rim.position - position).Yaw();
			bool isThreePoint = character.IsThreePoint();
			state.isLongPass = isThreePoint;

			CharacterAnimation.Event animEvent =  AnimEvent(categoryName, "ball_out");
			// The event's root and ball offsets are local to the animation. Adding them and
			// rotating by yaw around the ground-level position gives the world release point.
			Vector3 ballOutPosition = animEvent.rootPosition + animEvent.ballPosition;
			ballOutPosition = (position.YZero()).LocalToWorldPoint(yaw, ballOutPosition);

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = transform.position.YZero();
			state.yaw = yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = mecanimName;
			state.charanim = categoryName;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = 0;
			state.shootmarked = this.stat.shootMarked;
			state.ballPos = ballOutPosition;
			state.targetPosition = this.GetMoveStopPosition();
			// The predicted landing root comes from the event's root offset alone at unit scale.
			state.shootfutureposition = AnimationInventory.GetWorldPosWithScale(position, animEvent.rootPosition, yaw, Vector3.one);

			// The ball-out time is read straight from the animation event.
			character.m_fBallOutTime = animEvent.time;

			character.m_fStartShootingTime = GameTime.local;

			// The names are cleared for the notification and restored before the immediate send.
			state.mecanim = null;
			state.charanim = null;
			NotifyStateChanged(true);

			state.mecanim = mecanimName;
			state.charanim = categoryName;
			character.SendCharacterStateImmediately(state);
		}

		protected override float CalculateProbability() {
			if (m_Hook_CalculateProbability != null) {
				return Convert.ToSingle(m_Hook_CalculateProbability.Call(this)[0]);
			}
			if (m_Fix_CalculateProbability != null) {
				m_Fix_CalculateProbability.Call(this);
			}

			float shotratio = 0.0f;
			{
				shotratio = character.GetApplySpecificStat(MentorBehaviour.ID.FloatershotPrb);
			}

			float shooting = 0.0f;
			{
				shooting = character.GetApplySpecificStat(MentorBehaviour.ID.FloatershotAbs);
			}
			// FloatershotPrb and FloatershotAbs are read on every call and passed with the
			// behaviour ID to GetShootPercent.
			float percent = stat.GetShootPercent(this.charBehavID, shotratio, shooting);

			return percent;
		}

		public override void ProcessSingleBehaviour() {
			if (m_Hook_ProcessSingleBehaviour != null) {
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessSingleBehaviour != null) {
				m_Fix_ProcessSingleBehaviour.Call(this);
			}

			string mecanimName = "floater";
			string categoryName = "floater";
			float yaw = (rim.position - position).Yaw();

			CharacterAnimation.Event animEvent = AnimEvent(categoryName, "ball_out");

			Vector3 ballOutPosition = animEvent.rootPosition + animEvent.ballPosition;
			ballOutPosition = (position.YZero()).LocalToWorldPoint(yaw, ballOutPosition);

			// The cancel time is 0, and a shooter outside the three-point line at ground level
			// counts as a three-point attempt.
			SendShootRequest(
				true,
				new CharacterBehaviour.ShootRequest(
					BallBehaviour.Type.RANGE_SHOOT,
					animEvent.time,
					!Singleton<Stage>.Instance.IsInsideThreePointLine(position.YZero()),
					ballOutPosition,
					0
				),
				new CharacterBehaviour.BallAnimationSearch(ballOutPosition)
			);

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position.YZero();
			state.yaw = yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = mecanimName;
			state.charanim = categoryName;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = 0;
			state.targetPosition = this.GetMoveStopPosition();

			// Unlike multi play, the names stay set during the notification and no immediate send
			// follows.
			NotifyStateChanged(false);
		}
	}
}
