/*
 * A shot block that moves to the left or right side depending on where the ball leaves the shooter
 * relative to the blocker. Both process paths look up the ball owner and their shoot data row from
 * the owner's current animation. They then hand off to the inherited TranslateBlock and set the
 * stop position.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace FB
{
	[System.Diagnostics.DebuggerNonUserCode]
	public class SideBlock : ShotBlock
	{
		public override CharacterBehaviour.ID charBehavID
		{
	        	get { return CharacterBehaviour.ID.SideBlock; }
		}
		
		public override bool Initialize()
		{
			var block = character.skill.GetFBBehaviour<ShotBlock>();
			
			// The physics preset for this behaviour ID is initialized before the base setup.
			Singleton<PhysicsPreset>.Instance.Initialize(this.charBehavID);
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
				
				// No categories are declared at initialization; clips are filed under the
				// ShotBlock.Type names left, right and fail.
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] {  });
				
				animationInventory.AddItemToInventory(ShotBlock.Type.left.ToString(), "block_side_left", 0, 1);
				animationInventory.AddItemToInventory(ShotBlock.Type.right.ToString(), "block_side_right", 0, 1);
				animationInventory.AddItemToInventory(ShotBlock.Type.fail.ToString(), "block_forward", 0, 1);
			}
		}
		
		protected override void SelectAnimation(Vector3 ballOutPosition, float radius, float yaw, float distance)
		{
			var angle = VectorEx.SignedAngle(
				VectorEx.YZero(this.ballOwner.position) - ballOutPosition,
				VectorEx.YZero(this.ballOwner.position) - VectorEx.YZero(character.position));
			// The sign of the angle between the owner-to-release and owner-to-blocker vectors
			// picks the side. Zero counts as right, and this override never chooses fail.
			if (angle < 0)
			{
				type = ShotBlock.Type.left;
			}
			else 
			{
				type = ShotBlock.Type.right;
			}
		}
		
		public override	void ProcessMultiBehaviour()
		{
			this.ballOwner = Character.GetByID(ball.state.charID);
			// The shoot data row is looked up by the owner's current animation name.
			shootDataTableRow = ShootDataTable.Find_name(ballOwner.state.charanim);
			TranslateBlock();
			
			state.targetPosition = this.GetMoveStopPosition();
		}
		
		public override	void ProcessSingleBehaviour()
		{
			this.ballOwner = Character.GetByID(ball.state.charID);
			shootDataTableRow = ShootDataTable.Find_name(ballOwner.state.charanim);
			TranslateBlock();
			
			state.targetPosition = this.GetMoveStopPosition();
		}
	}
}
