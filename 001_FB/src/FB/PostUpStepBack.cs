/*
 * Plays a post-up step-back whose side mirrors the hand used in the character's current animation,
 * then returns a ball owner to dribbling. CanBehaviour inspects state.charanim and stores the side
 * in isLeft. StartPostUpStepBack then reads isLeft to choose the inventory category, fills the
 * character state and notifies listeners, so CanBehaviour has to run first for the side to be
 * current. OnAnimEnd moves the ball owner into Dribble once a non-looping clip finishes.
 */
using UnityEngine;
using System.Linq;
using LuaInterface;
namespace FB {
[System.Diagnostics.DebuggerNonUserCode]
	public class PostUpStepBack : CharacterBehaviour
	{
		const string LEFT = "left";
		const string RIGHT = "right";
		const string LHAND = "lhand";
		/// <summary>
		/// Set by CanBehaviour, read by StartPostUpStepBack and cleared in OnDisable, so a
		/// re-enabled behaviour starts with the LEFT category.
		/// </summary>
		bool isLeft = false;
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.PostUpStepBack; }
		}
		
		public override bool Initialize()
		{
			SetAnimationInventory();
			return base.Initialize();
		}
				
		public override void SetAnimationInventory(bool reset = false)
		{
			// The inventory is built once; passing reset clears and refills the existing instance
			// instead of allocating a new one.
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
				
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { LEFT, RIGHT });
				
				animationInventory.AddItemToInventory(LEFT, "postup_stepback_left", 0, 1);
				animationInventory.AddItemToInventory(RIGHT, "postup_stepback_right", 0, 1);
			}
		}
		
		public override bool CanBehaviour()
		{
			// This never refuses; the check only records the side. For example, a charanim
			// containing "lhand" sets isLeft to true.
			bool bCan = true;
			if (state.charanim.Contains(LHAND))
			{
				isLeft = true;
			}
			else
			{
				isLeft = false;
			}
			
			return bCan;
		}
		
		bool MovedJoystickDiagonally()
		{
			bool bCan = true;
			var relativePosition = VectorEx.YZero(rim.position - position);
			var angle = VectorEx.SignedAngle(relativePosition, moveInput, Vector3.up);
			if (angle >= 135 && angle <= 180)
			{
				isLeft = false;
			}
			else if (angle <= -135 && angle >= -180)
			{
				isLeft = true;
			}
			else
			{
				bCan = false;
			}
			
			return bCan;
		}
		
		public override void ProcessMultiBehaviour()
		{
			StartPostUpStepBack();
		}
		
		public override void ProcessSingleBehaviour()
		{
			StartPostUpStepBack();
		}
		
		public void StartPostUpStepBack()
		{
			// The choice is mirrored: a left-hand post-up (isLeft true) plays the right step-back
			// clip, and anything else plays the left one.
			string category = LEFT;
			if (isLeft)
			{
				category = RIGHT;
			}
			
			animationInventory.SetCategory(category);
			
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(this.position);
			
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			
			state.targetPosition = this.GetMoveStopPosition();
			state.yaw = this.character.yaw;
			state.targetVelocity = Vector3.zero;
			state.velocity = Vector3.zero;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.collision = true;
			
			// Only multiplayer stops the character at its transform position here; single play
			// skips the stop.
			if (!GameModeHelper.singlePlay)
			{
				character.CharacterStop(this.transform.position);
			}
			NotifyStateChanged();
		}
		
		public override void OnAnimEnd(string animState)
		{
			// Looping clips never trigger the hand-off, and a character who no longer owns the
			// ball gets no transition here.
			if (!character.animator.loop)
			{
				if (ball.IsOwner(charID))
				{
					skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
				}
			}
		}
		
		void OnDisable()
		{
			isLeft = false;
		}
	}
}
