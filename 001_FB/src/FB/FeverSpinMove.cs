/*
 * Performs a spin move for the ball owner. While the behaviour is enabled, the character radius
 * shrinks to 0.1, the character turns toward the rim and a motion ghost shows. OnDisable restores
 * the radius and starts a half-second real-time cooldown that CanBehaviour checks. The animation
 * is chosen from the angle between the rim direction and the move input, and the animation end
 * returns to Dribble.
 */
using UnityEngine;

namespace FB
{
	public class FeverSpinMove : CharacterBehaviour
	{
		private const float fixedRadius = 0.1f;
		private float ordinaryRadius;

		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.FeverSpinMove; }
		}

		void OnEnable()
		{
			// The radius is saved so OnDisable can restore it.
			ordinaryRadius = character.radius;
			character.radius = fixedRadius;

			character.positioner.Rotate(VectorEx.Yaw(rim.position - position));
			character.EnableMotionGhost(CharacterBehaviour.ID.None);
		}

		private bool isCoolDown;
		private float lastTime;

		public override bool CanBehaviour()
		{
			// The cooldown is cleared lazily on the first check at least 0.5 seconds of real time
			// after disable, independent of the time scale.
			if (isCoolDown)
			{
				float nowTime = Time.realtimeSinceStartup;
				if (nowTime >= lastTime + 0.5f)
				{
					isCoolDown = false;
				}
			}

			return ball.IsOwner(character.charID) && isCoolDown == false;
		}

		public override void ProcessMultiBehaviour()
		{
			StartFeverSpinMove();

			DisableInputForSeconds(GetAnimLength(state.mecanim));
		}

		public override void ProcessSingleBehaviour()
		{
			StartFeverSpinMove();
		}

		private void StartFeverSpinMove()
		{
			string s = GetAnimationByMoveInput();

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position.YZero();
			state.yaw = (rim.position - position).Yaw();
			state.targetVelocity = Vector3.zero;
			state.velocity = Vector3.zero;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.collision = true;

			if (GameModeHelper.singlePlay)
			{
				state.mecanim = s;
				state.charanim = s;

				NotifyStateChanged(false);
			}
			else
			{
				state.mecanim = null;
				state.charanim = null;

				// The animation names are cleared for this notification and restored for the
				// immediate state send.
				NotifyStateChanged(true);

				state.mecanim = s;
				state.charanim = s;

				state.targetPosition = GetMoveStopPosition();

				character.SendCharacterStateImmediately(state);
			}
		}

		private string GetAnimationByMoveInput()
		{
			Vector3 v = rim.position.YZero() - position;

			float rad = VectorEx.SignedAngle(v, moveInput, Vector3.up);

			// Angles are in degrees: magnitudes from 135 to 180 mean moving away from the rim. For
			// example, 150 gives back, 90 gives right and -45 gives left.
			if ((rad >= 135f && rad <= 180f) || (rad < -135f && rad > -180f))
				return "spinmove_back";
			else
			{
				if (0 < rad)
					return "spinmove_right";
				else
					return "spinmove_left";
			}
		}

		public override void OnAnimEnd(string animState)
		{
			character.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
		}

		void OnDisable()
		{
			lastTime = Time.realtimeSinceStartup;
			isCoolDown = true;

			character.radius = ordinaryRadius;
			character.DisableMotionGhost();
		}
	}
}
