/*
 * Plays a failed shot that is always available and has a fixed 20 percent probability; both
 * process paths call StartFailedShoot aimed at the rim. StartFailedShoot runs only on the server.
 * In multi play it fills and publishes the state and stops the character, while in single play it
 * also sends a range-shot request.
 */
namespace FB {
	using UnityEngine;
	using Newtonsoft.Json;
	using LuaInterface;

	public class FailedShoot : CharacterBehaviour {
		/// <summary>
		/// CalculateProbability returns this unchanged, so character stats have no effect on this
		/// behaviour.
		/// </summary>
		private float fixedPercent = 20;

		public override CharacterBehaviour.ID charBehavID {
			get {
				return CharacterBehaviour.ID.FailedShoot;
			}
		}

		public FailedShoot() {

		}

		public override bool CanBehaviour() {
			return true;
		}

		public override bool Initialize() {
			SetAnimationInventory();

			return base.Initialize();
		}

		public override void SetAnimationInventory(bool reset = false) {
			if (animationInventory == null || reset) {
				if (animationInventory == null) {
					animationInventory = new AnimationInventory();
				} else {
					animationInventory.Reset();
				}

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);
                animationInventory.AddItemToInventory(charBehavID.ToString(), "failshoot", 0, 1);
			}
		}

		public override void ProcessSingleBehaviour() {
			this.StartFailedShoot(rim.position);
		}

		public override void ProcessMultiBehaviour() {
			this.StartFailedShoot(rim.position);
		}

		/// <summary>
		/// Each time the behaviour is enabled, it plays the crash sound and the shock effect and
		/// zeroes the receive time.
		/// </summary>
		public void OnEnable() {
			Sound.Play("crash", character);
			character.effect.Play("uiState_shock");
			character.m_receiveTime = 0;
		}

		public void StartFailedShoot(Vector3 lookAt) {
			// Clients return without touching state, so only the server builds and notifies the
			// failed shot.
			if (!server)
				return;

			DisableInputForSeconds(0.15f);

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.position = position;
			// Yaw faces from the current position toward lookAt, which both callers pass as the
			// rim position.
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = 0;
			state.targetPosition = this.GetMoveStopPosition();
			state.ballPos = animationInventory.GetHandPositionInWorld();
			state.shootfutureposition = animationInventory.GetRootPositionInWorld();
			state.feverStyle = animationInventory.feverStyle;
			state.shootmarked = this.stat.shootMarked;

			character.m_fStartShootingTime = GameTime.local;

			if (GameModeHelper.singlePlay == false) {
				animationInventory.SetStateCategory();
				character.CharacterStop(character.transform.position);
			}
			else {
				float percent = (float)stat.GetShootPercent(charBehavID, 0, 0);

				// The request is a range shot that uses the inventory's release and cancel times.
				// Three-point status is the negation of ZInsideThreePointLine, so a shooter
				// outside the line counts as a three-point attempt.
				SendShootRequest(
					true,
					new CharacterBehaviour.ShootRequest(
						BallBehaviour.Type.RANGE_SHOOT,
						animationInventory.ballOutTime,
						!Singleton<Stage>.Instance.ZInsideThreePointLine(character, position),
						state.ballPos,
						animationInventory.cancelTime
					),
					new CharacterBehaviour.BallAnimationSearch(position)
				);
			}

			// Both the multi-play and single-play branches end with the same change notification.
			NotifyStateChanged(false);
		}
		protected override float CalculateProbability() {
			float percent = fixedPercent;

			return percent;
		}
	}
}
