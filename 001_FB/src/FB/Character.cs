/*
 * Keeps one player's CharacterState and passes every change on to the sibling components, game
 * managers and UI. On the side that owns the character (server), it also turns those changes into
 * throttled network packets sent on the character's Messenger channel. Behaviours, input and
 * remote messages set state; NotifyStateChanged then updates the positioner, animator, sound,
 * skill, helper and mark, switches the enabled CharacterBehaviour, and calls
 * SendCharacterStateIfNeeded, which picks a move, dribble, defence or full-state packet by
 * behaviour and elapsed time. Copies that are not the owner queue incoming states through
 * SetCharacterState and apply them in Update. Initialize must run before the per-frame code,
 * because it loads the model, registers the behaviours found on fsm and creates the mark and UI
 * that NotifyStateChanged uses.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace FB
{
    /// <summary>
    /// Expects CharacterAnimator, CharacterPosition, CharacterSound, CharacterSkill,
    /// CharacterEffect and CharacterHelper on the same GameObject. The accessors below fetch them
    /// with GetComponent, and most callers use the result without a null check. The manual setter
    /// and ChangeUserPlayMode also expect UserControl, AIControl and AIBehaviourControl to be
    /// present.
    /// </summary>
    public class Character : MonoBehaviour
    {
        public bool m_bNicePass = false;
        public float m_fNicePassDuration = 0f;

        /// <summary>
        /// Remembers a behaviour together with the GameTime.local moment it was scheduled and how
        /// long it stays pending. isEnabled is its only logic, so callers fill all three fields
        /// themselves after construction.
        /// </summary>
        public class PendingBehaviour
        {
            public CharacterBehaviour.ID   behaviour;
            public float   startTime;
            public float   duringTime;

            public PendingBehaviour()
            {
            }

            /**
             * @return Pending 기간중일 경우 true, 아니면 false
             */
            public bool isEnabled()
            {
                // Inclusive window: with startTime 10 and duringTime 0.5, isEnabled is true from
                // 10 through 10.5 and false just after. A freshly built instance has both fields
                // at zero, so it reports enabled only while GameTime.local is at most 0.
                if (GameTime.local - startTime <= duringTime)
                    return true;

                return false;
            }
        }

        /// <summary>Character table ids (model) of the characters the code names.</summary>
        public enum ID
        {
            Anthony = 11,
            Westbrook = 18,
        }

        public enum GamePosition
        {
            C,
            PF,
            SF,
            PG,
            SG
        }

        /// <summary>
        /// Flag and length used by InvincibleCoroutine; StartInvincible writes the duration and the
        /// coroutine owns the flag while it runs.
        /// </summary>
        public struct Invincible
        {
            public bool isInvincible;
            public float duration;
        }

        /// <summary>
        /// Signature of stateChangedDelegate, which NotifyStateChanged invokes with the new state
        /// after every component and manager has been updated.
        /// </summary>
        public delegate void StateChangedDelegate(CharacterState characterState);

        public int              nReboundTime = 0;

        /// <summary>
        /// A stopped value stamps real time since startup and anything else writes 0; 0 is the "not
        /// stopped" marker that timeSinceMoveStop tests for. StopMove stamps the same field.
        /// </summary>
        public void UpdateTimeOnMoveStop(bool stopped)
        {
            moveStopStartTime = stopped ? Time.realtimeSinceStartup : 0;
        }
        /// <summary>
        /// Real seconds since movement stopped, or 0 when no stop is recorded; a stop stamped at
        /// 12.0 and read at 12.75 gives 0.75. It uses unscaled real time, so time scaling does not
        /// slow it.
        /// </summary>
        public float timeSinceMoveStop
        {
            get {
                return moveStopStartTime > 0 ? Time.realtimeSinceStartup - moveStopStartTime : 0;
            }
        }
        /// <summary>
        /// Real seconds this character has held the ball. OnBallStateChanged stamps the start the
        /// first time an OWNED ball state names this charID and zeroes it for any other ball state,
        /// so the value restarts with each new possession.
        /// </summary>
        public float timeSinceBallOwned
        {
            get {
                return ballOwnedStartTime > 0 ? Time.realtimeSinceStartup - ballOwnedStartTime : 0;
            }
        }
        public float m_fPostUpPressTime = 0;
        public bool m_bReconDestSet = false;
        /// <summary>
        /// Set once by CheckAction after a reconnection when the owning side finds it holds the
        /// ball, so that branch sends its own-ball notice only one time; this class never sets it
        /// back to false.
        /// </summary>
        public bool m_bOwnedCheck = false;
        public bool m_bDribbleSet = false;
        
        /// <summary>
        /// Last GameTime.local at which CheckAction sent the one-second own-ball notice for a
        /// ball-owning user in CharacterMove.
        /// </summary>
        public float m_fLastBoundBallCheckTime = 0;
        /// <summary>
        /// Last GameTime.local at which CheckAction sent the five-second own-ball notice for a
        /// remote copy in Keep.
        /// </summary>
        public float m_fLastKeepCheckTime = 0;

        public bool m_bEndofStepBack = false;
        public bool m_bIsNoMoveStepBack = false;
        /// <summary>
        /// Once GameTime.local passes this value and a screen target is set, Update clears
        /// m_uScreenTargetID back to 10000.
        /// </summary>
        public float m_fEndScreenTime = 0f;
        public bool m_bIsMoving = false;
        /// <summary>
        /// Written only by RapidSendMovePacket and RapidSendDribblePacket. RapidSendDribblePacket
        /// and a non-forced SendDribblePacket drop calls made less than MICRO_SYNC_INTERVAL (0.01
        /// s) after it.
        /// </summary>
        public float m_fRapidSendMoveTime = 0f;
        public float m_fStartPassRequestTime = 0;
        /// <summary>
        /// Time of the last collision move packet; SendCollisionMovePacket ignores calls within
        /// 0.05 s of it.
        /// </summary>
        public float m_fSendColMoveTime = 0;
        public bool m_bOnColMove = false;

        public float m_fOldStartAniTime = 0;
        public bool downToGround = false;
        /// <summary>
        /// While set, NotifyStateChanged accepts one Receive to CharacterMove transition in main
        /// multiplayer play that it would otherwise ignore, and clears the flag when it does.
        /// </summary>
        public bool m_bReceiveFail = false;
        public float m_fStartReceiveTime = 0f;
        public float m_fLastDefenceEventTime = 0;
        public float m_fLastScreenEventTime = 0;
        public float m_fStartDefenceColideTime = 0;
        /// <summary>
        /// Marker for the last move packet: SendCollisionMovePacket sets it to -1000, and the move,
        /// dribble and defence senders put it back to 0 when they find it at or below -1000. While
        /// it is negative, CheckMoveCondition fails and throttled sends wait. CalcTargetPos uses
        /// the -1000 value to trigger an immediate RapidSendMovePacket when the target has moved
        /// more than 1 unit.
        /// </summary>
        public float m_fBoundMoveSpeed = 0;
        /// <summary>
        /// Stamped by every move-type packet sender together with m_vLastSendPos.
        /// </summary>
        public float m_fLastSendMoveTime = 0;
        /// <summary>
        /// Stamped only by SendMovePacket, and only when it actually sends.
        /// </summary>
        public float m_fLastCharacterMoveTime = 0;
        public bool m_bOnBoundary = false;
        public bool m_bOnBoundaryMove = false;
        public bool m_bShotMove = false;
        public bool fever_start = false;
        public bool fever_success = false;
        public bool Cancellation = false;
        public bool m_jumpballstart = false;
        public bool m_feverdashblock = false;
        public float m_feverGageRecoveryValue = 0f;
        public float m_feverActionGageRecoveryValue = 0f;
        public Character markCharacter_single;
        public bool m_drivein_coolTime = false;
        public bool m_serverDrivein_coolTime = false;
        public bool m_bOwner = false;
        public float m_GamePosition = 0f;
        public bool m_Steal = false;
        public bool m_StealCatch = false;
        public bool m_joystick = false;
        public bool m_MoveSteal = false;
        public float m_shootCancelTime = 0f;
        public float m_receiveTime = 0f;
        public bool m_scoreboardChange = false;
        public bool fever_block = false;
        public bool m_yawRotation = false;
        public bool m_bReCalc = false;

        private const float POSTUP_DIST = 1f;
        private const float POSTUP_ANGLE = 45;

        public bool m_bOnStepBack = false;
        public float m_fCharacterScale = 1.0f;
        /// <summary>
        /// Sent as targetUID in every DefencePacket.
        /// </summary>
        public uint m_uDefenceTargetID = 0;
        public float m_fBallInTime = 0;
        public float m_fRealBallInTime = 0;
        public float m_fEndPickUpTime = 0;
        /// <summary>
        /// Previous behaviour that CheckAction and NotifyStateChanged read to ignore certain
        /// transitions; this class never writes it.
        /// </summary>
        public CharacterBehaviour.ID m_OldBehaviorID = CharacterBehaviour.ID.None;
        public string m_StrOldAnim;

        /// <summary>
        /// 10000 is the "no target" value for both screen ids; Update resets m_uScreenTargetID to
        /// it once the screen time is over.
        /// </summary>
        public uint m_uScreenStepBackTargetID = 10000;
        public uint m_uScreenTargetID = 10000;

        //ball out control
        public float m_fBallOutTime = 0;
        public float m_fRealBallOutTime = 0;

        public Vector3 m_vHit = Vector3.zero;
        public Vector3 m_vNewPos = Vector3.zero;

        public float m_fBallDuration = 0;

        public bool m_bIsBlock = false;
        public bool m_bIsRebound = false;
        public bool m_bReserveMove = false;
        public bool m_bRightHand = true;
        /// <summary>
        /// Character position at the moment of the last move-type packet.
        /// </summary>
        public Vector3 m_vLastSendPos = Vector3.zero;

        public float m_fStartReboundTime = 0;

        /// <summary>
        /// When true, CheckMoveCondition fails, so SendCharacterStateIfNeeded sends neither the
        /// throttled nor the heartbeat move packets.
        /// </summary>
        public bool isStateBak = false;
        /// <summary>
        /// Copied into every state sent by SendCharacterStateIfNeeded or
        /// SendCharacterStateImmediately and into each Collision packet.
        /// </summary>
        public uint packetindex = 0;

        //PostUp snapback control
        public float m_fStartPostUpTime = 0f;

        public float m_fStartBoxOutTime = 0f;
        public float m_fLastBoxOutTryTime = 0f;

        public float m_fStartMikanDrillTime = 0f;

        /// <summary>
        /// When above zero during a non-forced heartbeat in AutoDefstance, ResetChangePosition
        /// restarts AutoDefstance toward this character id instead of resetting the route; 0 means
        /// no target.
        /// </summary>
        public uint m_nAutoDefenceTargetID = 0;

        public float m_fStartStepBackTime = 0f;

        /// <summary>
        /// GameTime.local at which the current animation started. The send paths compare the time
        /// elapsed since then with the clip length, holding packets until stepback, rebound or shot
        /// clips have finished.
        /// </summary>
        public float m_fStartAniTime = 0;

        public Vector3 m_vOldPos = Vector3.zero;

        public Vector3 m_vRootAniScale = Vector3.zero;

        public Vector3 m_vInput = Vector3.zero;

        public Vector3 m_vOldVelocity = Vector3.zero;
        /// <summary>
        /// Unit vector from the current position toward m_vDest. It is recomputed whenever a route
        /// is reset, copied into state.ClientDirectionVector, and zeroed by the stop methods.
        /// </summary>
        public Vector3 m_vDirection = Vector3.zero;

        // start vector
        public Vector3 m_vStart = Vector3.zero;

        // dest vector
        public Vector3 m_vDest = Vector3.zero;

        public float m_fEndDirveInTime = 0f;
        public float m_fEndDunkTime = 0f;
        public float m_fEndReboundTime = 0f;
        public float m_fEndStealTime = 0f;
        public float m_fEndCrossOverTime = 0f;

        /// <summary>
        /// Created on the first read of pendingBehaviourInTime, so callers always get a non-null
        /// instance they can fill in place.
        /// </summary>
        PendingBehaviour _pendingBehaviourInTime;
        public PendingBehaviour pendingBehaviourInTime
        {
            get {
                if (_pendingBehaviourInTime == null)
                {
                    _pendingBehaviourInTime = new PendingBehaviour();
                }
                return _pendingBehaviourInTime;
            }
        }

        //IS_COLLISION 패킷으로 확인된거라서 일관되게 
        //이 변수 체크하면될듯.
        public bool m_bOnCollide = false;
        public float m_fNetworkLatency = 0;
        /// <summary>
        /// While true, CheckMoveCondition fails and throttled move packets are held back.
        /// </summary>
        public bool m_bZMoveCollide = false;
        public float m_fShootRate = 0f;

        public uint m_nReceiverID = 0;

        /// <summary>
        /// The target, clip id and behaviour of the last move packet together form the key
        /// SendMovePacket compares against to drop an unchanged resend.
        /// </summary>
        public Vector3 m_vLastSendTarget = Vector3.zero;
        public uint m_uLastSendMecanimid = 0;
        /// <summary>
        /// Written only on the owning side. OnGameStateChanged resets it to None at AttackReady,
        /// which also turns off the CharacterMove shortening in GetMovePacketBehaviour until the
        /// next send.
        /// </summary>
        public CharacterBehaviour.ID m_LastSendBehaviorID = CharacterBehaviour.ID.None;

        //Collision check
        public Vector3 m_vCurPos = Vector3.zero;
        /// <summary>
        /// Stamped by StartStopCollide after its collision packet goes out.
        /// </summary>
        public float m_fLastCollideTime = 0;

        /// <summary>
        /// Single reused packet object that StartStopCollide fills and sends; SendCollisionPacket
        /// also writes turn and packetindex into it.
        /// </summary>
        private Collision collision = new Collision();
        /// <summary>
        /// While true, GetMovePacketBehaviour returns the requested behaviour unchanged; only the
        /// false setting sends None for repeated CharacterMove packets.
        /// </summary>
        static bool m_bUsePrevMethod = true;

        public bool m_bIsFreeze = false;

        private bool _isFreeze = false;
        /// <summary>
        /// Setting true disables all six CharacterInput controls and false enables all six, without
        /// remembering their earlier values. Reading input here adds the CharacterInput component
        /// if it is missing. While frozen, neither SendCharacterStateIfNeeded nor
        /// SendCharacterStateImmediately sends anything.
        /// </summary>
        public bool isFreeze
        {
            get {
                return _isFreeze;
            }
            set {
                if (value)
                {
                    input.SetControlEnable(false, false, false, false, false, false);

                    _isFreeze = value;
                }
                else
                {
                    input.SetControlEnable(true, true, true, true, true, true);

                    _isFreeze = value;
                }
            }
        }

        /// <summary>
        /// 0 means movement is not stopped; see UpdateTimeOnMoveStop.
        /// </summary>
        private float moveStopStartTime;    // 이동이 멈추어진 시간
        private float ballOwnedStartTime;

        // -------- Internal --------
        public bool m_bInter = false;

        /// <summary>
        /// Behaviours registered for this character, keyed by id. Initialize fills it from the
        /// components on fsm, AddBehaviourToCharacter adds without replacing, and
        /// ClearAdditionalBehavs removes every entry whose id is not a default skill.
        /// NotifyStateChanged indexes it with state.behaviour, so any behaviour put into state must
        /// be registered here.
        /// </summary>
        private Dictionary<CharacterBehaviour.ID, CharacterBehaviour> charBehavs = new Dictionary<CharacterBehaviour.ID, CharacterBehaviour>(new FastEnumIntEqualityComparer<CharacterBehaviour.ID>());

        /// <summary>
        /// Animation names for which non-forced state syncs are skipped, so a drive-in or crossover
        /// clip is not cut by a throttled send; filled by ConstructSyncExceptionAnims.
        /// </summary>
        private List<string> syncExceptionhAnims = new List<string>();

        /// <summary>
        /// Holds the CharacterBehaviour components that Initialize registers; OnBallStateChanged
        /// also broadcasts to it with SendMessage.
        /// </summary>
        public GameObject fsm;
      
        /// <summary>
        /// The one behaviour meant to be enabled. ChangeCharacterBehavior and
        /// InitializeCharacterBehaviours switch it, and the On... forwarding methods deliver events
        /// only to it.
        /// </summary>
        private CharacterBehaviour _currentBehaviour;

        public CharacterBehaviour currentBehaviour
        {
            get {
                return _currentBehaviour;
            }
        }

        public Shader shader;

        public Invincible invincible;

        Coroutine invincibleCoroutine;

        /// <summary>
        /// StopInvincible clears the flag and stops any running coroutine first, so the check below
        /// always passes and a fresh coroutine starts. A second call restarts the timer with the
        /// new length: calling with 3 at 1.5 s into a 2 s window ends invincibility at 4.5 s.
        /// </summary>
        public void StartInvincible(float duration)
        {
            StopInvincible();

            invincible.duration = duration;

            if (!invincible.isInvincible)
                invincibleCoroutine = StartCoroutine(InvincibleCoroutine());
        }

        void StopInvincible()
        {
            invincible.isInvincible = false;

            if (invincibleCoroutine != null)
            {
                StopCoroutine(invincibleCoroutine);
                invincibleCoroutine = null;
            }
        }

        /// <summary>
        /// Adds scaled frame time until it reaches invincible.duration, re-reading the duration
        /// every frame, then clears the flag. With a duration of 0 the loop never runs, and the
        /// flag is cleared before StartCoroutine returns.
        /// </summary>
        public IEnumerator InvincibleCoroutine()
        {
            invincible.isInvincible = true;

            for (float time = 0; time < invincible.duration; )
            {
                time += Time.deltaTime;

                yield return null;
            }

            invincible.isInvincible = false;
        }

        [HideInInspector]
        public uint numberOfChanges = 0;

        /**
         * Animator
         */
        public CharacterAnimator animator
        {
            // Looked up with GetComponent on every access, as are positioner, sound, skill and
            // effect; only helper caches its component.
            get {
                return GetComponent<CharacterAnimator>();
            }
        }

        /**
         * Positioner
         */
        public CharacterPosition positioner
        {
            get {
                return GetComponent<CharacterPosition>();
            }
        }

        /**
         * Sound
         */
        public CharacterSound sound
        {
            get {
                return GetComponent<CharacterSound>();
            }
        }

        /**
         * Skill
         */
        public CharacterSkill skill
        {
            get {
                return GetComponent<CharacterSkill>();
            }
        }

        /**
         * Effect
         */
        public CharacterEffect effect
        {
            get {
                return GetComponent<CharacterEffect>();
            }
        }

        private CharacterHelper _helper = null;
        /**
         * Helper
         */
        public CharacterHelper helper
        {
            get {
                // Cached after the first lookup that finds a component; a missing component is
                // searched for again on the next read.
                if (_helper == null)
                {
                    _helper = GetComponent<CharacterHelper>();
                }
                return _helper;
            }
        }

        /// <summary>
        /// Shared static list of skill ids; ClearAdditionalBehavs keeps the behaviours whose id is
        /// in it.
        /// </summary>
        public List<int> defaultSkillList
        {
            get {
                return CharacterSkill.defaultSkills;
            }
        }

        public List<CharacterSkill.Skill> skillList
        {
            get {
                return skill.skillList;
            }
        }

        public List<uint> feverStyleList
        {
            get {
                return skill.equippedFeverSytles;
            }
        }

        /// <summary>
        /// Scans the whole skill list and keeps the last entry whose id matches, so a later
        /// duplicate wins. With no list or no match it returns a new Skill built from None, 0 and
        /// false, never null.
        /// </summary>
        public CharacterSkill.Skill GetSpecificSkill(CharacterBehaviour.ID id)
        {
            CharacterSkill.Skill data = new CharacterSkill.Skill((uint)CharacterBehaviour.ID.None, 0, false);
            if (this.skillList != null)
            {
                for (int j = 0; j < this.skillList.Count; j++)
                {
                    if (this.skillList[j].id == (uint)id)
                    {
                        data = this.skillList[j];
                    }
                }
            }


            return data;
        }

        /// <summary>
        /// Snapshot of the registered behaviour ids; later changes to charBehavs do not affect the
        /// returned array.
        /// </summary>
        public CharacterBehaviour.ID[] fsmSkillList
        {
            get {
                return charBehavs.Keys.ToArray<CharacterBehaviour.ID>();
            }
        }

        public float m_fFowardMove = 0f;

        public uint uTempID;
        public uint uID;
        /// <summary>
        /// Character id used as the Messenger channel key for every packet, for ball-ownership
        /// checks and for the user lookup.
        /// </summary>
        public uint charID;
        /// <summary>
        /// Expected to be 0 or 1; opponentTeam and the team helpers below map 0 to 1 and every
        /// other value to 0.
        /// </summary>
        public int team;
        public int heightIndex;
        public int characterid;
        /// <summary>
        /// CharacterTable id of the model; ApplyModelToCharacter skips reloading when a model
        /// exists and this already equals the requested id.
        /// </summary>
        public int modelIndex;
        public string nickName;
        public bool giveMeTheBall_Pass;
        public CharacterInfo charInfo;

        CharacterInput _input;

        public CharacterInput input
        {
            // The first access adds a CharacterInput component and initializes it with this
            // character; later accesses reuse it. Anything that touches input, including the
            // isFreeze setter and Reset, can therefore create the component.
            get {
                if (_input == null)
                {
                    _input = gameObject.AddComponent<CharacterInput>();

                    _input.Initialize(this);
                }

                return _input;
            }
        }

        CharacterTable.Row _table;

        public CharacterTable.Row table
        {
            // Looked up once by modelIndex and cached; ApplyModelToCharacter overwrites the cache
            // when the model changes. A missing row is not cached, so the lookup repeats on later
            // reads.
            get {
                if (_table == null)
                {
                    _table = CharacterTable.Find_id(modelIndex);
                }
                return _table;
            }
        }

        CharSetTable.Row _charSet;

        public CharSetTable.Row charSet
        {
            // Looked up through table's characterid, so it needs table to resolve.
            get {
                if (_charSet == null)
                {
                    _charSet = CharSetTable.Find_charID(table.characterid);
                }
                return _charSet;
            }
        }

        CharacterStatistic _stat;
        public CharacterStatistic stat
        {
            // Created on first read with the single-argument constructor. Initialize builds the
            // info-based statistic for multiplayer only if nothing has read stat before it, so
            // reading stat early keeps the single-argument version.
            get {
                if (_stat == null)
                {
                    _stat = new CharacterStatistic(this);
                }
                return _stat;
            }
        }

        public GamePosition gamePosition
        {
            get {
                return table.position;
            }
        }

        public bool IsSelfDeepLearningAI
        {
            // True only for a local AI (AI_ORIGINAL) that has an enabled DeepLearningAIController;
            // in that case the manual setter and ChangeUserPlayMode keep AIBehaviourControl off.
            get {
                return (charType == CharacterType.AI_ORIGINAL &&
                    GetComponent<DeepLearningAIController>() != null &&
                    GetComponent<DeepLearningAIController>().enabled);
            }
        }

        bool _manual;

        public bool manual
        {
            get {
                return _manual;
            }
            // For locally controlled types this picks the controller. Manual turns UserControl,
            // AIControl and AIBehaviourControl all off. Otherwise a user character gets
            // UserControl, and an AI gets AIControl plus AIBehaviourControl unless it is a
            // deep-learning AI. For example, AI_ORIGINAL with manual false and no deep-learning
            // controller ends with UserControl off and both AI controls on. Other types only store
            // the flag.
            set {
                if (charType == CharacterType.USER_ORIGINAL || charType == CharacterType.AI_ORIGINAL)
                {
                    GetComponent<UserControl>().enabled = (isAI == false) && (value == false);
                    GetComponent<AIControl>().enabled = (isAI == true) && (value == false);
                    GetComponent<AIBehaviourControl>().enabled = (isAI == true) && (value == false) && (IsSelfDeepLearningAI == false);
                }
                _manual = value;
            }
        }

        /*
         * Is server character
         */
        public bool server
        {
            // The owning side is a USER_ORIGINAL, AI_ORIGINAL or AI_TRAINING character that is not
            // in manual mode. Such characters send packets; every other character applies received
            // states instead, and the send methods return early when this is false.
            get {
                return
                    (
                    charType == CharacterType.USER_ORIGINAL ||
                    charType == CharacterType.AI_ORIGINAL ||
                    charType == CharacterType.AI_TRAINING
                    ) && !manual;
            }
        }

        public bool broadCast;

        // ai info //
        public AIProb aiProb = new AIProb();
        public bool isAI
        {
            // AI_ORIGINAL, AI_REMOTE and AI_TRAINING count as AI, so a remote AI is AI without
            // being the owning side.
            get {
                return (
                    charType == CharacterType.AI_ORIGINAL ||
                    charType == CharacterType.AI_REMOTE ||
                    charType == CharacterType.AI_TRAINING
                    );
            }
        }

        UICharacterMark _mark;
        /// <summary>
        /// Created in InstantiateCharacterMark during Initialize. NotifyStateChanged calls it
        /// without a null check, so Initialize must run before any state change is notified.
        /// </summary>
        public UICharacterMark mark
        {
            get {
                return _mark;
            }
        }

        [Header("UI Components")]
        public UICharacter ui;
        public UIObject uiObject;
        public LineMachine lineMachine;

        [Header("Model Components")]
        public GameObject model;
        public SkinnedMeshRenderer skinnedMeshRenderer;

        /**
        //get Object List with Index 
        */

        public List<MeshRenderer> Acc_MeshRenderer = new List<MeshRenderer>();
        /// <summary>
        /// Accessory objects by index; GetAccObject returns null for an index with no entry.
        /// </summary>
        public Dictionary<int, GameObject> Acc_obj = new Dictionary<int, GameObject>();

        public GameObject GetAccObject(int index)
        {
            if (Acc_obj.ContainsKey(index))
            {
                return Acc_obj[index];
            }
            return null;
        }

        #region model bones
        Transform _ballBone;
        public Transform ballBone
        {
            get {
                // Unlike the other bones, this returns null while there is no model, and it caches
                // only a transform that was found.
                if (_ballBone == null && model)
                {
                    _ballBone = model.transform.FindChild("Ball_Point");
                }
                return _ballBone;
            }
        }

        Transform _headBone;
        public Transform headBone
        {
            get {
                // Tries the head nub, then the head bone, then falls back to this transform. After
                // ApplyModelToCharacter destroys the old model, a cached bone compares equal to
                // null under Unity's object equality and is searched for again. A cached fallback
                // to this transform is kept.
                if (model == null)
                    return transform;
                if (_headBone == null)
                {
                    _headBone = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/Bip01 HeadNub");
                }
                if (_headBone == null)
                {
                    _headBone = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head");
                }
                if (_headBone == null)
                {
                    _headBone = transform;
                }
                return _headBone;
            }
        }

        Transform _lThigh;
        public Transform lThigh
        {
            get {
                // Same pattern as headBone: with no model it returns this transform without
                // caching, and a missing bone caches this transform.
                if (model == null)
                    return transform;
                if (_lThigh == null)
                {
                    _lThigh = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 L Thigh");
                }
                if (_lThigh == null)
                {
                    _lThigh = transform;
                }
                return _lThigh;
            }
        }

        Transform _lCalf;
        public Transform lCalf
        {
            get {
                if (model == null)
                    return transform;
                if (_lCalf == null)
                {
                    _lCalf = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 L Thigh/Bip01 L Calf");
                }
                if (_lCalf == null)
                {
                    _lCalf = transform;
                }
                return _lCalf;
            }
        }

        Transform _rThigh;
        public Transform rThigh
        {
            get {
                if (model == null)
                    return transform;
                if (_rThigh == null)
                {
                    _rThigh = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 R Thigh");
                }
                if (_rThigh == null)
                {
                    _rThigh = transform;
                }
                return _rThigh;
            }
        }

        Transform _rCalf;
        public Transform rCalf
        {
            get {
                if (model == null)
                    return transform;
                if (_rCalf == null)
                {
                    _rCalf = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 R Thigh/Bip01 R Calf");
                }
                if (_rCalf == null)
                {
                    _rCalf = transform;
                }
                return _rCalf;
            }
        }

        Transform _spine2;
        public Transform spine2
        {
            get {
                if (model == null)
                    return transform;
                if (_spine2 == null)
                {
                    _spine2 = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2");
                }
                if (_spine2 == null)
                {
                    _spine2 = transform;
                }
                return _spine2;
            }
        }

        Transform _lClavicle;
        public Transform lClavicle
        {
            get {
                if (model == null)
                    return transform;
                if (_lClavicle == null)
                {
                    _lClavicle = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle");
                }
                if (_lClavicle == null)
                {
                    _lClavicle = transform;
                }
                return _lClavicle;
            }
        }

        Transform _rClavicle;
        public Transform rClavicle
        {
            get {
                if (model == null)
                    return transform;
                if (_rClavicle == null)
                {
                    _rClavicle = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle");
                }
                if (_rClavicle == null)
                {
                    _rClavicle = transform;
                }
                return _rClavicle;
            }
        }

        Transform _lUpperArm;
        public Transform lUpperArm
        {
            get {
                if (model == null)
                    return transform;
                if (_lUpperArm == null)
                {
                    _lUpperArm = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm");
                }
                if (_lUpperArm == null)
                {
                    _lUpperArm = transform;
                }
                return _lUpperArm;
            }
        }

        Transform _rUpperArm;
        public Transform rUpperArm
        {
            get {
                if (model == null)
                    return transform;
                if (_rUpperArm == null)
                {
                    _rUpperArm = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm");
                }
                if (_rUpperArm == null)
                {
                    _rUpperArm = transform;
                }
                return _rUpperArm;
            }
        }

        Transform _rHand;
        public Transform rHand
        {
            get {
                // Falls back from the hand to the forearm before using this transform.
                if (model == null)
                    return transform;
                if (_rHand == null)
                {
                    _rHand = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
                }
                if (_rHand == null)
                {
                    _rHand = model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm");
                }
                if (_rHand == null)
                {
                    _rHand = transform;
                }
                return _rHand;
            }
        }

        Transform _Pelvis;
        public Transform Pelvis
        {
            get {
                if (model == null)
                    return transform;
                if (_Pelvis == null)
                {
                    _Pelvis = model.transform.FindChild("Bip01/Bip01 Pelvis");
                }
                if (_Pelvis == null)
                {
                    _Pelvis = transform;
                }
                return _Pelvis;
            }
        }
        #endregion

        public float radius = 0.5f;

        public GamePosition virtualGamePosition = GamePosition.PF;
        /// <summary>
        /// Changed through ChangeUserPlayMode; server, isAI, manual and IsSelfDeepLearningAI all
        /// derive from it.
        /// </summary>
        public CharacterType charType = CharacterType.USER_ORIGINAL;

        // 통신 성능에 따른 대처 ///

        public static bool prevStateUseHelper = false;
        CharacterState _prevState;
        public CharacterState prevState
        {
            // Two storage modes, chosen by the static prevStateUseHelper. With it false, a read
            // before any write aliases the live state object, and a write stores a deep clone.
            // With it true, a read falls back to state without storing it, and a write copies into
            // one reused CharacterState.
            get {
                if (prevStateUseHelper)
                {
                    return _prevState ?? state;

                }
                else
                {
                    if (_prevState == null)
                    {
                        _prevState = state;
                    }
                    return _prevState;
                }
            }
            set {
                if (prevStateUseHelper)
                {
                    if (_prevState == null)
                    {
                        _prevState = new CharacterState();
                    }
                    _prevState.CopyFrom(value);
                }
                else
                {
                    _prevState = value.DeepClone();
                }
            }
        }

        public static bool futureStateUseHelper = false;
        public CharacterState _futurestate;
        public CharacterState futurestate
        {
            // Same two modes as prevState, driven by futureStateUseHelper; _futurestate is public,
            // so it can also be set directly without cloning.
            get {
                if (futureStateUseHelper)
                {
                    return _futurestate ?? state;

                }
                else
                {
                    if (_futurestate == null)
                    {
                        _futurestate = state;
                    }
                    return _futurestate;
                }
            }
            set {
                if (futureStateUseHelper)
                {
                    if (_futurestate == null)
                    {
                        _futurestate = new CharacterState();
                    }
                    _futurestate.CopyFrom(value);
                }
                else
                {
                    _futurestate = value.DeepClone();
                }
            }
        }

        CharacterState _state;

        public CharacterState state
        {
            // On first read builds a default state: CharacterMove, "Move" mecanim, the current
            // transform position, zero yaw and velocities, collision on and success off.
            get {
                if (_state == null)
                {
                    _state = new CharacterState();

                    _state.behaviour = CharacterBehaviour.ID.CharacterMove;
                    _state.turn = 0;
                    _state.position = transform.position;
                    _state.yaw = 0;
                    _state.velocity = Vector3.zero;
                    _state.targetVelocity = Vector3.zero;
                    _state.mecanim = "Move";
                    _state.charanim = null;
                    _state.rootAnimScale = null;
                    _state.forceAnimPlay = false;
                    _state.collision = true;
                    _state.success = false;
                }
                return _state;
            }
            set {
                // Snapshots the old state into prevState before replacing it. The getter runs
                // first, so this also creates the default state if none existed.
                prevState = state;
                _state = value;
            }
        }

        /// <summary>
        /// Real time of the last sync send, compared with the intervals below.
        /// </summary>
        float lastSyncTime = 0f;
        /// <summary>
        /// 0.01 s rate limit for dribble packets; CheckStepBack also reuses the number as a
        /// 0.01-unit distance.
        /// </summary>
        const float MICRO_SYNC_INTERVAL = 0.01f;
        /// <summary>
        /// A changed move state is sent no sooner than 0.1 s after the previous sync.
        /// </summary>
        const float MIN_SYNC_INTERVAL = 0.1f;
        /// <summary>
        /// An unchanged move state is resent as a heartbeat once 0.2 s have passed; ShaderCoroutine
        /// also uses this value as the blink length.
        /// </summary>
        const float MAX_SYNC_INTERVAL = 0.2f;

        /// <summary>
        /// Set by every NotifyStateChanged and cleared when a sync goes out or when the notify
        /// asked not to send.
        /// </summary>
        bool m_bStateChanged = false;
        /// <summary>
        /// Behaviour from the previous NotifyStateChanged, handed to AIManager before being
        /// replaced.
        /// </summary>
        CharacterBehaviour.ID lastBehav = CharacterBehaviour.ID.None;

        public StateChangedDelegate stateChangedDelegate;

        public uint cheerLeaderID
        {
            // Finds the lobby character with the same nickname and returns its team_trophy, or 0
            // when there is no info or no match.
            get {
                if (charInfo == null)
                    return 0;

                return FBLobby2Game.Instance.characters.Find(x => x.nickName == charInfo.nickName)?.team_trophy ?? 0;
            }
        }

        public bool IsAttackTeam()
        {
            return team == Singleton<GameManager>.Instance.state.attackTeam;
        }

        public int opponentTeam
        {
            get {
                // Any team other than 0 maps to 0.
                return (team == 0) ? 1 : 0;
            }
        }

        public Vector3 position
        {
            get {
                return transform.position;
            }
        }

        public Vector3 PredictPosition(float time)
        {
            return GetComponent<CharacterPosition>().PredictPosition(time);
        }

        public float yaw
        {
            get {
                return GetComponent<CharacterPosition>().fCuryaw;
            }
        }

        public CharacterAnimation.Event CurAnimEvent(string evt)
        {
            // Looks in the animation named by state.charanim rather than by the mecanim name.
            return AnimEvent(state.charanim, evt);
        }

        public CharacterAnimation.Event AnimEvent(string anim, string evt)
        {
            CharacterAnimation.Event animEvent = null;
            CharacterAnimation charAnim = CharacterAnimation.Find(table.bodyShape, anim);
            if (charAnim != null)
            {
                animEvent = charAnim.FindEvent(evt);
            }
            return animEvent;
        }

        public bool CanPush()
        {
            // Only Boxout and Postup may push other characters.
            return state.behaviour == CharacterBehaviour.ID.Boxout || state.behaviour == CharacterBehaviour.ID.Postup;
        }

        public void TurnOnAI()
        {
            // Null-checked, unlike the manual setter; leaves AIBehaviourControl and charType
            // untouched.
            AIControl aiControl = GetComponent<AIControl>();
            UserControl userControl = GetComponent<UserControl>();
            if (aiControl)
            {
                aiControl.enabled = true;
            }
            if (userControl)
            {
                userControl.enabled = false;
            }
        }

        public void TurnOffAI()
        {
            AIControl aiControl = gameObject.GetComponent<AIControl>();
            UserControl userControl = GetComponent<UserControl>();
            if (aiControl)
            {
                aiControl.enabled = false;
            }
            if (userControl)
            {
                userControl.enabled = true;
            }
        }

        public bool CheckTreePointLine(Vector3 vCheckPos)
        {
            // Returns true when the point is outside the three-point line. The point is used as
            // given, while IsThreePoint first flattens the current position to y 0.
            bool isInside = Singleton<Stage>.Instance.IsInsideThreePointLine(vCheckPos);
            if (isInside)
                return false;
            return true;
        }

        public bool IsThreePoint()
        {
            Vector3 vCurPos = transform.position;
            vCurPos.y = 0;

            bool isInside = Singleton<Stage>.Instance.IsInsideThreePointLine(vCurPos);
            if (isInside)
                return false;
            return true;
        }

        public bool Initialize(CharacterInfo info)
        {
            // Steps run in a fixed order: the model is loaded before the table row and effects are
            // read, behaviours are registered before skill setup, and the UI objects are created
            // after the mark.
            charInfo = info;
            bool result = true;

            uTempID = info.temp_uid;
            uID = info.uid;
            charID = info.charID;
            nickName = info.nickName;
            team = (int)info.team;
            aiProb = info.aiprob;
            // Assigned before ApplyModelToCharacter, so a model object already present stops that
            // call from loading a new one.
            modelIndex = (int)info.model;

            ApplyModelToCharacter(this, modelIndex, 0);

            CharacterTable.Row tableRow = CharacterTable.Find_id(modelIndex);
            characterid = tableRow != null ? tableRow.characterid : 0;

            // Multiplayer builds the statistic from the received info and single play from this
            // character alone; an existing instance is kept.
            if (_stat == null)
            {
                if (GameModeHelper.singlePlay)
                {
                    _stat = new CharacterStatistic(this);
                }
                else
                {
                    _stat = new CharacterStatistic(this, info);
                }
            }

            result &= effect.Initialize();

            // The position is optional; without it the current transform is kept.
            if (info.position != null)
            {
                positioner.ResetPosition((Vector3)info.position, info.yaw);
            }

            CharacterBehaviour[] behaviours = fsm.GetComponents<CharacterBehaviour>();
            try
            {
                // Dictionary.Add throws on a second behaviour with the same id. The catch marks
                // failure, and the behaviours added before the duplicate stay registered. Running
                // Initialize twice fails the same way on the first id.
                for (int i = 0; i < behaviours.Length; i++)
                {
                    CharacterBehaviour behaviour = behaviours[i];
                    charBehavs.Add(behaviour.charBehavID, behaviour);
                }
            }
            catch (Exception)
            {
                result = false;
            }

            result = skill.Initialize(info);

            result = InstantiateCharacterMark();
            // Appends the names, so each Initialize call adds another copy; Contains still works.
            ConstructSyncExceptionAnims();

            // A fresh struct: not invincible, duration 0.
            invincible = new Invincible();

            ui = Singleton<GameManager>.Instance.ui.AddUICharacter(this);
            uiObject = Singleton<CharacterManager>.Instance.uiObjController.Initialize(this);

            Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Character Creation...");

            List<ModelEffectTable.Row> modelEffects = ModelEffectTable.FindAll_modexIndex(modelIndex);
            for (int i = 0; i < modelEffects.Count; i++)
            {
                effect.Play(modelEffects[i].effectName);
            }

            result &= sound.Initialize();
            result &= helper.Initialize(info);

            // A non-positive InGameScale falls back to 1, so a row with 0 gives scale 1 and a row
            // with 1.2 gives a uniform 1.2 on all axes.
            if (tableRow != null)
            {
                m_fCharacterScale = tableRow.InGameScale;
                if (m_fCharacterScale <= 0f)
                {
                    m_fCharacterScale = 1f;
                }
                gameObject.transform.localScale = new Vector3(m_fCharacterScale, m_fCharacterScale, m_fCharacterScale);
            }

            Singleton<GameManager>.Instance.cheerLeaderManager.SetCheerLeader(this);

            // Each entry is an FX table id; InitializeFX ignores ids of 0 or below and ids without
            // a row.
            if (info.drug_list != null && info.drug_list.Count > 0)
            {
                for (int i = 0; i < info.drug_list.Count; i++)
                {
                    InitializeFX((int)info.drug_list[i]);
                }
            }

            // Adds a new watcher every time Initialize runs; ApplyModelToCharacter adds its own as
            // well.
            CharacterPositionWatcher positionWatcher = gameObject.AddComponent<CharacterPositionWatcher>();
            if (positionWatcher != null)
            {
                positionWatcher.SetPositionTracking("Character", transform);
            }

            return result;
        }

        public void InitializeCharacterBehaviours(bool bReset = false)
        {
            // Calls Initialize on every behaviour and prepares its cooldown entry, then leaves
            // only CharacterMove enabled and current. If no CharacterMove is registered, every
            // behaviour ends disabled and _currentBehaviour keeps its old value.
            foreach (var kv in charBehavs)
            {
                kv.Value.Initialize();
                skill.cooldownTime.InitializeStructs(kv.Key);

                if (bReset)
                {
                    // bReset also clears each behaviour's animation inventory.
                    kv.Value.ResetSetAnimationInventory();
                }

                if (kv.Value.charBehavID == CharacterBehaviour.ID.CharacterMove)
                {
                    _currentBehaviour = kv.Value;
                    kv.Value.enabled = true;
                }
                else
                {
                    kv.Value.enabled = false;
                }
            }
        }

        void InitializeFX(int fxID)
        {
            if (fxID > 0)
            {
                FXTable.Row fxRow = FXTable.Find_fxID(fxID);
                if (fxRow != null)
                {
                    effect.Play(fxRow.fileName);
                }
            }
        }

        void OnEnable()
        {
            // The UI object follows the character's active state; before Initialize, ui is null
            // and nothing happens.
            if (ui != null)
            {
                ui.gameObject.SetActive(true);
            }
        }

        void OnDisable()
        {
            if (ui != null)
            {
                ui.gameObject.SetActive(false);
            }
        }

        bool InstantiateCharacterMark()
        {
            // The screen object is parented and hidden. Only the mark's UICharacterMark is
            // checked, and false is returned when it is missing.
            GameObject markObject = Instantiate<GameObject>(Singleton<CharacterManager>.Instance.characterMarkPrefab);
            GameObject screenObject = Instantiate<GameObject>(Singleton<CharacterManager>.Instance.screen_Prefab);

            screenObject.transform.SetParent(gameObject.transform, false);
            screenObject.SetActive(false);

            markObject.transform.SetParent(gameObject.transform, false);
            _mark = markObject.GetComponent<UICharacterMark>();

            return _mark != null;
        }

        void ConstructSyncExceptionAnims()
        {
            syncExceptionhAnims.Add("drivein_left");
            syncExceptionhAnims.Add("drivein_right");
            syncExceptionhAnims.Add("driveinfakeback_left");
            syncExceptionhAnims.Add("driveinfakeback_right");
            syncExceptionhAnims.Add("crossover_back");
            syncExceptionhAnims.Add("crossover_left");
            syncExceptionhAnims.Add("crossover_right");
        }

        bool CheckSyncExceptionAnim(string animName)
        {
            // List.Contains finds no match for a null name, so a null charanim never counts as an
            // exception.
            if (syncExceptionhAnims.Contains(animName))
            {
                return true;
            }
            return false;
        }

        GameObject _serverCharPos;
        public GameObject serverCharPos
        {
            // Built on first read and cached.
            get {
                if (_serverCharPos == null)
                {
                    _serverCharPos = CreateServerCharPos();
                }
                return _serverCharPos;
            }
        }

        GameObject CreateServerCharPos()
        {
            // charID 1 to 6 each get a distinct color; any other id gets black.
            Color color = Color.black;
            switch (charID)
            {
                case 1:
                    color = Color.green;
                    break;
                case 2:
                    color = Color.blue;
                    break;
                case 3:
                    color = Color.red;
                    break;
                case 4:
                    color = Color.yellow;
                    break;
                case 5:
                    color = Color.white;
                    break;
                case 6:
                    color = Color.gray;
                    break;
                default:
                    color = Color.black;
                    break;
            }

            // The marker is parented to the character's parent, not to the character, so it does
            // not follow the character by itself. Its colliders are disabled so it cannot collide.
            GameObject body = GameObject.CreatePrimitive(PrimitiveType.Cube);
            body.name = gameObject.name + "_serverCharPos";
            body.transform.SetParent(transform.parent);
            body.transform.position = transform.position;
            body.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            body.transform.localRotation = transform.localRotation;
            body.GetComponent<MeshRenderer>().material.color = color;
            body.GetComponent<BoxCollider>().enabled = false;

            // A smaller cube 0.75 units forward on the marker's local z axis shows which way it
            // faces.
            GameObject front = GameObject.CreatePrimitive(PrimitiveType.Cube);
            front.transform.SetParent(body.transform);
            front.transform.localScale = new Vector3(0.5f, 1f, 0.5f);
            front.transform.localPosition = new Vector3(0f, 0f, 0.75f);
            front.GetComponent<MeshRenderer>().material.color = color;
            front.GetComponent<BoxCollider>().enabled = false;

            return body;
        }

        void SendOwnBallNoti()
        {
            // An empty OwnballNotice on this character's channel; the three callers in CheckAction
            // rate-limit it.
            OwnballNotice ownBallNoti = new OwnballNotice();
            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), ownBallNoti);


        }

        void CheckAction()
        {
            // First case: after a reconnection, once loaded, an owning side holding the ball
            // outside shot, rebound, dunk and tip-in actions sends one notice and leaves
            // CheckAction for this frame.
            if (server && m_bOwnedCheck == false && Singleton<GameManager>.Instance.m_bIsReconnection &&
                Singleton<GameManager>.Instance.isLoaded && state.behaviour != CharacterBehaviour.ID.Shoot
                 && state.behaviour != CharacterBehaviour.ID.Rebound
                 && state.behaviour != CharacterBehaviour.ID.PowerRebound
                 && state.behaviour != CharacterBehaviour.ID.TabDunk
                 && state.behaviour != CharacterBehaviour.ID.FeverTabDunk
                 && state.behaviour != CharacterBehaviour.ID.TipIn
                 && Singleton<Ball>.Instance.IsOwner(charID))
            {
                m_bOwnedCheck = true;

                SendOwnBallNoti();
                return;
            }

            // A remote copy in Keep sends a notice at most every 5 s of game time. Coming from
            // Steal, StealAndCatch or Keep returns without stamping the timer, so the test repeats
            // every frame.
            if (server == false && state.behaviour == CharacterBehaviour.ID.Keep && GameTime.local > m_fLastKeepCheckTime + 5f)
            {
                if (m_OldBehaviorID == CharacterBehaviour.ID.Steal || m_OldBehaviorID == CharacterBehaviour.ID.StealAndCatch || m_OldBehaviorID == CharacterBehaviour.ID.Keep)
                    return;
                m_fLastKeepCheckTime = GameTime.local;
                SendOwnBallNoti();
            }
            else if (server == true && charInfo.type == CharacterType.USER_ORIGINAL && state.behaviour == CharacterBehaviour.ID.CharacterMove && Singleton<Ball>.Instance.IsOwner(charID) && GameTime.local > m_fLastBoundBallCheckTime + 1f)
            {
                // One notice per second while the user's own character is in CharacterMove holding
                // the ball; with the last notice at 20.0, a frame at 21.2 sends and stamps 21.2.
                m_fLastBoundBallCheckTime = GameTime.local;
                SendOwnBallNoti();
            }
        }
        void Update()
        {
            // Order each frame: ball-ownership checks, screen expiry, debug display, then the sync
            // step.
            CheckAction();

            if (GameTime.local > m_fEndScreenTime && m_uScreenTargetID != 10000)
            {
                // The screen target is cleared only if the target character can still be found;
                // otherwise the id stays set and the check repeats.
                Character pCharScreen = GetByID(m_uScreenTargetID);
                if (pCharScreen != null)
                {
                    m_uScreenTargetID = 10000;
                    m_fEndScreenTime = 0;
                }
            }

            if (DebugUI.isOn)
            {
                DebugUI.WideopenRangeDispaly();
            }



            if (manual == false)
            {
                // The owning side pushes its state every frame except during ShotBlock, passing
                // forceSend false so drive-in and crossover clips are not cut.
                if (server)
                {
                    if (state.behaviour != CharacterBehaviour.ID.ShotBlock)
                    {
                        SendCharacterStateIfNeeded(forceSend:false);
                    }
                }
                else
                {
                    // Remote copies apply queued states in arrival order; each assignment
                    // snapshots prevState and each notify runs the full fan-out. Manual characters
                    // skip both branches and are driven by ManualUpdate.
                    foreach (CharacterState stat in receivedStates)
                    {
                        state = stat;
                        NotifyStateChanged();
                    }
                    receivedStates.Clear();
                }
            }
        }

        public void SetCharacterState(CharacterState state)
        {
            // Queues without applying; Update drains the queue only while the character is neither
            // manual nor the owning side.
            receivedStates.Add(state);
        }

        public List<CharacterState> receivedStates = new List<CharacterState>();


        bool AlmostEqual(Vector3 v1, Vector3 v2, float precision)
        {
            // Only x and z are compared and y is ignored: (1,5,2) and (1.05,0,2) with precision
            // 0.1 count as equal.
            bool retval = true;

            if (Mathf.Abs(v1.x - v2.x) > precision || Mathf.Abs(v1.z - v2.z) > precision)
            {
                retval = false;
            }
            return retval;
        }

        bool IsValidGameState()
        {
            // Sync is allowed only in these game phases.
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady ||
                Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear ||
                Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn ||
                Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.Playing ||
                Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.ShotclockViolation)
            {
                return true;
            }
            return false;
        }

        void SendCharacterStateForSinglePlay()
        {
            // Single play stamps local game time instead of server time and sends the whole state.
            if (server == false)
            {
                return;
            }

            state.timeStamp = GameTime.local;

            float curTime = Time.realtimeSinceStartup;
            float deltatime = curTime - lastSyncTime;

            // Walking and dribbling are sent only when changed and more than 0.1 s after the last
            // send; the changed flag stays set, so the next frame retries. Any other behaviour
            // goes out on the first frame after it changes.
            if (state.behaviour == CharacterBehaviour.ID.CharacterMove || state.behaviour == CharacterBehaviour.ID.Dribble)
            {
                if (m_bStateChanged && deltatime > MIN_SYNC_INTERVAL)
                {
                    Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
                    lastSyncTime = Time.realtimeSinceStartup;
                    m_bStateChanged = false;
                }
            }
            else
            {
                if (m_bStateChanged)
                {
                    Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
                    lastSyncTime = Time.realtimeSinceStartup;

                    m_bStateChanged = false;
                }
            }
        }

        bool RemoveSend()
        {
            // Behaviours whose full state SendPacket does not send through its final branch. Pass
            // is still sent as a move packet, because SendPacket handles it before this check.
            if (state.behaviour == CharacterBehaviour.ID.AutoDefstance)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.AlleyoopPass)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.Layup ||
               state.behaviour == CharacterBehaviour.ID.Dunk ||
               state.behaviour == CharacterBehaviour.ID.DirectDunk ||
               state.behaviour == CharacterBehaviour.ID.TabDunk ||
               state.behaviour == CharacterBehaviour.ID.AlleyoopDunk ||
               state.behaviour == CharacterBehaviour.ID.UnderBasketDunk ||
               state.behaviour == CharacterBehaviour.ID.TipIn ||
               state.behaviour == CharacterBehaviour.ID.HookShot ||
               state.behaviour == CharacterBehaviour.ID.PostupFadeaway ||
               state.behaviour == CharacterBehaviour.ID.JumpShotQuick ||
               state.behaviour == CharacterBehaviour.ID.JumpShotSide ||
               state.behaviour == CharacterBehaviour.ID.Fadeaway ||
               state.behaviour == CharacterBehaviour.ID.BackstepFastFadeaway ||
               state.behaviour == CharacterBehaviour.ID.ThreePointFadeaway ||
               state.behaviour == CharacterBehaviour.ID.FocusThreepointShot)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.DriveinCollide)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.Pass ||
               state.behaviour == CharacterBehaviour.ID.DirectPass ||
               state.behaviour == CharacterBehaviour.ID.AlleyoopPass ||
               state.behaviour == CharacterBehaviour.ID.LayupFakePass ||
               state.behaviour == CharacterBehaviour.ID.JumpShotFakePass ||
               state.behaviour == CharacterBehaviour.ID.BaseballPass ||
               state.behaviour == CharacterBehaviour.ID.DriveinPass ||
               state.behaviour == CharacterBehaviour.ID.KillerPass ||
               state.behaviour == CharacterBehaviour.ID.ReboundPass)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.DriveinLayup)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.FeverVolleyballBlocking)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.FalldownAir)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.DoubleClutch)
                return true;
            if (state.behaviour == CharacterBehaviour.ID.Shoot ||
                state.behaviour == CharacterBehaviour.ID.ThreePointFreeThrow ||
                state.behaviour == CharacterBehaviour.ID.MikanDrill)
                return true;
            return false;
        }

        public void SendPacket()
        {
            // CharacterMove, Postup, Pass and Receive go out as move packets, Dribble as a dribble
            // packet and Defstance as a defence packet, all before the filters below.
            if (state.behaviour == CharacterBehaviour.ID.CharacterMove)
            {
                SendMovePacket();
                return;
            }

            if (state.behaviour == CharacterBehaviour.ID.Dribble)
            {
                SendDribblePacket(false);
                return;
            }

            if (state.behaviour == CharacterBehaviour.ID.Defstance)
            {
                SendDefencePacket();
                return;
            }

            if (state.behaviour == CharacterBehaviour.ID.Postup)
            {
                SendMovePacket();
                return;
            }

            if (state.behaviour == CharacterBehaviour.ID.Pass)
            {
                SendMovePacket();
                return;
            }

            if (state.behaviour == CharacterBehaviour.ID.Receive)
            {
                SendMovePacket();
                return;
            }

            // For the remaining behaviours, nothing is sent for those listed in RemoveSend, while
            // the defensive check stand animation plays, or while a stepback clip still runs.
            // Everything else sends the full state and records its behaviour.
            if (RemoveSend())
                return;

            if (DefenceCheck())
                return;

            if (!CheckStepBack() && state.behaviour != CharacterBehaviour.ID.Rebound)
                return;

            SetLastSendBehaviourID(state.behaviour);
            Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
        }


        bool CheckPostupDist()
        {
            // True only in Postup within POSTUP_DIST (1 unit) of the rim on the ground plane. With
            // the rim over (0,0) and the character at (0.6, 0.6), the distance is about 0.85, so
            // it returns true.
            if (state.behaviour == CharacterBehaviour.ID.Postup)
            {
                Vector3 vGoal =Singleton<Stage>.Instance.rim.position;
                vGoal.y = 0;

                Vector3 vCurPos = this.transform.position;
                vCurPos.y = 0;
                
                float postupdist = Vector3.Distance(vGoal, vCurPos);

                //방향벡터, 방향벡터 계산
                Vector3 vCenter = vGoal - vCurPos;

                float m_fOldAngle = UnityEngine.Vector3.Angle(m_vDirection, vCenter);
                float fAngle = UnityEngine.Vector3.Angle((UnityEngine.Vector3)state.velocity, vCenter);
                float faAngle = UnityEngine.Vector3.Angle((UnityEngine.Vector3)state.targetVelocity, vCenter);

                if (postupdist <= POSTUP_DIST)
                {
                    return true;
                }

            }
            return false;
        }

        bool CheckMoveCondition()
        {
            // Movement packets go out only for these behaviours, and only when no state rollback,
            // Z collision or collision-move marker is active.
            if (state.behaviour == CharacterBehaviour.ID.CharacterMove ||
                state.behaviour == CharacterBehaviour.ID.Dribble ||
                state.behaviour == CharacterBehaviour.ID.Postup ||
                state.behaviour == CharacterBehaviour.ID.Defstance ||
                state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
                state.behaviour == CharacterBehaviour.ID.Boxout
            )
            {
                if (isStateBak == false && m_bZMoveCollide == false && m_fBoundMoveSpeed >= 0f)
                {
                    return true;
                }
            }
            return false;
        }

        bool CheckMoveState()
        {
            // Broader than CheckMoveCondition: any moving animation, or a defence, post, box-out,
            // pass or receive behaviour, qualifies for a heartbeat.
            if (animator.IsMove() ||
               state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
               state.behaviour == CharacterBehaviour.ID.Defstance ||
               state.behaviour == CharacterBehaviour.ID.DefenseSteal ||
               state.behaviour == CharacterBehaviour.ID.DefstanceEx ||
               state.behaviour == CharacterBehaviour.ID.Postup ||
               state.behaviour == CharacterBehaviour.ID.Boxout ||
               state.behaviour == CharacterBehaviour.ID.Pass ||
               state.behaviour == CharacterBehaviour.ID.Receive ||
               state.behaviour == CharacterBehaviour.ID.Defstance)
                return true;
            return false;
        }

        void CalcTargetPos()
        {
            // A receive that already has a clip keeps the target it was given.
            if (state.behaviour == CharacterBehaviour.ID.Receive && state.charanim != null)
            {
                // Do not calculate
                return;
            }

            //스탭백은 백쪽 이동에대한 TargetPos값을 수정시 밀리는 현상이 발생해 데이타셋 그대로 보낸다.
            if (state.behaviour == CharacterBehaviour.ID.Stepback)
                return;

            // The predicted target comes from the current position, velocity and target velocity;
            // POSTUP_DIST is passed through as the last argument.
            state.targetPosition = positioner.GetPredictedPosition(transform.position, state.velocity, state.targetVelocity, POSTUP_DIST);

            // On the owning side the route end follows the new target. If the target moved more
            // than 1 unit since the last send while a collision move is in effect, a CharacterMove
            // sends a rapid move packet at once, which also clears the -1000 marker.
            if (server)
            {
                m_vDest = state.targetPosition;

                float dDist = Vector3.Distance(state.targetPosition, m_vLastSendTarget);
                if (dDist > 1f && m_fBoundMoveSpeed <= -1000f)
                {
                    if (state.behaviour == CharacterBehaviour.ID.CharacterMove)
                    {
                        RapidSendMovePacket("CalcTargetPos");
                    }
                }
            }

            //포스트에서 스냅백으로 빠진 캐릭이 돌아왔을 때 뒤로 이동하는 현상 수정
            if (CheckPostupDist())
            {
                // Near the rim in post-up the character is pinned: route start, route end and both
                // state positions become the current position.
                m_vCurPos = transform.position;
                m_vDest = transform.position;

                state.position = transform.position;
                state.targetPosition = transform.position;
            }
            else if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady)
            {
                // During AttackReady after a reset, the target is clamped by the stage using the
                // positioner's three-point tests.
                if (Singleton<GameManager>.Instance.m_bReset == true)
                {
                    if ((bool)Singleton<Stage>.Instance)
                    {

                        state.targetPosition = Singleton<Stage>.Instance.ZBoundStage(this, state.targetPosition, positioner.IsInsideThreePointLine, positioner.IsOutsideThreePointLine);
                        m_vDest = state.targetPosition;
                    }
                }
            }
        }

        void ResetChangePosition(bool forceSend)
        {
            //서버에서 AutoDefstance에 들어갈 때 
            //CheckMoveCondition 함수에서 BoundMoveSpeed 값에 따라 서버에서만 SendPacket를 보내지 못 하는 경우가 있음
            //이때 AutoDefence 스킬이 시전 당한 캐릭 경로에 대해 잘못 계산 되는 경우가 있어서
            //이 조건이 아니면 리셋하지 않고 보내는 것으로 변경함
            if (forceSend == false && state.behaviour == CharacterBehaviour.ID.AutoDefstance)
            {
                // Heartbeat in AutoDefstance: the route is not reset, and with a target id the
                // behaviour is restarted toward it; the caller still runs SendPacket afterwards.
                if (state.behaviour == CharacterBehaviour.ID.AutoDefstance && m_nAutoDefenceTargetID > 0)
                {
                    skill.GetFBBehaviour<AutoDefstance>().StartAutoDefstance(m_nAutoDefenceTargetID);
                }

                return;
            }

            // Starts a new route from the current position to state.targetPosition; m_bInter marks
            // the route active, which SendDefencePacket requires.
            m_vStart = transform.position;
            m_vCurPos = transform.position;
            m_vDest = state.targetPosition;
            
            // Vector3.Normalize returns zero for a near-zero vector, so a target on the current
            // position gives a zero direction.
            m_vDirection = Vector3.Normalize(m_vDest - transform.position);
            state.ClientDirectionVector = m_vDirection;

            state.ServerStartPos = transform.position;
            state.success = false;
            m_bInter = true;
            state.position = transform.position;

            
        }

        void ResetPosition()
        {
            // Same reset as ResetChangePosition but with no early exit; Stepback also keeps its
            // existing m_vDest, and only the start moves.
            m_vStart = transform.position;

            //AutoDefstance는 target을 posotioner에서만 셋해줌.
            if (state.behaviour != CharacterBehaviour.ID.AutoDefstance
                && state.behaviour != CharacterBehaviour.ID.Stepback
                )
                m_vDest = state.targetPosition;

            m_vCurPos = transform.position;
            state.position = transform.position;
            m_vDirection = Vector3.Normalize(m_vDest - transform.position);
            float dDist = Vector3.Distance(transform.position, state.targetPosition);
            state.ClientDirectionVector = m_vDirection;

            state.ServerStartPos = transform.position;
            state.success = false;
            m_bInter = true;
        }

        bool CheckSendMidTimePacket()
        {
            // A Stuck state is never sent through the non-move path.
            if (state.behaviour == CharacterBehaviour.ID.Stuck)
                return false;
            return true;
        }

        void SendCharacterStateIfNeeded(bool forceSend = true)
        {
            // Guards in order: single play uses its own sender, replays and non-owners send
            // nothing, freezing and invalid game phases stop it, and unless forced, drive-in and
            // crossover clips are skipped. Update passes false; NotifyStateChanged uses the
            // default true.
            if (GameModeHelper.singlePlay)
            {
                SendCharacterStateForSinglePlay();
                return;
            }

            if (ReplayManager.isReplayingMode)
            {
                return;
            }

            if (server == false)
            {
                return;
            }
            if (Singleton<GameManager>.Instance.freezing || isFreeze == true)
            {
                return;
            }

            if (!IsValidGameState())
            {
                return;
            }

            if (forceSend == false && CheckSyncExceptionAnim(state.charanim))
            {
                return;
            }

            // Stamps server time, the game turn and the packet index before any branch, so
            // whichever packet is built carries them.
            state.timeStamp = GameTime.serverTime;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.packetindex = packetindex;
            float curTime = Time.realtimeSinceStartup;
            float deltatime = curTime - lastSyncTime;

            // Move behaviours use two timers: a changed state waits until more than 0.1 s has
            // passed since the last send, and an unchanged one is resent as a heartbeat after more
            // than 0.2 s. With a change at 1.00 and the last send at 0.95, nothing goes out until
            // a frame after 1.05, and the changed flag keeps it pending.
            if (CharacterBehaviourEx.isMoveBehaviour(state))
            {
                if (state.behaviour == CharacterBehaviour.ID.DefenseSteal)
                {
                    // DefenseSteal with a clip is not sent here.
                    if (state.charanim != null)
                    {
                        return;
                    }
                    state.charanim = null;
                }

                if (m_bStateChanged && deltatime > MIN_SYNC_INTERVAL)
                {
                    if (state.behaviour != CharacterBehaviour.ID.AutoDefstance
                        && state.behaviour != CharacterBehaviour.ID.Stepback
                        )
                        CalcTargetPos();

                    // The route is reset and the packet sent only if CheckMoveCondition passes;
                    // otherwise the changed flag and timer stay, so every later frame retries.
                    if (CheckMoveCondition())
                    {
                        ResetPosition();
                        SendPacket();
                        lastSyncTime = Time.realtimeSinceStartup;

                        m_bStateChanged = false;
                    }
                }
                else if (m_bStateChanged == false && deltatime > MAX_SYNC_INTERVAL)
                {
                    //하덥모션들이 BehaviourMove로 들어가고 있었기 때문에 behaviour들어 갈때도
                    //CheckMoveState==true에서는 CalcTargetPos를 해주도록 수정 20180906
                    //예) state.behaviour == CharacterBehaviour.ID.AutoDefstance
                    //예) state.behaviour == CharacterBehaviour.ID.Defstance
                    if (CheckMoveState())
                    {
                        // The heartbeat leaves the target alone for stepback, auto defence,
                        // dribble collision and stuck states.
                        if (state.behaviour != CharacterBehaviour.ID.Stepback
                            && state.behaviour != CharacterBehaviour.ID.AutoDefstance
                            && state.behaviour != CharacterBehaviour.ID.DribbleCollision
                            && state.behaviour != CharacterBehaviour.ID.Stuck
                            )
                            CalcTargetPos();

                        // The heartbeat clears forceAnimPlay and restarts the timer even when
                        // CheckMoveCondition then blocks the send, and it does not touch the
                        // changed flag.
                        state.forceAnimPlay = false;

                        lastSyncTime = Time.realtimeSinceStartup;

                        if (CheckMoveCondition())
                        {
                            ResetChangePosition(forceSend);
                            SendPacket();
                        }
                    }
                }
            }
            else
            {
                // Non-move behaviours go out on the first frame after a change, with no time
                // limit, except Stuck.
                if (m_bStateChanged && CheckSendMidTimePacket())
                {
                    SendPacket();
                    lastSyncTime = Time.realtimeSinceStartup;

                    m_bStateChanged = false;
                }
            }
        }

        public void SendFallBackPacket(FallBack fallback)
        {
            if (server == false)
            {
                return;
            }
            Messenger.Send<FallBack>(Message.Channel.CHARACTER_CLIENT(charID), fallback);

        }

        public void SendDefencePacket()
        {
            // Needs an active route (m_bInter) and the owning side. Position, target and velocity
            // are sent as x and z only, and the animation is sent as the clip id looked up from
            // the mecanim name.
            if (!m_bInter)
            {
                return;
            }
            if (server == false)
            {
                return;
            }

            DefencePacket packet = new DefencePacket();
            packet.behaviour = state.behaviour;
            packet.turn = state.turn;
            packet.ServerStartPosX = transform.position.x;
            packet.ServerStartPosZ = transform.position.z;
            packet.targetPosX = state.targetPosition.x;
            packet.targetPosZ = state.targetPosition.z;
            packet.yaw = state.yaw;
            AnimationData animData = Singleton<GameManager>.Instance.GetAnimationDataByString(state.mecanim);
            packet.mecanimid = animData.m_uClipID;

            packet.targetUID = m_uDefenceTargetID;

            packet.VelocityX = state.velocity.x;
            packet.VelocityZ = state.velocity.z;

            // Sending a defence packet ends a collision move.
            if (m_fBoundMoveSpeed <= -1000f)
                m_fBoundMoveSpeed = 0f;

            Messenger.Send<DefencePacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        public void SetLastSendBehaviourID(CharacterBehaviour.ID _ID)
        {
            // Only the owning side records it; remote copies leave it at its last value.
            if (server == false)
                return;
            m_LastSendBehaviorID = _ID;
        }

        public CharacterBehaviour.ID GetMovePacketBehaviour(CharacterBehaviour.ID _sendBehaviour = CharacterBehaviour.ID.None)
        {
            // None means "use the current behaviour".
            if (_sendBehaviour == CharacterBehaviour.ID.None)
                _sendBehaviour = state.behaviour;

            //서버SENDPACKET에서 ACTION EVENT에서 SENDMOVE하는 방식이 같이 쓰이고 있기 때문에 SENDMOVE패킷 최적화가 어려운데.. 해당 기능을 사용할지 여부 옵션에 따라서 SENDMOVEPACKET의 BEHAVIOUR 최적화를 처리 함
            if (m_bUsePrevMethod == true)
                return _sendBehaviour;

            // With the shortened format, a CharacterMove packet sent while the last recorded
            // behaviour equals the current one carries None; any other behaviour, or no recorded
            // one, is sent as is. The comparison uses state.behaviour, not the argument.
            if (_sendBehaviour != CharacterBehaviour.ID.CharacterMove || m_LastSendBehaviorID == CharacterBehaviour.ID.None)
            {
                return _sendBehaviour;
            }
            else if (m_LastSendBehaviorID == state.behaviour)
            {
                return CharacterBehaviour.ID.None;
            }
            else
            {
                return _sendBehaviour;
            }
        }

        public void SendCollisionMovePacket(Vector3 target)
        {
            // Drops calls within 0.05 s of the last collision move, then waits for shooting clips
            // to finish before the owner check. The timer moves only when a packet is sent.
            float fSendTime = GameTime.local - m_fSendColMoveTime;
            if (fSendTime < 0.05f)
            {
                return;
            }

            // A positive m_fStartShootingTime holds the packet until the clip named by
            // state.mecanim has run its full length; a shot started at 30.0 with a 1.2 s clip
            // blocks calls made before 31.2.
            if (m_fStartShootingTime > 0)
            {
                float fceltime = GameTime.local - m_fStartShootingTime;
                CharacterAnimation _Anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if (_Anim != null)
                {
                    if (fceltime < _Anim.clip.length)
                        return;
                }
            }

            if (state.behaviour == CharacterBehaviour.ID.Shoot || state.behaviour == CharacterBehaviour.ID.BackstepJumpShot)
            {
                CharacterAnimation _Anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if (_Anim != null)
                {
                    float fceltime = GameTime.local - m_fStartAniTime;
                    if (fceltime < _Anim.clip.length)
                        return;
                }
            }

            if (server == false)
            {
                return;
            }

            MovePacket packet = new MovePacket();
            // The target comes from the argument, not from state.targetPosition.
            packet.behaviour = GetMovePacketBehaviour();
            packet.turn = state.turn;
            packet.ServerStartPosX = transform.position.x;
            packet.ServerStartPosZ = transform.position.z;
            packet.yaw = state.yaw;
            packet.targetVelocity = state.targetVelocity;

            m_fLastSendMoveTime = GameTime.local;
            m_vLastSendPos = transform.position;

            AnimationData animData = Singleton<GameManager>.Instance.GetAnimationDataByString(state.mecanim);
            packet.mecanimid = animData.m_uClipID;
            packet.targetPosX = target.x;
            packet.targetPosZ = target.z;

            // -1000 marks a collision move in the packet, and the same value is stored in the
            // local marker that CheckMoveCondition and CalcTargetPos read.
            packet.movespeed = -1000f;

            // isUserInput is filled only while UserControl drives the character; otherwise it
            // keeps the packet's default.
            if (GetComponent<UserControl>().enabled)
            {
                packet.isUserInput = input.move != Vector3.zero;
            }
            m_fBoundMoveSpeed = -1000f;
            m_fSendColMoveTime = GameTime.local;

            m_vLastSendTarget = target;
            m_uLastSendMecanimid = packet.mecanimid;
            SetLastSendBehaviourID(state.behaviour);
            Messenger.Send<MovePacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        bool DefenceCheck()
        {
            // While the defensive check stand animation plays, move packets and full-state sends
            // are suppressed.
            if (state.mecanim == "defensive_check_stand")
            {
                return true;
            }
            return false;
        }

        public void RapidSendMovePacket(string sendType)
        {
            // Unlike SendMovePacket, this sends even when nothing changed, and it stamps
            // m_fRapidSendMoveTime, which rate-limits the dribble senders.
            if (m_fBoundMoveSpeed <= -1000f)
                m_fBoundMoveSpeed = 0f;

            if (!CheckStepBack())
                return;

            if (server == false)
            {
                return;
            }
            if (DefenceCheck())
            {
                return;
            }

            MovePacket packet = new MovePacket();
            packet.behaviour = GetMovePacketBehaviour();
            packet.turn = state.turn;
            packet.ServerStartPosX = transform.position.x;
            packet.ServerStartPosZ = transform.position.z;
            packet.yaw = state.yaw;
            packet.targetVelocity = state.targetVelocity;
            packet.movespeed = 0;

            m_fLastSendMoveTime = GameTime.local;
            m_vLastSendPos = transform.position;

            AnimationData animData = Singleton<GameManager>.Instance.GetAnimationDataByString(state.mecanim);
            packet.mecanimid = animData.m_uClipID;
            packet.targetPosX = state.targetPosition.x;
            packet.targetPosZ = state.targetPosition.z;
            if (GetComponent<UserControl>().enabled)
            {
                packet.isUserInput = input.move != Vector3.zero;
            }

            m_fRapidSendMoveTime = GameTime.local;
            m_vLastSendTarget = state.targetPosition;

            m_uLastSendMecanimid = packet.mecanimid;
            SetLastSendBehaviourID(state.behaviour);
            Messenger.Send<MovePacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        public void RapidSendDribblePacket()
        {
            if (m_fBoundMoveSpeed <= -1000f)
                m_fBoundMoveSpeed = 0f;

            // At most one rapid dribble packet per 0.01 s; this path does not record the clip id
            // used for duplicate checks.
            float dt = GameTime.local - m_fRapidSendMoveTime;

            if (dt < MICRO_SYNC_INTERVAL)
            {
                return;
            }
            if (server == false)
            {
                return;
            }

            MovePacket packet = new MovePacket();
            packet.behaviour = GetMovePacketBehaviour();
            packet.turn = state.turn;
            packet.ServerStartPosX = transform.position.x;
            packet.ServerStartPosZ = transform.position.z;
            packet.yaw = state.yaw;
            packet.targetVelocity = state.targetVelocity;
            packet.movespeed = 0;

            m_fLastSendMoveTime = GameTime.local;
            m_vLastSendPos = transform.position;

            AnimationData animData = Singleton<GameManager>.Instance.GetAnimationDataByString(state.mecanim);
            packet.mecanimid = animData.m_uClipID;
            packet.targetPosX = state.targetPosition.x;
            packet.targetPosZ = state.targetPosition.z;
            if (GetComponent<UserControl>().enabled)
            {
                packet.isUserInput = input.move != Vector3.zero;
            }


            m_fRapidSendMoveTime = GameTime.local;
            m_vLastSendTarget = state.targetPosition;
            SetLastSendBehaviourID(state.behaviour);
            Messenger.Send<MovePacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        public void SendDribblePacket(bool bForce)
        {
            if (m_fBoundMoveSpeed <= -1000f)
                m_fBoundMoveSpeed = 0f;


            // bForce skips the 0.01 s limit. The limit is measured from the last rapid send,
            // because this method does not stamp m_fRapidSendMoveTime.
            if (bForce == false)
            {
                float dt = GameTime.local - m_fRapidSendMoveTime;

                if (dt < MICRO_SYNC_INTERVAL)
                {
                    return;
                }
            }
            if (server == false)
            {
                return;
            }

            MovePacket packet = new MovePacket();
            packet.behaviour = GetMovePacketBehaviour();
            packet.turn = state.turn;
            packet.ServerStartPosX = transform.position.x;
            packet.ServerStartPosZ = transform.position.z;
            packet.yaw = state.yaw;
            packet.targetVelocity = state.targetVelocity;
            packet.movespeed = 0;

            m_fLastSendMoveTime = GameTime.local;
            m_vLastSendPos = transform.position;

            AnimationData animData = Singleton<GameManager>.Instance.GetAnimationDataByString(state.mecanim);
            packet.mecanimid = animData.m_uClipID;
            packet.targetPosX = state.targetPosition.x;
            packet.targetPosZ = state.targetPosition.z;
            if (GetComponent<UserControl>().enabled)
            {
                packet.isUserInput = input.move != Vector3.zero;
            }


            m_vLastSendTarget = state.targetPosition;
            SetLastSendBehaviourID(state.behaviour);
            Messenger.Send<MovePacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        /// <summary>
        /// Both start at the game time when the component is created.
        /// </summary>
        public float m_fStartShootingTime = GameTime.local;
        public float m_fStartPassTime = GameTime.local;


        public bool CheckRebound()
        {
            // Rebound animation names that hold SendMovePacket until their clip ends.
            if (state.mecanim == "rebound"
                || state.mecanim == "rebound_fail"
                || state.mecanim == "power_rebound"
                || state.mecanim == "rebound_alleyoop"
                || state.mecanim == "rebound_distance"
                || state.mecanim == "rebound_strong"
                || state.mecanim == "power_rebound_distance"
            )
                return true;
            return false;

        }

        public void SendKeepMovePacket()
        {
            if (server == false)
            {
                return;
            }

            if (DefenceCheck())
            {
                return;
            }

            // A hold-in-place packet: always CharacterMove, the keep clip, and the current
            // position as target; CharacterMove is recorded as the last behaviour.
            MovePacket packet = new MovePacket();
            packet.behaviour = GetMovePacketBehaviour(CharacterBehaviour.ID.CharacterMove);
            packet.turn = state.turn;
            packet.ServerStartPosX = transform.position.x;
            packet.ServerStartPosZ = transform.position.z;
            packet.yaw = state.yaw;
            packet.targetVelocity = state.targetVelocity;
            packet.movespeed = 0;

            m_fLastSendMoveTime = GameTime.local;
            m_vLastSendPos = transform.position;

            AnimationData animData = Singleton<GameManager>.Instance.GetAnimationDataByString("keep");
            packet.mecanimid = animData.m_uClipID;
            packet.targetPosX = transform.position.x;
            packet.targetPosZ = transform.position.z;

            if (GetComponent<UserControl>().enabled)
            {
                packet.isUserInput = input.move != Vector3.zero;
            }

            SetLastSendBehaviourID( CharacterBehaviour.ID.CharacterMove);
            Messenger.Send<MovePacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        public bool CheckStepBack()
        {
            // Only Stepback is restricted: false while the stepback clip still plays, then false
            // until the character is within 0.01 units of m_vDest. With a 0.8 s clip started at
            // 5.0, a call at 5.5 fails on time, and one at 5.9 fails while 0.3 units remain.
            if (state.behaviour == CharacterBehaviour.ID.Stepback)
            {
                CharacterAnimation _Anim = CharacterAnimation.Find(table.bodyShape, "stepback");
                if (_Anim != null)
                {
                    float fceltime = GameTime.local - m_fStartAniTime;
                    if (fceltime < _Anim.clip.length)
                        return false;
                }

                //Mecanim 에러시 stepback_end에 들어갈 수있으므로. stepback뛰는 중에만 체크
                float dist = Vector3.Distance(transform.position, m_vDest);

                if (dist > MICRO_SYNC_INTERVAL)
                {
                    return false;
                }
            }
            return true;
        }

        public void SendMovePacket()
        {
            // Before building a packet: clear the collision marker, wait for stepback, rebound and
            // shot clips to end, and require the owning side and no defensive check stand.
            if (m_fBoundMoveSpeed <= -1000f)
                m_fBoundMoveSpeed = 0f;

            if (!CheckStepBack())
                return;

            if (CheckRebound() || state.behaviour == CharacterBehaviour.ID.Rebound)
            {
                float fceltime = GameTime.local - m_fStartAniTime;
                CharacterAnimation _Anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if (_Anim != null)
                {
                    if (fceltime < _Anim.clip.length)
                    {
                        return;
                    }
                }
            }


            if (m_fStartShootingTime > 0)
            {
                float fceltime = GameTime.local - m_fStartShootingTime;

                CharacterAnimation _Anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if (_Anim != null)
                {
                    if (fceltime < _Anim.clip.length)
                        return;
                }
            }
            if (state.behaviour == CharacterBehaviour.ID.Shoot || state.behaviour == CharacterBehaviour.ID.BackstepJumpShot)
            {
                CharacterAnimation _Anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if (_Anim != null)
                {
                    float fceltime = GameTime.local - m_fStartAniTime;
                    if (fceltime < _Anim.clip.length)
                        return;
                }
            }

            if (server == false)
            {
                return;
            }

            if (DefenceCheck())
            {
                return;
            }

            AnimationData animData = Singleton<GameManager>.Instance.GetAnimationDataByString(state.mecanim);
            // Skips a resend with the same target, clip id and behaviour; Unity's Vector3 ==
            // treats nearly equal vectors as equal.
            if (m_vLastSendTarget == state.targetPosition && m_uLastSendMecanimid == animData.m_uClipID && m_LastSendBehaviorID == state.behaviour)
            {
                return;
            }

            MovePacket packet = new MovePacket();
            packet.behaviour = GetMovePacketBehaviour();
            packet.turn = state.turn;
            packet.ServerStartPosX = transform.position.x;
            packet.ServerStartPosZ = transform.position.z;
            packet.yaw = state.yaw;
            packet.targetVelocity = state.targetVelocity;
            packet.movespeed = 0;

            m_fLastSendMoveTime = GameTime.local;
            m_vLastSendPos = transform.position;
            // Only this sender stamps m_fLastCharacterMoveTime.
            m_fLastCharacterMoveTime = GameTime.local;

            packet.mecanimid = animData.m_uClipID;
            packet.targetPosX = state.targetPosition.x;
            packet.targetPosZ = state.targetPosition.z;

            m_vLastSendTarget = state.targetPosition;
            m_uLastSendMecanimid = packet.mecanimid;

            SetLastSendBehaviourID(state.behaviour);
            if (GetComponent<UserControl>().enabled)
            {
                packet.isUserInput = input.move != Vector3.zero;
            }
            Messenger.Send<MovePacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        public void SendStopPacket()
        {
            if (server == false)
            {
                return;
            }

            // Stop packet at the current x and z. Recording the current position as the last
            // target makes a following SendMovePacket to the same spot, with the same clip and
            // behaviour, a no-op.
            StopPacket packet = new StopPacket();
            packet.turn = Singleton<GameManager>.Instance.state.turn;
            packet.StopPosX = transform.position.x;
            packet.StopPosZ = transform.position.z;
            packet.behaviour = state.behaviour;

            m_vLastSendTarget = transform.position;
            Messenger.Send<StopPacket>(Message.Channel.CHARACTER_CLIENT(charID), packet);
        }

        /// <summary>
        /// Forwards the prepared packet unchanged, on the owning side only.
        /// </summary>
        public void SendFallDownPacket(Send_FallDown falldownpkt)
        {
            if (server == false)
            {
                return;
            }
            Messenger.Send<Send_FallDown>(Message.Channel.CHARACTER_CLIENT(charID), falldownpkt);
        }

        public void SendMoveStepBackPacket(MoveStepBack movestepback)
        {
            if (server == false)
            {
                return;
            }
            Messenger.Send<MoveStepBack>(Message.Channel.CHARACTER_CLIENT(charID), movestepback);
        }

        public void SendCollisionPacket(Collision collision)
        {
            if (server == false)
            {
                return;
            }

            if (Singleton<GameManager>.Instance.freezing)
            {
                return;
            }

            // Writes the turn and packet index into the caller's object before sending; during a
            // game freeze nothing is sent.
            collision.turn = Singleton<GameManager>.Instance.state.turn;
            collision.packetindex = packetindex;

            Messenger.Send<Collision>(Message.Channel.CHARACTER_CLIENT(charID), collision);
        }

        /// <summary>
        /// Bypasses the timers and the drive-in and crossover exceptions but keeps the owner,
        /// freeze and game-phase guards.
        /// </summary>
        public void SendCharacterStateImmediately(CharacterState characterState)
        {
            if (server == false)
            {
                return;
            }

            if (Singleton<GameManager>.Instance.freezing || isFreeze == true)
            {
                return;
            }

            if (!IsValidGameState())
            {
                return;
            }

            characterState.timeStamp = GameTime.serverTime;
            characterState.turn = Singleton<GameManager>.Instance.state.turn;
            characterState.packetindex = packetindex;

            // Sending a steal freezes this character's input; this method never unfreezes it.
            if (CharacterBehaviourEx.IsAction(characterState.behaviour, CharacterState.ActionType.Steal))
            {
                isFreeze = true;
            }

            Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), characterState);
        }

        public void OnAnimEnd(string animState)
        {
            // Unity's bool conversion treats a destroyed behaviour as false, so events are dropped
            // rather than delivered to a removed component.
            if (_currentBehaviour)
            {
                _currentBehaviour.OnAnimEnd(animState);
            }
        }

        public void OnCancelation()
        {
            if (_currentBehaviour)
            {
                _currentBehaviour.OnCancelation();
            }
        }

        public void OnActionEvent(FBAction action)
        {
            if (_currentBehaviour)
            {
                _currentBehaviour.OnActionEvent(action);
            }
        }

        /**
         * @brief AnimationEvent 발생시 호출됨
         */
        public void OnAnimEvent(string evt)
        {
            switch (evt)
            {
                // Landing stops movement before the behaviour sees the event.
                case "land":
                    StopMove();
                    break;
            }

            if (_currentBehaviour)
            {
                _currentBehaviour.OnAnimEvent(evt);
            }
        }

        /**
         * @brief AnimationEvent Sound 발생시 호출됨
         */
        public void OnAnimSound(string evt)
        {
            if (_currentBehaviour)
            {
                _currentBehaviour.OnAnimSound(evt);
            }
        }

        /**
         * @brief 멋대로 충돌 호출함
         */
        public void OnCharacterCollision(Character other)
        {
            if (_currentBehaviour)
            {
                _currentBehaviour.OnCharacterCollision(other);

                // The behaviour's own collider handler receives the same event after the
                // behaviour.
                if (_currentBehaviour.fsmCollider != null)
                {
                    _currentBehaviour.fsmCollider.OnCharacterCollision(other);
                }
            }
        }

        /**
        * @brief 부딪힐것으로 예상되는 충돌체 호출함
        */
        public void OnPredictCharacterCollision(Character other)
        {
            if (_currentBehaviour)
            {
                _currentBehaviour.OnPredictCharacterCollision(other);

                if (_currentBehaviour.fsmCollider != null)
                {
                    _currentBehaviour.fsmCollider.OnPredictCharacterCollision(other);
                }
            }
        }

        public bool OnCharacterPushed(Character other, Vector3 offset)
        {
            if (_currentBehaviour)
            {
                return _currentBehaviour.OnCharacterPushed(other, offset);
            }
            // Without a current behaviour, a push is refused.
            return false;
        }

        public bool IsContainFBBehaviour(CharacterBehaviour.ID id)
        {
            return charBehavs.ContainsKey(id);
        }

        public void ClearAdditionalBehavs()
        {
            // Ids are collected first because a Dictionary cannot be changed while it is
            // enumerated. Each removed behaviour is told it is dismounted, then destroyed, then
            // unregistered.
            var removeList = new List<CharacterBehaviour.ID>();
            foreach (var kv in charBehavs)
            {
                if (defaultSkillList.Contains((int)kv.Key))
                {
                    continue;
                }

                removeList.Add(kv.Key);
            }
            foreach (var id in removeList)
            {
                charBehavs[id].OnDismounted();
                Destroy(charBehavs[id]);
                charBehavs.Remove(id);
            }
        }

        public bool AddBehaviourToCharacter(CharacterBehaviour.ID id, CharacterBehaviour characterBehaviour)
        {
            // An existing entry is never replaced; false tells the caller its component was not
            // registered.
            if (IsContainFBBehaviour(id) == false)
            {
                charBehavs.Add(id, characterBehaviour);
                return true;
            }

            return false;
        }

        public CharacterBehaviour GetFBBehaviour(CharacterBehaviour.ID id)
        {
            CharacterBehaviour retval;

            if (charBehavs.TryGetValue(id, out retval))
            {
                return retval;
            }

            return null;
        }

        #region Observer Mode
        public void ManualUpdate(CharacterState manualState)
        {
            // Only manual characters take observer states. The state is cloned so the caller may
            // reuse its object, and dontNotify true means nothing is sent and the changed flag is
            // cleared.
            if (!manual)
            {
                return;
            }
            state = manualState.DeepClone();
            NotifyStateChanged(true);
        }
        #endregion//_OBSERVER_MODE

        public bool CheckCancelation(CharacterBehaviour.ID behaviour)
        {
            CharacterBehaviour.ID currentPlayBehaviour = _currentBehaviour ? _currentBehaviour.charBehavID : CharacterBehaviour.ID.None;

            // With no current behaviour this compares against None. A cancel happens only when the
            // requested behaviour differs and the current animation has not ended; the behaviour
            // is then cancelled and its skill name hidden.
            if (currentPlayBehaviour != behaviour && !animator.animEnd)
            {
                OnCancelation();
                Singleton<GameManager>.Instance.ui.plays.skillName.Stop(charID, currentPlayBehaviour);

                return true;
            }
            return false;
        }

        public void ChangeCharacterBehavior(CharacterBehaviour.ID behaviour)
        {
            CharacterBehaviour.ID curBehaviourId = _currentBehaviour ? _currentBehaviour.charBehavID : CharacterBehaviour.ID.None;

            // The argument only decides whether a switch happens; the new behaviour is taken from
            // state.behaviour, which is what NotifyStateChanged passes. The exit delegate also
            // receives the id of the incoming behaviour.
            if (curBehaviourId != behaviour)
            {
                if (_currentBehaviour)
                {
                    _currentBehaviour.StopCoroutine(_currentBehaviour.OnEnableCoroutine());

                    _currentBehaviour.enabled = false;
                    if (_currentBehaviour.onExitDelegate != null)
                    {
                        _currentBehaviour.onExitDelegate(charBehavs[state.behaviour].charBehavID);
                    }
                }


                _currentBehaviour = charBehavs.ContainsKey(state.behaviour) ? charBehavs[state.behaviour] : null;

                if (_currentBehaviour)
                {
                    _currentBehaviour.enabled = true;
                    // The enable coroutine starts only while the GameObject is active, because
                    // Unity cannot start coroutines on an inactive object.
                    if (gameObject.activeInHierarchy)
                    {
                        _currentBehaviour.StartCoroutine(_currentBehaviour.OnEnableCoroutine());
                    }
                }
            }
        }

        FlashEffect flashEffect;

        IEnumerator ShaderCoroutine(float startTime, float endTime)
        {
            // After startTime seconds the flash ends, and the blink material shows for
            // MAX_SYNC_INTERVAL (0.2 s) before being removed.
            yield return new WaitForSeconds(startTime);

            flashEffect.EndFlash(bAll: false);

            Singleton<CharacterManager>.Instance.UpdateMaterial(this, Singleton<CharacterManager>.Instance.blinkMaterial, true);

            yield return new WaitForSeconds(MAX_SYNC_INTERVAL);

            Singleton<CharacterManager>.Instance.UpdateMaterial(this, Singleton<CharacterManager>.Instance.blinkMaterial, false);
        }

        Coroutine shaderCoroutine;

        public void StopShaderCoroutine()
        {
            if (shaderCoroutine != null)
            {
                StopCoroutine(shaderCoroutine);
                shaderCoroutine = null;
            }
        }

        /// <summary>
        /// when state property has changed inform all other components
        /// </summary>
        public void NotifyStateChanged(bool dontNotify = false)
        {
            // In main multiplayer play, outside attack ready, extra-time attack and jump ball, a
            // drop from Receive or Dribble straight to CharacterMove is ignored entirely, except
            // one Receive drop while m_bReceiveFail is set. Single play, non-main modes and
            // replays accept Receive drops and clear the flag.
            if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady &&
                Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.ExtraTimeAttack &&
                Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.Jumpball)
            {
                if ((m_OldBehaviorID == CharacterBehaviour.ID.Receive) &&
                    state.behaviour == CharacterBehaviour.ID.CharacterMove)
                {
                    if (!GameModeHelper.singlePlay && !GameModeHelper.isNotMainMode &&
                        !ReplayManager.isReplayingMode && !m_bReceiveFail)
                    {
                        return;
                    }

                    if (m_bReceiveFail)
                    {
                        m_bReceiveFail = false;
                    }
                }

                if (!GameModeHelper.singlePlay && !GameModeHelper.isNotMainMode &&
                    !ReplayManager.isReplayingMode &&
                    m_OldBehaviorID == CharacterBehaviour.ID.Dribble &&
                    state.behaviour == CharacterBehaviour.ID.CharacterMove)
                {
                    return;
                }
            }

            // Only remote copies start the skill action from the state here.
            if (!server)
                skill.ProcessFBStartActon(state);

            Singleton<GameManager>.Instance.ui.plays.skillName.OnCharacterStateChanged(state, this);
            m_bStateChanged = true;

            // Indexing throws KeyNotFoundException when state.behaviour is not registered, so
            // every behaviour placed in state needs an entry in charBehavs.
            CharacterBehaviour chFeverBehav = charBehavs[state.behaviour];
            if (state.behaviour == CharacterBehaviour.ID.TipIn
                || state.behaviour == CharacterBehaviour.ID.TabDunk
                || state.behaviour == CharacterBehaviour.ID.FeverDash
                || state.behaviour == CharacterBehaviour.ID.FeverVolleyballBlocking
                || state.behaviour == CharacterBehaviour.ID.MikanDrill
                || state.behaviour == CharacterBehaviour.ID.FeverChargeRebound
                )
            {

            }
            else
            {
                // Reads as !server || (recalculateScale && resended): remote copies always
                // recompute the root animation scale, the owner only for a resent state whose
                // behaviour asks for it, and the listed behaviours never do here.
                if (!server || chFeverBehav.recalculateScale && state.resended)
                {
                    state.rootAnimScale = chFeverBehav.GetRootAnimScale();
                }
            }

            if (!server && state.behaviour == CharacterBehaviour.ID.Rebound)
            {
                // For a remote rebound, the ball_in event offset and its game-time moment are
                // stored; an offset of 0.4 at local time 12.0 gives 12.4.
                var pEvent = this.AnimEvent(state.mecanim, "ball_in");

                m_fBallInTime = pEvent.time;
                m_fRealBallInTime = GameTime.local + m_fBallInTime;

            }

            // In single play and non-main modes, outside highlights, a pending blink coroutine is
            // stopped and the normal shader restored on every change.
            if (GameModeHelper.singlePlay || GameModeHelper.isNotMainMode)
            {
                if (!ReplayManager.isHighlightMode)
                {
                    if (shaderCoroutine != null)
                    {
                        StopCoroutine(shaderCoroutine);
                        shaderCoroutine = null;

                        Singleton<CharacterManager>.Instance.ApplyShader(this, shader);
                    }
                }
            }

            // Fan-out to the character's own components in a fixed order, then to managers, UI,
            // training, the camera (only for the user, outside observer and highlight modes),
            // replay and AI.
            positioner.OnCharacterStateChanged(state);
            animator.OnCharacterStateChanged(state);
            sound.OnCharacterStateChanged(state);
            skill.OnCharacterStateChanged(state);
            helper.OnCharStateChanged(state);
            mark.OnCharacterStateChanged(state);
           
            Singleton<GameManager>.Instance.npcController.OnCharacterStateChanged(state, this);
            Singleton<GameManager>.Instance.cheerLeaderManager.OnCharacterStateChanged(state, this);

            if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.MatchResult)
            {
                if (state.giveMeTheBall)
                {
                    Singleton<GameManager>.Instance.ui.plays.emoticon.SetEmoticon(this, string.Empty, true);
                }
            }

            if (GameModeHelper.isTraining && this == user &&
                Singleton<GameManager>.Instance.trainingManager != null)
            {
                Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(prevState, state);
            }

            if (!Singleton<GameManager>.Instance.m_bMyObserverMode &&
                user == this && !ReplayManager.isHighlightMode)
            {
                Singleton<CameraManager>.Instance.OnCharacterStateChanged(state);
            }

            Singleton<ReplayManager>.Instance.OnCharacterStateChanged(this);
            UIInMatchIndicator.Instance.OnCharacterStateChanged(this);

            // AI may want to know this event, too
            if (Singleton<AIManager>.Instance)
            {
                // AI receives the behaviour from the previous notify, so it can compare the old
                // and new behaviours.
                Singleton<AIManager>.Instance.OnCharacterStateChanged(this, lastBehav);
            }

            // The active behaviour switches only after every listener has seen the new state.
            ChangeCharacterBehavior(state.behaviour);

            lastBehav = state.behaviour;

            if (stateChangedDelegate != null)
            {
                stateChangedDelegate(state);
            }

            if (chFeverBehav)
            {
                chFeverBehav.StartShootSmoother();
            }

            // dontNotify clears the changed flag, so the state is not sent later either; otherwise
            // a forced send attempt runs now.
            if (dontNotify)
            {
                m_bStateChanged = false;
            }
            else
            {
                SendCharacterStateIfNeeded();
            }
        }

        public void OnBallStateChanged(BallState ballState)
        {
            // The fsm object's behaviours receive the ball state by message; none of them is
            // required to handle it.
            fsm.SendMessage("OnBallStateChanged", ballState, SendMessageOptions.DontRequireReceiver);
            BallState prevBallState = Singleton<Ball>.Instance.prevState;

            bool checkPlaying = (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.Playing);

            //Check my last shot
            bool checLastShoot = (CharacterBehaviourEx.IsShootAction(state.behaviour)) || (prevBallState != null && prevBallState.IsShootBall());

            bool checkNoBlock = CharacterBehaviourEx.IsAction(ballState.charBehaviour, CharacterState.ActionType.Block);

            // In play, when this character was shooting or the previous ball state was a shot, and
            // the new state is neither a shot nor caused by a block, the shot counts as failed:
            // the failure counters advance and the success streaks reset.
            if (checkPlaying && checLastShoot && ballState.behaviour != BallBehaviour.ID.SHOOT && !checkNoBlock)
            {
                stat.dunkFailedCounter.Count();
                stat.layupFailedCounter.Count();
                stat.nomark2pointShotFailedCounter.Count();
                stat.nomark3pointShotFailedCounter.Count();
                stat.marked2pointShotSuccessCounter.Reset(false);
                stat.marked3pointShotSuccessCounter.Reset(false);
                stat.threepointShotSuccessCounter.Reset(false);
            }

            // Possession timer: starts on the first OWNED state for this charID and resets for any
            // other state.
            if (ballState.behaviour == BallBehaviour.ID.OWNED && ballState.charID == this.charID)
            {
                if (ballOwnedStartTime <= 0)
                {
                    ballOwnedStartTime = Time.realtimeSinceStartup;
                }
            }
            else
            {
                ballOwnedStartTime = 0;
            }

            helper.OnBallStateChanged(ballState);
        }

        public void OnGameStateChanged(GameState gameState)
        {
            //자유투나 스크린에 의한 무빙일 때 서버에서 멈추는 현상이 발생함.
            //따라서 시작시 None으로 초기화 해줌
            if (gameState.behaviour == GameBehaviour.ID.AttackReady)
            {
                // At AttackReady the last sent behaviour is cleared, so the next move packet
                // carries its full behaviour and is not taken for a duplicate.
                SetLastSendBehaviourID(CharacterBehaviour.ID.None);
            }

            // The current behaviour also sees every game state.
            if (currentBehaviour != null)
                currentBehaviour.OnGameStateChanged(gameState);
        }

        public void StartStopCollide(uint targetCollisionID)
        {
            //서버에서 캐릭터가 멈출 때 
            //stat.ServerStartPos가 초기화 되지 않아서 클라에서 겜젼 현상 발생 
            //따라서 BounceMove처럼 타입처리로 분기 내림
            state.ServerStartPos = transform.position;
            // The start position is refreshed and the state applied locally without sending; then
            // a collision packet with zero direction goes out.
            NotifyStateChanged(true);

            collision.behaviour = state.behaviour;
            collision.targetuid = targetCollisionID;
            collision.ServerStartPos = transform.position;
            collision.ClientDirectionVector = Vector3.zero;
            SendCollisionPacket(collision);

            m_fLastCollideTime = GameTime.local;
        }

        public void CollideStop(Vector3 StopPos)
        {
            // Hard stop at the given point with no exceptions: the route becomes inactive and all
            // route points and the transform move there. Unlike CharacterStop, velocities are left
            // as they are.
            m_bInter = false;

            m_vStart = StopPos;
            m_vDest = StopPos;
            m_vCurPos = StopPos;
            transform.position = StopPos;
            state.success = false;
            m_vDirection = Vector3.zero;

            if (server && m_fBoundMoveSpeed > 0f)
            {
                m_fBoundMoveSpeed = 0f;
            }
        }

        public void CharacterStopNow()
        {
            //서버에서 강제로 멈추면 클라에서 순간이동하는 현상 때문에 수정

            CharacterStop(transform.position);
        }

        public void CharacterStop(Vector3 StopPos)
        {
            // Remote stepbacks that do not move and remote receives are not stopped, and Boxout
            // never is; in every other case the route ends at StopPos and velocities are zeroed.
            if (!server && state.behaviour == CharacterBehaviour.ID.Stepback && m_bIsNoMoveStepBack == true)
                return;

            if (!server && state.behaviour == CharacterBehaviour.ID.Receive)
                return;

            if (state.behaviour == CharacterBehaviour.ID.Boxout)
                return;

            m_bInter = false;

            if (server && m_fBoundMoveSpeed > 0f)
            {
                m_fBoundMoveSpeed = 0f;
            }

            m_vStart = StopPos;
            m_vDest = StopPos;
            m_vCurPos = StopPos;
            transform.position = StopPos;
            m_vDirection = Vector3.zero;

            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;

            // 드리블 스럭 되서 멈추면 소유중일 때는 드리블 애니메이션으로 보정
            if (state.behaviour == CharacterBehaviour.ID.Stuck)
            {
                // A stuck character returns to a dribble pose if it holds the ball and to Move
                // otherwise, applied without sending.
                string mecanim = "Move";
                if (Singleton<Ball>.Instance.IsOwner(charID))
                {
                    mecanim = "dribble_relax_rhand";
                }
                else
                {
                    mecanim = "Move";
                }
                state.mecanim = mecanim;
                state.charanim = mecanim;
                NotifyStateChanged(true);
            }
        }

        public void StopMove()
        {
            // Stamps moveStopStartTime directly, so timeSinceMoveStop counts from now.
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            moveStopStartTime = Time.realtimeSinceStartup;
        }

        public void Reset(Vector3 pos, float yaw)
        {
            // Clears input first (creating CharacterInput if needed), then places the character;
            // the owning side then re-enters Dribble if it holds the ball and CharacterMove
            // otherwise.
            input.cross = false;
            input.move = Vector3.zero;
            positioner.ResetPosition(pos, yaw);

            if (server)
            {
                var ownedState = Singleton<Ball>.Instance.Find(BallBehaviour.ID.OWNED);
                if (ownedState != null)
                {
                    if (ownedState.charID == charID)
                    {
                        skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
                    }
                    else
                    {
                        skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                    }
                }
                else
                {
                    skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                }
            }
        }
        public void FlashEffect(float duration = 0.3f)
        {
            // Skipped in highlight mode. The FlashEffect component is added once, to the first
            // skinned mesh child. A duration of 0 or less ends a flash; a positive one starts a
            // flash except during AttackReady.
            if (ReplayManager.isHighlightMode)
            {
                return;
            }

            if (flashEffect == null)
            {
                var m = GetComponentInChildren<SkinnedMeshRenderer>();
                if (m)
                {
                    flashEffect = m.gameObject.AddComponent<FlashEffect>();
                }
            }

            if (flashEffect != null)
            {
                if (duration <= 0f)
                {
                    flashEffect.EndFlash(false);
                }
                else if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady)
                {
                    flashEffect.StartFlash(duration);
                }
            }
        }

        static Character _user;
        public static Character user
        {
            // Cached. In observer mode the observed target is found by id, then by nickname;
            // otherwise by userCharID, then by the play user's name. The cache is shared by both
            // modes and cleared by ChangeUserPlayMode.
            get {
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    if (_user == null)
                    {
                        _user = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                    }
                    if (_user == null)
                    {
                        _user = Character.GetByNickName(Singleton<CharacterManager>.Instance.m_StrObserverTargetName);
                    }
                    return _user;
                }

                if (_user == null)
                {
                    _user = Character.GetByID(userCharID);
                }
                if (_user == null)
                {
                    _user = Character.GetByNickName(UsersDataManager.instance.playUserData.userName);
                }
                return _user;
            }
        }

        /// <summary>
        /// Starts at 1; ChangeUserPlayMode updates it and sets 0 when the user's character becomes
        /// AI.
        /// </summary>
        public static uint userCharID = 1;

        public static bool IsUserCharacter(Character _character)
        {
            // Compares ids only, so it does not depend on the cached user.
            if (_character == null)
                return false;

            if (Character.userCharID == _character.charID)
            {
                return true;
            }

            return false;
        }

        #region static functions
        public static Character GetAttacker()
        {
            // Returns the ball owner only if it belongs to the attacking team; otherwise null.
            int attackTeam = Singleton<GameManager>.Instance.state.attackTeam;
            System.Collections.IEnumerator CharacterList = Singleton<CharacterManager>.Instance.GetCharacterEnumerator();
            while (CharacterList.MoveNext())
            {
                Character c = CharacterList.Current as Character;
                if (c.team == attackTeam && Singleton<Ball>.Instance.owner == c)
                {
                    return c;
                }
            }
            return null;
        }

        public static Character GetByAttackTeam()
        {
            int attackTeam = Singleton<GameManager>.Instance.state.attackTeam;
            return GetByTeam(attackTeam);
        }

        public static List<Character> GetAllByAttackTeam()
        {
            int attackTeam = Singleton<GameManager>.Instance.state.attackTeam;
            return GetAllByTeam(attackTeam);
        }

        public static Character GetByDefenceTeam()
        {
            int attackTeam = Singleton<GameManager>.Instance.state.attackTeam;
            int defenceTeam = (attackTeam == 0) ? 1 : 0;
            return GetByTeam(defenceTeam);
        }

        public static List<Character> GetAllByDefenceTeam()
        {
            int attackTeam = Singleton<GameManager>.Instance.state.attackTeam;
            int defenceTeam = (attackTeam == 0) ? 1 : 0;
            return GetAllByTeam(defenceTeam);
        }

        public static int OpponentTeam(int team)
        {
            return ((team == 0) ? 1 : 0);
        }

        public static Character GetByTeam(int team)
        {
            // First matching character in CharacterManager order.
            return GetAll().Find(x => x.team == team);
        }

        public static List<Character> GetHomeTeam()
        {
            // Observer mode uses the main observer team instead of the user's team;
            // GetHomeTeamExceptMyself uses the observed target's team and id instead.
            if (!Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                return Singleton<CharacterManager>.Instance.GetAllByTeam(Character.user.team);
            }
            else
            {
                int nMainObserverTeam = Singleton<CharacterManager>.Instance.m_nMainObserverTeam;
                return Singleton<CharacterManager>.Instance.GetAllByTeam(nMainObserverTeam);
            }
        }

        public static List<Character> GetHomeTeamExceptMyself()
        {

            if (!Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                return GetAll().FindAll(x => x.team == Character.user.team && x != Character.user);
            }
            else
            {
                int nMyTeam = Singleton<CharacterManager>.Instance.m_nObserverTargetTeam;
                uint uMyID = Singleton<CharacterManager>.Instance.m_uObserverTargetID;

                return GetAll().FindAll(x => x.team == nMyTeam && x.charID != uMyID);
            }

        }

        public static List<Character> GetAwayTeam()
        {
            if (!Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                return Singleton<CharacterManager>.Instance.GetAllByTeam(Character.user.opponentTeam);
            }
            else
            {
                int nMainObserverAwayTeam = Singleton<CharacterManager>.Instance.m_nMainObserverOpponentTeam;
                return Singleton<CharacterManager>.Instance.GetAllByTeam(nMainObserverAwayTeam);
            }
        }

        public static List<Character> GetAllByTeam(int team)
        {
            return Singleton<CharacterManager>.Instance.GetAllByTeam(team);
        }

        public static Character GetByID(uint charID)
        {
            return Singleton<CharacterManager>.Instance.Get(charID);
        }

        public static Character GetByTempID(uint uID)
        {
            return Singleton<CharacterManager>.Instance.GetByTempID(uID);
        }

        public static Character GetByUserID(uint uID)
        {
            return Singleton<CharacterManager>.Instance.GetByUserID(uID);
        }

        public static Character GetByNickName(string nickName)
        {
            // First character with that nickname, or null.
            return GetAll().Find(x => x.nickName == nickName);
        }

        public static Character GetByTableCharacterID(int _characterid)
        {
            return Singleton<CharacterManager>.Instance.GetByTableCharacterID(_characterid);
        }

        public static List<Character> GetAll()
        {
            return Singleton<CharacterManager>.Instance.GetAll();
        }

        public static void ClearSounds()
        {
            List<Character> characters = GetAll();

            for (int i = 0; i < characters.Count; ++i)
            {
                Character c = characters[i];
                c.sound.StopAll();
            }
        }
        public static void SetManualAll(bool isManual)
        {
            List<Character> characters = GetAll();
            for (int i = 0; i < characters.Count; ++i)
            {
                Character c = characters[i];
                // Runs the manual setter for each character, which switches its controllers.
                c.manual = isManual;
            }
        }

        public static void SetVisible(bool isVisible)
        {
            List<Character> characters = GetAll();
            for (int i = 0; i < characters.Count; ++i)
            {
                Character c = characters[i];
                // Hides or shows only the model object and keeps the character active; every
                // character needs a model.
                c.model.gameObject.SetActive(isVisible);
            }
        }

        /// <summary>
        /// 특정 캐릭터의 아바타를 다른 아바타로 변경합니다.
        /// </summary>
        public static void ResetModelToCharacter(Character character, int replaceModelIndex, int skinID = 1)
        {
            // Forwards to ApplyModelToCharacter.
            ApplyModelToCharacter(character, replaceModelIndex, skinID);
        }

        /// <summary>
        /// 캐릭터에 모델을 입혀줍니다.
        /// </summary>
        public static void ApplyModelToCharacter(Character character, int chartableID, int skinID = 0)
        {
            // No work when the same model is already loaded. Otherwise the old model is destroyed
            // at once and the new one instantiated, its whole hierarchy is moved to the Character
            // layer, it is parented and reset under the character, and the animator, renderer and
            // cached table row are updated.
            if (character.model != null && character.modelIndex == chartableID)
            {
                return;
            }
            character.modelIndex = chartableID;
            // change model
            DestroyImmediate(character.model);
            character.model = Instantiate<GameObject>(LoadModel(character, chartableID, 0));
            character.model.layer = LayerMask.NameToLayer("Character");

            var trs = character.model.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trs.Length; i++)
            {
                trs[i].gameObject.layer = character.model.layer;
            }
            character.model.transform.SetParent(character.transform);
            character.model.transform.Reset();

            character.animator.Initialize(character.model);
            character.skinnedMeshRenderer = character.model.transform.GetComponentInChildren<SkinnedMeshRenderer>();
            CharacterTable.Row table = CharacterTable.Find_id(chartableID);
            character._table = table;

            // Each model change adds another position watcher tracking the model, the ball point
            // and the skeleton root.
            CharacterPositionWatcher LoadPositionWatcher = character.gameObject.AddComponent<CharacterPositionWatcher>();
            if (LoadPositionWatcher != null)
            {
                LoadPositionWatcher.SetPositionTracking("Model", character.model.transform);
                LoadPositionWatcher.SetPositionTracking("BallPoint", character.model.transform.Find("Ball_Point"));
                LoadPositionWatcher.SetPositionTracking("BIP01", character.model.transform.Find("Bip01"));
            }
        }

        public static GameObject LoadModel(Character character, int chartableID, int skinID = 0)
        {
            CharacterTable.Row table = CharacterTable.Find_id(chartableID);

            if (table == null)
            {
                return null;
            }

            // The body shape is lowercased: body shape "MD" with fbx "base" gives
            // "assets/fbshare/res/charactermodels/md/base.fbx". A missing row or asset returns
            // null.
            string bundlePath = string.Format("assets/fbshare/res/charactermodels/{0}/{1}.fbx", table.bodyShape.ToLower(), table.fbx);

            GameObject model = AssetBundleLoader.LoadAsset<GameObject>(bundlePath);
            if (model == null)
            {
                return null;
            }

            // set animation controller
            var animator = model.GetComponent<Animator>();
            // The controller is set on the loaded asset itself, before ApplyModelToCharacter
            // instantiates it.
            animator.runtimeAnimatorController = LoadController(table.bodyShape);
            return model;
        }

        public static RuntimeAnimatorController LoadController(string bodyShape)
        {
            // MD uses the base controller as is; other body shapes get an override controller
            // built on top of it.
            RuntimeAnimatorController defaultController = AssetBundleLoader.LoadAsset<RuntimeAnimatorController>("Assets/FBGame/Res/CharacterAnimations/MD/MD_controller.controller");

            if (bodyShape == "MD")
            {
                return defaultController;
            }

            AnimatorOverrideController ctrl = new AnimatorOverrideController();
            ctrl.name = bodyShape + "_controller";
            ctrl.runtimeAnimatorController = defaultController;

            string dirDefaultAnims = string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Data/Defaults", bodyShape);

            AnimationClip[] defaultAnims = AssetBundleLoader.LoadAllAsset<AnimationClip>(dirDefaultAnims);

            foreach (AnimationClip anim in defaultAnims)
            {
                // The override key is the clip name minus its last five characters, so a
                // 14-character name gives its first 9 characters.
                string animName = anim.name.Substring(0, anim.name.Length - 5);
                ctrl[animName] = anim;
            }

            // Equip clips are loaded up front only when the load diet is off; with the diet on,
            // LoadEquipAnims brings them in per skill.
            if (AnimationContainer.useCharAnimLoadDiet == false)
            {
                string equipAnims = string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Data/Equips", bodyShape);

                var foundAnims = AssetBundleLoader.LoadAllAsset<AnimationClip>(equipAnims);

                foreach (AnimationClip anim in foundAnims)
                {
                    string animName = anim.name.Substring(0, anim.name.Length - 5);
                    ctrl[animName] = anim;
                }
            }

            return ctrl;
        }

        public RuntimeAnimatorController GetAnimatorController()
        {
            // Null without a model.
            return model != null ? model.GetComponent<Animator>().runtimeAnimatorController : null;
        }

        public static void LoadEquipAnims(RuntimeAnimatorController res, string bodyShape, int skill_Id, int level = 0)
        {
            //훈련장이나 1:1 에서 돌아가는 맵을 수정 +_+
            if (GameModeHelper.isNotMainMode)
            {
                // Non-main modes also initialize the stage rim from the skill's table row.
                var findRim = CharacterAnimationLoadTable.Find_skill_id(skill_Id);
                if (findRim != null && Singleton<Stage>.Instance != null)
                {
                    Singleton<Stage>.Instance.InitializeRim(findRim.animation_name);
                }
            }

            // Only diet mode loads clips per skill.
            if (AnimationContainer.useCharAnimLoadDiet == false)
            {
                return;
            }

            List<CharacterAnimationLoadTable.Row> findRows = null;

            CharacterAnimationLoadTable.animRows.TryGetValue(skill_Id, out findRows);

            if (findRows == null || findRows.Count == 0)
            {
                return;
            }

            // Level lists look like {1,3}; splitting on braces and commas gives "1" and "3".
            char[] makeKey = { '{', ',', '}' };

            string _levelstr = level.ToString();

            foreach (CharacterAnimationLoadTable.Row pRow in findRows)
            {
                //처음부터 스킬 고르고 보내면 이렇게 보내면 안 됨..
                if (skill_Id > 0 && level > 0 && string.IsNullOrEmpty(pRow.level) == false)
                {
                    // A row with a level list loads only if the list contains the requested level,
                    // so {1,3} loads for level 3 and is skipped for level 2. Rows without a list,
                    // skill id 0 or level 0 always load.
                    string[] _spets = pRow.level.Split(makeKey, System.StringSplitOptions.RemoveEmptyEntries);

                    bool isFind = false;
                    foreach (string _sp in _spets)
                    {
                        if (_sp == _levelstr)
                        {
                            isFind = true;
                            break;
                        }
                    }

                    if (isFind == false) continue;

                }

                // A non-override controller, such as the MD base, becomes null after the as cast,
                // so the clip is loaded but not assigned.
                LoadEquipAnim_withOverride(res as AnimatorOverrideController, bodyShape, pRow.animation_name);
            }
        }

        static AnimationClip LoadEquipAnim_withOverride(AnimatorOverrideController res, string bodyShape, string animName)
        {
            // Returns null without the load diet. The animation container is asked first, then the
            // Equips bundle at "<folder>/<name>.anim.asset"; the override is set only when both a
            // controller and a clip exist.
            if (AnimationContainer.useCharAnimLoadDiet == false)
                return null;

            AnimationClip retClip = Singleton<GameManager>.Instance.animationContainer.LoadCharEquipAnim(bodyShape, animName);

            if (res != null)
            {
                if (retClip == null)
                {
                    string bundlePath = string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Data/Equips", bodyShape);
                    string asset = string.Format("{0}/{1}.anim.asset", bundlePath, animName);
                    retClip = AssetBundleLoader.LoadAsset<AnimationClip>(bundlePath, asset);
                }

                if (retClip)
                {
                    res[animName] = retClip;
                }
            }
            return retClip;
        }

        static AnimationClip FromMDClip(string bodyShape, string mdClipName)
        {
            string _MDClipname = mdClipName.Replace("mForward_", string.Empty);

            string asset = string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/{0}@{1}.FBX", bodyShape, _MDClipname);

            AnimationClip retClip = AssetBundleLoader.LoadAsset<AnimationClip>(asset);
            return retClip;
        }


        public AboutVFXGhostTrail aboutVFXGhostTrail { get; set; }

        #region character motionGhost set
        public void EnableMotionGhost(CharacterBehaviour.ID behaviour = CharacterBehaviour.ID.None)
        {
            // The first call puts the trail component on the model's third child, so the model
            // needs at least three children.
            if (aboutVFXGhostTrail == null)
            {
                aboutVFXGhostTrail = model.transform.GetChild(2).gameObject.AddComponent<AboutVFXGhostTrail>();
            }

            if (aboutVFXGhostTrail != null)
            {
                if (!aboutVFXGhostTrail.enabled)
                {
                    aboutVFXGhostTrail.enabled = true;
                }
                aboutVFXGhostTrail.openGhostTrail = true;


                // None means the current behaviour; behaviours without a case keep whatever colors
                // the material last had.
                if (behaviour == CharacterBehaviour.ID.None)
                    behaviour = state.behaviour;

                switch (behaviour)
                {
                    case CharacterBehaviour.ID.FeverDash:
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_RimColor", new Color32(162, 32, 128, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_InnerColor", new Color32(32, 48, 128, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetFloat("_AllPower", 1f);

                        break;
                    case CharacterBehaviour.ID.OverdribbleAndDunk:
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_RimColor", new Color32(128, 128, 0, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_InnerColor", new Color32(0, 48, 48, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetFloat("_AllPower", 1f);

                        break;
                    case CharacterBehaviour.ID.FeverSpinMove:
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_RimColor", new Color32(162, 32, 128, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_InnerColor", new Color32(32, 48, 128, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetFloat("_AllPower", 8f);

                        break;
                    case CharacterBehaviour.ID.BackRollTurn:
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_RimColor", new Color32(162, 32, 128, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_InnerColor", new Color32(32, 48, 128, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetFloat("_AllPower", 1f);

                        break;
                    case CharacterBehaviour.ID.FeverDoubleClutch:
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_RimColor", new Color32(0, 64, 255, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetColor("_InnerColor", new Color32(32, 48, 64, 255));
                        aboutVFXGhostTrail.ghostMaterial.SetFloat("_AllPower", 8f);

                        break;
                }
            }
        }


        public MotionGhost motionGhost { get; set; }

        public void OriginEnableMotionGhost()
        {
            if (motionGhost != null)
            {
                motionGhost.enabled = true;
            }
        }

        public void OriginDisableMotionGhost()
        {
            if (motionGhost != null)
            {
                motionGhost.enabled = false;
            }
        }

        /// <summary>
        /// Closes the trail but leaves the component enabled, so EnableMotionGhost can reopen it.
        /// </summary>
        public void DisableMotionGhost()
        {
            if (aboutVFXGhostTrail != null)
            {
                aboutVFXGhostTrail.openGhostTrail = false;
            }
        }

        #endregion

        // CHANGE_VALUE
        public float GetApplySpecificStat(MentorBehaviour.ID behavID, float inValue = 0f)
        {
            // Replays return the input unchanged; otherwise the helper's adjusted value is
            // returned.
            if (ReplayManager.isReplayingMode)
                return inValue;

            float tempValue = inValue;
            tempValue = helper.GetApplyBehavValue(behavID, inValue);
            return tempValue;
        }


        public void ChangeStat(Mento_ChangeStat packet)
        {
            stat.SetStat(packet.stat);
        }

        public void ChangeHelper(Debug_MentoPacket packet)
        {
            // Behaviours whose level changed get the new level and a reset animation inventory;
            // unknown ids are skipped, and the full lists still go to the helper.
            foreach (var value in packet.skillinfos)
            {
                CharacterBehaviour scill = skill.GetFBBehaviour((CharacterBehaviour.ID)value.id);

                if (scill != null)
                {
                    if(scill.level != value.level)
                    {
                        scill.level = value.level;
                        scill.ResetSetAnimationInventory();
                    }
                }
            }
            helper.SetHelperData((int)packet.mentoid, packet.skillinfos, packet.runeinfos);
        }
        #endregion
        #region Character State setting and notifying

        /// <summary>
        /// switches from user behaviour to ai behaviour and vice versa.
        /// </summary>
        /// <param name="_characterType">Character type to switch to.</param>
        public void ChangeUserPlayMode(CharacterType _characterType)
        {
            // No-op for the same type. Only USER_ORIGINAL and AI_ORIGINAL switch controllers;
            // other types just store charType.
            if (charType == _characterType)
            {
                return;
            }

            // Must be assigned before IsSelfDeepLearningAI is read below, because that property
            // checks charType for AI_ORIGINAL.
            charType = _characterType;
            if (_characterType == CharacterType.USER_ORIGINAL)
            {
                GetComponent<UserControl>().enabled = true;
                GetComponent<AIControl>().enabled = false;
                GetComponent<AIBehaviourControl>().enabled = false;
                if (Singleton<CharacterManager>.Instance != null)
                {
                    Singleton<CharacterManager>.Instance.SetAIControl(charID, false);
                }
                // This character becomes the user, and the cached user is dropped so the next read
                // finds it.
                Character.userCharID = charID;
                _user = null;
            }
            else if (_characterType == CharacterType.AI_ORIGINAL)
            {
                GetComponent<UserControl>().enabled = false;
                GetComponent<AIControl>().enabled = true;

                GetComponent<AIBehaviourControl>().enabled = !IsSelfDeepLearningAI;

                // When the user's own character turns into AI, no character is the user any more
                // (id 0).
                if (charID == Character.userCharID)
                {
                    Character.userCharID = 0;
                    _user = null;
                }

                if (Singleton<CharacterManager>.Instance != null)
                {
                    Singleton<CharacterManager>.Instance.SetAIControl(charID, true);
                }
            }
        }
        #endregion
    }
}
