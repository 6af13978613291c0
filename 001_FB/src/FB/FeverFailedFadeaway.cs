/*
 * Plays the fever-mode failed fadeaway. The behaviour is always available, reports the local clock
 * as its time, and shows a shock effect on characters in this behaviour when the animation marks a
 * collision. Multi play publishes the state twice: once through NotifyStateChanged with the
 * animation names cleared, and again immediately with the names and an end-of-animation target.
 * Single play issues a range-shot request first. When the animation ends, a ceremony may take
 * over; otherwise the character returns to moving. Lua hook and fix pairs can replace or precede
 * each override.
 */
namespace FB {
	using System.Collections.Generic;
	using UnityEngine;
	using Newtonsoft.Json;
	using LuaInterface;
	using System;

	public class FeverFailedFadeaway : CharacterBehaviour {
		private const float MAX_RANGE = 6.75f;

		private static LuaFunction m_Hook_Initialize = null;
		private static LuaFunction m_Fix_Initialize;
		private static LuaFunction m_Hook_CanBehaviour;
		private static LuaFunction m_Fix_CanBehaviour;
		private static LuaFunction m_Hook_GetTime;
		private static LuaFunction m_Fix_GetTime;
		private static LuaFunction m_Hook_OnAnimEvent;
		private static LuaFunction m_Fix_OnAnimEvent;
		private static LuaFunction m_Hook_OnAnimEnd;
		private static LuaFunction m_Fix_OnAnimEnd;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;

		public override CharacterBehaviour.ID charBehavID {
			get {
				return CharacterBehaviour.ID.FeverFailedFadeaway;
			}
		}

		public FeverFailedFadeaway() {
		}

		public override bool Initialize() {
			if (m_Hook_Initialize != null) {
				// A hook replaces the whole initialization, including the inventory setup below.
				return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
			}
			if (m_Fix_Initialize != null) {
				m_Fix_Initialize.Call(this);
			}

			bool bInit = base.Initialize();

			if (!bInit) {
				return bInit;
			}

			SetAnimationInventory();

			return bInit;
		}

		public override bool CanBehaviour() {
			if (m_Hook_CanBehaviour != null) {
				return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null) {
				m_Fix_CanBehaviour.Call(this);
			}

			return true;
		}

		public override float GetTime() {
			if (m_Hook_GetTime != null) {
				return Convert.ToSingle(m_Hook_GetTime.Call(this)[0]);
			}
			if (m_Fix_GetTime != null) {
				m_Fix_GetTime.Call(this);
			}

			// The multi-play state is stamped through this method, so a GetTime hook also changes
			// that stamp.
			return GameTime.local;
		}

		public override void OnAnimEvent(string evt) {
			if (m_Hook_OnAnimEvent != null) {
				m_Hook_OnAnimEvent.Call(this, evt);
				return;
			}
			if (m_Fix_OnAnimEvent != null) {
				m_Fix_OnAnimEvent.Call(this, evt);
			}

			// Other event names are ignored. The loop scans every character and checks its current
			// state behaviour, so this character is included whenever its own state already
			// carries this behaviour ID.
			if (evt == "collisionmark") {
				List<Character> chars = Character.GetAll();
				for (int i = 0; i < chars.Count; ++i) {
					if (chars[i].state.behaviour == CharacterBehaviour.ID.FeverFailedFadeaway) {
						chars[i].effect.Play("uiState_shock");
					}
				}
			}
		}

		public override void OnAnimEnd(string animState) {
			if (m_Hook_OnAnimEnd != null) {
				m_Hook_OnAnimEnd.Call(this, animState);
				return;
			}
			if (m_Fix_OnAnimEnd != null) {
				m_Fix_OnAnimEnd.Call(this, animState);
			}

			// When the ceremony handler claims the end of the animation, no transition happens;
			// otherwise control moves to CharacterMove.
			if (CeremonyOnAnimEnd()) {
				return;
			}

			skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
		}

		public override void ProcessMultiBehaviour() {
			if (m_Hook_ProcessMultiBehaviour != null) {
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null) {
				m_Fix_ProcessMultiBehaviour.Call(this);
			}

			float yaw = animationInventory.CalcYaw(rim.position);
			bool isThreePoint = character.IsThreePoint();
			// Whether the shooter is beyond the three-point line is stored in isLongPass.
			state.isLongPass = isThreePoint;
			Vector3 ballPosition = animationInventory.GetHandPositionInWorld();
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GetTime();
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
			// The names are cleared only for this notification and restored right after it, before
			// the state is sent immediately.
			state.mecanim = null;
			state.charanim = null;

			NotifyStateChanged(true);

			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.targetPosition = this.GetMoveStopPosition();

			// The final target is the world position where this animation ends, looked up for the
			// character's body shape and the state's yaw.
			state.targetPosition = CharacterAnimation.Find(character.table.bodyShape, state.charanim).GetWorldPositionByAnimEnd(character, state.yaw);

			animationInventory.SetStateCategory();

			// Ball-out time and shooting start time are recorded on the character before the state
			// is sent immediately.
			character.m_fBallOutTime = animationInventory.ballOutTime;

			character.m_fStartShootingTime = GameTime.local;

			character.SendCharacterStateImmediately(state);
		}

		public override void ProcessSingleBehaviour() {
			if (m_Hook_ProcessSingleBehaviour != null) {
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessSingleBehaviour != null) {
				m_Fix_ProcessSingleBehaviour.Call(this);
			}

			float yaw = animationInventory.CalcYaw(rim.position);
			bool isThreePoint = character.IsThreePoint();
			Vector3 ballPosition = animationInventory.GetHandPositionInWorld();

			// Single play sends the range-shot request before filling the state, using the hand
			// position as both the release point and the search origin.
			SendShootRequest(
				true,
				new CharacterBehaviour.ShootRequest(
					BallBehaviour.Type.RANGE_SHOOT,
					animationInventory.ballOutTime,
					isThreePoint,
					ballPosition,
					animationInventory.cancelTime
				),
				new CharacterBehaviour.BallAnimationSearch(ballPosition)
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

			// On this path the state is only notified; it is not sent immediately.
			NotifyStateChanged(false);
		}

		public override void SetAnimationInventory(bool reset = false) {
			if (animationInventory == null || reset) {
				if (animationInventory == null) {
					animationInventory = new AnimationInventory();
				} else {
					animationInventory.Reset();
				}

                animationInventory.Initialize(character, charBehavID);
                // Registers one entry keyed by the behaviour ID name and played with the
                // "wizfadeaway" clip.
                animationInventory.AddItemToInventory(charBehavID.ToString(), "wizfadeaway", 0, 1);
			}
		}

	}
}
