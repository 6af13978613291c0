/*
 * Starts a phantom shot for the ball owner while the game runs (or outside main mode) and inside
 * the correct area. Initialize caches the behaviour ID string and the flattened rim position
 * before building the inventory. StartFeverPhantomShot fills the state from the inventory. Single
 * play then sends a shoot request, while multiplayer stops the character and records shot timing.
 * Both paths finish by setting the animation names and target position and publishing.
 */
using UnityEngine;
using System;

namespace FB
{
	public class FeverPhantomShot : CharacterBehaviour
	{
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.FeverPhantomShot; }
		}

		private String characterBehaviourID;
		private Vector3 rimPosition;
        

		public override bool Initialize()
		{
			// This must be set before SetAnimationInventory, which uses it as the category key and
			// style list.
			characterBehaviourID = charBehavID.ToString();
			// The rim position is cached once, flattened, and later used to compute the shot yaw.
			rimPosition = rim.position.YZero();
            
			SetAnimationInventory();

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

				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new String[] { characterBehaviourID });
				animationInventory.AddItemToInventory(characterBehaviourID, "fever_phantomshot");
			}
		}

		public override bool CanBehaviour()
		{
			bool result = true;

			result &= gameManager.isDuringGame || GameModeHelper.isNotMainMode;
			result &= ball.IsOwner(character.charID);
			result &= IsWithinCorrectArea();

			return result;
		}

		public override void ProcessMultiBehaviour()
		{
			StartFeverPhantomShot();
		}

		public override void ProcessSingleBehaviour()
		{
			StartFeverPhantomShot();
		}

		private void StartFeverPhantomShot()
		{
			animationInventory.SetCategory(characterBehaviourID);

			state.actionmode = CharacterState.ActionMode.Start;
			state.actiontype = CharacterState.ActionType.Jumpshot;

			state.ballPos = animationInventory.GetHandPositionInWorld();
			state.behaviour = charBehavID;
			state.collision = false;
			state.feverStyle = animationInventory.feverStyle;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.position = position.YZero();
			state.rootAnimScale = GetRootAnimScale();
			// Elapsed local time since the character manager last received a shoot.
			state.ServerLastestTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
			state.shootfutureposition = animationInventory.GetRootJumpPositionInWorld();
			state.shootmarked = stat.shootMarked;
			state.shootpercent = CalculateProbability();
			state.targetVelocity = Vector3.zero;
			state.time = GameTime.local;
			state.turn = gameManager.state.turn;
			state.velocity = Vector3.zero;
			state.yaw = animationInventory.CalcYaw(rimPosition);

			if (GameModeHelper.singlePlay)
			{
				// The long-shot flag is true when the character stands outside the three-point
				// line.
				SendShootRequest(true,
					new ShootRequest(
						BallBehaviour.Type.PHANTOMSHOT,
						animationInventory.ballOutTime,
						!Singleton<Stage>.Instance.ZInsideThreePointLine(character, position),
						state.ballPos,
						animationInventory.cancelTime
					), new BallAnimationSearch(position)
				);
			}
			else
			{
				// The animation names are cleared for this notification and restored below.
				state.mecanim = null;
				state.charanim = null;

				animationInventory.SetStateCategory();

				character.CharacterStop(position);

				character.m_fBallOutTime = animationInventory.ballOutTime;
				// The absolute release time: the current time plus the ball-out offset.
				character.m_fRealBallOutTime = GameTime.local + character.m_fBallOutTime;
				character.m_fStartShootingTime = GameTime.local;

				NotifyStateChanged(true);
			}

			// This runs in both modes, after the mode-specific requests.
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.targetPosition = GetMoveStopPosition();

			if (GameModeHelper.singlePlay)
			{
				NotifyStateChanged(false);
			}
			else
			{
				character.SendCharacterStateImmediately(state);
			}
		}
	}
}
