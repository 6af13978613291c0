/*
 * Plays a single drive-return clip for a ball owner inside the correct area, mirrored to the side
 * stored in Drivein's bLeftDribble. StartReturnDrive faces the rim, writes the state, reports a
 * fever style success in training skill play, and resets the inventory after notifying. OnAnimEnd
 * sends the owner to Dribble and otherwise falls back to the default end handling.
 */
using UnityEngine;

namespace FB
{
	[System.Diagnostics.DebuggerNonUserCode]
	public class ReturnDrive : CharacterBehaviour
	{
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.ReturnDrive; }
		}
		
		public override bool Initialize()
		{
			SetAnimationInventory();
			return base.Initialize();
		}
		
		
		public override void SetAnimationInventory(bool reset = false)
		{
			if (animationInventory == null || reset)
			{
				if (animationInventory == null)
				{
					animationInventory = new AnimationInventory();
				}
				else
				{
					animationInventory.Reset();
				}
				
				// One category is named after the behaviour ID, and the LeftAndRight style lets
				// SetCategory pick the side variant from a flag.
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.LeftAndRight, new string[] { charBehavID.ToString() });
				
				animationInventory.AddItemToInventory(charBehavID.ToString(), "drivein_return", 0, 1);
			}
		}
		
		public override bool CanBehaviour()
		{
			// The area test runs only for the ball owner.
			bool bCan = ball.IsOwner(character.charID);
			if (bCan)
			{
				bCan &= IsWithinCorrectArea();
			}
			
			return bCan;
		}
		
		public override void OnAnimEnd(string animState)
		{
			if (ball.IsOwner(character.charID))
			{
				character.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
			}
			else
			{
				DefaultAnimEnd(animState);
			}
		}
		
		public override void ProcessMultiBehaviour()
		{
			StartReturnDrive();
		}
		
		public override void ProcessSingleBehaviour()
		{
			StartReturnDrive();
		}
		
		void StartReturnDrive()
		{
			// Relies on a Drivein behaviour on the same skill set; its bLeftDribble chooses the
			// mirrored variant.
			this.animationInventory.SetCategory(charBehavID.ToString(), skill.GetFBBehaviour<Drivein>().bLeftDribble);
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GetTime();
			state.position = VectorEx.YZero(this.position);
			state.yaw = VectorEx.Yaw(rim.position - position);
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = animationInventory.feverStyle;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.targetPosition = this.GetMoveStopPosition();
			if (GameModeHelper.singlePlay)
			{
				// Only training skill play with a positive fever style reports success, passing
				// the length of the chosen clip.
				if (GameModeHelper.isTraining &&
					Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay &&
					state.feverStyle > 0)
				{
					float animLength = this.GetAnimLength(state.charanim);
					TrainingManager trainingManager = Singleton<GameManager>.Instance.trainingManager;
					trainingManager.FeverStyleSuccess(state.feverStyle, animLength);
				}
			}
			else
			{
				// Multiplayer records the chosen category into the state instead.
				animationInventory.SetStateCategory();
			}
			
			NotifyStateChanged();
			this.animationInventory.Reset();
		}
	}
}
