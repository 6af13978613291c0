/*
 * Runs the fadeaway jump shot for one character. It decides whether the shot is available,
 * computes its success percent, and builds the character state that starts the shot in single or
 * multi play. Each overridable method first checks its pair of static Lua functions. A non-null
 * m_Hook_ replaces the C# body and supplies the result, while a non-null m_Fix_ runs first and the
 * C# body still follows. The animation inventory built in Initialize is shared by the process
 * methods, which read yaw, hand position and ball-out time from it and reset it at the end.
 */
namespace FB {
	using UnityEngine;
	using System;
	using Newtonsoft.Json;
	using LuaInterface;

	public class Fadeaway : CharacterBehaviour {
		/// <summary>
		/// Static, so one Lua hook or fix applies to every Fadeaway instance; while null, the C#
		/// body runs unchanged.
		/// </summary>
		private static LuaFunction m_Hook_Initialize = null;
		private static LuaFunction m_Fix_Initialize;
		private static LuaFunction m_Hook_CanBehaviour;
		private static LuaFunction m_Fix_CanBehaviour;
		private static LuaFunction m_Hook_CalculateProbability;
		private static LuaFunction m_Fix_CalculateProbability;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;

		public override CharacterBehaviour.ID charBehavID {
			get {
				return CharacterBehaviour.ID.Fadeaway;
			}
		}

		public Fadeaway() {

		}

		public override bool Initialize() {
			if (m_Hook_Initialize != null) {
				// The hook's first return value becomes the result, and the base initialization
				// and inventory setup are skipped entirely.
				return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
			}
			if (m_Fix_Initialize != null) {
				m_Fix_Initialize.Call(this);
			}

			bool bInit = base.Initialize();

			// When base initialization fails, the method returns false before any animation
			// inventory is built.
			if (!bInit)
				return bInit;

			SetAnimationInventory();
			return bInit && base.Initialize();
		}

		public override bool CanBehaviour() {
			if (m_Hook_CanBehaviour != null) {
				return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null) {
				m_Fix_CanBehaviour.Call(this);
			}

			// Both conditions must hold: the move input points backward away from the rim, and the
			// character stands in the area accepted by IsWithinCorrectArea.
			return character.input.isMoveInputBackwardToRim && this.IsWithinCorrectArea();
		}

		protected override float CalculateProbability() {
			if (m_Hook_CalculateProbability != null) {
				return Convert.ToSingle(m_Hook_CalculateProbability.Call(this)[0]);
			}
			if (m_Fix_CalculateProbability != null) {
				m_Fix_CalculateProbability.Call(this);
			}

			float topSpeed = 0.0f;
			{
				topSpeed = character.GetApplySpecificStat(MentorBehaviour.ID.FadeawayshotPrb);
			}
			float shotPrb = 0.0f;
			{
				shotPrb = character.GetApplySpecificStat(MentorBehaviour.ID.FadeawayshotAbs);
			}

			// The two mentor stats for this shot are read fresh on each call and passed with the
			// behaviour ID to GetShootPercent, whose result is returned as is.
			float percent = stat.GetShootPercent(this.charBehavID, topSpeed, shotPrb);

			return percent;
		}

		public override void ProcessMultiBehaviour() {
			if (m_Hook_ProcessMultiBehaviour != null) {
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null) {
				m_Fix_ProcessMultiBehaviour.Call(this);
			}

			// The category is set before the yaw and hand-position queries below read from the
			// inventory.
			animationInventory.SetCategory(this.charBehavID.ToString());

			float yaw = animationInventory.CalcYaw(rim.position);
			bool isThreePoint = character.IsThreePoint();
			state.isLongPass = isThreePoint;
			Vector3 ballPosition = animationInventory.GetHandPositionInWorld();

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			// Position is flattened to the ground plane and both velocities are zeroed because the
			// shot is taken standing; targetPosition is the spot where movement stops.
			state.position = position.YZero();
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = yaw;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = animationInventory.feverStyle;
			state.shootmarked = this.stat.shootMarked;
			state.ballPos = ballPosition;
			state.shootfutureposition = animationInventory.GetRootPositionInWorld();
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.targetPosition = this.GetMoveStopPosition();

			character.CharacterStop(character.transform.position);
			character.m_fBallOutTime = animationInventory.ballOutTime;
			// This is the absolute release time on the local clock; for example, a local time of
			// 10.0 with a ballOutTime of 0.6 gives 10.6.
			character.m_fRealBallOutTime = GameTime.local + animationInventory.ballOutTime;

			animationInventory.SetStateCategory();

			character.m_fStartShootingTime = GameTime.local;

			// The filled state goes to this character's client channel before the change
			// notification. The inventory is reset only afterwards because every value above was
			// read from it.
			Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
			NotifyStateChanged(false);

			animationInventory.Reset();
		}

		public override void ProcessSingleBehaviour() {
			if (m_Hook_ProcessSingleBehaviour != null) {
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessSingleBehaviour != null) {
				m_Fix_ProcessSingleBehaviour.Call(this);
			}

			animationInventory.SetCategory(this.charBehavID.ToString());

			float yaw = animationInventory.CalcYaw(rim.position);
			bool isThreePoint = character.IsThreePoint();
			Vector3 handPosition = animationInventory.GetHandPositionInWorld();

			// Unlike the multi-play path, single play issues the shoot request itself and uses the
			// hand position both as the release point and as the ball animation search origin.
			SendShootRequest(
				true,
				new CharacterBehaviour.ShootRequest(
					BallBehaviour.Type.FADEAWAY,
					animationInventory.ballOutTime,
					isThreePoint,
					handPosition,
					animationInventory.cancelTime
				),
				new CharacterBehaviour.BallAnimationSearch(handPosition)
			);

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position.YZero();
			state.velocity = Vector3.zero;
			state.charanim = animationInventory.name;
			state.mecanim = animationInventory.name;
			state.targetVelocity = Vector3.zero;
			state.yaw = yaw;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = animationInventory.feverStyle;
			state.targetPosition = this.GetMoveStopPosition();

			NotifyStateChanged(false);
			
			animationInventory.Reset();
		}

		public override void SetAnimationInventory(bool reset = false) {
			// Without reset, an existing inventory is kept untouched; with reset, it is cleared
			// and registered again. A null inventory is always created first.
			if (animationInventory == null || reset) {
				if (animationInventory == null) {
					animationInventory = new AnimationInventory();
				} else {
					animationInventory.Reset();
				}

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, charBehavID.ToString());
                // Registers a single entry keyed by the behaviour ID name and played with the
                // "fadeaway" clip.
                animationInventory.AddItemToInventory(charBehavID.ToString(), "fadeaway", 0, 1);
			}
		}
	}
}
