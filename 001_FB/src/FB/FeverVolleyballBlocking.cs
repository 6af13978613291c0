/*
 * Judges a fever volleyball block against the current shot and publishes the blocker's resulting
 * character state. FirstBlock is the entry point from both process hooks. It finds the ball owner,
 * derives the shot release time and picks a Mode. It then stores a timing window in startTime and
 * endTime and lets StartFevervolleyballBlock test reach (arc around the shooter) and timing
 * (CanBlockOnTime). A failed dunk block falls through to SecondBlock_SpikeChain, and on the server
 * a "second_block" animation event reruns the test through SecoundBlock with the stored mode. The
 * fields ballOwner, shootDataTableRow, mode, startTime, endTime and success carry results between
 * these steps, so they must be filled before the judging methods read them.
 */
using System.Collections;
using UnityEngine;

namespace FB
{
	public class FeverVolleyballBlocking : CharacterBehaviour
	{
		/// <summary>
		/// Chooses which timing, radius and window-cap formulas apply. FirstBlock parses it
		/// case-insensitively from the shoot table's shootType text unless the owner is dunking, so
		/// table strings must match these names or Enum.Parse throws.
		/// </summary>
		public enum Mode
		{
			Dunk = 0,
			Layup = 1,
			Middle = 2,
			Near = 3
		}

		/// <summary>
		/// These three timings are static, so they are shared by every instance; each Initialize
		/// call overwrites them from stat.global.
		/// </summary>
		public static float blockTimeAfterShoot = 0.2f;
		public static float blockTimeBeforeShoot = 0.2f;
		/// <summary>
		/// Copies the value only once at type load; Initialize reassigns it whenever
		/// blockTimeAfterShoot changes.
		/// </summary>
		public static float goalTendingTime = blockTimeAfterShoot;
		public float first_time;
		public int count_i;
		/// <summary>
		/// Each clip is registered in SetAnimationInventory under a key equal to its name, so the
		/// strings passed to SetCategory elsewhere must match these entries exactly.
		/// </summary>
		private string[] _anim = new string[4] { "fever_volleyball_block", "fever_volleyball_spike", "fever_volleyball_spike_01", "fever_volleyball_spike_02" };
		public Vector3 ballPos;
		/// <summary>
		/// Game-time delay that SendBlockedBallReq waits before it sends the physics ball request.
		/// </summary>
		public const float WATCH_TIME = 0.2f;
		public ShootDataTable.Row shootDataTableRow;
		public BlockCalibrateTable.Row blockCalibrateTableRow;
		public BallState shootballState;
		public Mode mode;
		/// <summary>
		/// GetBlockVector adds xValue and yValue to the flat block direction and scales the result
		/// to scaleValue. With isRandom, each value gains a random offset from its min/max pair;
		/// for example, scale 6 plus a draw in [4, 6] gives a length of 10 to 12.
		/// </summary>
		[Header("Block Vector")]
		public float xValue;
		public float yValue = -0.2f;
		public float scaleValue = 6f;
		public bool isRandom;
		[Range(-3f, 3f)]
		public float minXValueRandom = -1f;
		[Range(-3f, 3f)]
		public float maxXValueRandom = 1f;
		[Range(-5f, 5f)]
		public float minYValueRandom = -1.5f;
		[Range(-5f, 5f)]
		public float maxYValueRandom = 1f;
		[Range(0f, 10f)]
		public float minScaleRandom = 4f;
		[Range(0f, 10f)]
		public float maxScaleRandom = 6f;
		/// <summary>
		/// Reset at the start of every judgment. GetRootAnimScale reads it through GetBlockYaw, and
		/// OnAnimEvent skips the second block once it is true.
		/// </summary>
		public bool success;
		public bool feverblock;
		public const float LIMIT_LATENCY = 0.3f;
		public const float MAX_YAW = 60f;
		/// <summary>
		/// Block window in GameTime. GetUnavailableTime measures from startTime, so callers always
		/// assign startTime first.
		/// </summary>
		public float startTime;
		public float endTime;
		/// <summary>
		/// Refreshed in StartAction and FirstBlock, and filled lazily by GetRootAnimScale.
		/// </summary>
		public Character ballOwner;
		/// <summary>
		/// Realtime deadline polled by FalldownCoroutine.
		/// </summary>
		private float waitTime;

		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.FeverVolleyballBlocking;
			}
		}

		/// <summary>
		/// On success the clip faces along the line from the shooter to the rim; otherwise it faces
		/// along the line from the shooter to this blocker. Needs a non-null ballOwner.
		/// </summary>
		private float GetBlockYaw(bool isBlockSuccess)
		{
			if (isBlockSuccess)
			{
				return animationInventory.CalcYaw(ballOwner.position, rim.position);
			}
			return animationInventory.CalcYaw(ballOwner.position, character.position);
		}

		public StatSetTable.Row blockRow
		{
			get
			{
				return StatSetTable.block;
			}
		}

		public StatSetTable.Row jumpRow
		{
			get
			{
				return StatSetTable.jump;
			}
		}

		/// <summary>
		/// Because the timings are static, the values from the most recently initialized instance
		/// apply to all blockers. The calibration row is indexed by this character's game position
		/// cast to int.
		/// </summary>
		public override bool Initialize()
		{
			SetAnimationInventory();
			blockTimeBeforeShoot = stat.global.blockTimeBefore;
			blockTimeAfterShoot = stat.global.blockTimeAfter;
			goalTendingTime = blockTimeAfterShoot;
			blockCalibrateTableRow = BlockCalibrateTable.GetAt((int)character.gamePosition);
			return true;
		}

		/// <summary>
		/// In observer mode the observed target's team decides, otherwise this character's own
		/// team. The attacking side may block only in training, and no side may block during
		/// GoalIn.
		/// </summary>
		public override bool CanBehaviour()
		{
			if (Singleton<GameManager>.Instance.m_bMyObserverMode)
			{
				Character byID = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
				if (byID != null && byID.IsAttackTeam() && !GameModeHelper.isTraining)
				{
					return false;
				}
			}
			else if (character.IsAttackTeam() && !GameModeHelper.isTraining)
			{
				return false;
			}
			if (gameManager.state.behaviour == GameBehaviour.ID.GoalIn)
			{
				return false;
			}
			return true;
		}

		public override void ProcessMultiBehaviour()
		{
			FirstBlock();
			// FirstBlock has just written state.mecanim, so input stays disabled for the length of
			// the clip chosen for this block.
			DisableInputForSeconds(GetAnimLength(state.mecanim));
		}

		public override void ProcessSingleBehaviour()
		{
			FirstBlock();
		}

		public override void StartAction()
		{
			ballOwner = Character.GetByID(ball.state.charID);
		}

		/// <summary>
		/// Returns the shot's release time in GameTime, or 0 to mean there is nothing to block. It
		/// prefers the ball's SHOOT state time. Otherwise it estimates the owner's state start plus
		/// the ball_out event offset; for example, 10.0 + 0.45 gives 10.45. It returns 0 whenever
		/// no table row matches, so callers that go on to read shootDataTableRow only run with a
		/// row present.
		/// </summary>
		private float CalcShootTime()
		{
			if (ballOwner == null || string.IsNullOrEmpty(ballOwner.state.charanim))
			{
				return 0f;
			}
			// Stores the SHOOT state in a field as a side effect; SecondBlock_SpikeChain later
			// reads its time.
			shootballState = GetShootBallState();
			if (shootballState != null)
			{
				// The cached row is looked up again only when the owner's animation name changes.
				if (shootDataTableRow == null || !shootDataTableRow.name.Equals(ballOwner.state.charanim))
				{
					shootDataTableRow = ShootDataTable.Find_name(ballOwner.state.charanim);
				}
				if (shootDataTableRow == null)
				{
					return 0f;
				}
				return shootballState.time;
			}
			if (!CharacterBehaviourEx.IsShootAction(ballOwner.state.behaviour))
			{
				return 0f;
			}
			if (shootDataTableRow == null || !shootDataTableRow.name.Equals(ballOwner.state.charanim))
			{
				shootDataTableRow = ShootDataTable.Find_name(ballOwner.state.charanim);
			}
			if (shootDataTableRow == null)
			{
				return 0f;
			}
			return ballOwner.state.time + ballOwner.CurAnimEvent("ball_out").time;
		}

		/// <summary>
		/// Runs only on the server and only after the first judgment failed. It keeps the mode
		/// chosen by FirstBlock, rebuilds the window for a freshly computed shot time and skips
		/// when that time is 0 or less.
		/// </summary>
		public override void OnAnimEvent(string evt)
		{
			if (evt == "second_block" && server && !success)
			{
				float shootTime = CalcShootTime();
				if (!(shootTime <= 0f))
				{
					startTime = GetAvailableTime(shootTime, mode);
					endTime = GetUnavailableTime(shootTime, mode);
					SecoundBlock(shootTime);
				}
			}
		}

		/// <summary>
		/// Builds the inventory once, or rebuilds it when reset is requested, and registers all
		/// four clips each time it does.
		/// </summary>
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
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);
				for (int i = 0; i < _anim.Length; i++)
				{
					animationInventory.AddItemToInventory(_anim[i], _anim[i]);
				}
			}
		}

		private void Start()
		{
		}

		private void Update()
		{
		}

		/// <summary>
		/// Callers must have set shootballState (StartFevervolleyballBlock checks it). spike_01 is
		/// tried silently first; if that fails, spike_02 is played whatever its outcome, so the
		/// dunk fallback always publishes a state.
		/// </summary>
		public void SecondBlock_SpikeChain()
		{
			float time = shootballState.time;
			startTime = GetAvailableTime(time, mode);
			endTime = GetUnavailableTime(time, mode);
			if (!SecondBlock_spike(time, "fever_volleyball_spike_01", true))
			{
				SecondBlock_spike(time, "fever_volleyball_spike_02");
			}
		}

		/// <summary>
		/// Returns false only when returnWithoutAnim_WhenblockFailed is set and the block fails,
		/// and it does so before touching state. Every other path publishes a full state and
		/// returns true. A success in single play schedules a physics request with the block vector
		/// scaled by 1.2; in multiplayer, twice the vector goes into state.ballVelocity.
		/// </summary>
		public bool SecondBlock_spike(float shootTime, string animName, bool returnWithoutAnim_WhenblockFailed = false)
		{
			success = false;
			animationInventory.SetCategory(animName);
			float blockTime = GameTime.local + animationInventory.ballInTime;
			Vector3 rootAnimScale = GetRootAnimScale();
			float blockYaw = animationInventory.yaw;
			Vector3 rootPositionInWorld = animationInventory.GetRootPositionInWorld();
			Vector3 handPositionInWorld = animationInventory.GetHandPositionInWorld();
			Vector3 shooterPosition = Vector3.zero;
			if (ballOwner != null)
			{
				// The shooter is predicted at blockJudgeTiming after the owner's state start.
				// Without an owner the world origin is used.
				float time = ballOwner.state.time + shootDataTableRow.blockJudgeTiming;
				shooterPosition = ballOwner.PredictPosition(time);
			}
			float areaRadius = GetAreaRadius(mode);
			float blockAngle = shootDataTableRow.blockAngle;
			float ballOutYaw = GetBallOutYaw(rim.position - shooterPosition.YZero(), mode);
			float subBlockRadius = shootDataTableRow.subBlockRadius;
			float subBlockAngle = shootDataTableRow.subBlockAngle;
			// The blocker reaches the shot if it stands inside either arc centred on the flattened
			// shooter position and aimed along ballOutYaw: the main arc (GetAreaRadius,
			// blockAngle) or the sub arc (subBlockRadius, subBlockAngle).
			if (shooterPosition.YZero().PointInArc(areaRadius, blockAngle, ballOutYaw, character.position) || shooterPosition.YZero().PointInArc(subBlockRadius, subBlockAngle, ballOutYaw, character.position))
			{
				success = CanBlockOnTime(blockTime, shootTime, mode);
			}
			if (!success && returnWithoutAnim_WhenblockFailed)
			{
				return false;
			}
			if (success)
			{
				if (GameModeHelper.singlePlay)
				{
					StartCoroutine(SendBlockedBallReq(blockTime, handPositionInWorld, GetBlockVector(blockYaw) * 1.2f));
					if (GameModeHelper.isTraining && charBehavID == CharacterBehaviour.ID.FeverVolleyballBlocking)
					{
						Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.FeverVolleyballBlocking);
					}
				}
				else
				{
					state.ballVelocity = GetBlockVector(blockYaw) * 2f;
				}
			}
			// A state is rewritten in full before it is sent, so no field carries over from an
			// earlier behaviour.
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position;
			state.yaw = blockYaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = rootAnimScale;
			state.lookTarget = 0u;
			state.forceAnimPlay = false;
			state.success = success;
			state.collision = false;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.ballPos = handPositionInWorld;
			state.shootfutureposition = state.position;
			state.targetPosition = GetMoveStopPosition();
			state.balltime = blockTime;
			character.m_bIsBlock = success;
			character.CharacterStop(character.transform.position);
			animationInventory.SetStateCategory();
			Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
			NotifyStateChanged();
			return true;
		}

		/// <summary>
		/// Waits in real time, so time scaling does not stretch the delay. In single play or
		/// non-main modes it stops if the ball no longer has a PHYSICS behaviour. Otherwise it
		/// starts the owner's BlockedJumpshot unless the owner's action is a dunk.
		/// </summary>
		private IEnumerator FalldownCoroutine(float seconds)
		{
			waitTime = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < waitTime)
			{
				yield return new WaitForEndOfFrame();
			}
			if ((GameModeHelper.singlePlay || GameModeHelper.isNotMainMode) && ball.Find(BallBehaviour.ID.PHYSICS) == null)
			{
				yield break;
			}
			if ((bool)ballOwner)
			{
				CharacterState.ActionType actionType = CharacterBehaviourEx.GetActionType(ballOwner.state.behaviour);
				if (actionType != CharacterState.ActionType.Dunk && ballOwner.skill.CanFBBehaviour(CharacterBehaviour.ID.BlockedJumpshot))
				{
					ballOwner.skill.GetFBBehaviour<BlockedJumpshot>().StartBlockedJumpshot();
				}
			}
			else
			{
				TypeDebug.err(TypeDebug.LogType.Exception, "Blocked jumpshoot failed. 'cause there's no ball owner.");
			}
		}

		/// <summary>
		/// Uses the same reach and timing test as the first block, but the block moment comes from
		/// secondblock_time and the clip is not changed. Only a successful result produces a
		/// request or a resent state.
		/// </summary>
		public void SecoundBlock(float shootTime)
		{
			success = false;
			float blockTime = GameTime.local + animationInventory.secondblock_time;
			Vector3 ballPosition = ball.PredictPosition(shootTime);
			Vector3 rootAnimScale = GetRootAnimScale();
			float blockYaw = animationInventory.yaw;
			Vector3 rootPositionInWorld = animationInventory.GetRootPositionInWorld();
			Vector3 handPositionInWorld = animationInventory.GetHandPositionInWorld();
			Vector3 shooterPosition = Vector3.zero;
			if (ballOwner != null)
			{
				float time = ballOwner.state.time + shootDataTableRow.blockJudgeTiming;
				shooterPosition = ballOwner.PredictPosition(time);
			}
			float areaRadius = GetAreaRadius(mode);
			float blockAngle = shootDataTableRow.blockAngle;
			float ballOutYaw = GetBallOutYaw(rim.position - shooterPosition.YZero(), mode);
			float subBlockRadius = shootDataTableRow.subBlockRadius;
			float subBlockAngle = shootDataTableRow.subBlockAngle;
			if (shooterPosition.YZero().PointInArc(areaRadius, blockAngle, ballOutYaw, character.position) || shooterPosition.YZero().PointInArc(subBlockRadius, subBlockAngle, ballOutYaw, character.position))
			{
				success = CanBlockOnTime(blockTime, shootTime, mode);
			}
			if (success)
			{
				if (GameModeHelper.singlePlay)
				{
					// The spike clip launches the ball with 1.2 times the block vector; other
					// clips use it unscaled.
					if (animationInventory.name == "fever_volleyball_spike")
					{
						StartCoroutine(SendBlockedBallReq(blockTime, handPositionInWorld, GetBlockVector(blockYaw) * 1.2f));
						if (GameModeHelper.isTraining && charBehavID == CharacterBehaviour.ID.FeverVolleyballBlocking)
						{
							Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.FeverVolleyballBlocking);
						}
					}
					else
					{
						StartCoroutine(SendBlockedBallReq(blockTime, handPositionInWorld, GetBlockVector(blockYaw)));
						if (GameModeHelper.isTraining && charBehavID == CharacterBehaviour.ID.FeverVolleyballBlocking)
						{
							Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.FeverVolleyballBlocking);
						}
					}
				}
				else
				{
					state.success = success;
					if (!success)
					{
						state.rootAnimScale = new Vector3(0f, 1f, 1f);
					}
					state.targetPosition = GetMoveStopPosition();
					Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
					NotifyStateChanged();
				}
			}
		}

		/// <summary>
		/// Does nothing while the ball has no state. A shot time of 0 or less means no shot is in
		/// progress, so only the motion is played.
		/// </summary>
		public void FirstBlock()
		{
			if (ball.state == null)
			{
				return;
			}
			success = false;
			ballOwner = Character.GetByID(ball.state.charID);
			float shootTime = CalcShootTime();
			if (shootTime <= 0f)
			{
				FeverVolleyballBlock_JustMotion();
				return;
			}
			// A dunk (other than OnemanAlleyoop) forces Dunk mode; otherwise the table's shootType
			// text selects the mode.
			mode = (CanDunkBlock() ? Mode.Dunk : ((Mode)System.Enum.Parse(typeof(Mode), shootDataTableRow.shootType, true)));
			startTime = GetAvailableTime(shootTime, mode);
			endTime = GetUnavailableTime(shootTime, mode);
			StartFevervolleyballBlock(shootTime, mode);
		}

		public BallState GetShootBallState()
		{
			if (ball.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				return ball.state;
			}
			if (ball.nextState != null && ball.nextState.behaviour == BallBehaviour.ID.SHOOT)
			{
				return ball.nextState;
			}
			return null;
		}

		public bool CanDunkBlock()
		{
			if (ball.owner != null && CharacterBehaviourEx.isAction(ball.owner.state, CharacterState.ActionType.Dunk) && ball.owner.state.behaviour != CharacterBehaviour.ID.OnemanAlleyoop)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Start of the block window. gap is the absolute distance between the ball_out event and
		/// the table's block_enableStart. Dunk example: ballOut 10.0, event 0.5, enableStart 0.3
		/// gives gap 0.2; block 50 × growth 0.002 = 0.1; start = 10.0 − 0.2 − 0.1 = 9.7. Other
		/// modes add (ownerHeight + blockRes − ownHeight − jump) × jump growth, so a taller shooter
		/// starts the window later. Returns 0 when there is no owner or no ball_out event.
		/// </summary>
		protected float GetAvailableTime(float ballOutTime, Mode mode)
		{
			if (ballOwner != null)
			{
				CharacterAnimation.Event @event = ballOwner.CurAnimEvent("ball_out");
				if (@event == null)
				{
					return 0f;
				}
				float block_enableStart = shootDataTableRow.block_enableStart;
				float gap = Mathf.Abs(@event.time - block_enableStart);
				float result = 0f;
				switch (mode)
				{
				case Mode.Dunk:
					result = ballOutTime - gap - character.stat.data.block * blockRow.block_timeGrowth;
					break;
				default:
					result = ballOutTime - gap - (character.stat.data.block * blockRow.block_timeGrowth - (ballOwner.charSet.height + shootDataTableRow.blockRes - character.charSet.height - character.stat.data.jump) * jumpRow.block_timeGrowth);
					break;
				}
				return result;
			}
			return 0f;
		}

		/// <summary>
		/// End of the block window. tableEnd equals ballOut + (block_enableEnd − event time), and
		/// the block stat extends it past 0.03. The length from startTime is scaled by the
		/// calibration for the owner's position (1 for unlisted positions) and capped per mode.
		/// Example: start 9.7 and raw end 10.23 give length 0.53; × 0.8 = 0.424; the Dunk cap of
		/// 0.18 makes the end 9.88.
		/// </summary>
		protected float GetUnavailableTime(float ballOutTime, Mode mode)
		{
			if (ballOwner != null)
			{
				CharacterAnimation.Event @event = ballOwner.CurAnimEvent("ball_out");
				if (@event == null)
				{
					return 0f;
				}
				float block_enableEnd = shootDataTableRow.block_enableEnd;
				float gap = Mathf.Abs(block_enableEnd - @event.time);
				float tableEnd;
				if (block_enableEnd < @event.time)
				{
					tableEnd = ballOutTime - gap;
				}
				else
				{
					tableEnd = ballOutTime + gap;
				}
				float result = 0f;
				float calibration = 1f;
				switch (ballOwner.gamePosition)
				{
				case Character.GamePosition.C:
					calibration = blockCalibrateTableRow.C;
					break;
				case Character.GamePosition.PF:
					calibration = blockCalibrateTableRow.PF;
					break;
				case Character.GamePosition.SF:
					calibration = blockCalibrateTableRow.SF;
					break;
				case Character.GamePosition.PG:
					calibration = blockCalibrateTableRow.PG;
					break;
				case Character.GamePosition.SG:
					calibration = blockCalibrateTableRow.SG;
					break;
				}
				switch (mode)
				{
				case Mode.Dunk:
					result = tableEnd + 0.03f + character.stat.data.block * blockRow.block_timeGrowth;
					break;
				default:
					result = tableEnd + 0.03f + (character.stat.data.block * blockRow.block_timeGrowth - (ballOwner.charSet.height + shootDataTableRow.blockRes - character.charSet.height - character.stat.data.jump) * jumpRow.block_timeGrowth);
					break;
				}
				// Reads the startTime field, so GetAvailableTime's result must already be stored
				// for this shot.
				float scaledLength = (result - startTime) * calibration;
				result = startTime + scaledLength;
				float maxLength = 0f;
				switch (mode)
				{
				case Mode.Dunk:
				case Mode.Layup:
					maxLength = 0.18f;
					break;
				case Mode.Middle:
					maxLength = 0.25f;
					break;
				case Mode.Near:
					maxLength = 0.3f;
					break;
				default:
					maxLength = 0.25f;
					break;
				}
				if (result - startTime > maxLength)
				{
					result = startTime + maxLength;
				}
				return result;
			}
			return 0f;
		}

		/// <summary>
		/// Chooses the clip by mode, limits its turn and picks the variant nearest the ball's path.
		/// It then judges reach and timing at now + ballInTime. On success it either schedules the
		/// blocked-ball request (single play) or writes launch data into state (multiplayer).
		/// Finally it publishes the state; failed blocks get an x root scale of 0.
		/// </summary>
		public void StartFevervolleyballBlock(float shootTime, Mode mode)
		{
			success = false;
			switch (mode)
			{
			case Mode.Dunk:
				animationInventory.SetCategory("fever_volleyball_spike");
				break;
			default:
				animationInventory.SetCategory("fever_volleyball_block");
				break;
			}
			// The clip may turn at most MAX_YAW toward the shooter.
			animationInventory.SetYawConstrain(ball.owner, MAX_YAW);
			animationInventory.SelectNearestAnimationWhenShoot(ball, GameTime.local, shootTime, goalTendingTime, animationInventory.name);
			float blockTime = GameTime.local + animationInventory.ballInTime;
			Vector3 rootAnimScale = GetRootAnimScale();
			float blockYaw = animationInventory.yaw;
			Vector3 rootPositionInWorld = animationInventory.GetRootPositionInWorld();
			Vector3 handPositionInWorld = animationInventory.GetHandPositionInWorld();
			Vector3 shooterPosition = Vector3.zero;
			if (ballOwner != null)
			{
				float time = ballOwner.state.time + shootDataTableRow.blockJudgeTiming;
				shooterPosition = ballOwner.PredictPosition(time);
			}
			float distance = Vector3.Distance(ballOwner.position, character.position);
			float areaRadius = GetAreaRadius(mode);
			float blockAngle = shootDataTableRow.blockAngle;
			float ballOutYaw = GetBallOutYaw(rim.position - shooterPosition.YZero(), mode);
			float subBlockRadius = shootDataTableRow.subBlockRadius;
			float subBlockAngle = shootDataTableRow.subBlockAngle;
			// During the training Description state, reach always counts as met, so only the
			// timing decides.
			bool inReach = (GameModeHelper.isTraining ? (Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.Description || shooterPosition.YZero().PointInArc(areaRadius, blockAngle, ballOutYaw, character.position) || shooterPosition.YZero().PointInArc(subBlockRadius, subBlockAngle, ballOutYaw, character.position)) : (shooterPosition.YZero().PointInArc(areaRadius, blockAngle, ballOutYaw, character.position) || shooterPosition.YZero().PointInArc(subBlockRadius, subBlockAngle, ballOutYaw, character.position)));
			// Marks the blocker, the shooter's origin, the predicted shooter and the shooter at
			// release. Two delayed coroutines then draw the main and sub arcs.
			if (DebugUI.isOn)
			{
				DebugUI.Sphere("Blocker", character.position.YZero(), 0.1f, Color.blue);
				DebugUI.Sphere("ShooterOrigin", ballOwner.state.position.YZero(), 0.1f, Color.green);
				DebugUI.Sphere("ShooterPredicted", shooterPosition.YZero(), 0.1f, Color.yellow);
				DebugUI.Sphere("ShooterBallOutPredicted", ballOwner.PredictPosition(shootTime).YZero(), 0.1f, Color.cyan);
				StartCoroutine(DebugUIWaitForSeconds("main", shootTime - GameTime.local, shooterPosition, areaRadius, blockAngle, ballOutYaw));
				StartCoroutine(DebugUIWaitForSeconds("sub", shootTime - GameTime.local, shooterPosition, subBlockRadius, subBlockAngle, ballOutYaw));
			}
			if (inReach)
			{
				success = CanBlockOnTime(blockTime, shootTime, mode);
			}
			if (success)
			{
				if (mode != Mode.Dunk)
				{
					// Recomputed after success is set, because GetRootAnimScale and GetBlockYaw
					// then aim toward the rim instead of the blocker.
					rootAnimScale = GetRootAnimScale();
					blockYaw = GetBlockYaw(success);
				}
				if (GameModeHelper.singlePlay)
				{
					if (character == Character.user)
					{
						// Only the user's character schedules the owner's fall-down, after
						// ballInTime real seconds.
						StartCoroutine(FalldownCoroutine(animationInventory.ballInTime));
					}
					if (animationInventory.name == "fever_volleyball_spike")
					{
						StartCoroutine(SendBlockedBallReq(blockTime, handPositionInWorld, GetBlockVector(blockYaw) * 1.2f));
						if (GameModeHelper.isTraining && charBehavID == CharacterBehaviour.ID.FeverVolleyballBlocking)
						{
							Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.FeverVolleyballBlocking);
						}
					}
					else
					{
						StartCoroutine(SendBlockedBallReq(blockTime, handPositionInWorld, GetBlockVector(blockYaw)));
						if (GameModeHelper.isTraining && charBehavID == CharacterBehaviour.ID.FeverVolleyballBlocking)
						{
							Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.FeverVolleyballBlocking);
						}
					}
				}
				else
				{
					state.ballPos = handPositionInWorld;
					state.shootfutureposition = state.position;
					if (animationInventory.name == "fever_volleyball_spike")
					{
						state.ballVelocity = GetBlockVector(blockYaw) * 2f;
					}
					else
					{
						state.ballVelocity = GetBlockVector(blockYaw);
					}
					state.balltime = blockTime;
					character.m_bIsBlock = success;
					state.targetPosition = GetMoveStopPosition();
					character.CharacterStop(character.transform.position);
				}
			}
			else if (mode == Mode.Dunk)
			{
				// A failed dunk block still holding a live SHOOT state hands off to the spike
				// chain. That chain publishes its own state, so the return prevents sending a
				// second one.
				shootballState = GetShootBallState();
				if (shootballState != null)
				{
					SecondBlock_SpikeChain();
					return;
				}
			}
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position;
			state.yaw = blockYaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			// An x scale of 0 on failure; JustMotion uses the same value.
			state.rootAnimScale = (success ? rootAnimScale : new Vector3(0f, 1f, 1f));
			state.lookTarget = 0u;
			state.forceAnimPlay = false;
			state.success = success;
			state.collision = false;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.targetPosition = GetMoveStopPosition();
			animationInventory.SetStateCategory();
			Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
			NotifyStateChanged();
		}

		/// <summary>
		/// Main reach radius. Dunk example: table radius 1.0 + 0.5 + block 50 × range growth 0.01 =
		/// 2.0. Other modes add (ownHeight + jump − ownerHeight − blockRes) × jump range growth,
		/// which shrinks the radius when the shooter plus blockRes outreaches the blocker.
		/// </summary>
		protected float GetAreaRadius(Mode mode)
		{
			float result = 0f;
			switch (mode)
			{
			case Mode.Dunk:
				result = shootDataTableRow.blockRadius + 0.5f + character.stat.data.block * blockRow.block_rangeGrowth;
				break;
			default:
				result = shootDataTableRow.blockRadius + 0.5f + character.stat.data.block * blockRow.block_rangeGrowth + (character.charSet.height + character.stat.data.jump - ballOwner.charSet.height - shootDataTableRow.blockRes) * jumpRow.block_rangeGrowth;
				break;
			}
			return result;
		}

		/// <summary>
		/// Turns the yaw into a direction, offsets its x and y, renormalizes and scales it. For
		/// example, a direction (0, 0, 1) with x 0, y −0.2 and length 6 becomes (0, −0.2, 1)/1.0198
		/// × 6 ≈ (0, −1.18, 5.88).
		/// </summary>
		public Vector3 GetBlockVector(float yaw)
		{
			float blockTime = GameTime.local + animationInventory.ballInTime;
			Vector3 blockVector = yaw.FromYaw();
			float xOffset;
			float yOffset;
			float length;
			if (isRandom)
			{
				xOffset = xValue + Random.Range(minXValueRandom, maxXValueRandom);
				yOffset = yValue + Random.Range(minYValueRandom, maxYValueRandom);
				length = scaleValue + Random.Range(minScaleRandom, maxScaleRandom);
			}
			else
			{
				xOffset = xValue;
				yOffset = yValue;
				length = scaleValue;
			}
			blockVector.x += xOffset;
			blockVector.y += yOffset;
			blockVector = blockVector.normalized;
			blockVector *= length;
			return blockVector;
		}

		/// <summary>
		/// For a dunk the arc is aimed along the shooter's own facing; otherwise it is aimed along
		/// the given shooter-to-rim direction.
		/// </summary>
		public float GetBallOutYaw(Vector3 direction, Mode mode)
		{
			float result;
			switch (mode)
			{
			case Mode.Dunk:
				result = ballOwner.state.yaw;
				break;
			default:
				result = direction.Yaw();
				break;
			}
			return result;
		}

		/// <summary>
		/// On the server the clip is scaled toward the ball's predicted position at the hand's
		/// ball-in moment, passing (2, verticalJumpScale, 1.1) to CalcScaleValue. Clients take only
		/// x and z from scaling toward state.targetPosition. The y scale is raised to at least 1.
		/// ballOwner is filled first because GetBlockYaw dereferences it.
		/// </summary>
		public override Vec3 GetRootAnimScale()
		{
			Vector3 scale = Vector3.one;
			if (ballOwner == null)
			{
				ballOwner = Character.GetByID(ball.state.charID);
			}
			float time = GameTime.local + animationInventory.ballInTime;
			Vector3 ballPosition = ball.PredictPosition(time);
			if (server)
			{
				float xScale = 2f;
				scale = animationInventory.CalcScaleValue(ballPosition, GetBlockYaw(success), new Vector3(xScale, stat.verticalJumpScale, 1.1f), AnimationInventory.ScaleOption.XYZ, true);
			}
			else
			{
				Vector3 targetScale = animationInventory.CalcScaleValueWithOutEvent(state.targetPosition, Vector3.one * 10f);
				scale.x = targetScale.x;
				scale.z = targetScale.z;
			}
			if (scale.y < 1f)
			{
				scale.y = 1f;
			}
			return scale;
		}

		public virtual IEnumerator SendBlockedBallReq(float ballInTime, Vector3 hand, Vector3 velocity)
		{
			// Waits in game time, so the request is sent WATCH_TIME after scheduling, while the
			// block time itself is passed through unchanged.
			yield return WaitForGameTime(GameTime.local + WATCH_TIME);
			ball.SendPhysicsBallRequest(charID, ballInTime, charBehavID, hand, velocity);
		}

		/// <summary>
		/// The result is true exactly when _blockTime lies inside [startTime, endTime], both ends
		/// inclusive. For example, a window of 9.7 to 9.88 accepts a block at 9.8 and rejects one
		/// at 9.9.
		/// </summary>
		public bool CanBlockOnTime(float _blockTime, float _shotTime, Mode mode)
		{
			float afterShot = _blockTime - _shotTime;
			switch (mode)
			{
			case Mode.Dunk:
				if (_shotTime <= _blockTime)
				{
					success = false;
				}
				if (startTime <= _blockTime && _blockTime <= endTime)
				{
					return true;
				}
				return false;
			default:
				if (startTime <= _blockTime && _blockTime <= endTime)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns 100 whatever arguments it gets; subclasses may override it.
		/// </summary>
		public virtual float GetPercent(Mode mode, float specific_block_prob = 0f, float specific_block_abs = 0f, float specific_resist_prob = 0f, float specific_resist_abs = 0f)
		{
			return 100f;
		}

		/// <summary>
		/// Plays the block clip with no judgment at all. ballPos records the ball's predicted
		/// position at the clip's ball_in moment, and success is sent as false.
		/// </summary>
		public void FeverVolleyballBlock_JustMotion()
		{
			animationInventory.SetCategory("fever_volleyball_block");
			CharacterAnimation.Event ballInEvent = AnimEvent(animationInventory.name, "ball_in");
			float time = GameTime.local + ballInEvent.time;
			ballPos = ball.PredictPosition(time);
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position.YZero();
			state.yaw = character.yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.success = false;
			state.rootAnimScale = new Vector3(0f, 1f, 1f);
			state.lookTarget = 0u;
			state.feverStyle = 0u;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			if (!GameModeHelper.singlePlay)
			{
				character.m_bIsBlock = false;
				character.CharacterStop(character.transform.position);
			}
			state.targetPosition = GetMoveStopPosition();
			animationInventory.SetStateCategory();
			Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
			NotifyStateChanged();
		}

		/// <summary>
		/// Waits until the shot's release before it draws the arc, then removes it after five
		/// seconds.
		/// </summary>
		private IEnumerator DebugUIWaitForSeconds(string key, float seconds, Vector3 position, float radius, float angle, float yaw)
		{
			yield return new WaitForSeconds(seconds);
			DebugUI.CircularSector(key, position.YZero(), radius, angle, yaw);
			yield return new WaitForSeconds(5f);
			DebugUI.RemoveCircularSector(key);
			DebugUI.RemoveSphere("Shooter");
		}
	}
}
