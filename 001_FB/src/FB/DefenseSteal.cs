/*
 * Drives a defensive steal that the character performs as a spin layup near the rim. CanBehaviour
 * allows it only when the character is within a distance band from the rim, the user (or, in
 * observer mode, the watched character) is dribbling, and the game is not in ball clear.
 * ProcessMultiBehaviour and ProcessSingleBehaviour each roll a make from the shoot percent, look
 * up a layup ball animation, play a one- or two-handed voice and fill the shared state. The multi
 * path sends that state with SendCharacterStateImmediately, while the single path notifies locally
 * and also sends a ball shoot request. Both paths read animationInventory, so Initialize, which
 * builds it, has to run first.
 */
using System;
using UnityEngine;
using static FB.MCU;

namespace FB
{
	public class DefenseSteal : CharacterBehaviour
	{
		#region variables

		/// <summary>
		/// The accepted rim distance lies between these two bounds, in world units, and
		/// CanBehaviour treats both ends as inclusive.
		/// </summary>
		private const float MIN_RANGE = 2.0f; // 최소거리..
		private const float MAX_RANGE = 3.5f;
		private const float ANGLE = 180.0f;

		/// <summary>
		/// Each method uses its pair of static Lua functions the same way: a non-null hook replaces
		/// the C# body and supplies the result, while a non-null fix is called first and the C#
		/// body still runs.
		/// </summary>
		private static LuaInterface.LuaFunction m_Hook_Initialize = null;
		private static LuaInterface.LuaFunction m_Fix_Initialize;
		private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
		private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale;
		private static LuaInterface.LuaFunction m_Fix_GetRootAnimScale;
		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;

		/// <summary>
		/// Returns the hook's first result converted to bool; otherwise it builds the inventory and
		/// reports success.
		/// </summary>
		public override bool Initialize()
		{
			if (m_Hook_Initialize != null)
				return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);

			if (m_Fix_Initialize != null)
				m_Fix_Initialize.Call(this);

			SetAnimationInventory();

			return true;
		}

		#endregion

		#region Methods
		public override CharacterBehaviour.ID	charBehavID					{ get { return CharacterBehaviour.ID.DefenseSteal; } }
		#endregion

		#region characterBehaviour
		public override bool CanBehaviour()
		{
			if (m_Hook_CanBehaviour != null)
				return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);

			if (m_Fix_CanBehaviour != null)
				m_Fix_CanBehaviour.Call(this);


			Vector3 toRim = position.YZero() - rim.position.YZero();
			float rimAngle = Vector3.Angle(Vector3.back, toRim);
			if (rimAngle > ANGLE)
				return false;

			float rimDist = Vector3.Distance(rim.position.YZero(), position.YZero());

			// For example, at 1.5 or 4.0 from the rim the check fails, and at 3.0 it passes.
			if (rimDist < MIN_RANGE || rimDist > MAX_RANGE)
				return false;

			// In observer mode the watched character must be dribbling; if no character is found
			// for the observer target id, the dribble check is skipped. Otherwise the local user
			// must be dribbling.
			if (GameManager.Instance.m_bMyObserverMode)
			{
				var observerTarget = Character.GetByID(CharacterManager.Instance.m_uObserverTargetID);
				if (observerTarget != null)
				{
					if (observerTarget.state.behaviour != CharacterBehaviour.ID.Dribble)
						return false;
				}

			}
			else
			{
				if (Character.user.state.behaviour != CharacterBehaviour.ID.Dribble)
					return false;
			}

			// Even after every distance and dribble check has passed, no steal is allowed while
			// the game is in ball clear.
			if (GameManager.Instance.state.behaviour == GameBehaviour.ID.BallClear)
				return false;

			return true;
		}

		public override void ProcessMultiBehaviour()
		{
			if (m_Hook_ProcessMultiBehaviour != null)
			{
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}

			if (m_Fix_ProcessMultiBehaviour != null)
				m_Fix_ProcessMultiBehaviour.Call(this);


			Vector3 pos = transform.position;
			float shootPercent = stat.GetShootPercent(this.charBehavID, 0, 0);
			bool make = RandomEx.Percent(shootPercent);

			// status info setting
			UIStatisticInfo.Text (animationInventory.name + "   ", shootPercent);

			// The ball animation is looked up at the character's own position, while the single
			// path looks it up at the rim. With no match the method logs and returns before any
			// state is touched.
			BallAnimation ballAnim = BallAnimation.Find(BallBehaviour.Type.LAYUP, character.stat.level, pos, make, shootPercent);

			if (ballAnim == null)
			{
				TypeDebug.err(TypeDebug.LogType.Skill, string.Format("ballAnim is not exist, Name : {0}", animationInventory.name));
				return;
			}

			// Picks TwoHanded when the animation name contains "twohand" in any letter case, e.g.
			// "Spin_TwoHand_A"; otherwise OneHanded.
			Voice.Type voiceType = Voice.Type.OneHanded;
			if (!animationInventory.name.ToLower().Contains("twohand"))
				voiceType = Voice.Type.OneHanded;
			else
				voiceType = Voice.Type.TwoHanded;

			gameManager.npcController.mcu.PlaySound(this.charBehavID.ToString(), voiceType);

			float yaw = animationInventory.CalcLayupYaw(ballAnim.startPosition);
			Vector3 rootAnimScale = GetRootAnimScale();

			state.behaviour = this.charBehavID;
			state.turn = GameManager.Instance.state.turn;
			state.time = GameTime.local;
			state.position = pos.YZero();
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = yaw;
			state.rootAnimScale = rootAnimScale;
			state.lookTarget = 0;
			state.collision = false;
			state.shootpercent = shootPercent;
			state.shootmarked = stat.shootMarked;
            state.ballPos = animationInventory.GetHandPositionInWorld();
            state.shootfutureposition = animationInventory.GetRootPositionInWorld();
            state.mecanim = null; // set next
            state.charanim = null; // set next

			// Listeners are notified while mecanim and charanim are still null. The animation
			// names and target position are filled afterward and go out only through
			// SendCharacterStateImmediately.
			NotifyStateChanged(true);

			state.mecanim = "spin_layup";
			state.charanim = "spin_layup";
			state.targetPosition = this.GetMoveStopPosition();
			character.SendCharacterStateImmediately(state);
		}

		/// <summary>
		/// A hook result that is not a Vec3 becomes null through the as cast; otherwise the scale
		/// toward the rim is computed from (2, 2, 2) with the YZ option.
		/// </summary>
		public override Vec3 GetRootAnimScale()
		{
			if (m_Hook_GetRootAnimScale != null)
				return m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;

			if (m_Fix_GetRootAnimScale != null)
				m_Fix_GetRootAnimScale.Call(this);

			return animationInventory.CalcScaleValue(rim.position, Vector3.one * 2.0f, AnimationInventory.ScaleOption.YZ, true);
		}

		/// <summary>
		/// Local version of the steal: fills the state with the animation names already set,
		/// notifies, and then asks the ball to shoot at the rim.
		/// </summary>
		public override void ProcessSingleBehaviour()
		{
			if (m_Hook_ProcessSingleBehaviour != null)
			{
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			}

			if (m_Fix_ProcessSingleBehaviour != null)
				m_Fix_ProcessSingleBehaviour.Call(this);


			float shootPercent = stat.GetShootPercent(this.charBehavID, 0, 0);
			bool make = RandomEx.Percent(shootPercent);

			// status info setting
			UIStatisticInfo.Text (animationInventory.name + "   ", shootPercent + ", ToRim : " + UIStatisticInfo.GetDistanceToRim (this.character));

			BallAnimation  animSpinLayup = BallAnimation.Find(BallBehaviour.Type.LAYUP, character.stat.level, rim.position, make, shootPercent);

			if (animSpinLayup == null)
			{
				TypeDebug.err(TypeDebug.LogType.Skill, string.Format("ballAnim is not exist, Name : {0}", animationInventory.name));
				return;
			}

			Voice.Type voiceType = Voice.Type.OneHanded;
			if (!animationInventory.name.ToLower().Contains("twohand"))
				voiceType = Voice.Type.OneHanded;
			else
				voiceType = Voice.Type.TwoHanded;

			gameManager.npcController.mcu.PlaySound(this.charBehavID.ToString(), voiceType);

			state.behaviour = this.charBehavID;
			state.turn = GameManager.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position.YZero();
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = animationInventory.CalcYaw(rim.position);
			state.mecanim = "spin_layup";
			state.charanim = "spin_layup";
			state.rootAnimScale = GetRootAnimScale();
			state.shootpercent = shootPercent;
			state.lookTarget = 0;
			state.collision = false;

			NotifyStateChanged();

			// Ball release time on the local clock. For example, local 10.0 and ballOutTime 0.5
			// give 10.5, and a loose-ball time of 1.2 from the animation puts the loose-ball
			// moment at 11.7.
			float ballout = GameTime.local + animationInventory.ballOutTime;

			// ball - 
			ball.SendShootRequest(
				this.charBehavID,
				BallBehaviour.Type.LAYUP,
				charID,
				ballout,
				animSpinLayup.name,
				animSpinLayup.goalIn,
				ballout + animSpinLayup.GetLooseBallTime(),
				this.stat.shootMarked, false, rim.position);

			// The inventory is reset only after the request, because the lines above still read
			// its name and ballOutTime.
			animationInventory.Reset();
		}
		#endregion

		#region implementation
		/// <summary>
		/// Creates the inventory on first call, or resets the existing one when reset is true, and
		/// in either case initialises it for this character and id and adds the single spin_layup
		/// item. An existing inventory with reset false is left unchanged.
		/// </summary>
		public override void SetAnimationInventory( bool reset = false)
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

				animationInventory.Initialize(	this.character, this.charBehavID, AnimationInventory.StyleType.Default );

				animationInventory.AddItemToInventory( "spin_layup", "spin_layup", 0, 1);
			}
		}
		#endregion
	}
}
