/*
 * Runs an early shot block by reusing ShotBlock's flow while supplying its own animations and its
 * own choice of hand. The hand is picked from the side of the shooter the ball is released on. In
 * multi play, the method chooses between a timed block and a plain jump. Lua hook and fix pairs
 * can replace or precede each override.
 */
namespace FB {
	using UnityEngine;
	using System;
	using Newtonsoft.Json;
	using LuaInterface;

	public class FastBlock : ShotBlock {
		private static LuaFunction m_Hook_Initialize = null;
		private static LuaFunction m_Fix_Initialize;
		private static LuaFunction m_Hook_SelectAnimation;
		private static LuaFunction m_Fix_SelectAnimation;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;

		public override CharacterBehaviour.ID charBehavID {
			get {
				return CharacterBehaviour.ID.FastBlock;
			}
		}

		public FastBlock() {

		}

		public override bool Initialize() {
			if (m_Hook_Initialize != null) {
				return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
			}
			if (m_Fix_Initialize != null) {
				m_Fix_Initialize.Call(this);
			}

			ShotBlock shotBlock = character.skill.GetFBBehaviour<ShotBlock>();

			return base.Initialize();
		}

		public override void SetAnimationInventory(bool reset = false) {
			if (animationInventory == null || reset) {
				if (animationInventory == null) {
					animationInventory = new AnimationInventory();
				} else {
					animationInventory.Reset();
				}
				animationInventory.Initialize(character, charBehavID);
				// Left and right map to the early-hand block clips and fail maps to the forward
				// block; SelectAnimation below only ever picks left or right.
				animationInventory.AddItemToInventory(ShotBlock.Type.left.ToString(), "block_early_lhand", 0, 1);
				animationInventory.AddItemToInventory(ShotBlock.Type.right.ToString(), "block_early_rhand", 0, 1);
				animationInventory.AddItemToInventory(ShotBlock.Type.fail.ToString(), "block_forward", 0, 1);
			}
		}

		/// <summary>
		/// The radius, yaw and distance arguments are only forwarded to Lua; the C# body decides
		/// from positions alone.
		/// </summary>
		protected override void SelectAnimation(Vector3 ballOutPosition, float radius, float yaw, float distance) {
			if (m_Hook_SelectAnimation != null) {
				m_Hook_SelectAnimation.Call(this, ballOutPosition, radius, yaw, distance);
				return;
			}
			if (m_Fix_SelectAnimation != null) {
				m_Fix_SelectAnimation.Call(this, ballOutPosition, radius, yaw, distance);
			}

			// hand
			float angle = VectorEx.SignedAngle(ballOwner.position.YZero() - ballOutPosition, ballOwner.position.YZero() - character.position.YZero());
			// Both vectors end at the ball owner's ground position, one starting at the release
			// point and one at this character's ground position. A negative signed angle selects
			// the left hand, and zero or positive selects the right.
			if (angle < 0.0f)
				type = ShotBlock.Type.left;
			else
				type = ShotBlock.Type.right;
		}

		public override void ProcessSingleBehaviour() {
			if (m_Hook_ProcessSingleBehaviour != null) {
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessSingleBehaviour != null) {
				m_Fix_ProcessSingleBehaviour.Call(this);
			}

			base.ProcessSingleBehaviour();

			// Replaces whatever target position the base processing set with the spot where
			// movement stops.
			state.targetPosition = this.GetMoveStopPosition();
		}

		public override void ProcessMultiBehaviour() {
			if (m_Hook_ProcessMultiBehaviour != null) {
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null) {
				m_Fix_ProcessMultiBehaviour.Call(this);
			}

			// When a dunk can be blocked, the block starts at the shooter's shoot time in middle
			// mode and the method returns, leaving targetPosition unchanged.
			if (this.CanDunkBlock()) {
				this.StartShotBlock(this.GetShootTime(), Mode.Middle);
				return;
			} else {
				float dtBlock = this.CalcShootTime();
				// A positive time starts a middle block after that delay, so 0.3 waits 0.3. Zero
				// or a negative value means the block cannot be timed, so the character just
				// jumps.
				if (dtBlock > 0.0f)
					this.StartShotBlock(dtBlock, Mode.Middle);
				else
					this.JustJump();
			}

			state.targetPosition = this.GetMoveStopPosition();
		}
	}
}
