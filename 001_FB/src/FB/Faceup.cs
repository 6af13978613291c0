/*
 * Plays the face-up stance: the character stops facing the rim and plays "faceup", and starting it
 * sets the transition flag. On the server, Update watches input while the flag is set. With no
 * rectangle input and the clip finished, it tries Dribble. Otherwise stick direction relative to
 * the rim tries Drivein for a sideways push or CrossoverBack for a backward one. An accepted
 * Drivein or CrossoverBack clears the flag until the face-up is started again.
 */
using UnityEngine;

namespace FB {
	public class Faceup : CharacterBehaviour {
		/// <summary>
		/// True from each start; cleared once Drivein or CrossoverBack is accepted, which stops
		/// Update from trying more transitions.
		/// </summary>
		bool transition = true;
		bool behindBackReserved = false;

		const float LIMIT_LATENCY = 0.15f;

		public override CharacterBehaviour.ID charBehavID { get { return ID.Faceup; } }

		void Update() {
			if (server && transition) {
				// has character locomotion state has transition automatically
				if ( rectangleInput == false && character.animator.animEnd && skill.ProcessFBTransition(ID.Dribble) ) 
					return;

				if ( character.input.move.sqrMagnitude > 0.1f && !behindBackReserved) {
					Vector3 rimDirection = rim.position - position;
					// Example: a stick at +90 or -90 degrees from the rim direction gives Drivein,
					// 160 gives CrossoverBack, and anything within 45 degrees of the rim gives no
					// transition.
					float angle = VectorEx.SignedAngle(VectorEx.YZero(rimDirection), moveInput, Vector3.up);
					if (angle >= 45 && angle < 135 || angle > -135 && angle < -45) {
						if (skill.ProcessFBTransition(ID.Drivein)) {
							transition = false;
						}
					}
					else if (angle >= 135 && angle <= 180 || angle < -135 && angle > -180) {
						if (skill.ProcessFBTransition(ID.CrossoverBack)) {
							transition = false;
						}
					}
				}
			} //if (server && transition) ENDS
		}

		public void StartFaceup() {
			var position = transform.position;
			var animation = "faceup";

			transition = true;
			// send behaviour
			state.behaviour = charBehavID;
			state.turn = GameManager.instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(position);

			// Yaw faces the rim from the current position.
			state.yaw = VectorEx.Yaw(rim.position - position);

			state.targetVelocity = Vector3.zero;
			state.velocity = Vector3.zero;
			state.rootAnimScale = null;			
			state.forceAnimPlay = false;	// test : force animation play
			state.lookTarget = 0u;			// look at ball
			state.collision = false;		// character collision
			state.feverStyle = 0;

			state.mecanim = null;
			state.charanim = null;

			// The state is first notified with no clip and then sent again with the clip set.
			NotifyStateChanged(true);

			state.mecanim = animation;
			state.charanim = animation;
			// The target is where the face-up clip's root motion ends for this body shape at the
			// chosen yaw.
			state.targetPosition = CharacterAnimation.Find(character.table.bodyShape, state.charanim).GetWorldPositionByAnimEnd(character, state.yaw);
			character.SendCharacterStateImmediately(state);
		}

		public override bool CanBehaviour() {
			return true;
		}

		public override void ProcessMultiBehaviour() {
			StartFaceup();
		}

		public override void ProcessSingleBehaviour() {
			// Same state as StartFaceup, but the clip is set directly and no target position is
			// computed.
			var animation = "faceup";

			transition = true;
			// send behaviour
			state.behaviour = charBehavID;
			state.turn = GameManager.instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(position);
			state.yaw = VectorEx.Yaw(rim.position - position);

			state.targetVelocity = Vector3.zero;
			state.velocity = Vector3.zero;
			state.mecanim = animation;
			state.charanim = animation;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;	// test : force animation play
			state.lookTarget = 0u;			// look at ball
			state.collision = false;		// character collision
			state.feverStyle = 0;

			NotifyStateChanged();
		}
	}
}
