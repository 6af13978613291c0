/*
 * Starts a post-up fadeaway shot that turns the character to face the rim and releases the ball at
 * the clip's "ball_out" event. CanBehaviour allows it only when move input points backward from
 * the rim inside the correct area. CalculateProbability turns two applied stats into the shot
 * percentage. The multiplayer path writes the release data into the character state and sends it
 * on the client channel, while the single-player path sends a ShootRequest directly. Both paths
 * pick the hand clip the same way and finish with NotifyStateChanged.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace FB
{
	[System.Diagnostics.DebuggerNonUserCode]
	public class PostupFadeaway : CharacterBehaviour
	{
		const float min_Range = 2.0f;
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.PostupFadeaway; }
		}
		
		public override bool CanBehaviour()
		{
			return this.character.input.isMoveInputBackwardToRim &&
				IsWithinCorrectArea();
		}
		
		protected override float CalculateProbability() 
		{
			// Both applied stats default to 0 when absent and are passed to GetShootPercent
			// together with this behaviour's ID.
			float prbAB = character.GetApplySpecificStat(MentorBehaviour.ID.PostupFadeawayshotPrb, 0.0f);
			float absAB = character.GetApplySpecificStat(MentorBehaviour.ID.PostupFadeawayshotAbs, 0.0f);
			float probability = this.stat.GetShootPercent(charBehavID, prbAB, absAB);
			return probability;
		}
		
		public override void ProcessMultiBehaviour()
		{
			
			string animName = "fadeaway_lhand";
			//RIGHT === TRUE
			var vec = (rim.position - position);
			// Signed angle between the flat rim direction and the current facing; a negative angle
			// selects the right-hand clip, and zero or positive selects the left-hand one.
			float angle = VectorEx.SignedAngle(VectorEx.YZero(vec), VectorEx.FromYaw(this.state.yaw), Vector3.up);
			bool bRight = (angle < 0);
			animName = bRight ? "fadeaway_rhand" : "fadeaway_lhand";
			// The new yaw faces the rim, so the release point below is computed in that frame
			// rather than in the old facing.
			float yaw = VectorEx.Yaw(rim.position - position);
			var ev_skill = AnimEvent(animName, "ball_out");
			// Root plus ball offset at release is local to the clip; LocalToWorldPoint places it
			// around the flattened position with the new yaw.
			Vector3 shootPos = ev_skill.rootPosition + ev_skill.ballPosition;
			shootPos = VectorEx.LocalToWorldPoint(VectorEx.YZero(position), yaw, shootPos);
			bool bThreePoint = this.character.IsThreePoint();
			this.state.isLongPass = bThreePoint;
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(position);
			state.yaw = yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = 0;
			state.shootmarked = stat.shootMarked;
			state.ballPos = shootPos;
			state.shootfutureposition = (Vec3)AnimationInventory.GetWorldPosWithScale(position, ev_skill.rootPosition, yaw, new Vector3(1f, 1f, 1f));
			state.mecanim = animName;
			state.charanim = animName;
			state.targetPosition = this.GetMoveStopPosition();
			character.CharacterStop(character.transform.position);
			// Ball-out time is kept both as a clip offset and as an absolute time from
			// GameTime.local, so a time of 10.0 and an event at 0.4 give 10.4.
			character.m_fBallOutTime = ev_skill.time;
			character.m_fRealBallOutTime = GameTime.local + ev_skill.time;
			character.m_fStartShootingTime = GameTime.local;
			// The state goes to the character's client channel before the general change
			// notification.
			Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
			NotifyStateChanged();
		}
		
		public override void ProcessSingleBehaviour()
		{
			string animName = "fadeaway_lhand";
			//RIGHT === TRUE
			var vec = (rim.position - position);
			float angle = VectorEx.SignedAngle(VectorEx.YZero(vec), VectorEx.FromYaw(this.state.yaw), Vector3.up);
			bool bRight = (angle < 0);
			animName = bRight ? "fadeaway_rhand" : "fadeaway_lhand";
			float yaw = VectorEx.Yaw(rim.position - position);
			var ev_skill = AnimEvent(animName, "ball_out");
			Vector3 shootPos = ev_skill.rootPosition + ev_skill.ballPosition;
			shootPos = VectorEx.LocalToWorldPoint(VectorEx.YZero(position), yaw, shootPos);
			BallBehaviour.Type type = BallBehaviour.Type.FADEAWAY;
			// The long-shot flag comes from the three-point line test on the flattened position,
			// while the multiplayer path uses IsThreePoint instead.
			bool isLongShot = !Singleton<Stage>.Instance.IsInsideThreePointLine(VectorEx.YZero(position));
			SendShootRequest(true, new ShootRequest(type, ev_skill.time, isLongShot, shootPos, 0), new BallAnimationSearch(this.position));
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(position);
			state.yaw = yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = animName;
			state.charanim = animName;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = 0;
			state.targetPosition = this.GetMoveStopPosition();
			NotifyStateChanged();
		}
	}
}
