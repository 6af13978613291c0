/*
 * Plays a receive-and-dash clip toward the back, left or right, depending on where move input
 * points relative to the rim, then hands the character to Dribble or CharacterMove. Initialize
 * caches the Dribble behaviour, names the categories from the Type enum and builds the inventory
 * from them. CanBehaviour chooses the type, and StartReceiveAndRun uses it to select the clip,
 * write the state and notify. The inventory is reset after each start.
 */
using System;
using UnityEngine;
using System.Linq;
using LuaInterface;
namespace FB
{
	[System.Diagnostics.DebuggerNonUserCode]
	public class ReceiveAndRun : CharacterBehaviour
	{
		/// <summary>
		/// Sized to the number of Type values; entries stay null until Initialize fills them with
		/// the lowercased names "back", "left" and "right".
		/// </summary>
		private string[] categories = new string[Enum.GetValues(typeof(Type)).Cast<int>().Count()];
		
		ReceiveAndRun.Type type;
		
		Dribble dribble = null;
		
		// ReceiveRun의 방향을 정한다.
		private enum Type
		{
			Back,
			Left,
			Right,
		}
		
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.ReceiveAndRun; }
		}
		
		public override bool Initialize()
		{
			this.dribble = character.skill.GetFBBehaviour<Dribble>();
			// The categories must be filled before SetAnimationInventory, which files the clips
			// under them by Type index.
			for (int i = 0; i < categories.Length; ++i)
			{
				categories[i] = Enum.GetValues(typeof(Type)).GetValue(i).ToString().ToLower();
			}
			
			SetAnimationInventory(false);
			return base.Initialize();
		}
		
		
		public override void SetAnimationInventory(bool reset = false)
		{
			// Here reset is ignored, and the inventory is rebuilt on every call.
			if (animationInventory == null)
			{
				animationInventory = new AnimationInventory();
			}
			else
			{
				animationInventory.Reset();
			}
			
			animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, categories);
			
			animationInventory.AddItemToInventory(categories[(int)Type.Back], "receive_dash_back", 0, 1);
			animationInventory.AddItemToInventory(categories[(int)Type.Left], "receive_dash_left", 0, 1);
			animationInventory.AddItemToInventory(categories[(int)Type.Right], "receive_dash_right", 0, 1);
		}
		
		public override bool CanBehaviour()
		{
			bool bCan = true;
			var rel = VectorEx.YZero(rim.position - position);
			float degree = VectorEx.SignedAngle(rel, moveInput);
			// Exactly 0, ±135 or ±180 match no range and are refused; for example, -90 gives Left
			// and 150 gives Back.
			if (degree > -135 && degree < 0)
			{
				type = Type.Left;
			}
			else if (degree < 135 && degree > 0)
			{
				type = Type.Right;
			}
			else if ((degree < 180 && degree > 135) || (degree < -135 && degree > -180))
			{
				type = Type.Back;
			}
			else
			{
				bCan = false;
			}
			
			return bCan;
		}
		
		public override void ProcessMultiBehaviour()
		{
			StartReceiveAndRun();
		}
		
		public override void ProcessSingleBehaviour()
		{
			StartReceiveAndRun();
		}
		
		void StartReceiveAndRun()
		{
			animationInventory.SetCategory(categories[(int)type]);
			// Marks the cached Dribble as already dribbled, and is skipped if no Dribble behaviour
			// was found at Initialize.
			if (this.dribble != null)
			{
				this.dribble.dribbled = true;
			}

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(this.position);
			state.yaw = animationInventory.CalcYaw(VectorEx.YZero(rim.position));
			state.targetVelocity = Vector3.zero;
			state.velocity = Vector3.zero;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.collision = true;
			state.feverStyle = animationInventory.feverStyle;
			state.targetPosition = this.GetMoveStopPosition();
			
			character.CharacterStop(character.transform.position);
			if (!GameModeHelper.singlePlay)
			{
				animationInventory.SetStateCategory();
			}
			
			NotifyStateChanged();
			
			// The reset runs only after the state has been written and notified with the chosen
			// clip name.
			this.animationInventory.Reset();
		}
		
		public override void OnAnimEnd(string animState)
		{
			// Only the server decides the follow-up: the ball owner goes to Dribble, and anyone
			// else goes to CharacterMove.
			if (server)
			{
				if (ball.IsOwner(charID))
				{
					skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
				}
				else
				{
					skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
				}
			}
		}
	}
}
