/*
 * Performs a forced chest pass for the ball owner. CanBehaviour finds a receiver and stores it in
 * the receiver field, which both process methods hand to StartFeverPass, so CanBehaviour must run
 * before them. FindReceiver either takes the one target chosen by DirectPass when there is move
 * input, or scans the whole team. Within 8 units it prefers players asking for the ball, then the
 * smallest angle from the passer's direction. The overrides fix the pass type, the animation, and
 * disable intercept and nice-pass checks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace FB
{
	public class FeverPass : Pass
	{
		public const string FX_FILE_NAME = "uiState_Fever_Pass";

		/// <summary>
		/// Set by CanBehaviour, and null when no teammate qualifies.
		/// </summary>
		private Character receiver;

		private DirectPass directPass = null;

		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.FeverPass;
			}
		}

		public override bool Initialize()
		{
			SetAnimationInventory();

			FeverTable.Row row = FeverTable.Find_charBehavID((int)charBehavID);

			if (row != null)
			{
				// The fever value from the table is passed to the owned-ball control only when a
				// row exists for this behaviour.
				ball.GetBallControl(BallBehaviour.ID.OWNED).InitializeFever(charBehavID, row.etcValue);
			}

			// When no DirectPass behaviour exists, this stays null and FindReceiver always scans
			// the whole team.
			directPass = skill.GetFBBehaviour<DirectPass>();

			return base.Initialize();
		}

		public override void SetAnimationInventory(bool reset = false)
		{
			if (animationInventory == null || reset)
			{
				if (animationInventory == null)
					animationInventory = new AnimationInventory();
				else
					animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID);

				animationInventory.AddItemToInventory(charBehavID.ToString(), "fever_feverpass");
			}
		}

		protected override Character FindReceiver(Character passer)
		{
			// Starting at 360 lets the first qualifying candidate pass the angle test, since
			// Vector3.Angle returns at most 180.
			float maxAngle = 360f;
			// Move input is used as the direction when its squared magnitude exceeds 0.1;
			// otherwise the passer's forward vector is used.
			Vector3 dir = passer.input.move.sqrMagnitude > 0.1f ? passer.input.move : passer.transform.forward;
			float yaw = passer.state.yaw;
			Character nearestPasser = null;

			List<Character> passers = new List<Character>();

			bool isDirectionPass = directPass != null && moveInput.sqrMagnitude > 0.1f;

			if (isDirectionPass)
			{
				// The group search can yield null; in this branch the loop skips null entries
				// instead of checking receiver condition.
				passers.Add(directPass.FindReceiverInGroup(passer));
			}
			else
			{
				passers.AddRange(Character.GetAllByTeam(passer.team));
			}

			for (int i = 0; i < passers.Count; i++)
			{
				Character sender = passers[i];

				if (sender == passer) continue;

				if (!isDirectionPass)
				{
					if (!IsReceiverInGoodCondition(sender))
						continue;
				}
				else
				{
					if (sender == null)
						continue;
				}

				if (nearestPasser != null)
				{
					// Once the held candidate is asking for the ball, candidates who are not
					// asking are skipped.
					if (nearestPasser.state.giveMeTheBall && !sender.state.giveMeTheBall)
						continue;
				}

				if (Vector3.Distance(passer.position.YZero(), sender.position.YZero()) > 8f) continue;

				Vector3 senderDir = (sender.position - passer.position);
				senderDir = senderDir.YZero().normalized;

				float angle = Vector3.Angle(dir, senderDir);

				// A candidate replaces the current pick when its angle is smaller, or when it asks
				// for the ball and the pick does not. For example, a pick at 30° without the
				// request loses to a sender at 90° with it, and maxAngle becomes 90.
				if (angle < maxAngle || nearestPasser != null && !nearestPasser.state.giveMeTheBall && sender.state.giveMeTheBall)
				{
					nearestPasser = sender;
					maxAngle = angle;
					yaw = senderDir.Yaw();
				}
			}

			return nearestPasser;
		}

        protected override BallBehaviour.PassType SelectPassType(Character sender, Character receiver, out float receiverAngle, out float distance)
        {
            // The base call is kept for its receiverAngle and distance outputs, while the returned
            // type is always replaced with CHEST.
            BallBehaviour.PassType passtype = base.SelectPassType(sender, receiver, out receiverAngle, out distance);

			passtype = BallBehaviour.PassType.CHEST;

            return passtype;
        }

        protected override string SelectPassAnimation(BallBehaviour.PassType passType, float receiverAngle, int level, out bool isTurn, Character character)
		{
			isTurn = false;
			return "fever_feverpass";
		}

		protected override bool CheckInterCept(Character receiver)
		{
			return false;
		}

		public override bool CanBehaviour()
		{
			bool result = false;

			if (ball.IsOwner(character.charID))
			{
				receiver = FindReceiver(character);

				if (receiver != null)
				{
					result = true;
				}
			}

			// Even with a receiver, the pass needs a running game or a non-main mode.
			result &= gameManager.isDuringGame || GameModeHelper.isNotMainMode;

			return result;
		}

		public override void ProcessMultiBehaviour()
		{
			StartFeverPass(receiver);
		}

		public override void ProcessSingleBehaviour()
		{
			StartFeverPass(receiver);
		}

		protected override bool CheckNicePass(Character receiver)
		{
			return false;
		}

		public void StartFeverPass(Character receiver)
		{
			if (!server) return;

			if (receiver == null)
				return;

			// The pass faces the receiver on the flat plane.
			float yaw = VectorEx.Yaw(receiver.position.YZero() - position.YZero());

			mode = Mode.Pass;

			PassData passData = GetPassData(receiver);

			character.m_nReceiverID = receiver.charID;

			state.behaviour = charBehavID;
			state.time = GameTime.local;
			state.position = position;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = yaw;
			state.shootfutureposition = state.position;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = GetRootAnimScale();
			state.targetPosition = GetMoveStopPosition();
			state.feverStyle = 0;          
			state.ballPos = passData.startPos;
			state.balltime = passData.startTime;
			state.receiver = receiver.charID;
			state.passType = passData.type;
			state.ballanimation = passData.ballAnim;
			state.isLongPass = passData.isLongPass;
			InterCepterID = 0;          
			state.intercepter = 0;
			state.ColideTarget = 0;        

			bool isChestPass = false;
			float receiverAngle = 0f;
			float distance = 0f;

			// CheckNicePass is overridden to return false, so isChestPass, receiverAngle and
			// distance keep their initial values. Single play therefore passes a distance of 0 to
			// FindBallAnimation.
			if (CheckNicePass(receiver))
			{
				state.shootmarked = true;
				SendNicePass(out isChestPass, out receiverAngle, out distance);
			}

			if (!GameModeHelper.singlePlay)
			{
				character.CharacterStop(character.transform.position);
				SetPassBallState(passData, receiver);

				Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);

				NotifyStateChanged(true);
			}
			else
			{
				// In single play the ball-out event supplies the release time, added to the
				// current time. Its anim-space hand position, rotated by the pass yaw, gives the
				// start point.
				CharacterAnimation.Event hold = AnimEvent(animationInventory.name, "ball_out");

				float time = GetTime() + hold.time;
				Vector3 ballStartPosition = VectorEx.LocalToWorldPoint(position, yaw, hold.ballPositionAnimSpace);

				ball.SendPassBallRequest(charID, receiver.charID, ballStartPosition, time, FindBallAnimation(distance), BallBehaviour.PassType.CHEST, false, charBehavID,
					isChestPass, receiverAngle, distance);

				NotifyStateChanged(false);
			}

			// In team-control modes, control moves from a user's original character to the
			// receiver.
			if (GameModeHelper.isTeamControl() && character.charType == CharacterType.USER_ORIGINAL && server)
			{
				Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(character.charID, receiver.charID);
			}
		}
	}
}
