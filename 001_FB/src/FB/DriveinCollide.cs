/*
 * Runs the stuck-while-driving-in reaction. In single or multi mode it stops the character in
 * place, with collision on, playing the "dribble_stuck" clip, sends that state on the character's
 * client channel and notifies the change. When the clip ends, ball ownership picks the next
 * behaviour: Dribble if this character holds the ball, otherwise CharacterMove.
 */
using UnityEngine;

// Character's collision begin during driving in.
namespace FB {
	public class DriveinCollide : CharacterBehaviour {
		public override CharacterBehaviour.ID charBehavID { get { return ID.DriveinCollide; } }

		/// <summary>
		/// Has no entry condition, so a transition into this behaviour is never refused here.
		/// </summary>
		public override bool CanBehaviour() {
			return true;
		}

		// called when animation ends
		public override void OnAnimEnd(string animEnd) {
			if (ball.IsOwner(charID)) {
				skill.ProcessFBTransition(ID.Dribble);
			} else {
				skill.ProcessFBTransition(ID.CharacterMove);
			}
		}

		public void StartDriveInCollide() {
			var animation = "dribble_stuck";
			
			// send behaviour
			state.behaviour = charBehavID;
			state.turn = GameManager.instance.state.turn;
			state.time = GameTime.local;
			// Position is flattened to the ground with Y set to zero, and both velocities are
			// zeroed so the character does not drift during the clip.
			state.position = VectorEx.YZero(character.transform.position);
			state.targetVelocity = Vector3.zero;
			state.velocity = Vector3.zero;
			state.mecanim = animation;
			state.charanim = animation;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;	// test : force animation play
			state.lookTarget = 0u;			// look at ball
			state.collision = true;			// character collision

			state.targetPosition = GetMoveStopPosition();

			Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);

			NotifyStateChanged();
		}

		public override void ProcessMultiBehaviour() {
			StartDriveInCollide();
		}

		public override void ProcessSingleBehaviour() {
			StartDriveInCollide();
		}
	}
}
