/*
 * Drives one AI basketball character from behaviac behavior trees. Unity calls Update every frame,
 * and Update ticks the loaded tree, which calls back into the public condition and action methods
 * below. Most actions follow one pattern: the first tick checks preconditions, sends input or a
 * skill transition through the Character or AIBehaviourControl, sets a private flag and returns
 * running. Later ticks return running while the character's behaviour stays in the started set or
 * Stuck, then clear the flag, stop the controller and return success. Awake wires the components,
 * points the behaviac workspace at the exported XML folder and loads the tree chosen from config,
 * copying tuning values into fields the trees read. Movement actions share moveTarget,
 * isCharactMoving and m_startMoveState with the private CharacterMove helper, which can also force
 * passes and shots when the ball is held too long.
 */
using behaviac;
using System;
using System.Collections.Generic;
using UnityEngine;
using FB;

namespace FB
{


   /// <summary>
   /// Behaviac Agent placed on a character GameObject next to its Character and AIBehaviourControl
   /// components, both fetched in Awake. Its public fields are the properties the loaded tree
   /// reads, and its public EBTStatus and bool methods are the tree's actions and conditions. Every
   /// action assumes m_character and m_Behaviorcontrol were found, because nearly every method
   /// dereferences them without a null check.
   /// </summary>
   public class BTCharacter : Agent
    {
        #region behaviac config probability

        /// <summary>
        /// Each m_100_X_probability is rewritten by InitPlayer as 100 minus the matching
        /// m_X_probability, so a configured 70 becomes 30 here and a tree can weigh an action
        /// against its complement. Until a tree is loaded, the fields without an initializer stay
        /// 0, while the paired m_X fields default to 100.
        /// </summary>
        public int m_100_Block_probability;
        public int m_100_BoxOut_probability;
        public int m_100_Dunk_probability;
        public int m_100_InsideDunk_probability;
        public int m_100_InsideShot_probability;
        public int m_100_Layup_probability;
        public int m_100_MiddleShot_probability;
        public int m_100_Rebound_probability;
        public int m_100_Steal_probability;
        public int m_100_ThreeLineMoving_probability;
        public int m_100_ThreePtsShoot_probability;
        /// <summary>
        /// Defaults pair up to 100 with their counterparts below: 90 here with
        /// m_DefStance_probability at 10, and 50 with 50 for post-ups. InitPlayer replaces both
        /// halves of each pair from the config entry only when a behavior file name was found.
        /// </summary>
        public int m_100_DefStance_probability = 90;
        public int m_100_PostUp_probability = 50;

        /// <summary>
        /// Probabilities default to 100 and delays to 0. InitPlayer overwrites them from the
        /// BehaviacConfigItem that was chosen for this character, and does so only when that item
        /// names a behavior file.
        /// </summary>
        public int m_Block_probability = 100;

        public float m_Block_delay;
        public int m_BoxOut_probability = 100;

        public float m_BoxOut_delay;

        /// <summary>
        /// The character this agent steers, set in Awake from the same GameObject. Its
        /// state.behaviour is what every running action polls to decide whether its move is still
        /// playing.
        /// </summary>
        public Character m_character;

        public int m_characterID = -1;

        /// <summary>
        /// The game behaviour last seen by this agent. StartBehaviorTree, InitGameBehavior and
        /// OnGameBehaviourChanged write it, and only OnGameBehaviourChanged compares it, clearing
        /// m_passInBallClear when the value actually changes.
        /// </summary>
        public GameBehaviour.ID m_curGameBehavior;

        /// <summary>
        /// The AI situation the tree works from. CheckCurState is the only method here that changes
        /// it, downgrading E_Ball to E_BallClear when possession has turned over. Movement actions
        /// record it in m_startMoveState and abandon the move once it differs.
        /// </summary>
        public ECharacterState m_curState;
        public int m_DefStance_probability = 10;
        public int m_dunk_probability = 100;
        public float m_Dunk_delay;
        public Character.GamePosition m_gamePosition;

        public int m_InsideDunk_probability = 100;

        public int m_InsideShot_probability = 100;

        public float m_InsideShot_delay;
        /// <summary>
        /// Game time of the last plain drive started by BreakThrough. IsCharacterInDriveinCD
        /// subtracts it from GameTime.local to enforce the drive cooldown. The fever path in
        /// BreakThrough does not update it.
        /// </summary>
        public float m_lastDriveinTime;
        public int m_Layup_probability = 100;
        public float m_Layup_delay;
        public int m_MiddleShot_probability = 100;
        public float m_MiddleShot_delay;
        public int m_PostUp_probability = 50;
        /// <summary>
        /// Number of passes Pass has started while m_curState was E_BallClear.
        /// OnGameBehaviourChanged sets it back to 0 whenever the game behaviour switches to a
        /// different value.
        /// </summary>
        public int m_passInBallClear;
        public int m_Rebound_probability = 100;

        public float m_Rebound_delay;
        /// <summary>
        /// Controller that turns high-level requests such as MoveTarget, Shoot, Steal and Stop into
        /// character input. Nearly every action calls Stop on it when it finishes or gives up.
        /// </summary>
        public AIBehaviourControl m_Behaviorcontrol;

        private Vector3 m_ShootPosition = new Vector3();

        /// <summary>
        /// Accessor pair for the private shoot position, in the _set_/_get_ form used for
        /// behaviac-exposed properties. Nothing else in this class reads or writes the field.
        /// </summary>
        public void _set_m_ShootPosition(Vector3 value)
        {
            this.m_ShootPosition = value;
        }

        public Vector3 _get_m_ShootPosition()
        {
            return this.m_ShootPosition;
        }

        public int m_Steal_probability = 100;
        public float m_Steal_delay;


        public Vector3 m_TargetPosition = new Vector3();
        public int m_ThreeLineMoving_probability = 100;


        public int m_ThreePtsShoot_probability = 100;
        public float m_ThreePtsShoot_delay;


        /// <summary>
        /// Difficulty level copied from the config entry by InitPlayer. Defence only chases a
        /// driving attacker's predicted position when this is above 1; at level 1 or below the
        /// defender just waits out a 0.3 s window instead.
        /// </summary>
        public int behaviacLevel;

        #endregion

        //area range
        private float underRim = 2.0f;
        /// <summary>
        /// Rim distances in court units, all measured with AIControlUtil.GetRimCharacterDistance.
        /// IsUnderRim accepts up to underRim (2.0). InLayupArea spans 2.0 up to, but not including,
        /// rimMinMiddle (3.5). IsOut3PtrLine needs more than 7.0, and IsIn3PtValidArea accepts
        /// outside the arc up to 9.0. A distance of exactly 2.0 counts as both under the rim and in
        /// the layup area. underRimChecked (1.2) is the radius inside which IsValidPosUnderRim also
        /// checks the angle.
        /// </summary>
        private float underRimChecked = 1.2f;
        private float rimMinMiddle = 3.5f; //middle area min value
        private float rimThreeLineDistance = 7.0f; //to check character is out of three line
        private float rimFarAwayThreeLineDist = 9.0f;

        //state cache value
        private Vector3 moveTarget = Vector3.zero;
        /// <summary>
        /// Last sampled position of the character. IsMovingStuck compares it to the current
        /// position to detect a move that has stopped progressing, and Postup uses it to end once
        /// the post-up stops moving the player.
        /// </summary>
        private Vector3 movePrePos = Vector3.zero;

        //state value
        private bool isCharactMoving;

		/// <summary>
		/// Each is* flag records that its action has started, so the next tick polls the
		/// character's behaviour instead of starting again. Several actions share a flag:
		/// isShooting covers Fadeaway, JumpshotFake, ShootImmediate, Tipin_shoot and
		/// HandleOvertime; isRebound covers Rebound, Dunk_tabdunk, Jumpball and ReboundCombo;
		/// isDunk and isPass are shared the same way. A flag left set because the tree stopped
		/// ticking an action makes the next sharing action resume in its polling branch.
		/// </summary>
		private bool isLayuping = false;

        private bool isPostuping = false;

        private bool isDriveining = false;

		private bool isShooting = false;

		private bool isReadyBlock = false;

        private bool isBlock = false;

		private bool isStanding = false;

		private bool isDunk = false;

        /// <summary>
        /// Set by Defence while it reacts to an attacker who has just started a drive. In that
        /// phase Defence chases the attacker or waits 0.3 s before returning to normal marking.
        /// </summary>
        private bool isDefDriveinMoving = false;

		private bool isSteal = false;

		private bool isRebound = false;

		private bool isDefence = false;

		private bool isPass = false;

        /// <summary>
        /// isFever is the started flag for DoFeverSkill and HandleFeverSkill. feverCount counts
        /// fever moves that actually started, and FeverSkill and DoFeverSkill refuse once it
        /// reaches maxFeverCount. With maxFeverCount at its default 0, no fever move can start
        /// until InitPlayer copies FeverMaxCount from config.
        /// </summary>
        private bool isFever = false;
        private int feverCount = 0;
        private int maxFeverCount = 0;

        /// <summary>
        /// OffenceScreen runs in two phases. isOfferceScreenMoved marks that the walk to the
        /// screening spot is over, and isOfferceScreen marks that the screen itself has been
        /// issued. Both flags are cleared together when the screen ends.
        /// </summary>
        private bool isOfferceScreenMoved = false;
        private bool isOfferceScreen = false;

        private bool isBoxout = false;

        private bool isDivingcatch = false;

        private bool isCrossover = false;

        /// <summary>
        /// Shared timer pair reused by Block, Defence, OffenceScreen, Postup and PostupStand. The
        /// clocks differ: Block and OffenceScreen measure with GameTime.local, while Defence's
        /// steal delay and the post-up limits use Time.realtimeSinceStartup. An action must compare
        /// startTime against the same clock it stored it from.
        /// </summary>
        private float startTime;
        private float duration;

        /// <summary>
        /// PassRequest fires at most once per passReqDuration seconds of real time. lastPassTime
        /// and minPassDuration put a 0.5 s game-time gap between any two passes started by Pass,
        /// PassByCharID, FakeLayupPass or PassProcess.
        /// </summary>
        private float passReqStartTime;
        private float passReqDuration = 3.0f;
        private float lastPassTime;
        private float minPassDuration = 0.5f;

        /// <summary>
        /// Attack team recorded at the end of the previous CheckCurState tick that got past the
        /// early returns. It stays -1 until then, and while it is -1 the turnover check that
        /// compares it is skipped.
        /// </summary>
        private int currentAttackTeam = -1;

        /// <summary>
        /// No code in this class assigns this field after it is initialized, so every fever branch
        /// gated on it remains eligible.
        /// </summary>
        private bool isEnableFever = true;

        /// <summary>
        /// m_preState is the state from the previous CheckCurState tick and is used to start the
        /// possession timer when the character enters E_Ball or E_BallClear. m_startMoveState is
        /// the state recorded when a move started.
        /// </summary>
        private ECharacterState m_preState;
        private ECharacterState m_startMoveState;

        // a variables for characters fever
        private CharacterBehaviour.ID currentFever;

		//a variable  for move/shoot stuck preventtion
        private bool isReboundComboDunk = false;
        /// <summary>
        /// shootDuration is the minimum game time between shot starts that ValidateShootTime
        /// enforces, using shootStartTime, which every shot, layup and dunk action stamps when it
        /// begins. postupDuration is Postup's cooldown, and moveDuration throttles how often the
        /// defensive actions re-issue MoveTarget. startOwnerBallTime marks when holding began, and
        /// maxOwnerBallTime, replaced from config, is how long a holder may keep the ball before a
        /// pass or shot is forced. temp_currentDepender is scratch state for CheckReboundEnable.
        /// </summary>
        private float shootDuration = 0.7f;
        private float shootStartTime = 0.0f;
        private float postupDuration = 2f;
        private float postupStartTime = 0.0f;
        private float moveDuration = 0.7f;
        private float moveStartTime = 0.0f;
        private float startOwnerBallTime = 0.0f;
        private float maxOwnerBallTime = 5.0f;
        private Character temp_currentDepender;
        public bool ballClearMove = false;

        public bool shootPosMove = false;

        /// <summary>
        /// Previous ball position sampled by Dunk_tabdunk and ReboundCombo to tell whether the ball
        /// is still rising. Vector3.zero means no sample has been taken yet, and both actions reset
        /// it to zero after committing to a rebound.
        /// </summary>
        public Vector3 ballPrevPos = Vector3.zero;

        public BTCharacter()
            : base()
        {

        }

        /// <summary>
        /// Standalone Windows and macOS players resolve the exported tree folder under
        /// Application.dataPath. Every other platform, the editor included, gets the
        /// project-relative path beginning with Assets.
        /// </summary>
        private static string FilePath
        {
            get
            {
                string path = "/FBShare/Res/behaviac/exported";
                if (Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    return Application.dataPath + path;
                }
                else if (Application.platform == RuntimePlatform.OSXPlayer)
                {
                    return Application.dataPath + path;
                }
                else
                {
                    return "Assets" + path;
                }
            }
        }

        #region BT Condition
        /// <summary>
        /// Walks the ball out to a point 8.5 units from the rim, on the ray from the rim through
        /// the character. For example, a holder 4 units out heads for the point 8.5 out along the
        /// same line, clamped to the court by ZBoundStage. A character standing exactly at the rim
        /// normalizes a zero vector, so the target collapses onto the rim.
        /// </summary>
        public EBTStatus BallClear()
        {
            if (!isCharactMoving)
            {
                Vector3 movedir = m_character.position.YZero() - Singleton<Stage>.Instance.rim.position.YZero();
                movedir.Normalize();

                movedir *= 8.5f;

                moveTarget = Singleton<Stage>.Instance.rim.position.YZero() + movedir;

                moveTarget = Singleton<Stage>.Instance.ZBoundStage(m_character, moveTarget);


                m_startMoveState = m_curState;
            }

            // The move continues only while the state recorded at the start is unchanged and this
            // character still owns the ball. Arriving, losing the ball or a state change all stop
            // the controller and return success rather than failure.
            if (m_startMoveState == m_curState)
            {
                CharacterMove();

                if (isCharactMoving && m_character == Singleton<Ball>.Instance.owner)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }

            isCharactMoving = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Three-phase block. The first tick turns toward the attacker and starts a 0.1 s game-time
        /// wait. The first tick after the wait issues the block and still returns running without
        /// checking behaviour. Later ticks run while the behaviour is SideBlock, ShotBlock or
        /// Stuck. If the block never enters one of those behaviours, the next tick after issuing it
        /// ends with success.
        /// </summary>
        public EBTStatus Block()
		{
			if (!isReadyBlock && !isBlock)
			{
				AIControlUtil.FaceToAttacker(m_character);
				isReadyBlock = true;
				startTime = GameTime.local;
				duration = 0.1f;
				return EBTStatus.BT_RUNNING;
			}

			if (isReadyBlock)
			{
				if (GameTime.local - startTime >= duration)
				{
					isReadyBlock = false;

					m_Behaviorcontrol.Block();
					isBlock = true;

					return EBTStatus.BT_RUNNING;
				}
				
				return EBTStatus.BT_RUNNING;
			}

            if (m_character.state.behaviour == CharacterBehaviour.ID.SideBlock ||
				m_character.state.behaviour == CharacterBehaviour.ID.ShotBlock ||
                m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
				return EBTStatus.BT_RUNNING;
			
			isBlock = false;
			m_Behaviorcontrol.Stop();

			return EBTStatus.BT_SUCCESS;
		}

		public bool Blockable()
		{
			bool result = AIControlUtil.Blockable(m_character);
			return result;
		}

        /// <summary>
        /// Stops the controller and presses triangle once, then runs while the behaviour is Boxout
        /// or Stuck. If the press does not produce a Boxout, the very next tick finds another
        /// behaviour and reports success, not failure.
        /// </summary>
        public EBTStatus Boxout()
        {
            if (!isBoxout)
            {
                m_Behaviorcontrol.Stop();
                m_character.input.triangle = true;
                isBoxout = true;
                return EBTStatus.BT_RUNNING;
            }

            if (m_character.state.behaviour == CharacterBehaviour.ID.Boxout ||
				m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                return EBTStatus.BT_RUNNING;

            isBoxout = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Starts a drive for the ball owner. It fails while the ball is in a pass, while the
        /// character is stuck, stuck in a post-up or passing, when someone else holds the ball, or
        /// when any shooting behaviour from IsCharacterShooting is playing. The polling branch
        /// accepts every drive follow-up (collide, fake back, jump shot, layup), Stuck, or the
        /// fever move recorded in currentFever.
        /// </summary>
        public EBTStatus BreakThrough()
        {
            if (!isDriveining)
            {
				if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == CharacterBehaviour.ID.StuckPostUp ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                Ball ball = Singleton<Ball>.Instance;
                if (ball == null || ball.owner == null || ball.owner != m_character)
                    return EBTStatus.BT_FAILURE;

                if (IsCharacterShooting())
                    return EBTStatus.BT_FAILURE;

                // Model index 39 gets a 50% roll each time for its fever move instead of a plain
                // drive. When the fever starts, the drive cooldown is not checked and
                // m_lastDriveinTime is not stamped. A failed roll, or a fever refused by
                // FeverSkill, falls through to the normal cooldown-gated drive.
                if(GetIDForFever() == 39)
                {
                    float feverShootProb = UnityEngine.Random.Range(0f, 100);
                    if (feverShootProb < 50f)
                    {
                        currentFever = FeverSkill(GetIDForFever());
                        if (currentFever != CharacterBehaviour.ID.None)
                        {
                            isDriveining = true;
                            return EBTStatus.BT_RUNNING;
                        }
                    }
                }

                if (IsCharacterInDriveinCD())
                    return EBTStatus.BT_FAILURE;

                m_Behaviorcontrol.Drivein(true);
                isDriveining = true;
                m_lastDriveinTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }                                
            else
            {                
                if (m_character.state.behaviour == CharacterBehaviour.ID.Drivein ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinCollide ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinFakeBack ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinJumpShot ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinLayup ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == currentFever)
                    return EBTStatus.BT_RUNNING;

                isDriveining = false;
                currentFever = CharacterBehaviour.ID.None;

                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_SUCCESS;
            }            
        }

        //能否行动
        public bool CanAction()
        {
            // Only characters flagged isAI may be driven by the tree, so a human-controlled
            // character's agent reports false and the tree can skip its actions.
            if (!m_character.isAI) return false;

            return true;
        }

        /// <summary>
        /// Moves toward a tree-supplied destination. The jumpball and regular branches run the same
        /// steps: on a fresh start, record the state and fail if the character is already within 1
        /// unit of the destination with its height dropped. After that, keep calling the
        /// CharacterMove helper while the recorded state still matches. The distance check measures
        /// the character's full position against a flattened destination, so a character off the
        /// ground reads farther away.
        /// </summary>
        public EBTStatus CharacterMove(Vector3 destination)
        {

            if (Singleton<Ball>.Instance != null && Singleton<Ball>.Instance.state != null && Singleton<Ball>.Instance.state.animation != null
                && Singleton<Ball>.Instance.state.animation.Contains("jumpball"))
            {
                if (!isCharactMoving)
                {
                    m_startMoveState = m_curState;

                    if (Vector3.Distance(m_character.position, destination.YZero())<1.0f)
                    {
                        return EBTStatus.BT_FAILURE;
                    }
                    moveTarget = destination;
                }

                if (m_startMoveState == m_curState)
                {
                    if (CharacterMove())
                    {
                        return EBTStatus.BT_RUNNING;
                    }
                }

                //if failed and land to running, then stop character for waiting correct animation.
                isCharactMoving = false;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
            else
            {
                if (!isCharactMoving)
                {
                    m_startMoveState = m_curState;

                    if (Vector3.Distance(m_character.position, destination.YZero())<1.0f)
                    {
                        return EBTStatus.BT_FAILURE;
                    }
                    moveTarget = destination;
                }

                if (m_startMoveState == m_curState)
                {
                    if (CharacterMove())
                    {
                        return EBTStatus.BT_RUNNING;
                    }
                }

                //if failed and land to running, then stop character for waiting correct animation.
                isCharactMoving = false;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;

            }
                       
        }

        //Distance between ball and character...
        public float CharacterToBallDist()
        {
            return Vector3.Distance(m_character.position, Singleton<Ball>.Instance.position);
        }

        /// <summary>
        /// Same distance with both heights dropped, for checks of reach on the floor, such as
        /// Jumpball's 1.0 limit and ReboundCombo's 1.5 limit.
        /// </summary>
        public float CharacterToBallHorizontalDist()
        {
            Vector3 ballPos = Singleton<Ball>.Instance.position.YZero();
            Vector3 charPos = m_character.position.YZero();
            float dist = Vector3.Distance(charPos, ballPos);

            return dist;
        }

        public bool CheckFrontDepender()
        {
            return AIControlUtil.CheckFrontDepender(m_character);
        }

		/// <summary>
		/// Turns toward the rim through MoveDir before asking for the CrossoverBack transition. The
		/// action fails at once if the skill system refuses the transition, and then runs while the
		/// behaviour is CrossoverBack or Stuck.
		/// </summary>
		public EBTStatus CrossoverBack()
        {
            if (!isCrossover)
			{
                m_Behaviorcontrol.MoveDir(Singleton<Stage>.Instance.rim.position);
                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.CrossoverBack) == false)
					return EBTStatus.BT_FAILURE;

                isCrossover = true;
				return EBTStatus.BT_RUNNING;
			}

            if (m_character.state.behaviour == CharacterBehaviour.ID.CrossoverBack ||
				m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
				return EBTStatus.BT_RUNNING;
            
            isCrossover = false;
            m_Behaviorcontrol.Stop();
			return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Full on-ball defence loop, called every tick. It returns failure and restarts the
        /// CharacterMove component's default movement when the ball is neither OWNED nor in a PASS,
        /// when the game is in GoalIn, or when AIControlUtil finds no attacker for this defender.
        /// Otherwise it handles, in order: a drive reaction, the start of marking, a steal in
        /// progress, a block opportunity, a possible new steal, and finally steering to the marking
        /// point.
        /// </summary>
        public EBTStatus Defence()
        {
            //if ball is not in attackable state, do nothing
			if ((Singleton<Ball>.Instance.state.behaviour != BallBehaviour.ID.OWNED &&
            Singleton<Ball>.Instance.state.behaviour != BallBehaviour.ID.PASS) ||
            Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn)
            {
                isDefence = false;
                m_character.fsm.GetComponent<CharacterMove>().StartMove();
                return EBTStatus.BT_FAILURE;
            }

            //attacker is null, do nothing
            Character attacker = AIControlUtil.GetMyTarget(m_character);
            if (attacker == null)
            {
                isDefence = false;
                m_character.fsm.GetComponent<CharacterMove>().StartMove();
                return EBTStatus.BT_FAILURE;
            }

            // An attacker entering Drivein while this defender is not already moving starts the
            // reaction phase. It opens a 0.3 s game-time window and records the current state, so
            // a state change aborts the chase.
            if (isCharactMoving == false && attacker.state.behaviour == CharacterBehaviour.ID.Drivein)
            {
                isDefDriveinMoving = true;
                isCharactMoving = false;
                startTime = GameTime.local;
                duration = 0.3f;
                m_startMoveState = m_curState;
            }

            if (isDefDriveinMoving)
            {
                if (isCharactMoving == false)
                {
                    // Above level 1 the defender chases the attacker's predicted position through
                    // the CharacterMove helper until arrival. At level 1 or below it only stands
                    // and returns running until 0.3 s have passed.
                    if (behaviacLevel > 1)
                    {
                        AIBehaviourControl charAiBehavior = m_character.gameObject.GetComponent<AIBehaviourControl>();
                        moveTarget = attacker.PredictPosition(GameTime.local);
                    }
                }

                if (m_startMoveState == m_curState)
                {
                    if (behaviacLevel > 1)
                    {
                        if (CharacterMove())
                        {
                            return EBTStatus.BT_RUNNING;
                        }
                    }
                    else
                    {
                        if (GameTime.local - startTime < duration)
                            return EBTStatus.BT_RUNNING;

                    }
                }

                // When the chase or the wait ends, every flag is cleared and the controller
                // stopped. Execution then falls through into normal marking on the same tick, so
                // isDefence being false restarts it below.
                isDefence = false;
                isCharactMoving = false;
                m_Behaviorcontrol.Stop();
                isDefDriveinMoving = false;
            }


            // Starting to mark: if this defender is farther from the rim than the attacker, or a
            // block is available, Defence returns success at once so the tree can choose another
            // action. Otherwise it starts a 1 s real-time steal delay and presses rectangle.
            if (!isDefence)
            {
                float attackerDist = AIControlUtil.GetRimCharacterDistance(attacker);
                float characterDist = AIControlUtil.GetRimCharacterDistance(m_character);

                //Attacker Closer to rim than me ,defender will wait for a while ,before defending
                if (characterDist > attackerDist || Blockable())
                {
                    isDefence = false;
                    m_Behaviorcontrol.Stop();
                    m_character.fsm.GetComponent<CharacterMove>().StartMove();
                    return EBTStatus.BT_SUCCESS;
                }

                startTime = Time.realtimeSinceStartup;
                duration = 1.0f;
                isDefence = true;
                m_character.input.rectangle = true;
            }


            // A steal started below keeps the action running through Steal, MoveSteal, Stuck and
            // StealAndCatch. When the steal ends, the whole defence reports success rather than
            // going back to marking.
            if (isSteal)
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Steal ||
				    m_character.state.behaviour == CharacterBehaviour.ID.MoveSteal ||
				    m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
				    m_character.state.behaviour == CharacterBehaviour.ID.StealAndCatch)
				    return EBTStatus.BT_RUNNING;

                isSteal = false;
                isDefence = false;
                m_Behaviorcontrol.Stop();
                m_character.fsm.GetComponent<CharacterMove>().StartMove();
                return EBTStatus.BT_SUCCESS;
            }
            
            if (Blockable())
            {
                isDefence = false;
                m_Behaviorcontrol.Stop();
                m_character.fsm.GetComponent<CharacterMove>().StartMove();
                return EBTStatus.BT_SUCCESS;
            }


            // Once the 1 s delay has passed and Stealable agrees, each tick has a 40% chance to
            // steal. A successful roll restarts the 1 s delay. Model index 5 first tries its fever
            // move and falls back to a plain steal if FeverSkill refuses.
            if (Time.realtimeSinceStartup - startTime > duration && Stealable())
            {
                if (UnityEngine.Random.Range(0f, 100f) <= 40f)
                {
                    startTime = Time.realtimeSinceStartup;
                    duration = 1.0f;

                    m_Behaviorcontrol.Stop();
                    if (isEnableFever && GetIDForFever() == 5)
                    {
                        currentFever = FeverSkill(GetIDForFever());
                        if (currentFever != CharacterBehaviour.ID.None)
                        {
                            isSteal = true;
                            return EBTStatus.BT_RUNNING;
                        }
                    }

                    m_Behaviorcontrol.Steal();
                    isSteal = true;
                    return EBTStatus.BT_RUNNING;
                }
            }


            //move to suitable depend position..   
            Vector3 steerPoint = GetSutableDepencePosition(m_character, attacker);
            // The marking point lies on the attacker-to-rim line, markDistance plus 0.7 units from
            // the attacker. Within 0.1 units of it the defender only faces the attacker and the
            // action succeeds. Farther away it re-issues MoveTarget at most every 0.7 s of game
            // time, returning running in between.
            if (Vector3.Distance(steerPoint, m_character.position) < 0.1f)
            {
                AIControlUtil.FaceToAttacker(m_character);
            }
            else
            {
                if(GameTime.local - moveStartTime < moveDuration)
                        return EBTStatus.BT_RUNNING;

                m_Behaviorcontrol.MoveTarget(steerPoint);
                moveStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }

            isDefence = false;
            m_Behaviorcontrol.Stop();
            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Asks for the Divingcatch transition and fails if the skill system refuses. It then runs
        /// while the behaviour is Divingcatch or Stuck and reports success once that ends.
        /// </summary>
        public EBTStatus Divingcatch()
        {
            if (!isDivingcatch)
			{
                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.Divingcatch) == false)
					return EBTStatus.BT_FAILURE;

                isDivingcatch = true;
				return EBTStatus.BT_RUNNING;
			}

            if (m_character.state.behaviour == CharacterBehaviour.ID.Divingcatch ||
				m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
				return EBTStatus.BT_RUNNING;
            
            isDivingcatch = false;
            m_Behaviorcontrol.Stop();
			return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Plays the fever behaviour that BehaviacConfig maps to modelIndex. The ownership,
        /// shot-spacing and fever-count checks run on every tick, including while the move plays,
        /// so losing the ball mid-move ends the action with failure. Unlike FeverSkill, which
        /// counts a fever when it starts, this counts it only when the behaviour finishes. With
        /// maxFeverCount 2 and two completed fevers, every later call fails.
        /// </summary>
        public EBTStatus DoFeverSkill(int modelIndex)
        {
            if (ValidateCondition() == false)
                return EBTStatus.BT_FAILURE;

            if (feverCount >= maxFeverCount)
                return EBTStatus.BT_FAILURE;
            
            CharacterBehaviour.ID fever = BehaviacConfig.instance.GetFeverByModelIndex(modelIndex);
            if (fever == CharacterBehaviour.ID.None)
                return EBTStatus.BT_FAILURE;

            if (!isFever)
			{
                if (m_character.skill.ProcessFBTransition(fever) == false)
					return EBTStatus.BT_FAILURE;

                isFever = true;
				return EBTStatus.BT_RUNNING;
			}

            if (m_character.state.behaviour == fever ||
				m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
				return EBTStatus.BT_RUNNING;
            
			feverCount++;
            isFever = false;
			return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Drive that needs a clear lane. It fails if any other character, teammate or opponent,
        /// stands within 1.3 units and within 30° of this character's facing. For example, a player
        /// 1.0 unit away at 20° blocks it, while one at 40° does not.
        /// </summary>
        public EBTStatus Drivein_Crossover()
        {
            if (!isDriveining)
            {
                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stun ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.owner != m_character)
                    return EBTStatus.BT_FAILURE;

                foreach (Character character in Character.GetAll())
                {
                    if (character == m_character)
                        continue;

                    float dist = Vector3.Distance(character.position.YZero(), m_character.position.YZero());
                    if (dist > 1.3f)
                        continue;

                    Vector3 dir = character.position.YZero() - m_character.position.YZero();
                    float angle = Vector3.Angle(dir, m_character.transform.forward);
                    if (angle > 30)
                        continue;

                    return EBTStatus.BT_FAILURE;
                }

                m_Behaviorcontrol.Drivein(true);
                m_character.input.OnRectangleInputChanged(true);

                isDriveining = true;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                // While the drive, a crossover or Stuck is playing, rectangle is pressed again on
                // every tick. When none of them is playing any more, the action stops the
                // controller and succeeds.
                if (m_character.state.behaviour == CharacterBehaviour.ID.Drivein ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Crossover)
                {
                    m_character.input.rectangle = true;
                    return EBTStatus.BT_RUNNING;
                }

                isDriveining = false;
                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Drive-in layup for the ball owner. It refuses while a pass is happening, or when either
        /// the match clock or the attack clock has 1.0 s or less left. Before asking for the
        /// DriveinLayup transition it points the move input from the character toward the rim. A
        /// refused transition also stops the controller before failing.
        /// </summary>
        public EBTStatus Driveinlayup()
        {
            if (!isLayuping)
            {
                if (ValidateCondition() == false) return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                if (Singleton<GameManager>.Instance.state.matchRemainTime <= 1.0f ||
                    Singleton<GameManager>.Instance.state.attackRemainTime <= 1.0f)
                    return EBTStatus.BT_FAILURE;
				
                Vector3 forwardDir = Singleton<Stage>.Instance.rim.position.YZero() - m_character.position.YZero();
                m_character.input.move = forwardDir;

                
                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.DriveinLayup) == false)
				{
                    m_Behaviorcontrol.Stop();
					return EBTStatus.BT_FAILURE;
				}
                
                isLayuping = true;
                shootStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.DriveinLayup ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                    return EBTStatus.BT_RUNNING;

                isLayuping = false;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Requests a dunk through the controller once ValidateCondition passes, which needs
        /// ownership, no stun and 0.7 s since the last shot start. It stamps shootStartTime and
        /// then waits out the Dunk or Stuck behaviour. Dunk_twohand below runs the same steps.
        /// </summary>
        public EBTStatus Dunk()
        {   
            if (!isDunk)
            {
                if (ValidateCondition() == false) return EBTStatus.BT_FAILURE;

                m_Behaviorcontrol.Dunk();
                isDunk = true;
                shootStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
				if (m_character.state.behaviour == CharacterBehaviour.ID.Dunk ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
					return EBTStatus.BT_RUNNING;
                
                isDunk = false;
                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_SUCCESS;
            }
        }



        /// <summary>
        /// Tap-dunk on a loose ball, timed against the ball's animation events, which are offsets
        /// from ball.state.time. Take a state time of 10.0, a first collision at +0.6 and ground
        /// contact at +1.8: before 10.6 it returns running, after 11.8 it fails, and in between it
        /// acts. Even inside the window it waits until the ball stops rising, then needs the
        /// Rebound behaviour's own CheckReboundEnable before starting a rebound.
        /// </summary>
        public EBTStatus Dunk_tabdunk()
        {
            if (!isRebound)
            {
                Ball s = Singleton<Ball>.Instance;
                if (s.owner != null) return EBTStatus.BT_FAILURE;

                m_Behaviorcontrol.MoveDir(Singleton<Stage>.Instance.rim.position);

                BallAnimation bl = BallAnimation.Find(s.state.animation);
                if (bl == null || bl.FindEvent("GroundCollision") == null)
                    return EBTStatus.BT_FAILURE;
                BallAnimation.Event ev = bl.GetFirstCollisionEvent();
                if (ev == null)
                    return EBTStatus.BT_FAILURE;                   

                float gond_time = s.state.time + ev.time;
                if (GameTime.local < gond_time)
                {
                    return EBTStatus.BT_RUNNING;
                }

                gond_time = s.state.time + bl.FindEvent("GroundCollision").time;
                if (GameTime.local > gond_time)
                {
                    return EBTStatus.BT_FAILURE;
                }

                if (ballPrevPos == Vector3.zero ||
                    s.position.y > ballPrevPos.y)
                {
                    ballPrevPos = s.position;
                    return EBTStatus.BT_RUNNING;
                }

                Rebound rebound = m_character.skill.GetFBBehaviour<Rebound>();
                if (rebound == null)
                {
                    return EBTStatus.BT_FAILURE;
                }

                bool reboundEnable = (rebound).CheckReboundEnable();
                if (!reboundEnable)
                {
                    return EBTStatus.BT_FAILURE;
                }
                
                isRebound = true;
                m_Behaviorcontrol.Rebound();

                 ballPrevPos = Vector3.zero;

                return EBTStatus.BT_RUNNING;
            }
            else
            {
                // While the rebound plays, circle is pressed on every tick in which the skill
                // system allows TabDunk, so the rebound can turn into a tap dunk. The action keeps
                // running through both Rebound and TabDunk.
                if (m_character.state.behaviour == CharacterBehaviour.ID.Rebound ||
                    m_character.state.behaviour == CharacterBehaviour.ID.TabDunk)
                {
                    if (m_character.state.behaviour == CharacterBehaviour.ID.Rebound)
                    {
                        Rebound rebound = m_character.skill.GetFBBehaviour<Rebound>();
                        if (rebound == null)
                        {
                            return EBTStatus.BT_RUNNING;
                        }

                        if (m_character.skill.CanFBBehaviour(CharacterBehaviour.ID.TabDunk))
                        {
                            m_character.input.OnCircleInputChaged(true);
                        }

                    }

                    return EBTStatus.BT_RUNNING;
                }

                isRebound = false;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }
        public EBTStatus Dunk_twohand()
        {
            if (!isDunk)
            {
                if (ValidateCondition() == false) return EBTStatus.BT_FAILURE;

                m_Behaviorcontrol.Dunk();
                isDunk = true;
                shootStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Dunk ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                    return EBTStatus.BT_RUNNING;

                isDunk = false;
                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Fadeaway jumper with the same guards as Driveinlayup. The move input points from the rim
        /// toward the character, away from the basket. The attacking-team check runs on every tick,
        /// so a turnover clears isShooting and fails even in the middle of the shot.
        /// </summary>
        public EBTStatus Fadeaway()
        {
			if (Singleton<GameManager>.Instance.state.attackTeam != m_character.team)
			{
				isShooting = false;

				m_Behaviorcontrol.Stop();
				return EBTStatus.BT_FAILURE;
			}

            if (!isShooting)
            {
                if (ValidateCondition() == false) return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                if (Singleton<GameManager>.Instance.state.matchRemainTime <= 1.0f ||
                    Singleton<GameManager>.Instance.state.attackRemainTime <= 1.0f )
                    return EBTStatus.BT_FAILURE;

                // input check
                Vector3 forwardDir = m_character.position.YZero() - Singleton<Stage>.Instance.rim.position.YZero();
                m_character.input.move = forwardDir;                
                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.Fadeaway) == false)
					return EBTStatus.BT_FAILURE;
                
                isShooting = true;
                shootStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Fadeaway ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                    return EBTStatus.BT_RUNNING;

                isShooting = false;

                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_SUCCESS;
            }
        }

		/// <summary>
		/// Turns toward the rim and asks for the LayupFakePass transition. It respects the 0.5 s
		/// gap between passes and stamps lastPassTime only once the transition is accepted.
		/// </summary>
		public EBTStatus FakeLayupPass()
		{
            if (!isPass )
			{
                if (GameTime.local - lastPassTime < minPassDuration)
                    return EBTStatus.BT_FAILURE;

                m_Behaviorcontrol.MoveDir(Singleton<Stage>.Instance.rim.position);

                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.LayupFakePass) == false)
					return EBTStatus.BT_FAILURE;

                lastPassTime = GameTime.local;
                isPass = true;
				return EBTStatus.BT_RUNNING;
			}

            if (m_character.state.behaviour == CharacterBehaviour.ID.LayupFakePass ||
				m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
				return EBTStatus.BT_RUNNING;
            
            isPass = false;
			m_Behaviorcontrol.Stop();
			return EBTStatus.BT_SUCCESS;
		}
        /// <summary>
        /// Ball-clear situation, checked in priority order: this character owns the ball, a
        /// teammate owns it, the ball is loose, or otherwise the opponents have it.
        /// </summary>
        public ECharacterState GetBallClearState()
        {
            Ball ball = Singleton<Ball>.Instance;

            if (AIControlUtil.IsBallOwner(ball, m_character.charID))
            {
                return ECharacterState.E_BallClear;
            }
            else if (AIControlUtil.IsMyTeamBall(ball, m_character))
            {
                return ECharacterState.E_Offence_BallClear;
            }
            else if(ball.IsLooseBall())
			{
				return ECharacterState.E_LoseBall;
			}

            return ECharacterState.E_Defence_BallClear;
        }

        /// <summary>
        /// Where the AI should aim for the ball. During a shot that is not a jumpball, before the
        /// first collision event it uses the animation's position at that event, shifted 2 units
        /// along negative z. After that event it uses the ball's predicted position 0.5 s ahead. In
        /// every other case, or when the animation is not found, it uses the current ball position.
        /// </summary>
        public Vector3 GetBallPosition()
        {
            Ball ball = Singleton<Ball>.Instance;
            if (ball != null && ball.state.behaviour == BallBehaviour.ID.SHOOT && !ball.state.animation.Contains("jumpball"))
            {
                BallAnimation anim = BallAnimation.Find(ball.state.animation);
                if (anim != null)
                {
                    BallAnimation.Event ev = anim.GetFirstCollisionEvent();
                    if (ev != null && GameTime.local - ball.state.time < ev.time)
                    {
                        Vector3 p = anim.GetPosition(ev.time);                       
                        p.z -= 2f;
                        return p;
                    }
                    else
                    {
                        return ball.PredictPosition(GameTime.local + 0.5f);
                    }
                }
            }

            return Singleton<Ball>.Instance.position;
        }

        //Get AI's Current State
        public ECharacterState GetCurrentState()
        {
            return m_curState;
        }

        //Get Character Current Situation
        public ECharacterState GetPlayingState()
        {
            Ball ball = Singleton<Ball>.Instance;

            if (AIControlUtil.IsBallOwner(ball, m_character.charID))
            {
                return ECharacterState.E_Ball;
            }
            else if (AIControlUtil.IsReboundState(ball))
            {
                return ECharacterState.E_Rebound;
            }
            else if (AIControlUtil.IsDefence(ball, m_character))
            {
                return ECharacterState.E_Defence;
            }
            else if (AIControlUtil.IsLoseBallAir(ball))
            {
                return ECharacterState.E_LoseBall_Air;
            }
            else if (AIControlUtil.IsMyTeamBall(ball, m_character))
            {
                return ECharacterState.E_Offence;
            }
            else if(ball.IsLooseBall())
			{
				return ECharacterState.E_LoseBall;
			}


            return ECharacterState.E_Idle;
        }

        public EBTStatus Idle()
        {
            m_Behaviorcontrol.Stop();
            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Keeps the tree waiting, by returning running, while the game is in None, MatchWaiting or
        /// Opening. It records the game behaviour only once play has moved past those.
        /// </summary>
        public EBTStatus InitGameBehavior()
        {
            GameState gameState = Singleton<GameManager>.Instance.state;
            if (gameState.behaviour == GameBehaviour.ID.None ||
                gameState.behaviour == GameBehaviour.ID.MatchWaiting ||
                gameState.behaviour == GameBehaviour.ID.Opening)
            {
                return EBTStatus.BT_RUNNING;
            }

            m_curGameBehavior = gameState.behaviour;

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// True for rim distances from 2.0 up to but not including 3.5. For example, 2.0 and 3.4
        /// qualify, while 1.9 and 3.5 do not.
        /// </summary>
        public bool InLayupArea()
        {
            float dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (dist >= underRim && dist < rimMinMiddle)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs the court's three-point test to place the flattened position inside the arc and
        /// the rim distance to be at least 3.5, so it starts exactly where InLayupArea stops.
        /// </summary>
        public bool InMiddleArea()
        {
            float dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (Singleton<Stage>.Instance.IsInsideThreePointLine(m_character.position.YZero()) && (dist >= rimMinMiddle))
            {
                return true;
            }

            return false;
        }

        public EBTStatus IsBallDropDown()
        {
            return EBTStatus.BT_SUCCESS;
        }

        public bool IsBallOwner()
        {
            Ball ball = Singleton<Ball>.Instance;

            return AIControlUtil.IsBallOwner(ball, m_character.charID);
        }

        /// <summary>
        /// True when this character is the teammate GetMostFarCharFromRim chooses, which favours
        /// non-centres and needs a lead of more than 1 unit to change the pick.
        /// </summary>
        public bool IsClosest3PtrLine()
        {

            Character closetMost3PtrLineChar = GetMostFarCharFromRim();
            if (m_character == closetMost3PtrLineChar)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only AI teammates compete, measured on the floor. A team of one is always closest. Ties
        /// keep the first character listed, and if nobody is within 1000 units no one is chosen and
        /// the result is false.
        /// </summary>
        public bool isClosestBall()
        {
            List<Character> characters = Character.GetAllByTeam(m_character.team);

            if (characters.Count <= 1) return true;

            Ball ball = Singleton<Ball>.Instance;
            float minCharToBallDist = 1000;
            Character chosenchar = null;
            foreach (Character c in characters)
            {
                float dist = Vector3.Distance(ball.position.YZero(), c.position.YZero());
                if (dist < minCharToBallDist && (c.isAI))
				{
                    minCharToBallDist = dist;
					chosenchar = c;
				}
            }

            if (chosenchar != null && chosenchar == m_character)
                return true;

            return false;
        }

        /// <summary>
        /// Looks for an opponent within 30° of the line from this character to the rim who stands
        /// within 2 units of a point just ahead on that line. The point sits the sum of the two
        /// radii toward the rim, so with radii of 0.4 each it is 0.8 units ahead.
        /// </summary>
        public bool IsDefensed()
        {
            Vector3 dir = Singleton<Stage>.Instance.rim.position.YZero() - m_character.position.YZero();
            dir.Normalize();
            foreach (Character d in Character.GetAll())
            {
                if (d == m_character || m_character.team == d.team)
                {
                    continue;
                }

                Vector3 depu = d.position.YZero() - m_character.position.YZero();
                float depuAngle = Vector3.Angle(depu, dir);
                if (depuAngle > 30f)
                    continue;

                //Check Defender Rectangle Position.
                Vector3 recP = m_character.position.YZero() + dir * (m_character.radius + d.radius);
				if (Vector3.Distance(recP, d.position.YZero()) < 2f)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Outside the three-point arc but no more than 9.0 units from the rim. Being merely
        /// outside the arc at 9.5 units fails, which IsOut3PtValidArea reports as true.
        /// </summary>
        public bool IsIn3PtValidArea()
        {
            float Dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (Singleton<Stage>.Instance.IsInsideThreePointLine(m_character.position.YZero()) == false
                && (Dist <= rimFarAwayThreeLineDist))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Jumpball is detected by the ball's current animation name containing jumpball, with each
        /// link of the chain null-checked first.
        /// </summary>
        public bool IsJumpball()
        {
            Ball ball = Singleton<Ball>.Instance;
            if (ball != null && ball.state != null && ball.state.animation != null && ball.state.animation.Contains("jumpball"))
            {
                return true;
            }

            return false;
        }

        public bool IsMyTeamBall()
        {
            Ball ball = Singleton<Ball>.Instance;

            return AIControlUtil.IsMyTeamBall(ball, m_character);
        }

        /// <summary>
        /// Uses the rim distance alone, not the court's arc test, so a corner spot inside the arc
        /// but more than 7.0 out still counts as outside.
        /// </summary>
        public bool IsOut3PtrLine()
        {
            float Dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (Dist > rimThreeLineDistance)
            {
                return true;
            }
            return false;
        }

        public bool IsOut3PtValidArea()
        {
            float Dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (Dist > rimFarAwayThreeLineDist)
            {
                return true;
            }
            return false;
        }

        public bool isrebound()
        {
            return isClosestBall();
        }

        public bool IsUnderRim()
        {
            float dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (dist <= underRim)
            {
                return true;
            }

            return false;
        }

        /*To Check Valid Position , In AI Under Rim's Condition Check. 
         * True: if Valid status.
         * False: if Not Valid.
         */
        public bool IsValidPosUnderRim()
        {
            float dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (dist > underRimChecked)
            {
                return true;
            }

            float signedAngle = AIControlUtil.GetRimCharacterSignedAngle(m_character);
            if ((signedAngle >= 140f) || (signedAngle <= -140f))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Jump-ball contest. It fails outright if the ball is more than 1 unit away on the floor.
        /// While the ball is more than 3 units away in 3D, meaning still high above, it waits. Then
        /// it presses circle once and runs until the Rebound or Stuck behaviour ends.
        /// </summary>
        public EBTStatus Jumpball()
        {
            if (!isRebound)
            {
                if (CharacterToBallHorizontalDist() > 1.0f)
                {
                    return EBTStatus.BT_FAILURE;
                }

                if (CharacterToBallDist() > 3.0f)
                    return EBTStatus.BT_RUNNING;

                isRebound = true;
                m_character.input.circle = true;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Rebound ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                    return EBTStatus.BT_RUNNING;

                isRebound = false;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Starts a shot through the controller and immediately sends shoot-cancel input. The
        /// cancel is repeated on every tick while any jump-shot behaviour plays, so the shot
        /// becomes a fake.
        /// </summary>
        public EBTStatus JumpshotFake()
        {
            if (Singleton<GameManager>.Instance.state.attackTeam != m_character.team)
            {
                isShooting = false;

                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_FAILURE;
            }
            if (!isShooting)
            {
               if (ValidateCondition() == false) return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                if (Singleton<GameManager>.Instance.state.matchRemainTime <= 1.0f ||
                    Singleton<GameManager>.Instance.state.attackRemainTime <= 1.0f)
                    return EBTStatus.BT_FAILURE;

                m_Behaviorcontrol.Shoot();
                m_character.input.OnShootCancelInput();

                isShooting = true;
                shootStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.MikanDrill ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Shoot ||
					m_character.state.behaviour == CharacterBehaviour.ID.JumpShotSide ||
                    m_character.state.behaviour == CharacterBehaviour.ID.BackstepJumpShot ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
					m_character.state.behaviour == CharacterBehaviour.ID.JumpShotQuick)
                {
                    m_character.input.OnShootCancelInput();
                    return EBTStatus.BT_RUNNING;
                }
	                
                isShooting = false;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Turns toward the rim and asks for the JumpShotFakePass transition. Unlike Pass, it
        /// neither checks nor stamps lastPassTime.
        /// </summary>
        public EBTStatus JumpShotFakePass ()
        {
			if (!isPass)
			{
                if (m_curState == ECharacterState.E_BallClear)
                {
                    float maxFarDist = 0.0f;
                    Character assignee = null;
                    foreach (Character c in Character.GetAll())
                    {
                        if (m_character.team == c.team)
                            continue;

                        float dist = AIControlUtil.GetRimCharacterDistance(m_character);
                        if (maxFarDist == 0.0f ||
                            dist > maxFarDist + 3)
                        {
                            if (assignee != null &&
                                c != null &&
                                assignee.gamePosition != Character.GamePosition.C &&
                                c.gamePosition == Character.GamePosition.C)
                                continue;

                            maxFarDist = dist;
                            assignee = c;
                        }
                    }
                }
                m_Behaviorcontrol.MoveDir(Singleton<Stage>.Instance.rim.position);

                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.JumpShotFakePass) == false)
					return EBTStatus.BT_FAILURE;
                
                isPass = true;
				return EBTStatus.BT_RUNNING;
			}

            if (m_character.state.behaviour == CharacterBehaviour.ID.JumpShotFakePass ||
				m_character.state.behaviour == CharacterBehaviour.ID.Stuck )
				return EBTStatus.BT_RUNNING;
            
            isPass = false;
			m_Behaviorcontrol.Stop();
			return EBTStatus.BT_SUCCESS;
        }

		public EBTStatus Layup()
		{
			return EBTStatus.BT_FAILURE;
		}
		
		/// <summary>
		/// Layup for the owner, with the same clock and pass guards as the other shots. Two model
		/// indices first try their fever move. Otherwise the move input is aimed at the rim and a
		/// layup requested. The polling branch also accepts the fever move recorded in
		/// currentFever.
		/// </summary>
		public EBTStatus LayupImmediate  ()
		{
            if (!isLayuping)
			{
                if (ValidateCondition() == false)
                    return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                if (Singleton<GameManager>.Instance.state.matchRemainTime <= 1.0f ||
                    Singleton<GameManager>.Instance.state.attackRemainTime <= 1.0f)
                    return EBTStatus.BT_FAILURE;

                if (isEnableFever)
                {
                    switch (GetIDForFever())
                    {
                        case (int)BehaviacCharID.BC_YAO:
                        case (int)BehaviacCharID.BC_ANGELA:
                            currentFever = FeverSkill(GetIDForFever());
                            if (currentFever != CharacterBehaviour.ID.None)
                            {
                                isLayuping = true;
                                shootStartTime = GameTime.local;
                                return EBTStatus.BT_RUNNING;
                            }
                            break;
                    }
                }


				Vector3 forwardDir = Singleton<Stage>.Instance.rim.position.YZero() - m_character.position.YZero();
				m_character.input.move = forwardDir;
               
                m_Behaviorcontrol.Layup();

				isLayuping = true;
                shootStartTime = GameTime.local;
				return EBTStatus.BT_RUNNING;
			}
			else
			{
				if (m_character.state.behaviour == CharacterBehaviour.ID.Layup ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == currentFever)
					return EBTStatus.BT_RUNNING;

                isLayuping = false;
                currentFever = CharacterBehaviour.ID.None;
                m_Behaviorcontrol.Stop();

				return EBTStatus.BT_SUCCESS;
			}
		}
        /// <summary>
        /// Repositions sideways around the rim, keeping the same distance, through
        /// GetAsidePosition. It fails if the chosen spot is within 1.2 units. MoveAside does the
        /// same with a 0.5 threshold. A HandleSpecificSituation hit, a fever or a last-seconds
        /// shot, returns running instead of moving.
        /// </summary>
        public EBTStatus MoveAlong3PtrLine()
        {
            if (HandleSpecificSituation()) return EBTStatus.BT_RUNNING;

            if (!isCharactMoving)
            {
                m_startMoveState = m_curState;

                moveTarget = GetAsidePosition(m_character).Y_Zero();
                if (Vector3.Distance(m_character.position, moveTarget) <= 1.2f)
                {
                    return EBTStatus.BT_FAILURE;
                }
            }

            if (m_startMoveState == m_curState)
            {
                CharacterMove();
                
                if (isCharactMoving)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }

            isCharactMoving = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        public EBTStatus MoveAside()
        {
            if (HandleSpecificSituation()) return EBTStatus.BT_RUNNING;

            if (!isCharactMoving)
            {
                m_startMoveState = m_curState;

                moveTarget = GetAsidePosition(m_character).Y_Zero();
                if (Vector3.Distance(m_character.position, moveTarget) <= 0.5f)
                {
                    return EBTStatus.BT_FAILURE;
                }
            }

            if (m_startMoveState == m_curState)
            {
                CharacterMove();

                if (isCharactMoving)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }

            isCharactMoving = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Chooses an inside shot spot from the court map and pulls it to at most 2.0 units from
        /// the rim along the same direction. For example, a spot 3.0 units out becomes one 2.0
        /// units out. There is no near-target failure here, so a character already at the spot goes
        /// straight to the helper's arrival check.
        /// </summary>
        public EBTStatus MoveAwayInvalidUnderRim()
        {
            if (HandleSpecificSituation()) return EBTStatus.BT_RUNNING;

            if (!isCharactMoving)
            {
                m_startMoveState = m_curState;
                CourtMapInfo p = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "Inside");
                moveTarget = p.GetSuitablePosition();
                Vector3 moveDir = moveTarget.YZero() - Singleton<Stage>.Instance.rim.position.YZero();
                float dist = moveDir.magnitude;
                if (dist > underRim)
                {
                    moveDir.Normalize();
                    moveDir *= underRim;
                    moveTarget = Singleton<Stage>.Instance.rim.position.YZero() + moveDir.YZero();
                }
            }

            if (m_startMoveState == m_curState)
            {
                CharacterMove();
                
                if (isCharactMoving)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }

            isCharactMoving = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// In E_BallClear the target is 8.5 units from the rim on the character's current line, as
        /// in BallClear. Otherwise it comes from AIControlUtil.Get3PointArea. Either way, the
        /// action fails when already within 1.2 units of the target.
        /// </summary>
        public EBTStatus MoveTo3PtValidArea()
        {
            if (HandleSpecificSituation()) return EBTStatus.BT_RUNNING;

            if (!isCharactMoving)
            {
                m_startMoveState = m_curState;
                if (m_curState == ECharacterState.E_BallClear)
                {
                    Vector3 movedir = m_character.position.YZero() - Singleton<Stage>.Instance.rim.position.YZero();
                    movedir.Normalize();

                    movedir *= 8.5f;

                    moveTarget = Singleton<Stage>.Instance.rim.position.YZero() + movedir;
                    if (Vector3.Distance(m_character.position, moveTarget) <= 1.2f)
                    {
                        return EBTStatus.BT_FAILURE;
                    }
                }
                else
                {
                    moveTarget = AIControlUtil.Get3PointArea();
                    if (Vector3.Distance(m_character.position, moveTarget) <= 1.2f)
                    {
                        return EBTStatus.BT_FAILURE;
                    }
                }
            }

            if (m_startMoveState == m_curState)
            {
                CharacterMove();
                
                if (isCharactMoving)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }

            isCharactMoving = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Takes the inside shot spot from the court map and clamps it to 3.5 units from the rim,
        /// the layup area's outer edge. The action fails when the character is already within 1.2
        /// units of it.
        /// </summary>
        public EBTStatus MoveToLayupArea()
        {
            if (HandleSpecificSituation()) return EBTStatus.BT_RUNNING;

            if (!isCharactMoving)
            {
                m_startMoveState = m_curState;

                CourtMapInfo p = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "Inside");
                moveTarget = p.GetSuitablePosition();
                Vector3 moveDir = moveTarget.YZero() - Singleton<Stage>.Instance.rim.position.YZero();
                float dist = moveDir.magnitude;
                if (dist > rimMinMiddle)
                {
                    moveDir.Normalize();
                    moveDir *= rimMinMiddle;
                    moveTarget = Singleton<Stage>.Instance.rim.position.YZero() + moveDir.YZero();
                }

                if (Vector3.Distance(m_character.position, moveTarget) <= 1.2f)
                {
                    return EBTStatus.BT_FAILURE;
                }
            }

            if (m_startMoveState == m_curState)
            {
                CharacterMove();
                
                if (isCharactMoving)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }

            isCharactMoving = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Takes a middle-range spot from the court map without clamping and fails when the
        /// character is already within 1.2 units of it.
        /// </summary>
        public EBTStatus MoveToMiddleArea()
        {
            if (HandleSpecificSituation()) return EBTStatus.BT_RUNNING;

            if (!isCharactMoving)
            {
                m_startMoveState = m_curState;

                CourtMapInfo Pos = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "Middle");
                moveTarget = Pos.GetSuitablePosition();
                if (Vector3.Distance(m_character.position, moveTarget) <= 1.2f)
                {
                    return EBTStatus.BT_FAILURE;
                }
            }

            if (m_startMoveState == m_curState)
            {
                CharacterMove();
                
                if (isCharactMoving)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }

            isCharactMoving = false;
            m_Behaviorcontrol.Stop();

            return EBTStatus.BT_SUCCESS;
        }

        public EBTStatus OccupyPosition()
        {
            return EBTStatus.BT_FAILURE;
        }

        /// <summary>
        /// Screen for the teammate holding the ball. Phase one walks to
        /// AIControlUtil.FindGoodOffencePosition, and fails if no teammate owns the ball, if the
        /// position is zero, or if the character is already within 1.2 units of it. A move cut
        /// short by a state change still marks phase one done. Phase two issues the screen and
        /// holds it for at most 1 s of game time while the behaviour is OffenceScreen.
        /// </summary>
        public EBTStatus OffenceScreen()
        {
			if (!isOfferceScreenMoved) 
			{
				if (!isCharactMoving)
				{
					Character character = Singleton<Ball>.Instance.owner;
					if (character == null || character == m_character || character.team != m_character.team)
					{
						return EBTStatus.BT_FAILURE;
					}

					m_startMoveState = m_curState;

					moveTarget = AIControlUtil.FindGoodOffencePosition(character);

					if (moveTarget == Vector3.zero)
					{
						return EBTStatus.BT_FAILURE;
					}

					if (Vector3.Distance(m_character.position, moveTarget) <= 1.2f)
					{
						return EBTStatus.BT_FAILURE;
					}
				}

				if (m_startMoveState == m_curState)
				{
					CharacterMove();
					
					if (isCharactMoving)
					{
						return EBTStatus.BT_RUNNING;
					}
				}

				isCharactMoving = false;
				m_Behaviorcontrol.Stop();
                isOfferceScreenMoved = true;
			}


			if (!isOfferceScreen)
			{
				m_Behaviorcontrol.OffenceScreen();
				isOfferceScreen = true;
				startTime = GameTime.local;
				duration = 1.0f;
				return EBTStatus.BT_RUNNING;
			}

			if (m_character.state.behaviour == CharacterBehaviour.ID.OffenceScreen &&
				GameTime.local - startTime < duration)
				return EBTStatus.BT_RUNNING;
			
			isOfferceScreen = false;
            isOfferceScreenMoved = false;
			m_Behaviorcontrol.Stop();
			return EBTStatus.BT_SUCCESS;
        }

		/// <summary>
		/// Press-cross pass with the 0.5 s gap, refused while Stuck. The polling branch accepts
		/// Pass, AlleyoopPass, DirectPass or Stuck.
		/// </summary>
		public EBTStatus Pass()
		{
            if (!isPass )
			{
                if (GameTime.local - lastPassTime < minPassDuration)
                    return EBTStatus.BT_FAILURE;
			
				if (m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
					return EBTStatus.BT_FAILURE;

                //The passinBallClear is count of Pass In BallClear,
                //if the count of pass is more than one, character should move to closest rim
                if (m_curState == ECharacterState.E_BallClear)
                {
                    // In E_BallClear the passer first faces the teammate farthest from the rim.
                    // The action fails if that teammate is the passer, since the search includes
                    // the passer's own team entry.
                    Character targetC = GetMostFarCharFromRim();
                    if (m_character == targetC)
                        return EBTStatus.BT_FAILURE;
                    m_Behaviorcontrol.MoveDir(targetC.position);
                }
                isPass = true;
                lastPassTime = GameTime.local;
                m_character.input.cross = true;

                if (m_curState == ECharacterState.E_BallClear)
                {
                    m_passInBallClear++;
                }
                return EBTStatus.BT_RUNNING;                
			}

            if (m_character.state.behaviour == CharacterBehaviour.ID.Pass ||
                m_character.state.behaviour == CharacterBehaviour.ID.AlleyoopPass ||
                m_character.state.behaviour == CharacterBehaviour.ID.DirectPass ||
				m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
				return EBTStatus.BT_RUNNING;
            
            isPass = false;
            m_Behaviorcontrol.Stop();
			return EBTStatus.BT_SUCCESS;
		}
        
        /// <summary>
        /// Direct pass to a chosen teammate. charID is turned into a model id by
        /// CharacterDataManager and matched against the modelIndex of teammates other than this
        /// character. The position of the match in that list picks the input: index 0 presses
        /// circle, index 1 presses rectangle, and later indices press neither. A refused DirectPass
        /// transition stops the controller and fails.
        /// </summary>
        public EBTStatus PassByCharID(uint charID)
        {
            if (!isPass)
            {
                if (GameTime.local - lastPassTime < minPassDuration)
                    return EBTStatus.BT_FAILURE;

                charID = (uint)CharacterDataManager.instance.GetModelId((int)charID);
                List<Character> list = Character.GetAllByTeam(m_character.team);
                list = list.FindAll(x => x != m_character);

                int passtarget = -1;
                for (int i = 0; i < list.Count; i++)
                {
                    if (charID == list[i].modelIndex)
                    {
                        passtarget = i;
                        break;
                    }
                }

                // Not found character(same team and excepted myself)
                if (passtarget == -1)
                    return EBTStatus.BT_FAILURE;

                //Select Pass Target
                m_character.input.circle = false;
                // Both buttons are cleared first so a press left over from an earlier tick cannot
                // select the wrong receiver.
                m_character.input.rectangle = false;
                switch(passtarget)
                {
                    case 0:
                        m_character.input.circle = true;
                        break;
                    case 1:
                        m_character.input.rectangle = true;
                        break;
                }

                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.DirectPass))
                {
                    lastPassTime = GameTime.local;
                    isPass = true;
                    return EBTStatus.BT_RUNNING;
                }
                
				m_Behaviorcontrol.Stop();
                return EBTStatus.BT_FAILURE;
            }

            if (m_character.state.behaviour == CharacterBehaviour.ID.DirectPass ||
                m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                return EBTStatus.BT_RUNNING;

            isPass = false;
            m_Behaviorcontrol.Stop();
            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Called by the CharacterMove helper on every movement tick, so any move can end in a
        /// pass. It returns true if a pass is already playing, if a pass is forced, or if
        /// AIControlUtil.ProcessPass starts one during ordinary movement, dribbling or posting up.
        /// </summary>
        public bool PassProcess()
        {
            if (m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                return true;

            if (m_character == Singleton<Ball>.Instance.owner)
            {
                // Hold Longer Then Max Hold Time and Can't autoPass
                if (GameTime.local - startOwnerBallTime > maxOwnerBallTime
                    || m_character.state.behaviour == CharacterBehaviour.ID.DribbleCollision
                    )
                {
                    // A forced pass happens after holding longer than maxOwnerBallTime or on a
                    // DribbleCollision, but only outside the 0.5 s gap; inside the gap it returns
                    // false and movement carries on. A forced pass resets startOwnerBallTime, and
                    // in E_BallClear the passer faces the teammate farthest from the rim unless
                    // that is the passer.
                    if (GameTime.local - lastPassTime < minPassDuration)
                        return false;

                    if (m_curState == ECharacterState.E_BallClear)
                    {
                        Character targetC = GetMostFarCharFromRim();
                        if (m_character != targetC)
                            m_Behaviorcontrol.MoveDir(targetC.position);
                    }

                    lastPassTime = GameTime.local;
                    m_character.input.cross = true;
                    startOwnerBallTime = GameTime.local;
                    return true;
                }
            }

            // Possible Pass
            if (m_character.state.behaviour == CharacterBehaviour.ID.CharacterMove ||
                m_character.state.behaviour == CharacterBehaviour.ID.Keep ||
                m_character.state.behaviour == CharacterBehaviour.ID.Dribble ||
				m_character.state.behaviour == CharacterBehaviour.ID.Postup)
            {
                if (GameTime.local - lastPassTime >= minPassDuration
                    && AIControlUtil.ProcessPass(m_character, m_Behaviorcontrol))
                {
                    lastPassTime = GameTime.local;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sends at most one pass request every 3 s of real time and reports success whether or not
        /// a request was sent. The first request goes out once more than 3 s have passed since
        /// startup, because passReqStartTime starts at 0.
        /// </summary>
        public EBTStatus PassRequest()
        {
            if (Time.realtimeSinceStartup - passReqStartTime > passReqDuration)
            {
                m_Behaviorcontrol.PassRequest();
                passReqStartTime = Time.realtimeSinceStartup;
                passReqDuration = 3.0f;
            }

            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Post-up that can start at most once every 2 s of game time; during the cooldown it
        /// fails. It keeps running only while Postup or Stuck plays, less than 1.5 s of real time
        /// have passed, the character is outside the 2.0 rim radius, and the position changed since
        /// the previous tick. A single tick without movement ends it.
        /// </summary>
        public EBTStatus Postup()
        {
            if (!isPostuping)
            {
                if (GameTime.local - postupStartTime < postupDuration)
                    return EBTStatus.BT_FAILURE;

                m_Behaviorcontrol.PostUp();
                isPostuping = true;
                postupStartTime = GameTime.local;
                startTime = Time.realtimeSinceStartup;
                movePrePos = m_character.position;

                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Postup ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
				{
                    if (Time.realtimeSinceStartup - startTime < 1.5f && !IsUnderRim() && Vector3.Distance(movePrePos, m_character.position) > 0.0f)
                    {
                        movePrePos = m_character.position;
                        return EBTStatus.BT_RUNNING;
                    }
				}

                isPostuping = false;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Stationary post-up held for postupTime seconds of real time. It stops the agent's
        /// coroutines, presses triangle, anchors the move target at the current position and
        /// requests Postup without checking the result. It shares isPostuping with Postup but does
        /// not stamp Postup's cooldown.
        /// </summary>
        public EBTStatus PostupStand(float postupTime)
        {
            if (!isPostuping)
            {
                StopAllCoroutines();
                m_character.input.triangle = true;
                m_Behaviorcontrol.MoveTarget(m_character.position);

                m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.Postup);
                isPostuping = true;
                startTime = Time.realtimeSinceStartup;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Postup ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                {
                    if (Time.realtimeSinceStartup - startTime < postupTime)
                    {
                        return EBTStatus.BT_RUNNING;
                    }
                }

                isPostuping = false;
                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_SUCCESS;
            }
        }

        public EBTStatus PreOccupyReboundPosition()
        {
            float dist = AIControlUtil.GetRimCharacterDistance(m_character);
            if (dist < 4.0f)
            {
                return EBTStatus.BT_FAILURE;
            }

            return EBTStatus.BT_FAILURE;
        }

        public void Print(string Message)
        {
        }

        public void PrintCharState(string Name)
        {
            if (String.IsNullOrEmpty(Name)==false)
            {
                if (this.gameObject.name.Contains(Name) == true)
                {
                }
            }
        }

        /// <summary>
        /// Rebound attempt for a non-owner. It fails while a pass or pickup is happening. Model
        /// index 4 first tries its fever move. Otherwise this class's CheckReboundEnable must
        /// approve before the controller rebounds. The polling branch also accepts the fever move
        /// recorded in currentFever.
        /// </summary>
        public EBTStatus Rebound()
        {
            if (!isRebound)
            {
                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pickup)
                    return EBTStatus.BT_FAILURE;

                Ball ball = Singleton<Ball>.Instance;

                if (isEnableFever && ball.owner != m_character && GetIDForFever() == 4)
                {
                    currentFever = FeverSkill(GetIDForFever());
                    if (currentFever != CharacterBehaviour.ID.None)
                    {
                        isRebound = true;
                        return EBTStatus.BT_RUNNING;
                    }
                }

                if (ball.owner == m_character)
                {
                    return EBTStatus.BT_FAILURE;
                }

                if (!CheckReboundEnable())
				{
					return EBTStatus.BT_FAILURE;
				}

                isRebound = true;
                m_Behaviorcontrol.Rebound();
                ballPrevPos = Vector3.zero;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Rebound ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == currentFever)
                    return EBTStatus.BT_RUNNING;

                isRebound = false;
                currentFever = CharacterBehaviour.ID.None;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Two stages with a rebound first and a dunk after. The rebound needs a loose ball within
        /// 1.5 units on the floor, with its state height at least 2.0, on an animation that is not
        /// a goal and whose ground-contact time has not passed. It waits while the ball still rises
        /// or is 4 or more units away. The dunk follows only if this character ends up owning the
        /// ball on the attacking team. Otherwise the action reports success without dunking.
        /// </summary>
        public EBTStatus ReboundCombo()
        {
            if (!isReboundComboDunk)
            {
                if (!isRebound)
                {
                    Ball ball = Singleton<Ball>.Instance;
                    if (ball.owner != null)
                    {
                        return EBTStatus.BT_FAILURE;
                    }

                    if (CharacterToBallHorizontalDist() > 1.5f || ball.state.position.y < 2.0f)
                        return EBTStatus.BT_FAILURE;

                    BallAnimation bl = BallAnimation.Find(ball.state.animation);

                    if (bl == null || bl.goalIn || bl.FindEvent("GroundCollision") == null)
                    {
						return EBTStatus.BT_FAILURE;
                    }

                    float gond_time = ball.state.time + bl.FindEvent("GroundCollision").time;
                    if (GameTime.local > gond_time)
                    {
                        return EBTStatus.BT_FAILURE;
                    }

                    if (ballPrevPos == Vector3.zero ||
                        ball.position.y > ballPrevPos.y ||
                    CharacterToBallDist() >= 4.0f)
                    {
                        ballPrevPos = ball.position;
                        return EBTStatus.BT_RUNNING;
                    }


                    isRebound = true;
                    m_Behaviorcontrol.Rebound();
                    ballPrevPos = Vector3.zero;
                    return EBTStatus.BT_RUNNING;
                }
                else
                {
                    if (m_character.state.behaviour == CharacterBehaviour.ID.Rebound ||
						m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                        return EBTStatus.BT_RUNNING;

                    isRebound = false;
                    m_Behaviorcontrol.Stop();
                }
            }

            // isReboundComboDunk stays set while the dunk stage runs, so later ticks skip the
            // rebound stage. It is cleared before success, making the next call start again from
            // the rebound.
            isReboundComboDunk = true;
            if (Singleton<Ball>.Instance.owner != null &&
                (Singleton<Ball>.Instance.owner == m_character) &&
                Singleton<GameManager>.Instance.state.attackTeam == m_character.team)
            {
                if (!isDunk)
                {
                    if (ValidateCondition() == false) 
                        return EBTStatus.BT_FAILURE;

                    m_Behaviorcontrol.Dunk();
                    isDunk = true;
                    shootStartTime = GameTime.local;
                    return EBTStatus.BT_RUNNING;
                }
                else
                {
                    if (m_character.state.behaviour == CharacterBehaviour.ID.Dunk ||
						m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                        return EBTStatus.BT_RUNNING;

                    isDunk = false;
                    m_Behaviorcontrol.Stop();
                }
            }            
            isReboundComboDunk = false;

            return EBTStatus.BT_SUCCESS;
        }

        public EBTStatus Shoot()
        {
            return EBTStatus.BT_FAILURE;
        }

        public EBTStatus Shoot2Ptr()
        {
            return EBTStatus.BT_FAILURE;
        }

        public EBTStatus Shoot3Ptr()
        {
            return EBTStatus.BT_FAILURE;
        }
        
        /// <summary>
        /// Immediate shot for the owner. It fails during AttackReady or when this team is not
        /// attacking, and clears isShooting. It also refuses during a pass, drive follow-ups,
        /// collisions, Stuck, or with 1.0 s or less on either clock. Five model indices first try
        /// their fever shot. Otherwise the short shot is pressed below, and the shot runs through
        /// any jump-shot, floater or fadeaway behaviour.
        /// </summary>
        public EBTStatus ShootImmediate()
        {
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady)
            {
                isShooting = false;

                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_FAILURE;
            }
			else if (Singleton<GameManager>.Instance.state.attackTeam != m_character.team)
			{
				isShooting = false;

				m_Behaviorcontrol.Stop();
				return EBTStatus.BT_FAILURE;
			}

            if (!isShooting)
            {
                if (ValidateCondition() == false) 
                    return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Drivein ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinFakeBack ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinJumpShot ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinLayup ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DribbleCollision ||
                    m_character.state.behaviour == CharacterBehaviour.ID.DriveinCollide
                    )
                    return EBTStatus.BT_FAILURE;

                if (Singleton<GameManager>.Instance.state.matchRemainTime <= 1.0f ||
                    Singleton<GameManager>.Instance.state.attackRemainTime <= 1.0f)
                    return EBTStatus.BT_FAILURE;


                if (isEnableFever)
                {
                    switch (GetIDForFever())
                    {
                        case (int)BehaviacCharID.BC_JEAN:
                        case (int)BehaviacCharID.BC_JESSIE:
                        case (int)BehaviacCharID.BC_KRIS:
                        case (int)BehaviacCharID.BC_LEHMAN:
                        case (int)BehaviacCharID.BC_WANGYI:
                            currentFever = FeverSkill(GetIDForFever());
                            if (currentFever != CharacterBehaviour.ID.None)
                            {
                                shootStartTime = GameTime.local;
                                isShooting = true;
                                return EBTStatus.BT_RUNNING;
                            }
                            break;
                    }
                }

                //circle Short Shot
                m_character.input.circle = true;
                
                // The circle press only requests the shot, so the first tick returns running and
                // later ticks confirm the shot behaviour actually started.
                shootStartTime = GameTime.local;
                isShooting = true;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.MikanDrill ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Shoot ||
					m_character.state.behaviour == CharacterBehaviour.ID.JumpShotSide ||
                    m_character.state.behaviour == CharacterBehaviour.ID.BackstepJumpShot ||
                    m_character.state.behaviour == CharacterBehaviour.ID.JumpShotQuick ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Floater ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Fadeaway ||
                    m_character.state.behaviour == CharacterBehaviour.ID.ThreePointFadeaway ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == currentFever)
                    return EBTStatus.BT_RUNNING;

                isShooting = false;
                currentFever = CharacterBehaviour.ID.None;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        public EBTStatus StandDuration(float duration)
        {
            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Stores the game behaviour current when the tree starts, so a later
        /// OnGameBehaviourChanged with the same value does not reset m_passInBallClear.
        /// </summary>
        public EBTStatus StartBehaviorTree()
        {
            m_curGameBehavior = Singleton<GameManager>.Instance.state.behaviour;
            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Steal only when the ball is within 1.2 units on the floor and within 30° of facing, as
        /// CheckFrontBall requires. Model index 5 first tries its fever move. The steal keeps
        /// running through Steal, MoveSteal, Stuck or the fever move recorded in currentFever.
        /// </summary>
        public EBTStatus Steal()
        {
            if (!isSteal)
			{
				if (!CheckFrontBall(m_character))
				{
					return EBTStatus.BT_FAILURE;
				}

                if (isEnableFever && GetIDForFever() == 5)
                {
                    currentFever = FeverSkill(GetIDForFever());
                    if (currentFever != CharacterBehaviour.ID.None)
                    {
                        isSteal = true;
                        return EBTStatus.BT_RUNNING;
                    }
                }

                m_Behaviorcontrol.Steal();
                isSteal = true;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.Steal ||
                    m_character.state.behaviour == CharacterBehaviour.ID.MoveSteal ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == currentFever)
                    return EBTStatus.BT_RUNNING;

                isSteal = false;
                currentFever = CharacterBehaviour.ID.None;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }

        }

        /// <summary>
        /// Needs an attacker, a ball held by an opponent, a RandomEx draw over the steal and
        /// steal-and-catch percentages that returns 0 or 1, no moving steal active, and the ball in
        /// front within reach. Only then does it predict the ball and the hand at the steal
        /// animation's ball_in event, and pass them to Determine with an arm length one unit longer
        /// than the stat.
        /// </summary>
        public bool Stealable()
        {
            Character attacker = Character.GetAttacker();
            Ball ball = Singleton<Ball>.Instance;

            bool possible = true;
            if (attacker == null) possible = false;
            if (possible)
            {
                if (ball.owner == null || ball.owner.team == m_character.team) possible = false;
            }

            if (possible)
            {
				float stealPercent = m_character.stat.GetStealPercent(ball.owner, 0f, 0f, true);
                float stealAndCatchPercent = m_character.stat.GetStealAndCatchPercent(ball.owner);

                int prob = RandomEx.Range(stealPercent, stealAndCatchPercent, 100f);
                if (prob != 0 && prob != 1) possible = false;
            }

            if (possible)
            {
                if (m_character.skill.GetFBBehaviour<MoveSteal>() != null && m_character.skill.GetFBBehaviour<MoveSteal>().CheckMovingSteal(GameTime.local)) possible = false;
            }
			
			if (!CheckFrontBall(m_character))
			{
				return false;
			}
			

            if (possible)
            {
                string key = "steal";
                CharacterAnimation.Event ev = CharacterAnimation.Find(m_character.table.bodyShape, key).FindEvent("ball_in");

                Vector3 inBall = ball.PredictPosition(m_character.state.time + ev.time);
                Vector3 root = m_character.PredictPosition(m_character.state.time + ev.time);
                Vector3 hand = root.LocalToWorldPoint(m_character.state.yaw, ev.ballPosition);

                Vector3 ballVelocity = Vector3.zero;

                possible = Determine(m_character, false, root, hand, inBall, ref ballVelocity, m_character.stat.stealArmLength + 1, 5f);
            }

            
            return possible;
        }

        /// <summary>
        /// Defence without the steal and block logic. It fails and stops the controller when there
        /// is no ball, when this team owns it, or when the ball is neither OWNED nor in a PASS.
        /// Otherwise it steers to the same marking point as Defence, re-issuing MoveTarget at most
        /// every 0.7 s, and succeeds only when within 0.1 units.
        /// </summary>
        public EBTStatus TargetDepence()
        {            
			//if ball is not in attackable state, do nothing
            if ((Singleton<Ball>.Instance == null) || 
                (Singleton<Ball>.Instance.owner != null && 
                    m_character.team == Singleton<Ball>.Instance.owner.team) || 
                (Singleton<Ball>.Instance.state.behaviour != BallBehaviour.ID.OWNED && Singleton<Ball>.Instance.state.behaviour != BallBehaviour.ID.PASS))
            {
                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_FAILURE;
            }

            //attacker is null, do nothing
            Character attacker = AIControlUtil.GetMyTarget(m_character);
            if (attacker == null)
            {
                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_FAILURE;
            }


            Vector3 steerPoint = GetSutableDepencePosition(m_character, attacker);
            if (Vector3.Distance(steerPoint, m_character.position) < 0.1f)
            {
                AIControlUtil.FaceToAttacker(m_character);
            }
            else
            {
                if(GameTime.local - moveStartTime < moveDuration)
                        return EBTStatus.BT_RUNNING;

                m_Behaviorcontrol.MoveTarget(steerPoint);
                moveStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }

            m_Behaviorcontrol.Stop();
            return EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Tip-in with the same guards as Fadeaway, including the attacking-team check on every
        /// tick. It runs while TipIn or Stuck plays.
        /// </summary>
        public EBTStatus Tipin_shoot()
        {
			if (Singleton<GameManager>.Instance.state.attackTeam != m_character.team)
			{
				isShooting = false;

				m_Behaviorcontrol.Stop();
				return EBTStatus.BT_FAILURE;
			}

            if (!isShooting)
            {
                if (ValidateCondition() == false) return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                if (Singleton<GameManager>.Instance.state.matchRemainTime <= 1.0f ||
                    Singleton<GameManager>.Instance.state.attackRemainTime <= 1.0f)
                    return EBTStatus.BT_FAILURE;

                if (m_character.skill.ProcessFBTransition(CharacterBehaviour.ID.TipIn) == false)
					return EBTStatus.BT_FAILURE;

                isShooting = true;
                shootStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.TipIn ||
					m_character.state.behaviour == CharacterBehaviour.ID.Stuck)
                    return EBTStatus.BT_RUNNING;

                isShooting = false;

                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_SUCCESS;
            }
        }
        #endregion

        /// <summary>
        /// Values count up from 0 in declaration order and are compared directly with the
        /// character's modelIndex through GetIDForFever. Inserting or reordering an entry changes
        /// every later value and remaps fever moves to different characters.
        /// </summary>
        public enum BehaviacCharID
        {                      
            BC_LEBRON = 0, BC_KOBE, BC_LINSANITY, BC_YAO, BC_JORDAN, BC_OTIS,
            BC_ANGELA, BC_HEATH, BC_JEAN, BC_JASON, BC_BRITNEY, BC_WILY, BC_ALEX,
            BC_MARI, BC_JESSIE, BC_NEIL, BC_VICTOR, BC_UNCLE, BC_KRIS, BC_YAOMING_2015, BC_ARMANDO, BC_LEHMAN, BC_WANGYI,
            BC_TOSE_PROTOS, BC_MALIA_NAMPYON, BC_AHMED_ALI, BC_MRRACKHAM,			//Custom AI F2P character model
            BC_JESSICA_BURGECKER, BC_HAROLD_KERNS, BC_KEN_SHIRO, BC_TOSEMARK_MESSIHan, BC_JANG_SABU, BC_DOYOUNG_JI	//Custom AI wearing F2P character and parts
        }

        /// <summary>
        /// Ticks the current behavior tree once per frame. The tree is set current in InitPlayer,
        /// which Awake calls before the first Update.
        /// </summary>
        private void Update()
        {
            btexec();
        }

        /// <summary>
        /// Must run before InitPlayer calls btload, because the file path and XML format set here
        /// tell the workspace where and how to read the exported tree.
        /// </summary>
        private bool InitBehavic()
        {
            Workspace.Instance.FilePath = FilePath;
            Workspace.Instance.FileFormat = Workspace.EFileFormat.EFF_xml;

            return true;
        }

        /// <summary>
        /// Only a real change of game behaviour clears the ball-clear pass counter; repeated
        /// notifications with the same value leave it alone.
        /// </summary>
        public void OnGameBehaviourChanged(GameBehaviour.ID behavior)
        {
            if ((m_curGameBehavior != behavior))
            {
                m_passInBallClear = 0;
            }
            m_curGameBehavior = behavior;
        }

        // Return true if mainBall is inside of Capsule, otherwise return false.
        public bool Determine(Character character, bool movingForward, Vector3 root, Vector3 hand, Vector3 ballPos, ref Vector3 ballVelocity, float capsuleRadius, float stealedPower)
        {
            // not stealable character
            Character curChar = Singleton<Ball>.Instance.owner;
            // Determine rejects unless an opponent owns the ball and is dribbling or receiving. In
            // single play the ball must also lie inside a capsule of capsuleRadius from root to
            // hand, with root lifted to hand height. In every mode, when movingForward is false,
            // the angle at the owner between the ball and this character must be at most 100°. For
            // example, a defender at 120° behind the dribble is rejected.
            if (curChar == null)
            {
                return false;
            }
            if (curChar.team == character.team)
            {
                return false;
            }
            if (curChar.state.behaviour.GetActionType() != CharacterState.ActionType.Dribble && curChar.state.behaviour != CharacterBehaviour.ID.Receive)
            {
                return false;
            }

            root.y = hand.y;
			float distToHandOfBall = 0f;
			bool isDetermined = true;

			if (GameModeHelper.singlePlay) 
			{
				//If Mainball is inside of Capsule, stealTrigger is true 
				isDetermined = Math3d.CapsulePointIntersectionWithCapsuleEndPoints(root, hand, capsuleRadius, ballPos, ref distToHandOfBall);//Intersection of line and capsule

				if (isDetermined == false)
				{
					return false;
				}
			}

            isDetermined = true;
            // If character does not move forward to the target which defender try to steal, drop out
            if (movingForward == false && isDetermined)
            {
                float angle = Vector3.Angle(ballPos - curChar.position, character.position - curChar.position);
                if (angle > 100f)
                {
                    isDetermined = false;
                }
            }

            return isDetermined;
        }

        /// <summary>
        /// True when the flattened ball is within 30° of the character's facing and no more than
        /// 1.2 units away. For example, a ball 1.0 unit away at 25° qualifies, while one at 1.3
        /// units does not.
        /// </summary>
        public bool CheckFrontBall(Character character)
        {
			Vector3 ballPos = Singleton<Ball>.Instance.position.YZero();
			Vector3 charPos = character.position.YZero();
			Vector3 dir = ballPos - charPos;
			dir.Normalize();

			float angle = Vector3.Angle(character.gameObject.transform.forward, dir);
			if (angle > 30) return false;

			float dist = Vector3.Distance (ballPos, charPos);
			if (dist > 1.2f) return false;

            return true;
        }

        //Get Aside Postion according to current position.
        private Vector3 GetAsidePosition(Character character)
        {
            // Rotates the rim-to-character offset about the vertical axis by a random 10–30° to
            // either side, keeping the distance. If ZBoundStage would move that spot, the other
            // side is tried. When the clamped result is within 0.8 units of the character, it
            // falls back to a one-unit radial step: outward when closer than 7 units, inward
            // otherwise. So a character 5 units out gets a target 6 out, and one 8 out gets 7.
            Vector3 rimPos = character.position.YZero() - Singleton<Stage>.Instance.rim.position.YZero();

            float angle = UnityEngine.Random.Range(10.0f, 30.0f);
  
            int dir = (UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1);
            angle *= dir;

            Vector3 asidePos = (Quaternion.Euler(0.0f, angle, 0.0f)) * rimPos;
            asidePos += Singleton<Stage>.Instance.rim.position.YZero();

            if (Singleton<Stage>.Instance.ZBoundStage(character, asidePos) != asidePos)
            {
                angle *= -1.0f;
                asidePos = (Quaternion.Euler(0.0f, angle, 0.0f)) * rimPos;
                asidePos += Singleton<Stage>.Instance.rim.position.YZero();
            }

            Vector3 clampedPos = Singleton<Stage>.Instance.ZBoundStage(character, asidePos);
            if (Vector3.Distance(clampedPos.YZero(), character.position.YZero()) <= 0.8f)
            {
                Vector3 vec = rimPos;
                vec.Normalize();

                if (rimPos.magnitude < 7.0f)
                {
                    asidePos = Singleton<Stage>.Instance.rim.position.YZero() + rimPos + vec;
                }
                else
                {
                    asidePos = Singleton<Stage>.Instance.rim.position.YZero() + rimPos - vec;
                }

                clampedPos = Singleton<Stage>.Instance.ZBoundStage(character, asidePos);

            }
            return clampedPos;
        }

        Vector3 GetRandomPosition(Vector3 position)
        {
            Vector3 rimPos = position.YZero() - Singleton<Stage>.Instance.rim.position.YZero();

            float angle = UnityEngine.Random.Range(10.0f, 30.0f);

            
            int dir = (UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1);
            angle *= dir;
            

            Vector3 asidePos = (Quaternion.Euler(0.0f, angle, 0.0f)) * rimPos;
            asidePos += Singleton<Stage>.Instance.rim.position.YZero();
            
            if (Singleton<Stage>.Instance.ZBoundStage(m_character, asidePos) != asidePos)
            {
                angle *= -1.0f;
                asidePos = (Quaternion.Euler(0.0f, angle, 0.0f)) * rimPos;
                asidePos += Singleton<Stage>.Instance.rim.position.YZero();
            }

            return asidePos;
        }

        #region Java Convert Functions

        /// <summary>
        /// Shared movement step toward moveTarget that returns whether the character is still
        /// moving. The abort checks run in order and short-circuit: GoalIn, then PassProcess, then
        /// TimeOverShoot. So a forced pass on this tick prevents the time-over shot from being
        /// considered. Arrival means within 0.4 units on the floor.
        /// </summary>
        private bool CharacterMove()
        {
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn ||
                PassProcess() || TimeOverShoot())
            {
                isCharactMoving = false;
                m_Behaviorcontrol.Stop();
                return false;
            }

            if (Vector3.Distance(moveTarget.YZero(), m_character.position.YZero()) <= 0.4f)
            {
                isCharactMoving = false;
            }
            else if (!isCharactMoving)
            {
                // A fresh move clamps the target to the court first. If clamping leaves it within
                // 0.4 units, no move is issued and the helper reports not moving.
                moveTarget = Singleton<Stage>.Instance.ZBoundStage(m_character, moveTarget);
                if (Vector3.Distance(moveTarget.YZero(), m_character.position.YZero()) > 0.4f)
                {
                    m_Behaviorcontrol.MoveTarget(moveTarget.YZero());
                    movePrePos = m_character.position;
                    isCharactMoving = true;
                }
            }
            else
            {
                //Validate direction is not inversed
                Vector3 v = moveTarget.YZero() - m_character.position.YZero();

                // I need to check if current moveTarget is opposite with character's velocity.
                // If we do not check this, playing after learp time maybe weird animation   
                if (Vector3.Dot(v, m_character.state.velocity) < 0f)
                {
                    // A target behind the current velocity, with a negative dot product, gets
                    // MoveTarget re-issued and the progress sample reset. A target ahead goes
                    // through the stuck test instead.
                    m_Behaviorcontrol.MoveTarget(moveTarget.YZero());
                    movePrePos = m_character.position;
                }
                else
                {
                    isCharactMoving = !IsMovingStuck();
                }
            }

            if (!isCharactMoving)
            {
                m_Behaviorcontrol.Stop();
            }

            return isCharactMoving;
        }

        /// <summary>
        /// Stuck when any character stands within 1 unit and within 30° of the direction to the
        /// target, or when the position has not changed at all since the last sample. Otherwise the
        /// sample is refreshed, so each call measures the movement since the previous call.
        /// </summary>
        private bool IsMovingStuck()
        {
            Vector3 dirs = moveTarget.YZero() - m_character.position.YZero();
            dirs.Normalize();
            foreach (Character d in Character.GetAll())
            {
                if (d == m_character) continue;

                float dist = Vector3.Distance(d.position.YZero(), m_character.position.YZero());
                if (dist > 1f) continue;

                Vector3 depu = d.position.YZero() - m_character.position.YZero();
                float depuAngle = Vector3.Angle(depu, dirs);
                if (depuAngle > 30f) continue;

                return true;
            }

            if (Vector3.Distance(movePrePos, m_character.position) <= 0f)
            {
                return true;
            }

           

            movePrePos = m_character.position;

            return false;
        }
        
        /// <summary>
        /// Marking point on the line from the attacker to the rim, markDistance plus 0.7 units in
        /// front of the attacker. With a markDistance of 1.3 it sits 2.0 units toward the basket.
        /// The depender must carry an AIControl component.
        /// </summary>
        public Vector3 GetSutableDepencePosition(Character depender, Character attacker)
        {
            Vector3 dir = Singleton<Stage>.Instance.rim.position.YZero() - attacker.position.YZero();
            dir.Normalize();

            Vector3 pos = attacker.position.YZero() + dir * (depender.GetComponent<AIControl>().aiCoreData.aiParameter.markDistance+0.7f);

            return pos;
        }

        /// <summary>
        /// Reads the centre court map for forwards and centres and the three-point shot map for
        /// guards, passing 25 or 9 to GetSuitablePosition by position. Any other position gives
        /// Vector3.zero.
        /// </summary>
        public static Vector3 GetSutableVirtualPosition(Character character)
        {
            CourtMapInfo pcmd1 = AIDataWarehouse.Instance.GetCourtMapByGamePosition(Character.GamePosition.C);
            switch (character.virtualGamePosition)
            {
                case Character.GamePosition.C:
                    {
                        return pcmd1.GetSuitablePosition(25);
                    }
                case Character.GamePosition.PF:
                    {                        
                        return pcmd1.GetSuitablePosition(9);
                    }
                case Character.GamePosition.SF:
                    {                        
                        return pcmd1.GetSuitablePosition(9);
                    }                
                case Character.GamePosition.SG:
                    {
                        CourtMapInfo pcmd = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points");
                        return pcmd.GetSuitablePosition(25);
                    }
                case Character.GamePosition.PG:
                    {
                        CourtMapInfo pcmd = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points");
                        return pcmd.GetSuitablePosition(25);
                    }
                default:
                    {
                        return Vector3.zero;
                    }
            }
        }

        /// <summary>
        /// Used only by the movement actions, and acts only for the ball owner in E_Ball. A fever
        /// move started or still running, unless a shot is already flagged, comes first; a
        /// last-seconds shot comes next. True makes the caller return running in place of its move.
        /// </summary>
        private bool HandleSpecificSituation()
        {
            if (m_curState == ECharacterState.E_Ball && Singleton<Ball>.Instance.owner == m_character)
            {
                if (!isShooting && HandleFeverSkill() != EBTStatus.BT_FAILURE)
                {
                    return true;
                }
                else if (HandleOvertime() != EBTStatus.BT_FAILURE)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fires only when both clocks fall in the window above 1.0 s and at most 3.0 s. For
        /// example, 2.5 s on the match clock and 2.0 s on the attack clock shoots, while 60 s on
        /// the match clock with 2.0 s to attack returns failure. Five model indices first try their
        /// fever shot; otherwise the controller shoots.
        /// </summary>
        private EBTStatus HandleOvertime()
        {
            if (Singleton<GameManager>.Instance.state.matchRemainTime > 3.0f ||
                Singleton<GameManager>.Instance.state.matchRemainTime <= 1.0f ||
                Singleton<GameManager>.Instance.state.attackRemainTime > 3.0f ||
                Singleton<GameManager>.Instance.state.attackRemainTime <= 1.0f)
                return EBTStatus.BT_FAILURE;

            if (Singleton<GameManager>.Instance.state.attackTeam != m_character.team)
            {
                isShooting = false;
                m_Behaviorcontrol.Stop();
                return EBTStatus.BT_FAILURE;
            }

            if (!isShooting)
            {
                if (ValidateCondition() == false) return EBTStatus.BT_FAILURE;

                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Pass)
                    return EBTStatus.BT_FAILURE;

                if (isEnableFever)
                {
                    switch (GetIDForFever())
                    {
                        case (int)BehaviacCharID.BC_JEAN:
                        case (int)BehaviacCharID.BC_JESSIE:
                        case (int)BehaviacCharID.BC_KRIS:
                        case (int)BehaviacCharID.BC_LEHMAN:
                        case (int)BehaviacCharID.BC_WANGYI:
                            currentFever = FeverSkill(GetIDForFever());
                            if (currentFever != CharacterBehaviour.ID.None)
                            {
                                isShooting = true;
                                shootStartTime = GameTime.local;
                                return EBTStatus.BT_RUNNING;
                            }
                            break;

                        default:
                            break;
                    }
                }

                m_Behaviorcontrol.Shoot();

                isShooting = true;
                shootStartTime = GameTime.local;
                return EBTStatus.BT_RUNNING;
            }
            else
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.MikanDrill ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Shoot ||
					m_character.state.behaviour == CharacterBehaviour.ID.JumpShotSide ||
                    m_character.state.behaviour == CharacterBehaviour.ID.BackstepJumpShot ||
                    m_character.state.behaviour == CharacterBehaviour.ID.JumpShotQuick ||
                    m_character.state.behaviour == CharacterBehaviour.ID.Stuck ||
                    m_character.state.behaviour == currentFever)
                    return EBTStatus.BT_RUNNING;

                isShooting = false;
                currentFever = CharacterBehaviour.ID.None;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Starts a fever move for the model indices listed, or polls one already running. The
        /// started move keeps the action running while it or Stuck plays. One listed index maps to
        /// None in FeverSkill, so for that index this returns failure.
        /// </summary>
        private EBTStatus HandleFeverSkill()
        {
            if (isEnableFever == false)
                return EBTStatus.BT_FAILURE;

            if (isFever == false)
            {
                currentFever = CharacterBehaviour.ID.None;
                switch (GetIDForFever())
                {
                    case (int)BehaviacCharID.BC_ANGELA:
                    case (int)BehaviacCharID.BC_KOBE:
                    case (int)BehaviacCharID.BC_JEAN:
                    case (int)BehaviacCharID.BC_JASON:
                    case (int)BehaviacCharID.BC_WILY:
                    case (int)BehaviacCharID.BC_JESSIE:
                    case (int)BehaviacCharID.BC_NEIL:
                    case (int)BehaviacCharID.BC_VICTOR:
                    case (int)BehaviacCharID.BC_KRIS:
                    case (int)BehaviacCharID.BC_LEHMAN:
                    case (int)BehaviacCharID.BC_ARMANDO:
                    case (int)BehaviacCharID.BC_YAO:
                    case (int)BehaviacCharID.BC_WANGYI:
                        currentFever = FeverSkill(GetIDForFever());
                        if (currentFever != CharacterBehaviour.ID.None)
                        {
                            isFever = true;
                            return EBTStatus.BT_RUNNING;
                        }

                        break;
                }

                return EBTStatus.BT_FAILURE;
            }
            else
            {
                if (currentFever != CharacterBehaviour.ID.None)
                {
                    if (m_character.state.behaviour == CharacterBehaviour.ID.Stuck || currentFever == m_character.state.behaviour)
                        return EBTStatus.BT_RUNNING;
                }

                isFever = false;
                currentFever = CharacterBehaviour.ID.None;
                m_Behaviorcontrol.Stop();

                return EBTStatus.BT_SUCCESS;
            }
        }

        /// <summary>
        /// Maps a model index to its fever behaviour and requests the transition. It returns None
        /// when fevers are disabled, the count is used up, the index has no move, the move's
        /// condition fails, or the transition is refused. feverCount rises only on an accepted
        /// transition, so with maxFeverCount 2 the third call returns None.
        /// </summary>
        public CharacterBehaviour.ID FeverSkill(int modelIndex)
        {
            if (isEnableFever == false)
                return CharacterBehaviour.ID.None;

            if (feverCount >= maxFeverCount)
                return CharacterBehaviour.ID.None;
            
            CharacterBehaviour.ID feverBehaviour = CharacterBehaviour.ID.None;
            switch (modelIndex)
            {
                // ATK
                case (int)BehaviacCharID.BC_ANGELA:
                    // Some moves carry their own condition. Two backstep and double-clutch entries
                    // skip while a pass is happening. The power box-out needs this character off
                    // the ball, within 4 units of the rim and near an opponent within
                    // powerBoxoutRange. The diving smash needs the skill to allow it and no block
                    // to be available.
                    feverBehaviour = CharacterBehaviour.ID.SkyHookShot;
                    break;
                case (int)BehaviacCharID.BC_KOBE:
                case (int)BehaviacCharID.BC_WILY:
                    if (Singleton<Ball>.Instance.state.behaviour != BallBehaviour.ID.PASS &&
                    m_character.state.behaviour != CharacterBehaviour.ID.Pass)
                        feverBehaviour = CharacterBehaviour.ID.BackstepJumpShot;
                    break;
                case (int)BehaviacCharID.BC_JEAN:
                    feverBehaviour = CharacterBehaviour.ID.None;
                    break;
                case (int)BehaviacCharID.BC_JASON:
                    if (Singleton<Ball>.Instance.owner != m_character && Vector3.Distance(m_character.position.YZero(), Singleton<Stage>.Instance.rim.position.YZero()) < 4.0f)
                    {
                        List<Character> dependers = Character.GetAllByTeam(Character.OpponentTeam(m_character.team));
                        foreach (Character character in dependers)
                        {
                            if (Vector3.Distance(m_character.position.YZero(), character.position.YZero()) < m_character.stat.@global.powerBoxoutRange)
                            {
                                feverBehaviour = CharacterBehaviour.ID.PowerBoxout;
                                break;
                            }
                        }
                    }
                    break;
                case (int)BehaviacCharID.BC_ALEX:
                    feverBehaviour = CharacterBehaviour.ID.StealAndCatch;
                    break;
                case (int)BehaviacCharID.BC_MARI:
                    if (m_character.skill.CanFBBehaviour(CharacterBehaviour.ID.DivingSmash) && !Blockable())
                    {
                        feverBehaviour = CharacterBehaviour.ID.DivingSmash;
                    }
                    break;
                case (int)BehaviacCharID.BC_JESSIE:
                    feverBehaviour = CharacterBehaviour.ID.FeverWelcomeToFeverCity;
                    break;
                case (int)BehaviacCharID.BC_NEIL:
                    feverBehaviour = CharacterBehaviour.ID.OverdribbleAndDunk;
                    break;
                case (int)BehaviacCharID.BC_VICTOR:
                    if (Singleton<Ball>.Instance.state.behaviour != BallBehaviour.ID.PASS &&
                        m_character.state.behaviour != CharacterBehaviour.ID.Pass)
                        feverBehaviour = CharacterBehaviour.ID.FeverDoubleClutch;
                    break;
                case (int)BehaviacCharID.BC_KRIS:
                case (int)BehaviacCharID.BC_WANGYI:
                    feverBehaviour = CharacterBehaviour.ID.ThreePointFreeThrow;
                    break;
                case (int)BehaviacCharID.BC_LEHMAN:
                    feverBehaviour = CharacterBehaviour.ID.FeverManualThreepointshot;
                    break;
                case (int)BehaviacCharID.BC_ARMANDO:
                    feverBehaviour = CharacterBehaviour.ID.PowerRebound;
                    break;
                case (int)BehaviacCharID.BC_YAO:
                    feverBehaviour = CharacterBehaviour.ID.SkyHookShot;
                    break;
                case (int)BehaviacCharID.BC_BRITNEY:
                    feverBehaviour = CharacterBehaviour.ID.BackRollTurn;
                    break;
            }

            if (feverBehaviour != CharacterBehaviour.ID.None)
            {
                bool feverInput = m_character.skill.ProcessFBTransition(feverBehaviour);
                if (feverInput == true)
                {
                    feverCount++;
                    return feverBehaviour;
                }
            }

            return CharacterBehaviour.ID.None;
        }

        /// <summary>
        /// Fever selection keys on modelIndex, compared against the BehaviacCharID values and the
        /// raw numbers used in this class.
        /// </summary>
        private int GetIDForFever()
        {
            return m_character.modelIndex;
        }

        /// <summary>
        /// Shooting and finishing behaviours that BreakThrough treats as a reason not to start a
        /// drive.
        /// </summary>
        private bool IsCharacterShooting()
        {
            if (m_character.state.behaviour == CharacterBehaviour.ID.Layup ||
                m_character.state.behaviour == CharacterBehaviour.ID.Dunk ||
                m_character.state.behaviour == CharacterBehaviour.ID.Shoot ||
                m_character.state.behaviour == CharacterBehaviour.ID.Chipout ||
                m_character.state.behaviour == CharacterBehaviour.ID.TabDunk ||
                m_character.state.behaviour == CharacterBehaviour.ID.TipIn ||
                m_character.state.behaviour == CharacterBehaviour.ID.PostupFadeaway ||
                m_character.state.behaviour == CharacterBehaviour.ID.HookShot ||
                m_character.state.behaviour == CharacterBehaviour.ID.DriveinJumpShot ||
                m_character.state.behaviour == CharacterBehaviour.ID.DriveinLayup ||
                m_character.state.behaviour == CharacterBehaviour.ID.JumpShotQuick ||
                m_character.state.behaviour == CharacterBehaviour.ID.JumpShotSide ||
                m_character.state.behaviour == CharacterBehaviour.ID.Fadeaway ||
                m_character.state.behaviour == CharacterBehaviour.ID.MikanDrill ||
                m_character.state.behaviour == CharacterBehaviour.ID.DoubleClutch ||
                m_character.state.behaviour == CharacterBehaviour.ID.ThreePointFadeaway ||
                m_character.state.behaviour == CharacterBehaviour.ID.ThreePointFreeThrow ||
                m_character.state.behaviour == CharacterBehaviour.ID.ThreePointSide)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The cooldown comes from the stat of Character.user, adjusted by the DriveinCoolTime
        /// mentor value, rather than from this character's stat. With a 3 s cooldown and the last
        /// drive at 10.0, it is still active at 12.0 and over at 13.0.
        /// </summary>
        private bool IsCharacterInDriveinCD()
        {
            float driveinCooltime = Character.user.stat.GetModifiedPenetrationCoolTime (MentorBehaviour.ID.DriveinCoolTime);
            return (GameTime.local - m_lastDriveinTime) < driveinCooltime;
        }

        /// <summary>
        /// Per-tick state upkeep that can hold the tree. Receiving, picking up, shooting, stunned
        /// or the drill behaviour return running at once. A lost possession turns E_Ball into
        /// E_BallClear, either because this team is not attacking or because the attack team
        /// changed since the last tick. Entering a ball state starts the possession timer.
        /// </summary>
        public EBTStatus CheckCurState()
        {
            if (m_character.state.behaviour == CharacterBehaviour.ID.Receive ||
                m_character.state.behaviour == CharacterBehaviour.ID.Pickup ||
                m_character.state.behaviour == CharacterBehaviour.ID.Shoot ||
                m_character.state.behaviour == CharacterBehaviour.ID.Stun ||
                m_character.state.behaviour == CharacterBehaviour.ID.MikanDrill)
                return EBTStatus.BT_RUNNING;

            if ((m_curState == ECharacterState.E_Ball) && Singleton<GameManager>.Instance.state.attackTeam != m_character.team)
            {
                m_curState = ECharacterState.E_BallClear;
            }

            if(currentAttackTeam != -1 && m_curState == ECharacterState.E_Ball && currentAttackTeam != Singleton<GameManager>.Instance.state.attackTeam)
            {
                 m_curState = ECharacterState.E_BallClear;
            }

            if (m_curState == ECharacterState.E_Ball || m_curState == ECharacterState.E_BallClear)
            {
                if (m_preState != ECharacterState.E_Ball && m_preState != ECharacterState.E_BallClear)
                {
                    startOwnerBallTime = GameTime.local;
                }
            }

            m_preState = m_curState;

            if (m_curState == ECharacterState.E_Ball && Singleton<Ball>.Instance.state.behaviour != BallBehaviour.ID.PASS &&
            m_character.state.behaviour != CharacterBehaviour.ID.Pass && Singleton<Ball>.Instance.IsOwner(m_character.charID))
            {
                // Holding the ball with less than 3 s and more than 1 s on either clock triggers a
                // shot. Here one clock is enough, unlike HandleOvertime, which needs both. The
                // tree stays running only if the shot behaviour has already begun.
                if ((Singleton<GameManager>.Instance.state.matchRemainTime < 3.0f && Singleton<GameManager>.Instance.state.matchRemainTime > 1.0f)
                    || (Singleton<GameManager>.Instance.state.attackRemainTime < 3.0f && Singleton<GameManager>.Instance.state.attackRemainTime > 1.0f))
                {
                    m_Behaviorcontrol.Shoot();
                    if (m_character.state.behaviour == CharacterBehaviour.ID.Shoot ||
                        m_character.state.behaviour == CharacterBehaviour.ID.MikanDrill)
                        return EBTStatus.BT_RUNNING;
                }
            }

            // Recorded only on ticks that reach this point, so the turnover check above compares
            // against the last tick that got this far.
            currentAttackTeam = Singleton<GameManager>.Instance.state.attackTeam;

            // Model index 11 rolls 5% on each tick outside the excluded states to start its fever
            // move, and holds the tree while DivingSmash plays.
            if (isEnableFever &&
                (m_curState != ECharacterState.E_None
                && m_curState != ECharacterState.E_DefenceReady)
                && m_curState != ECharacterState.E_Jumpball 
                && m_curState != ECharacterState.E_LoseBall_Air
                && GetIDForFever() == 11)
            {
                if (m_character.state.behaviour == CharacterBehaviour.ID.DivingSmash)
                {
                    return EBTStatus.BT_RUNNING;
                }

                float feverShootProb = UnityEngine.Random.Range(0f, 100);
                if (feverShootProb < 5f)
                {
                    currentFever = FeverSkill(GetIDForFever());
                    if (currentFever != CharacterBehaviour.ID.None)
                    {
                        return EBTStatus.BT_RUNNING;
                    }
                }
            }

            if (m_character.state.behaviour == CharacterBehaviour.ID.BackstepJumpShot || 
                m_character.state.behaviour == CharacterBehaviour.ID.FeverDoubleClutch)
            {
                return EBTStatus.BT_RUNNING;
            }

            // Three model indices roll 40% on each E_Ball tick for their fever shot. The check
            // just above holds the tree while the backstep or double-clutch moves play.
            if (m_curState == ECharacterState.E_Ball && isEnableFever)
            {
                switch (GetIDForFever())
                {
                    case (int)BehaviacCharID.BC_KOBE:
                    case (int)BehaviacCharID.BC_WILY:
                    case (int)BehaviacCharID.BC_VICTOR:
                        float feverShootProb = UnityEngine.Random.Range(0f, 100);
                        if (feverShootProb < 40f)
                        {
                            currentFever = FeverSkill(GetIDForFever());
                            if (currentFever != CharacterBehaviour.ID.None)
                            {
                                return EBTStatus.BT_RUNNING;
                            }
                        }
                        break;
                }
            }

            return EBTStatus.BT_SUCCESS;
        }

        public EBTStatus UpdateCurState()
        {
            return CheckCurState();
        }

        /// <summary>
        /// Shared start gate for shots: this character owns the ball, is not stunned, and at least
        /// 0.7 s of game time have passed since the last shootStartTime stamp. For example, a dunk
        /// stamped at 10.0 blocks another attempt until 10.7.
        /// </summary>
        private bool ValidateCondition()
        {
            if (m_character != Singleton<Ball>.Instance.owner) return false;
            if (m_character.state.behaviour == CharacterBehaviour.ID.Stun) return false;

            if (ValidateShootTime() == false) return false;
            if (ValidateShootRange() == false) return false;

            return true;
        }

        private bool ValidateShootTime()
        {
            if (GameTime.local - shootStartTime < shootDuration) return false;

            return true;
        }

        private bool ValidateShootRange()
        {
            return true;
        }

        /// <summary>
        /// Reports true while a Shoot behaviour plays, which ends any move in progress. It also
        /// forces a circle shot when the owner has held the ball beyond maxOwnerBallTime outside
        /// AttackReady, and resets the hold timer. In CharacterMove, PassProcess checks the same
        /// timer first, so this branch is reached only when PassProcess did not force a pass, such
        /// as within the 0.5 s pass gap.
        /// </summary>
        private bool TimeOverShoot()
        {
            if (m_character.state.behaviour == CharacterBehaviour.ID.Shoot) return true;

            if (m_character == Singleton<Ball>.Instance.owner && Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady && GameTime.local - startOwnerBallTime > maxOwnerBallTime)
            {  
                m_character.input.circle = true;
                startOwnerBallTime = GameTime.local;
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Order matters: the components must be fetched before InitPlayer reads m_character, and
        /// InitBehavic must configure the workspace before InitPlayer loads a tree.
        /// </summary>
        private void Awake()
        {
            
            m_character = GetComponent<Character>();
            m_Behaviorcontrol = GetComponent<AIBehaviourControl>();
            m_gamePosition = m_character.gamePosition;
            InitBehavic();
            InitPlayer();
        }

        public void Reset()
        {
            
        }

        /// <summary>
        /// Picks the teammate farthest from the rim, this character included. A candidate must be
        /// more than 1 unit beyond the current pick, and a centre can replace only another centre.
        /// The result depends on list order: a PG at 6.0 then a C at 8.0 keeps the PG, while a C
        /// first at 8.0 stays chosen because a PG at 6.0 is not farther.
        /// </summary>
        public Character GetMostFarCharFromRim()
        {
            Character topAssignee = null;
            float topDist = -10.0f;
            List<Character> cList = Character.GetAllByTeam(m_character.team);
            foreach (Character c in cList)
            {
                float dist = AIControlUtil.GetRimCharacterDistance(c);
                if (dist > (topDist + 1.0f))
                {
                    //If It's guard ,then pass to Guard preferentially.
                    if((topAssignee == null ) || (c.gamePosition != Character.GamePosition.C)||
                        ((c.gamePosition == Character.GamePosition.C) && (topAssignee.gamePosition == Character.GamePosition.C)))
                    { 
                        topDist = dist;
                        topAssignee = c;
                    }
                }
            }

            return topAssignee;
        }

        /// <summary>
        /// Decides whether this character can reach the ball when the rebound animation's ball-in
        /// moment arrives. A ball driven by physics is predicted along its path only if already
        /// rebounding; otherwise the prediction stays at zero and the height and distance tests
        /// judge that zero point. Shot and owned balls are predicted from now plus ballInTime.
        /// Every other ball behaviour, a goal, or a prediction below the minimum ball height
        /// rejects it.
        /// </summary>
        public bool CheckReboundEnable()
        {
            Rebound fbBehaviour = m_character.skill.GetFBBehaviour<Rebound>();
            
            if(fbBehaviour == null)
            {
                return false;
            }
            if(fbBehaviour.animationInventory == null
                ||fbBehaviour.animationInventory.hasItem == false)
            {
                return false;
            }

            Ball ball = Singleton<Ball>.Instance;
            Vector3 ballAtBodyPos = Vector3.zero;
            switch (ball.state.behaviour)
            {
                case BallBehaviour.ID.PHYSICS:
                        if (m_character.state.behaviour == CharacterBehaviour.ID.Rebound)
                        {
                            ballAtBodyPos = ball.predictPath.GetPosition(fbBehaviour.animationInventory.ballInTime);
                        }

                    break;
                case BallBehaviour.ID.SHOOT:
                case BallBehaviour.ID.OWNED:
                    ballAtBodyPos = ball.PredictPosition(GameTime.local + fbBehaviour.animationInventory.ballInTime);
                    break;
                default:
                    return false;
            }

			if (ball.state.goalIn)
			{
				return false;
			}
            if (ballAtBodyPos.y < Define.MIN_BALL_HEIGHT)
            {
                return false;
            }

            float reboundDistance = m_character.stat.GetReboundDistance(CharacterBehaviour.ID.None, true);

            // Ranks the players GetMarkingCharacters returns around the predicted ball, writing a
            // rank into each one's m_GamePosition: C 4 down to SG 0. The highest rank wins, and a
            // later player with the same rank replaces an earlier one.
            List<Character> reboundCharacters = m_character.stat.GetMarkingCharacters(ballAtBodyPos.YZero(), Singleton<Stage>.Instance.rim.position.YZero(), 360, 3.5f);
            Character depender = null;
            Character tempCharacter = null;
            temp_currentDepender = null;
            for (int i = 0; i < reboundCharacters.Count; i++)
            {
                tempCharacter = reboundCharacters[i];
                switch (tempCharacter.gamePosition)
                {
                    case Character.GamePosition.C:
                        tempCharacter.m_GamePosition = 4.0f;
                        break;
                    case Character.GamePosition.PF:
                        tempCharacter.m_GamePosition = 3.0f;
                        break;
                    case Character.GamePosition.SF:
                        tempCharacter.m_GamePosition = 2.0f;
                        break;
                    case Character.GamePosition.PG:
                        tempCharacter.m_GamePosition = 1.0f;
                        break;
                    case Character.GamePosition.SG:
                        tempCharacter.m_GamePosition = 0.0f;
                        break;
                }


                Character curDepender = tempCharacter;              
                // temp_currentDepender holds the marker kept so far in this call, and its rank
                // takes part in this comparison.
                if (temp_currentDepender == null)
                {
                    temp_currentDepender = curDepender;
                }

                if (curDepender.m_GamePosition < temp_currentDepender.m_GamePosition)
                {
                    continue;
                }

                depender = curDepender;
                temp_currentDepender = depender;
            }

            // The winner's row factor scales the rebound reach, which is cut by 15% when an
            // opponent is boxing out or by 10% when one merely stands in the way, then scaled by
            // stretch. With a reach of 3.0, a factor of 1.2, a box-out and a stretch of 1, the
            // limit is 3.06. The test distance keeps the ball's height against the flattened
            // character position.
            float reboundDifference = 1.0f;
            if (depender != null)
            {
                switch (depender.gamePosition)
                {
                    case Character.GamePosition.C:
                        reboundDifference = fbBehaviour.reboundGamePositionRow.C;
                        break;
                    case Character.GamePosition.PF:
                        reboundDifference = fbBehaviour.reboundGamePositionRow.PF;
                        break;
                    case Character.GamePosition.SF:
                        reboundDifference = fbBehaviour.reboundGamePositionRow.SF;
                        break;
                    case Character.GamePosition.PG:
                        reboundDifference = fbBehaviour.reboundGamePositionRow.PG;
                        break;
                    case Character.GamePosition.SG:
                        reboundDifference = fbBehaviour.reboundGamePositionRow.SG;
                        break;
                }
            }
            reboundDistance *= reboundDifference;

            float checkDist = Vector3.Distance(ballAtBodyPos, m_character.position.YZero());            

            bool isDoingBoxout;
            if (IsAffected(out isDoingBoxout))
            {
                reboundDistance *= isDoingBoxout ? 1.0f - 0.15f : 1.0f - 0.1f;
            }            

			
            reboundDistance *= fbBehaviour.stretch;
            if (checkDist > reboundDistance)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// First opponent currently in Boxout within 2 units, using full 3D positions, or null.
        /// </summary>
        private Character GetCharacterDoingBoxout()
        {
            List<Character> cs = Character.GetAllByTeam(m_character.opponentTeam);
            for (int i = 0; i < cs.Count; i++)
            {
                if (cs[i].state.behaviour == CharacterBehaviour.ID.Boxout &&
                        Vector3.Distance(cs[i].position, m_character.position) <= 2.0f)
                {
                    return cs[i];
                }
            }

            return null;
        }

        public bool IsAffected(out bool isDoingBoxout)
        {
            // not include fever boxout
            Character c = GetCharacterDoingBoxout();
            // Without a box-out, the first opponent within 2 units is used instead. That opponent
            // counts as in the way when the angle at the opponent between the ball and this
            // character is at least 130°. For example, with this character at 0, the opponent at 1
            // and the ball at 3 on one line, the angle is 180°.
            isDoingBoxout = c != null ? true : false;

            if (!isDoingBoxout)
            {
                List<Character> cs = Character.GetAllByTeam(m_character.opponentTeam);
                for (int i = 0; i < cs.Count; i++)
                {
                    if (Vector3.Distance(cs[i].position, m_character.position) <= 2.0f)
                    {
                        c = cs[i];
                        break;
                    }

                }
            }

            if (c != null)
            {
                Ball b = Singleton<Ball>.Instance;
                Vector3 vb = c.position.YZero() - b.position.YZero();
                Vector3 vc = c.position.YZero() - m_character.position.YZero();
                float angle = Vector3.Angle(vb, vc);

                float boxAngle = isDoingBoxout ? 130f : 130f;

                if (angle >= boxAngle)
                {
                    return true;
                }
            }

            return false;
        }

        private bool CanBallAnimationRebound()
        {
            Ball ball = Singleton<Ball>.Instance;
            BallAnimation animation = BallAnimation.Find(ball.state.animation);
            if (animation == null)
            {
                return false;
            }

            BallAnimation.Event enabledEvent = animation.FindEvent("Rebound");
            if (enabledEvent == null)
            {
                return false;
            }

            if (GameTime.local <= ball.state.time + enabledEvent.time)
            {
                return false;
            }                

            return true;
        }

        /// <summary>
        /// For model index 4 only, swaps the Dunk behaviour's near-dunk clip and rebuilds its
        /// animation inventory before the tree runs.
        /// </summary>
        private void InitPlayerSkill(int charID)
        {
            if (charID == 4)
            { 
               m_character.skill.GetFBBehaviour<Dunk>().FixAnimationClip("neardunk", "dunk_twohand");
                m_character.skill.GetFBBehaviour<Dunk>().ResetSetAnimationInventory();
                m_character.skill.GetFBBehaviour<Dunk>().SetAnimationInventory(true);
            }
        }      

        /// <summary>
        /// Scans the lobby characters outside this user's team, or outside the main observer's id
        /// in observer mode, for the first whose config names a behavior file. It returns the
        /// config entry for the next tree in the easy, normal, hard name chain, with hard and any
        /// other name mapped to hard. If no such character is found, it returns an empty
        /// BehaviacConfigItem.
        /// </summary>
        private BehaviacConfigItem GetMyDefaultAIBehaviacFile( int sceneID)
        {
            List<Character> characters = Character.GetAll();
            foreach (FBLobby2Game.CharacterInfo info in FBLobby2Game.Instance.characters)
            {
				if (Singleton<GameManager>.Instance.m_bMyObserverMode)
				{
					if(info.team==Singleton<CharacterManager>.Instance.m_uMainObserverID)
					{
						continue;
					}
				}
				else
				{
					if (info.team == Character.user.team) continue;
				}               

                String gameMode = FBLobby2Game.Instance.gameMode.ToString();
                BehaviacConfigItem addData = BehaviacConfig.instance.GetAIData(gameMode, sceneID, (int)info.model, 1);
                if (addData.BehaviacFile != string.Empty)
                {
                    if (addData.BehaviacFile.Contains("FB_BT_Character_MONMeasy"))
                    {
                        return BehaviacConfig.instance.GetAIDataByBehaviacFile(gameMode, "FB_BT_Character_MONMnormal", 1);
                    }
                    else if (addData.BehaviacFile.Contains("FB_BT_Character_MONMnormal"))
                    {
                        return BehaviacConfig.instance.GetAIDataByBehaviacFile(gameMode, "FB_BT_Character_MONMhard", 1);
                    }
                    else if (addData.BehaviacFile.Contains("FB_BT_Character_MONMhard"))
                    {
                        return BehaviacConfig.instance.GetAIDataByBehaviacFile(gameMode, "FB_BT_Character_MONMhard", 1);
                    }

                    return BehaviacConfig.instance.GetAIDataByBehaviacFile(gameMode, "FB_BT_Character_MONMhard", 1);
                }
            }

            return new BehaviacConfigItem();
        }

        /// <summary>
        /// Hardness of the lobby entry with the same characterid and team as this character, or 0
        /// when none matches.
        /// </summary>
        private int GetMultiplePlayerAIHardness()
        {
            foreach (FBLobby2Game.CharacterInfo info in FBLobby2Game.Instance.characters)
            {
                if (info.characterid == m_character.characterid && info.team == m_character.team)
                {
                    return (int)info.hard;
                }
            }

            return 0;
        }

        /// <summary>
        /// Picks the config entry, copies its tuning into the character's stat and into this agent,
        /// then loads the tree. In single and tutorial modes the scene id selects the entry, with a
        /// final argument of 1 for this user's (or observed) team and 0 otherwise. A scene-0
        /// own-team entry with no file falls back to GetMyDefaultAIBehaviacFile, and tutorial
        /// opponents use the SINGLE_1ON1 scene-1 entry. Other modes pass the lobby hardness in
        /// place of the scene id, and hardness 0 takes the argument-1 entry.
        /// </summary>
        private bool InitPlayer()
        {
            bool result = false;
            BehaviacConfigItem data;    // from excel 
            String behaviacFileName = string.Empty;
            if ((FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)      // Single mode
                || (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2)
                || (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3))
            {
                InitPlayerSkill(GetIDForFever());
                String gameMode = FBLobby2Game.Instance.gameMode.ToString();
				if (Singleton<GameManager>.Instance.m_bMyObserverMode)
				{
                    if (m_character.team == Singleton<CharacterManager>.Instance.m_nMainObserverTeam && CommonData.scenceID == 0)
                    {
                        data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
                        if (data.BehaviacFile == string.Empty)
                        {
                            data = GetMyDefaultAIBehaviacFile(CommonData.scenceID);
                        }
                    }
                    else if (m_character.team == Singleton<CharacterManager>.Instance.m_nMainObserverTeam)
                    {
                        data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
                    }
                    else
                    {
                        data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 0);
                    }
				}
				else
				{
					if (m_character.team == Character.user.team && CommonData.scenceID == 0)
					{
						data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
						if (data.BehaviacFile == string.Empty)
						{
							data = GetMyDefaultAIBehaviacFile(CommonData.scenceID);
						}
					}
					else if (m_character.team == Character.user.team)
					{
						data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
					}
					else
					{
						data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 0);
					}
				}
                
                behaviacFileName = data.BehaviacFile;
                behaviacLevel = data.level;
                m_character.stat.minScoreUserBeyondAI = data.MinScoreUserBeyondAI;
                m_character.stat.goalInAfterNicePass = data.NicePassGoalIn == 0 ? false : true;
                m_character.stat.aiGoalInProbability = data.goalIn_probability;
                maxFeverCount = data.FeverMaxCount;
                maxOwnerBallTime = data.maxOwnerBallTime;
            }
            else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.TUTORIAL)
            {
                InitPlayerSkill(GetIDForFever());
                String gameMode = FBLobby2Game.Instance.gameMode.ToString();
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    if (m_character.team == Singleton<CharacterManager>.Instance.m_nMainObserverTeam && CommonData.scenceID == 0)
                    {
                         data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
                        if (data.BehaviacFile == string.Empty)
                        {
                            data = GetMyDefaultAIBehaviacFile(CommonData.scenceID);
                        }
                    }
                    else if (m_character.team == Singleton<CharacterManager>.Instance.m_nMainObserverTeam)
                    {
                        data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
                    }
                    else
                    {
                        data = BehaviacConfig.instance.GetAIData("SINGLE_1ON1", 1, GetIDForFever(), 0);
                    }  
                }
                else
                {
                     if (m_character.team == Character.user.team && CommonData.scenceID == 0)
                    {
                        data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
                        if (data.BehaviacFile == string.Empty)
                        {
                            data = GetMyDefaultAIBehaviacFile(CommonData.scenceID);
                        }
                    }
                    else if (m_character.team == Character.user.team)
                    {
                        data = BehaviacConfig.instance.GetAIData(gameMode, CommonData.scenceID, GetIDForFever(), 1);
                    }
                    else
                    {
                        data = BehaviacConfig.instance.GetAIData("SINGLE_1ON1", 1, GetIDForFever(), 0);
                    }  
                }
             
                behaviacFileName = data.BehaviacFile;
                behaviacLevel = data.level;
                m_character.stat.minScoreUserBeyondAI = data.MinScoreUserBeyondAI;
                m_character.stat.goalInAfterNicePass = data.NicePassGoalIn == 0 ? false : true;
                m_character.stat.aiGoalInProbability = data.goalIn_probability;
                maxFeverCount = data.FeverMaxCount;
                maxOwnerBallTime = data.maxOwnerBallTime;
            }
            else                                                          // Multiple mode
            {
                String gameMode = FBLobby2Game.Instance.gameMode.ToString();
                int hardness = GetMultiplePlayerAIHardness();
				if (Singleton<GameManager>.Instance.m_bMyObserverMode)
				{
					if (m_character.team == Singleton<CharacterManager>.Instance.m_nMainObserverTeam || hardness == 0)
					{
						data = BehaviacConfig.instance.GetAIData(gameMode, hardness, GetIDForFever(), 1);
					}
					else
					{
						data = BehaviacConfig.instance.GetAIData(gameMode, hardness, GetIDForFever(), 0);
					}
				}
				else
				{
					if (m_character.team == Character.user.team || hardness == 0)
					{
						data = BehaviacConfig.instance.GetAIData(gameMode, hardness, GetIDForFever(), 1);
					}
					else
					{
						data = BehaviacConfig.instance.GetAIData(gameMode, hardness, GetIDForFever(), 0);
					}
				}
				
                behaviacFileName = data.BehaviacFile;
                behaviacLevel = data.level;
                m_character.stat.minScoreUserBeyondAI = data.MinScoreUserBeyondAI;
                m_character.stat.goalInAfterNicePass = data.NicePassGoalIn == 0 ? false : true;
                m_character.stat.aiGoalInProbability = data.goalIn_probability;
                maxFeverCount = data.FeverMaxCount;
                maxOwnerBallTime = data.maxOwnerBallTime;

            }

            // Probabilities and delays are copied, and a tree loaded, only when the chosen entry
            // names a file. Otherwise every probability keeps its default and no tree is set
            // current here.
            if (behaviacFileName != string.Empty && behaviacFileName !=null)
            {
				// Workaround: convert probability of ai's action from stat ExcelThin to local Properties variable

				// Probability of Three Points Shooting
                m_ThreePtsShoot_probability     = data.ThreePtsShoot_probability;
				m_100_ThreePtsShoot_probability = 100 - m_ThreePtsShoot_probability;

				m_ThreePtsShoot_delay = data.ThreePtsShoot_delay;

				// Probabilty of LayUp
                m_Layup_probability     = data.Layup_probability;
				m_100_Layup_probability = 100 - m_Layup_probability;
				m_Layup_delay           = data.Layup_delay;

				// Probability of Inside Dunk
                m_InsideDunk_probability			= data.InsideDunk_probability;
				m_100_InsideDunk_probability		= 100 - m_InsideDunk_probability;

				// Probabilty of Inside Shoot
                m_InsideShot_probability            = data.InsideShot_probability;
				m_100_InsideShot_probability		= 100 - m_InsideShot_probability;

				m_InsideShot_delay = data.InsideShot_delay;

                // Probabilty of Middle Shoot
                m_MiddleShot_probability			= data.MiddleShot_probability;
				m_100_MiddleShot_probability		= 100 - m_MiddleShot_probability;

				m_MiddleShot_delay = data.MiddleShot_delay;

                // Probabilty of PostUp
                m_PostUp_probability			= data.PostUp_probability;
				m_100_PostUp_probability		= 100 - m_PostUp_probability;

				// Probabilty of ThreeLine Moving
                m_ThreeLineMoving_probability			= data.ThreeLineMoving_probability;
				m_100_ThreeLineMoving_probability		= 100 - m_ThreeLineMoving_probability;

				// Probabiltiy of Block
                m_Block_probability			= data.Block_probability;
				m_100_Block_probability		= 100 - m_Block_probability;

                m_Block_delay = data.Block_delay;


                m_DefStance_probability = data.DefStance_probability;
                m_100_DefStance_probability = 100 - m_DefStance_probability;
                
                m_Steal_probability     = data.Steal_probability;
				m_100_Steal_probability = 100 - m_Steal_probability;

				m_Steal_delay = data.Steal_delay;

                // Probabilty of Rebound guy
                m_Rebound_probability			= data.Rebound_probability;
				m_100_Rebound_probability		= 100 - m_Rebound_probability;

				m_Rebound_delay = data.Rebound_delay;

                // BOX-OUT Probability
                m_BoxOut_probability			= data.BoxOut_probability;
				m_100_BoxOut_probability		= 100 - m_BoxOut_probability;

				m_BoxOut_delay = data.BoxOut_delay;

                m_dunk_probability = data.Dunk_probability;
                m_100_Dunk_probability = 100 - m_dunk_probability;

				m_Dunk_delay = data.Dunk_delay;

                // The file is set as the current tree only after btload reports success, and the
                // method returns that result. The name is resolved against the workspace path set
                // in InitBehavic.
                result = btload(behaviacFileName);
                if (result == true)
                {
                    btsetcurrent(behaviacFileName);
                }
            }

            return result;
        }
    }
}
