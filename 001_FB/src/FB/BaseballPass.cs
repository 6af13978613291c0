/*
 * Implements the BaseballPass as a Pass behaviour. CanBehaviour picks a receiver and caches it,
 * and both process entry points hand that cached receiver to StartBaseballPass, so CanBehaviour
 * must have run first. The receiver must lie inside a distance band whose upper edge grows with
 * the BaseballPassRange mentor stat. StartBaseballPass runs only on the server and fills the
 * shared state with pass data and intercept results. It then either sends the state to clients or,
 * in single play, requests the ball flight directly.
 */
using UnityEngine;

namespace FB
{
	public class BaseballPass : Pass
	{
		private Character receiver;
		/// <summary>
		/// Looked up in Initialize and null-checked in CanBehaviour before FindReceiverInGroup is
		/// used.
		/// </summary>
		private DirectPass directPass;
		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return ID.BaseballPass;
			}
		}
		public override bool CanBehaviour()
		{
            // A squared magnitude above 0.1, a stick tilt of about 0.32, switches to DirectPass's
            // choice; otherwise the default FindReceiver applies.
            if (directPass != null && moveInput.sqrMagnitude > 0.1f)
			{
				receiver = directPass.FindReceiverInGroup(character);
			}
			else
			{
				receiver = FindReceiver(character);
			}

			if (receiver == null)
			{
				return false;
			}
			if (IsRangeAvailable())
			{
				return base.CanBehaviour();
			}
			return false;
		}
        /// <summary>
        /// Uses full 3D distance over an inclusive band from 7 to 9 plus the stat bonus. With a
        /// bonus of 1.5, a receiver 10 units away passes, while one at 6.9 fails whatever the
        /// bonus. It reads the cached receiver, so it relies on CanBehaviour having found one.
        /// </summary>
        public bool IsRangeAvailable()
		{
            float distance = Vector3.Distance(this.receiver.position, this.character.position);
			float applySpecificStat = this.character.GetApplySpecificStat(MentorBehaviour.ID.BaseballPassRange, 0f);
            return distance >= 7f && distance <= 9f + applySpecificStat;
		}
		public override bool Initialize()
		{
			SetAnimationInventory(false);
			// Fetched after the inventory is built and before base initialization runs.
			directPass = skill.GetFBBehaviour<DirectPass>();
			return base.Initialize();
		}
		public override void SetAnimationInventory(bool reset = false)
		{
			if (animationInventory == null || reset)
			{
				if (animationInventory == null)
					animationInventory = new AnimationInventory();
				else
					animationInventory.Reset();


				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[0]);
				animationInventory.AddItemToInventory(charBehavID.ToString(), "pass_baseball");
			}
		}

        public override void ProcessMultiBehaviour()
        {
            this.StartBaseballPass(receiver);
        }

        public override void ProcessSingleBehaviour()
        {
            this.StartBaseballPass(receiver);
        }
        public void StartBaseballPass(Character receiver)
		{
			if (!server)
				return;

			if (receiver == null)
				return;

			animationInventory.SetCategory(charBehavID.ToString());
			// Yaw faces the receiver on the floor plane.
			float yaw = VectorEx.Yaw(VectorEx.YZero(receiver.position) - VectorEx.YZero(position));
			mode = Mode.Pass;
			PassData passdata = GetPassData(receiver);
			this.isFoundIntercepter = CheckInterCept(receiver);
			character.m_nReceiverID = receiver.charID;
			state.behaviour = charBehavID;
			state.time = GameTime.local;
			state.position = (Vec3)position;
			state.velocity = (Vec3)Vector3.zero;
			state.targetVelocity = (Vec3)Vector3.zero;
			state.yaw = yaw;
			state.shootfutureposition = state.position;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = GetRootAnimScale();
			state.targetPosition = (Vec3)GetMoveStopPosition();
			state.feverStyle = 0U;

			state.ballPos = (Vec3)passdata.startPos;
			state.balltime = passdata.startTime;
			state.receiver = receiver.charID;
			state.passType = passdata.type;
			state.ballanimation = passdata.ballAnim;
			state.isLongPass = passdata.isLongPass;
			// Intercept fields are cleared on every pass and filled only when CheckInterCept found
			// someone.
			state.intercepter = 0U;
			state.ColideTarget = 0U;
			if (this.isFoundIntercepter)
			{
				state.intercepter = InterCepterID;
				state.ColideTarget = (uint)IntercepterBehavID;
			}
			// These stay false and zero unless a nice pass is detected, and they are forwarded
			// only on the single-play path.
			bool passMarked = false;
			float passabsoluteProb = 0f;
			float passProb = 0f;
			if (CheckNicePass(receiver))
			{
				state.shootmarked = true;
				SendNicePass(out passMarked, out passProb, out passabsoluteProb);
			}
			if (!GameModeHelper.singlePlay)
			{
				character.CharacterStop(character.transform.position);
				SetPassBallState(passdata, receiver);
				Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
				NotifyStateChanged();
			}
			else
			{
				CharacterAnimation.Event @event = AnimEvent(animationInventory.name, "ball_out");
				// Release time is now plus the ball_out event offset. The ball position converts
				// the event's animation-space point using this position and yaw. This path always
				// sends the CHEST pass type rather than passdata.type.
				float time = GetTime() + @event.time;
				Vector3 ballpos = VectorEx.LocalToWorldPoint(position, yaw, @event.ballPositionAnimSpace);
				ball.SendPassBallRequest(charID, receiver.charID, ballpos, time, FindBallAnimation(0f, BallBehaviour.PassType.CHEST), BallBehaviour.PassType.CHEST, false, charBehavID, passMarked, passProb, passabsoluteProb);
				NotifyStateChanged();
			}
			// After a pass with no interceptor, a team-control user is switched to controlling the
			// receiver.
			if (GameModeHelper.isTeamControl() && character.charType == CharacterType.USER_ORIGINAL && this.server && !this.isFoundIntercepter)
			{
				Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(this.character.charID, receiver.charID);
			}
		}
	}
}
