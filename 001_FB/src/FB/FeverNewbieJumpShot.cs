/*
 * Runs a jump shot for the ball owner on the server. CanBehaviour requires the server, ball
 * ownership, a game behaviour other than BallClear and the area check. StartFeverNewbieJumpShot
 * picks a left or right animation by comparing the facing with the direction to the rim, fills the
 * shared character state, then either sends a shoot request (single play) or publishes the state
 * (multiplayer). OnAnimEnd then moves to Dribble or CharacterMove depending on who holds the ball.
 */
using UnityEngine;

namespace FB
{
	public class FeverNewbieJumpShot : CharacterBehaviour
	{
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.FeverNewbieJumpShot; }
		}

		public override bool CanBehaviour()
		{
			if (!server) return false;
			if (!ball.IsOwner(character.charID)) return false;
			if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear) return false;

			return IsWithinCorrectArea();
		}

		/// <summary>
		/// Each name is registered as both the category key and the animation, so the SetCategory
		/// strings in StartFeverNewbieJumpShot must match these entries exactly.
		/// </summary>
		private string[] _anim = new string[] { "jumpshot_newbie_left", "jumpshot_newbie_right" };

		public override bool Initialize()
		{
			SetAnimationInventory();

			return base.Initialize();
		}

		public override void SetAnimationInventory(bool reset = false)
		{
			// The inventory is built on the first call or when a reset is requested, and a reset
			// reuses the existing object.
			if (animationInventory == null || reset)
			{
				if (animationInventory == null)
					animationInventory = new AnimationInventory();
				else
					animationInventory.Reset();

				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

				for (int i = 0; i < _anim.Length; i++)
				{
					animationInventory.AddItemToInventory(
						_anim[i],
						_anim[i]
					);
				}
			}
		}

		public override void ProcessMultiBehaviour()
		{
			StartFeverNewbieJumpShot();

			// The input lock uses the animation that StartFeverNewbieJumpShot has just written to
			// state.mecanim, so the start call must come first.
			DisableInputForSeconds(GetAnimLength(state.mecanim));
		}

		public override void ProcessSingleBehaviour()
		{
			StartFeverNewbieJumpShot();
		}

		public void StartFeverNewbieJumpShot()
		{
			Vector3 currentPos = transform.position;
			Vector3 v = rim.position - currentPos;
			// The signed angle on the flat plane between the rim direction and the current facing;
			// a negative value selects the left animation, and zero selects the right.
			float rad = VectorEx.SignedAngle(v.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);

			//두 벡터 사이 각을 구한다.
			bool isLeftAngle = rad < 0; //두 벡터 사이 각이 0보다 작으면 true
			if (isLeftAngle) //왼쪽 슛
			{
				animationInventory.SetCategory("jumpshot_newbie_left");
			}
			else
			{
				animationInventory.SetCategory("jumpshot_newbie_right");
			}

			Vector3 ballPos = animationInventory.GetHandPositionInWorld(rim.position);
			// The hand position aimed at the rim is then bounded along Z by the stage.
			ballPos = Singleton<Stage>.Instance.ZBoundStage(character, ballPos, false);

			state.shootfutureposition = animationInventory.GetRootPositionInWorld();
			// The flag is true when the predicted landing root lies outside the three-point line.
			bool isLongPass = !Singleton<Stage>.Instance.IsInsideThreePointLine(state.shootfutureposition);
            state.isLongPass = isLongPass;

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = currentPos.YZero();
			state.yaw = animationInventory.yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.collision = false;		// 슛 판정 중에는 상대와 몸충돌 off
			state.feverStyle = 0;
			state.shootmarked = stat.shootMarked;
			state.ballPos = ballPos;

			if (GameModeHelper.singlePlay)
			{
				SendShootRequest(true,
					new ShootRequest(
						BallBehaviour.Type.RANGE_SHOOT,
						animationInventory.ballOutTime,
						isLongPass,
						ballPos,
						0.0f
					), new BallAnimationSearch(ballPos)
				);

				state.mecanim = animationInventory.name;
				state.charanim = animationInventory.name;

				NotifyStateChanged(false);
				animationInventory.Reset();
			}
			else
			{
				// The animation names are cleared for this notification and restored right after,
				// so only the state sent by SendCharacterStateImmediately carries them.
				state.mecanim = null;
				state.charanim = null;

				NotifyStateChanged(true);

				state.mecanim = animationInventory.name;
				state.charanim = animationInventory.name;

				state.targetPosition = GetMoveStopPosition();

				character.m_fBallOutTime = animationInventory.ballOutTime;

				character.m_fStartShootingTime = GameTime.local;

				animationInventory.SetStateCategory();
				character.SendCharacterStateImmediately(state);

				// The category is reset after each shot, so the next shot picks its side again.
				animationInventory.Reset();
			}
		}

		public override void OnAnimEnd(string animEnd)
		{
			if (server)
			{
				// Ceremony handling takes priority, and when it handles the animation end no
				// transition is made.
				if (CeremonyOnAnimEnd()) return;

				if (ball.IsOwner(charID))
				{
					skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
				}
				else
				{
					skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
				}
			}
		}
	}
}
