/*
 * Runs the game ball as a scene-wide singleton. It holds the applied BallState, a queue of future
 * states kept in ascending time order, and one BallBehaviour component per behaviour ID, of which
 * only curControl is enabled. ProcessPacket turns each incoming packet's relative time into local
 * game time and adjusts it; both it and InsertBallState drop queued states at or after the new one
 * before appending it. Update then applies every state whose time has come, switches the enabled
 * control and notifies the character, camera, replay, UI and effect managers. Animation events,
 * bounce detection and nice-pass tracking add sound, effects and assist data on top, and the
 * Send*Request methods fill reused request objects for Messenger. Most methods first check a pair
 * of static LuaFunction fields: a non-null m_Hook_ field runs in place of the whole body, while a
 * non-null m_Fix_ field is called first and its return value is ignored.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    //Ball is monobehaviour always at the scene
    public class Ball : Singleton<Ball>
    {
        /// <summary>
        /// Like every m_Fix_ field in this class, when non-null it is called before the C# body,
        /// its returned array is stored in a local and never read, and the body then runs
        /// unchanged.
        /// </summary>
        private static LuaFunction m_Fix_Find = null;

        /// <summary>
        /// Last pass information
        /// </summary>
        struct LastPassStruct
        {
            /// <summary>
            /// Set by SetLastPass; GetLastCharacterToPass hands it back only while the turn and
            /// time window below still match.
            /// </summary>
            public Character lastCharacterToPass;   // Last pass character
            /// <summary>
            /// Copied from GameManager's turn in SetLastPass; any later turn value makes
            /// GetLastCharacterToPass return null.
            /// </summary>
            public uint turn;                       // In Challenge ModeReplay, [turn] and [Game.state.turn] could be differenced
            /// <summary>
            /// Opened by SetAssistDuration; defaults to 0 because the struct is a value type with
            /// zeroed fields.
            /// </summary>
            public float startTime;                 // Last pass start time
            /// <summary>
            /// Either start + 999 while the window is open or the closing time; a span above 3
            /// seconds hides the passer.
            /// </summary>
            public float endTime;                   // Last pass end Time
        }

        private enum TrailType
        {
            Default,
            Fever,
        };

        //state
        private List<BallState> nextStates = new List<BallState>();
        /// <summary>
        /// The state currently applied to the ball, created lazily by the state getter; Start reads
        /// state, so it is non-null from then on unless it is set to null.
        /// </summary>
        private BallState _state;
        /// <summary>
        /// The state that Update replaced on its last transition; ManualUpdate does not touch it.
        /// </summary>
        private BallState _prevState;
       
        /// <summary>
        /// Searches the previous state, the current state, the first queued state and then the
        /// whole queue in that order, returning the first whose behaviour equals id, or null if
        /// none match. When m_Hook_Find is set, the first value it returns, cast to BallState,
        /// replaces the whole search.
        /// </summary>
        private static LuaFunction m_Hook_Find = null;public BallState Find(BallBehaviour.ID id)
        {
            
            if (m_Hook_Find != null)
            {
                return m_Hook_Find.Call(this, id)[0] as BallState;
            }

            if (m_Fix_Find != null)
            {
                object[] _o = m_Fix_Find.Call(this, id);
            }
            
// prevState goes through its getter, so before any state exists this creates and returns a PHYSICS
// default, which matches when id is PHYSICS.
if(prevState != null && prevState.behaviour == id) return prevState;
            if(state != null && state.behaviour == id) return state;
            if(nextState != null && nextState.behaviour == id) return nextState;
            if(nextStates != null && nextStates.Count > 0)
            {
                for(int i = 0; i < nextStates.Count; ++i)
                {
                    if(nextStates[i].behaviour == id) return nextStates[i];
                }
            }
            return null;
        }

        //refs
        [Header("SFX")]
        public string[] clipNames;
        /// <summary>
        /// The single enabled control; Start, Update and ManualUpdate disable the old one before
        /// enabling the one keyed by the new state's behaviour.
        /// </summary>
        public BallBehaviour curControl; //current running control
        public GameObject model;
        public AudioSource audioSource;
        public BallEffectController ballEffectController;
        /// <summary>
        /// Filled in Start from every BallBehaviour on this GameObject, keyed by ballBehavID;
        /// indexing an ID with no component throws KeyNotFoundException.
        /// </summary>
        private Dictionary<BallBehaviour.ID, BallBehaviour> controls = new Dictionary<BallBehaviour.ID, BallBehaviour> (new FastEnumIntEqualityComparer<BallBehaviour.ID>());
        /// <summary>
        /// Set by ProcessPacket from each OWNED packet's charID, before that packet is queued; it
        /// can be null when the ID is unknown.
        /// </summary>
        public Character predictOwner;

        //skills
        public bool nomark_shoot = false;
        /// <summary>
        /// Together with nomark_shoot above, these five fields are overwritten from each non-NONE
        /// packet by ProcessPacket outside single play; nomark_shoot stores the negation of
        /// pkt.marked.
        /// </summary>
        public bool wideopen_shoot = false;
        public float shoot_percent;
        public bool shootcancel = false;
        public uint passiveSkillId;

        /// <summary>
        /// Position from the previous LateUpdate, used to detect the frame in which the ball drops
        /// through bounceHeight.
        /// </summary>
        private Vector3 lastPos = Vector3.zero;

        public bool isCollidedWithTheGround = false;
        /// <summary>
        /// Height threshold for bounce sounds: LateUpdate plays a clip when y goes from above this
        /// value to at or below it, for example from 0.35 to 0.28.
        /// </summary>
        public float bounceHeight = 0.3f;
        public bool screboardChange = false;
        /// <summary>
        /// Cached result of state.IsLooseBall, refreshed at the end of every Update and fed back in
        /// as the previous value, so the check can carry its answer across frames.
        /// </summary>
        private bool looseball = true;

        public float cancelTime = 0.0f;
        /// <summary>
        /// The getter never returns null: with no state it builds a PHYSICS state at the current
        /// transform position with zero velocity. Assigning null is allowed, and the next read
        /// rebuilds that default.
        /// </summary>
        public BallState state
        {
            get
            {
                if (_state == null)
                {
                    _state = new BallState();
                    _state.behaviour = BallBehaviour.ID.PHYSICS;
                    _state.position = transform.position;
                    _state.velocity = Vector3.zero;
                }
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// The earliest queued state, or null when the queue is empty. Because inserts remove every
        /// entry at or after the new time before appending, index 0 is also the soonest.
        /// </summary>
        public BallState nextState
        {
            get
            {
                return (nextStates.Count > 0) ? nextStates[0] : null;
            }
        }
        /// <summary>
        /// When no current state exists yet, this stores and returns a fresh PHYSICS state at the
        /// transform position; otherwise it returns the last replaced state, which is null until
        /// Update's first transition.
        /// </summary>
        public BallState prevState
        {
            get
            {
                if (_state == null)
                {
                    _prevState = new BallState();
                    _prevState.behaviour = BallBehaviour.ID.PHYSICS;
                    _prevState.position = transform.position;
                    _prevState.velocity = Vector3.zero;
                }
                return _prevState;
            }
            set
            {
                _prevState = value;
            }
        }

        public string trailEffectName = string.Empty;

        /// <summary>
        /// Reads the live transform, which the active control moves, rather than any BallState's
        /// stored position.
        /// </summary>
        public Vector3 position
        {
            get
            {
                return transform.position;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException before Start has registered controls, or if no PASS
        /// component exists.
        /// </summary>
        public BallBehaviour GetPassBallControl()
        {
            return controls[BallBehaviour.ID.PASS];
        }

        /// <summary>
        /// Same lookup as GetPassBallControl for any ID, with the same exception on a missing key.
        /// </summary>
        public BallBehaviour GetBallControl(BallBehaviour.ID id)
        {
            return controls[id];
        }

        #region [Nice Pass]
        /// <summary>
        /// Holds nice-pass and assist data. SetLastPass writes the passer and turn, and
        /// SetAssistDuration writes the time window; the two are set independently.
        /// </summary>
        LastPassStruct lastPassStruct;

        private static LuaFunction m_Hook_SetLastPass = null;
        /// <summary>
        /// Records the passer and the current game turn but leaves the time window alone.
        /// OnAnimEvent calls this with null when a shot hits the rim without scoring.
        /// </summary>
        private static LuaFunction m_Fix_SetLastPass = null;public void SetLastPass(Character character)
        {
            
            if (m_Hook_SetLastPass != null)
            {
                m_Hook_SetLastPass.Call(this, character);
                return;
            }

            if (m_Fix_SetLastPass != null)
            {
                object[] _o = m_Fix_SetLastPass.Call(this, character);
            }

lastPassStruct.lastCharacterToPass = character;
            lastPassStruct.turn = GameManager.Instance.state.turn;
        }

        private static LuaFunction m_Hook_SetAssistDuration = null;
        /// <summary>
        /// Opens or closes the assist window. An AlleyoopPass, or a ball moving to OWNED whose
        /// owner's behaviour is not a cancelable skill, opens it: startTime = _time and endTime =
        /// _time + 999. Any other call closes it at _time. Example: opened at 10.0 and closed at
        /// 11.5 gives a 1.5 s span, so GetLastCharacterToPass still returns the passer; closed at
        /// 14.0 gives 4.0 s, so it returns null.
        /// </summary>
        private static LuaFunction m_Fix_SetAssistDuration = null;public void SetAssistDuration(CharacterBehaviour.ID _characterBehaviourID, BallBehaviour.ID _ballBehaviourID, float _time)
        {
            
            if (m_Hook_SetAssistDuration != null)
            {
                m_Hook_SetAssistDuration.Call(this, _characterBehaviourID, _ballBehaviourID, _time);
                return;
            }

            if (m_Fix_SetAssistDuration != null)
            {
                object[] _o = m_Fix_SetAssistDuration.Call(this, _characterBehaviourID, _ballBehaviourID, _time);
            }

bool setPass = false;
            if (_characterBehaviourID == CharacterBehaviour.ID.AlleyoopPass)
            {
                setPass = true;
            }
            else if (_ballBehaviourID == BallBehaviour.ID.OWNED)
            {
                // The owner's current behaviour ID is cast to int and used as the skill id; owner
                // here is taken from the current ball state, not from the _ballBehaviourID
                // argument.
                SkillCommonTable.Row skillRow = SkillCommonTable.Find_skill_id((int)owner.state.behaviour);
                // A cancelable skill leaves both times as they were, neither opening nor closing
                // the window.
                if (skillRow != null && skillRow.cancelable) return;
                setPass = true;
            }

            if (setPass)
            {
                lastPassStruct.startTime = _time;
                lastPassStruct.endTime = _time + 999f;
            }
            else
            {
                lastPassStruct.endTime = _time;
            }
        }

        private static LuaFunction m_Hook_GetLastCharacterToPass = null;
        /// <summary>
        /// Returns the recorded passer only if it was recorded in the current turn and the recorded
        /// window spans at most 3 seconds.
        /// </summary>
        private static LuaFunction m_Fix_GetLastCharacterToPass = null;public Character GetLastCharacterToPass()
        {
            
            if (m_Hook_GetLastCharacterToPass != null)
            {
                return m_Hook_GetLastCharacterToPass.Call(this)[0] as Character;
            }

            if (m_Fix_GetLastCharacterToPass != null)
            {
                object[] _o = m_Fix_GetLastCharacterToPass.Call(this);
            }

if (GameManager.Instance.state.turn != lastPassStruct.turn) return null;
            // While the window is still open the span is 999, so this returns null until
            // SetAssistDuration closes it.
            if (lastPassStruct.endTime - lastPassStruct.startTime > 3f) return null;
            return lastPassStruct.lastCharacterToPass;
        }

        #endregion

        //smooth trail
        public PigeonCoopToolkit.Effects.Trails.SmoothTrail smoothTrail;

        //flash effect
        private FlashEffect flashEffect;

        //counting machine
        public CountingMachine countingMachine;

        //prediction path
        public PredictPath predictPath;

        //event delegates
        public delegate void StateChangedDelegate(BallState ballState);
        /// <summary>
        /// Called last in each Update transition after all manager notifications; ManualUpdate does
        /// not invoke it.
        /// </summary>
        public StateChangedDelegate stateChangedDelegate;

        //etc
        private MeshRenderer meshRenderer;

        private static LuaFunction m_Hook_Awake = null;
        /// <summary>
        /// Caches sibling components and the renderer on model; model must be assigned beforehand,
        /// or model.GetComponent throws.
        /// </summary>
        private static LuaFunction m_Fix_Awake = null;private void Awake()
        {
            
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }

            if (m_Fix_Awake != null)
            {
                object[] _o = m_Fix_Awake.Call(this);
            }

// Seeding lastPos with the current position keeps the first LateUpdate from seeing a false
// downward crossing.
lastPos = transform.position;
            audioSource = GetComponent<AudioSource>();
            ballEffectController = GetComponent<BallEffectController>();
            smoothTrail = GetComponent<PigeonCoopToolkit.Effects.Trails.SmoothTrail>();
            flashEffect = GetComponent<FlashEffect>();
            countingMachine = GetComponent<CountingMachine>();
            predictPath = GetComponent<PredictPath>();
            meshRenderer = model.GetComponent<MeshRenderer>();
        }

        private static LuaFunction m_Hook_Start = null;
        /// <summary>
        /// Registers every BallBehaviour component and enables only the one that matches the
        /// initial state.
        /// </summary>
        private static LuaFunction m_Fix_Start = null;private void Start()
        {
            
            if (m_Hook_Start != null)
            {
                m_Hook_Start.Call(this);
                return;
            }

            if (m_Fix_Start != null)
            {
                object[] _o = m_Fix_Start.Call(this);
            }

            Messenger.Subscribe(11100u);

            // Dictionary.Add throws ArgumentException if two components share a ballBehavID.
            BallBehaviour[] _controls = GetComponents<BallBehaviour>();
            for (int i = 0; i < _controls.Length; ++i)
            {
                _controls[i].enabled = false;
                controls.Add(_controls[i].ballBehavID, _controls[i]);
            }
            // Reading state here creates the default PHYSICS state when none was set, so a PHYSICS
            // control must exist for startup to succeed.
            curControl = controls[state.behaviour];
            curControl.enabled = true;
        }

        private static LuaFunction m_Hook_RefreshBall = null;
        /// <summary>
        /// Disables and re-enables the active control, so Unity runs its OnDisable and then its
        /// OnEnable callbacks, if the control defines them, against the current state.
        /// </summary>
        private static LuaFunction m_Fix_RefreshBall = null;public void RefreshBall()
        {
            
            if (m_Hook_RefreshBall != null)
            {
                m_Hook_RefreshBall.Call(this);
                return;
            }

            if (m_Fix_RefreshBall != null)
            {
                object[] _o = m_Fix_RefreshBall.Call(this);
            }

curControl.enabled = false;
            curControl.enabled = true;
        }

        private static LuaFunction m_Hook_IsRimHit = null;
        /// <summary>
        /// True once local game time reaches the current state's start time plus the offset of the
        /// last RimCollision event in its animation. Example: state.time 20.0 and event time 0.8
        /// make this true from 20.8. A missing animation or event gives false.
        /// </summary>
        private static LuaFunction m_Fix_IsRimHit = null;public bool IsRimHit()
        {
            
            if (m_Hook_IsRimHit != null)
            {
                return Convert.ToBoolean(m_Hook_IsRimHit.Call(this)[0]);
            }

            if (m_Fix_IsRimHit != null)
            {
                object[] _o = m_Fix_IsRimHit.Call(this);
            }

// Reads _state directly, without the lazy default, so it depends on state having been initialised,
// which Start does.
BallAnimation anim = BallAnimation.Find(_state.animation);
            if(anim == null) return false;
            BallAnimation.Event _event = anim.FindEventLast("RimCollision");
            if(_event == null) return false;
            float time = _state.time + _event.time;
            if( GameTime.local < time ) return false;
            return true;
        }

        private static LuaFunction m_Hook_CleanNextShootState = null;
        /// <summary>
        /// Removes queued states belonging to charID whose control is exactly ShootBallControl;
        /// subclasses of it are not matched by the GetType comparison.
        /// </summary>
        private static LuaFunction m_Fix_CleanNextShootState = null;public void CleanNextShootState(uint charID)
        {
            
            if (m_Hook_CleanNextShootState != null)
            {
                m_Hook_CleanNextShootState.Call(this, charID);
                return;
            }

            if (m_Fix_CleanNextShootState != null)
            {
                object[] _o = m_Fix_CleanNextShootState.Call(this, charID);
            }

            // Iterating from the end means removing an entry does not shift the indices still to
            // be visited.
            for (int i = nextStates.Count - 1; i >= 0; --i)
            {
                BallState _s = nextStates[i];
                // controls[...] throws if a queued state has a behaviour with no registered
                // control.
                if (_s.charID == charID && controls[_s.behaviour] != null
                    && controls[_s.behaviour].GetType() == typeof(ShootBallControl))
                {
                    nextStates.Remove(_s);
                }
            }
        }

        /// <summary>
        /// Returns the current state when it is OWNED by charID. Only when the current state is not
        /// OWNED does it check the first queued state, so a ball owned by someone else returns null
        /// even if charID is queued to receive it.
        /// </summary>
        public BallState GetOwnedballState(uint charID)
        {
            if (state.behaviour == BallBehaviour.ID.OWNED)
            {
                if (IsOwner(charID))
                {
                    return state;
                }
            }
            else if (nextState != null && nextState.behaviour == BallBehaviour.ID.OWNED && nextState.charID == charID)
            {
                return nextState;
            }

            return null;
        }

        private static LuaFunction m_Hook_Update = null;
        /// <summary>
        /// Applies, in time order, every queued state whose time has arrived, so several
        /// transitions can happen in one frame and each one fires the full set of notifications. It
        /// then refreshes the loose-ball flag.
        /// </summary>
        private static LuaFunction m_Fix_Update = null;private void Update()
        {
            
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }

            if (m_Fix_Update != null)
            {
                object[] _o = m_Fix_Update.Call(this);
            }

// Transitions only advance when Update runs; a state scheduled at 12.4 is applied on the first
// frame where local time is at least 12.4.
while (nextStates.Count > 0 && nextStates[0].time <= GameTime.local)
            {
                // owner is read before the swap, so the comparison below detects a change of
                // holder caused by this transition.
                Character lastOwner = owner;

                _prevState = _state;
                _state = nextStates[0];
                nextStates.Remove(_state);
                
                // The outgoing control is disabled before curControl is reassigned, so two
                // controls are never enabled at once.
                curControl.enabled = false;
                curControl = controls[_state.behaviour];
                // The scheduled time is replaced by the actual apply time, and it is set before
                // enabling so the control sees the new time when it becomes enabled.
                _state.time = GameTime.local;
                curControl.enabled = true;

                // Flashes the ball and the new holder, and retargets the auto camera when one
                // exists, only when ownership passes to a different, non-null character.
                if (lastOwner != owner && owner)
                {
                    FlashEffect();
                    owner.FlashEffect(0.3f);
                    if (Singleton<CameraManager>.Instance.autoCam != null)
                    {
                        Singleton<CameraManager>.Instance.autoCam.SetTarget(owner.transform);
                    }
                }

                // Any animation name containing "chipout" flashes the character named by the
                // state's charID.
                if (_state.animation != null)
                {
                    if (_state.animation.Contains("chipout"))
                    {
                        Character character = Character.GetByID(_state.charID);
                        if (character != null)
                        {
                            character.FlashEffect(0.3f);
                        }
                    }
                }

				// Re-shows the ball on every transition, undoing a DisappearStart event that was
				// never followed by DisappearEnd.
				EnableMeshRenderer(true);

                // Each listener receives the newly applied state; the order runs from the managers
                // to this object's own components to the game-level subsystems.
                Singleton<CharacterManager>.Instance.OnBallStateChanged(_state);
                Singleton<CameraManager>.Instance.OnBallStateChanged(_state);
                Singleton<ReplayManager>.Instance.OnBallStateChanged(_state);
                UIInMatchIndicator.Instance.OnBallStateChanged(_state);
                countingMachine.OnBallStateChanged(_state);
                ballEffectController.OnBallStateChanged(_state);
                GameManager.Instance.analyzer.OnBallStateChanged(_state);

                GameManager.Instance.cheerLeaderManager.OnBallStateChanged(_state);
                GameManager.Instance.ui.plays.skillName.OnBallStateChanged(_state);

                // A nice pass is handled only when the ball lands in someone's hands: it sets the
                // receiver's nice-pass flag and duration, restarts its UI effect and plays the
                // voice line.
                if (_state.behaviour == BallBehaviour.ID.OWNED)
                {
                    if (_state.nicePass)
                    {
                        Character character = Character.GetByID(_state.charID);
                        if (character != null)
                        {
                            character.m_bNicePass = true;
                            character.m_fNicePassDuration = _state.nicepassTime;

                            character.effect.Stop("uiState_nicePass");
                            character.effect.Play("uiState_nicePass");

                            GameManager.Instance.npcController.mcu.PlaySound("NicePass", MCU.Voice.Type.Null);
                        }
                    }
                }

                if (stateChangedDelegate != null)
                {
                    stateChangedDelegate(_state);
                }
            }

            // Runs every frame, even when nothing was dequeued, so the cached flag follows the
            // current state over time.
            looseball = state.IsLooseBall(GameTime.local, looseball);
        }

        private static LuaFunction m_Hook_InsertNextBallState = null;
        /// <summary>
        /// Removes every non-null queued state and queues pkt alone, with its time unchanged;
        /// unlike ProcessPacket it does no rescheduling or side effects.
        /// </summary>
        private static LuaFunction m_Fix_InsertNextBallState = null;public void InsertNextBallState(BallState pkt)
        {
            
            if (m_Hook_InsertNextBallState != null)
            {
                m_Hook_InsertNextBallState.Call(this, pkt);
                return;
            }

            if (m_Fix_InsertNextBallState != null)
            {
                object[] _o = m_Fix_InsertNextBallState.Call(this, pkt);
            }

for (int i = nextStates.Count - 1; i >= 0; --i)
            {
                BallState __state = nextStates[i];
                if (__state != null)
                {
                    nextStates.Remove(__state);
                }
            }

            nextStates.Add(pkt);
        }

        private static LuaFunction m_Hook_InsertBallState = null;
        /// <summary>
        /// Drops queued states at or after pkt.time and appends pkt, which keeps the queue sorted.
        /// Example: queued times 5, 7 and 9 with pkt at 7 leave 5 and then pkt. The packet's time
        /// is used as given.
        /// </summary>
        private static LuaFunction m_Fix_InsertBallState = null;public void InsertBallState(BallState pkt)
        {
            
            if (m_Hook_InsertBallState != null)
            {
                m_Hook_InsertBallState.Call(this, pkt);
                return;
            }

            if (m_Fix_InsertBallState != null)
            {
                object[] _o = m_Fix_InsertBallState.Call(this, pkt);
            }

            // Delete the rear packets(in case arrived late)
            nextStates.RemoveAll(delegate (BallState x) { return x.time >= pkt.time; });
            nextStates.Add(pkt);
            
        }

        private static LuaFunction m_Hook_ProcessBallPosPacket = null;
        /// <summary>
        /// The contents of ballPos are not read. It replies with this ball's own x and z position
        /// and the current turn, sent to the client channel of the character in the current state.
        /// </summary>
        private static LuaFunction m_Fix_ProcessBallPosPacket = null;public void ProcessBallPosPacket(BallPos ballPos)
        {
            
            if (m_Hook_ProcessBallPosPacket != null)
            {
                m_Hook_ProcessBallPosPacket.Call(this, ballPos);
                return;
            }

            if (m_Fix_ProcessBallPosPacket != null)
            {
                object[] _o = m_Fix_ProcessBallPosPacket.Call(this, ballPos);
            }

BallPos pos = new BallPos();
            pos.turn = GameManager.Instance.state.turn;
            pos.BallPosX = position.x;
            pos.BallPosZ = position.z;

            Messenger.Send<BallPos>(Message.Channel.CHARACTER_CLIENT(state.charID), pos);
        }

        private static LuaFunction m_Hook_CheckShootBehavior = null;
        /// <summary>
        /// True for the listed character behaviours, which include AlleyoopPass as well as the shot
        /// types. ProcessPacket uses it to decide whether a SHOOT packet's time is clamped or
        /// recorded.
        /// </summary>
        private static LuaFunction m_Fix_CheckShootBehavior = null;public bool CheckShootBehavior(CharacterBehaviour.ID charBehaviour)
        {
            
            if (m_Hook_CheckShootBehavior != null)
            {
                return Convert.ToBoolean(m_Hook_CheckShootBehavior.Call(this, charBehaviour)[0]);
            }

            if (m_Fix_CheckShootBehavior != null)
            {
                object[] _o = m_Fix_CheckShootBehavior.Call(this, charBehaviour);
            }

if( charBehaviour == CharacterBehaviour.ID.Layup ||
                charBehaviour == CharacterBehaviour.ID.Dunk ||
                charBehaviour == CharacterBehaviour.ID.Shoot ||
                charBehaviour == CharacterBehaviour.ID.Chipout ||
                charBehaviour == CharacterBehaviour.ID.TabDunk ||
                charBehaviour == CharacterBehaviour.ID.FeverTabDunk ||
                charBehaviour == CharacterBehaviour.ID.TipIn ||
                charBehaviour == CharacterBehaviour.ID.PostupFadeaway ||
                charBehaviour == CharacterBehaviour.ID.HookShot ||
                charBehaviour == CharacterBehaviour.ID.DriveinJumpShot ||
                charBehaviour == CharacterBehaviour.ID.DriveinLayup ||
                charBehaviour == CharacterBehaviour.ID.JumpShotQuick ||
                charBehaviour == CharacterBehaviour.ID.JumpShotSide ||
                charBehaviour == CharacterBehaviour.ID.Fadeaway ||
                charBehaviour == CharacterBehaviour.ID.MikanDrill ||
                charBehaviour == CharacterBehaviour.ID.DoubleClutch ||
                charBehaviour == CharacterBehaviour.ID.ThreePointFadeaway ||
                charBehaviour == CharacterBehaviour.ID.FocusThreepointShot ||
                charBehaviour == CharacterBehaviour.ID.BackstepFastFadeaway ||
                charBehaviour == CharacterBehaviour.ID.FeverManualThreepointshot ||
                charBehaviour == CharacterBehaviour.ID.ThreePointFreeThrow ||
                charBehaviour == CharacterBehaviour.ID.AlleyoopDunk || 
                charBehaviour == CharacterBehaviour.ID.AlleyoopPass )
            {
                return true;
            }

            return false;
        }

        private static LuaFunction m_Hook_ProcessPacket = null;
        /// <summary>
        /// Turns a server ball state into a queued local state. It triggers side effects such as
        /// skill flags, effects and ownership flags, sets pkt.time in local game time, possibly
        /// pulls it earlier to match timings recorded on characters, and finally replaces any
        /// queued states at or after that time.
        /// </summary>
        private static LuaFunction m_Fix_ProcessPacket = null;public void ProcessPacket(BallState pkt)
        {
            
            if (m_Hook_ProcessPacket != null)
            {
                m_Hook_ProcessPacket.Call(this, pkt);
                return;
            }

            if (m_Fix_ProcessPacket != null)
            {
                object[] _o = m_Fix_ProcessPacket.Call(this, pkt);
            }

// NONE packets are dropped before any side effect, so nothing from them is stored or queued.
if (pkt.behaviour == BallBehaviour.ID.NONE)
            {
                return;
            }

            // The shooter here comes from the state that is current before this packet, not from
            // pkt.charID.
            if (pkt.behaviour == BallBehaviour.ID.SHOOT)
            {
                Character shooter = Character.GetByID(state.charID);
                if (shooter && shooter.currentBehaviour != null)
                {
                    shooter.currentBehaviour.StopShootSmoother();
                }
            }

            // Runs in every mode, while the skill fields below are copied only outside single
            // play.
            OnAffected(pkt.marked, pkt.wideopen, pkt.charID);

            //skill

            if( GameModeHelper.singlePlay == false )
            {
                nomark_shoot = !pkt.marked;

                wideopen_shoot = pkt.wideopen;
                shoot_percent = pkt.nicepassPercent;
                shootcancel = pkt.shootcancel;
                passiveSkillId = pkt.passiveSkillId;
            }

            // Clears the scoreboard-change flag that OnAnimEvent's GoalIn sets, for the main
            // observer in observer mode or for the local user otherwise.
            if (GameManager.Instance.m_bMyObserverMode)
            {
                if( CharacterManager.Instance.m_uMainObserverID > 0 )
                {
                    CharacterManager.Instance.m_bMainObserverScoreboardChange = false;
                }
            }
            else
            {
                if (Character.user != null) Character.user.m_scoreboardChange = false;
            }

            if (GameModeHelper.singlePlay == false)
            {

                // reservedtime is an offset from now: reservedtime 0.4 received at local 12.0
                // schedules the state for 12.4.
                pkt.time = pkt.reservedtime + GameTime.local;

                if (pkt.behaviour == BallBehaviour.ID.SHOOT)
                {
                    CharacterManager.Instance.m_fLastShootReceiveTime = GameTime.local;

                    Character shooter = Character.GetByID(pkt.charID);
                    if ((bool)shooter)
                    {
                        if (CheckShootBehavior(pkt.charBehaviour))
                        {
                            // With shooter.server set, the time is capped by earlier recorded
                            // times. Without it, this packet records those times. For example,
                            // pkt.time 12.4 with m_fRealBallOutTime 12.1 becomes 12.1.
                            if (shooter.server)
                            {
                                // A chip-out is pulled earlier only while the recorded ball-in
                                // time is still in the future; a stale past value leaves pkt.time
                                // alone.
                                if (pkt.charBehaviour == CharacterBehaviour.ID.Chipout)
                                {
                                    if (pkt.time > shooter.m_fRealBallInTime)
                                    {
                                        if (shooter.m_fRealBallInTime > GameTime.local)
                                        {
                                            pkt.time = shooter.m_fRealBallInTime;
                                        }
                                    }
                                }
                                else
                                {
                                    if (pkt.time > shooter.m_fRealBallOutTime)
                                    {
                                        pkt.time = shooter.m_fRealBallOutTime;
                                    }
                                }
                            }
                            else
                            {
                                // Stores both the relative and the absolute time, which later
                                // SHOOT packets and Rebound OWNED packets compare against.
                                if (pkt.charBehaviour == CharacterBehaviour.ID.Chipout)
                                {
                                    shooter.m_fBallInTime = pkt.reservedtime;

                                    shooter.m_fRealBallInTime = pkt.time;
                                }
                                else
                                {
                                    shooter.m_fBallOutTime = pkt.reservedtime;
                                    shooter.m_fRealBallOutTime = pkt.time;
                                }
                            }
                        }
                    }
                }
            }
            

            // OWNED packets update predictOwner, stop the trail for alley-oop dunks, may move
            // rebounds earlier, and reassign m_bOwner on steals.
            if (pkt.behaviour == BallBehaviour.ID.OWNED)
            {
                predictOwner = Character.GetByID(pkt.charID);

                if(pkt.charBehaviour == CharacterBehaviour.ID.AlleyoopDunk)
                {
                    ballEffectController.SetActiveSmoothTrailEmit(false);
                }

                if (pkt.charBehaviour == CharacterBehaviour.ID.Rebound || pkt.charBehaviour == CharacterBehaviour.ID.PowerRebound)
                {
                    if (predictOwner != null)
                    {
                        // A rebound is moved to the receiver's recorded ball-in time only if that
                        // time is earlier than the packet's time and not already past. Example:
                        // pkt 20.6, recorded 20.3, now 20.1 gives 20.3.
                        if (pkt.time > predictOwner.m_fRealBallInTime && predictOwner.m_fRealBallInTime >= GameTime.local)
                        {
                            pkt.time = predictOwner.m_fRealBallInTime;
                        }
                    }
                }

                // After a steal, m_bOwner is cleared on every character and then set only on the
                // stealer, if it is found.
                if (pkt.charBehaviour == CharacterBehaviour.ID.StealAndCatch)
                {
                    List<Character> list = Character.GetAll();
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].m_bOwner = false;
                    }

                    Character ballStealer = Character.GetByID(pkt.charID);
                    if (ballStealer) ballStealer.m_bOwner = true;
                }
            }

            // Records when an intercepted ball turns into physics, in local game time.
            if (pkt.behaviour == BallBehaviour.ID.PHYSICS)
            {
                if (pkt.charBehaviour == CharacterBehaviour.ID.Intercept)
                {
                    CharacterManager.Instance.m_fStartInterCeptTime = GameTime.local;
                }
            }

            // A JUMPBALL packet with SHOOT behaviour is scheduled 3 seconds after a NONE state,
            // whether current or first queued. Example: NONE state at 50.0 gives 53.0; with no
            // NONE state the time stays as computed.
            if (pkt.type == BallBehaviour.Type.JUMPBALL)
            {
                bool isJumpBall =  (pkt.behaviour == BallBehaviour.ID.SHOOT);

                if (isJumpBall)
                {
                    if (state.behaviour == BallBehaviour.ID.NONE)
                    {
                        pkt.time = state.time + 3f;
                    }
                    else if (nextState != null && nextState.behaviour == BallBehaviour.ID.NONE)
                    {
                        pkt.time = nextState.time + 3f;
                    }
                }
            }

            // A pass whose sender is unknown is dropped entirely and never queued.
            if (pkt.behaviour == BallBehaviour.ID.PASS)
            {
                Character sender = Character.GetByID(pkt.charID);
                if (sender == null)
                {
                    return;
                }

                if (pkt.charBehaviour == CharacterBehaviour.ID.Receive)
                {
                    if (GameModeHelper.singlePlay == false)
                    {
                        // Only a nonzero receiver id is looked up; an unknown receiver drops the
                        // whole packet.
                        if (pkt.passReceiver > 0)
                        {
                            Character receiver = Character.GetByID(pkt.passReceiver);
                            if (receiver == null)
                            {
                                return;
                            }

                            if (pkt.goalIn)
                            {
                                //goalIn 이 true 이면 pass 가 성공한 것.. 즉 receiver 가 실패하지 말아야 한다!
                                receiver.m_bReceiveFail = false;

                            }
                            else if (!pkt.goalIn)
                            {
                                //goalIn 이 false 일 경우 패스한 receiver 의 receive 가 실패하도록 한다! 범위로 가서 실패 처리
                                receiver.m_bReceiveFail = true;
                            }
                        }
                    }

                    // For USER_ORIGINAL senders the time is recomputed in every mode, including
                    // single play, and capped at the sender's recorded ball-out time so the ball
                    // does not leave after the throw animation releases it.
                    if (sender.charInfo.type == CharacterType.USER_ORIGINAL)
                    {
                        pkt.time = pkt.reservedtime + GameTime.local;
                        if (pkt.time > sender.m_fRealBallOutTime)
                        {
                            pkt.time = sender.m_fRealBallOutTime;
                        }
                    }
                }
            }

            // Any queued state at or after the new time is replaced by it, so a packet that
            // arrives later with an earlier time removes the states that followed it.
            nextStates.RemoveAll(delegate (BallState x) { return x.time >= pkt.time; });
            nextStates.Add(pkt);
        }

        //Return BallState that has shoot behaviour. This can be current or next state.
        private static LuaFunction m_Hook_GetShootBallState = null;
        /// <summary>
        /// Returns the current state if it is SHOOT, even when its shootcancel is set. Otherwise it
        /// returns the first queued SHOOT state whose shootcancel is false, or null.
        /// </summary>
        private static LuaFunction m_Fix_GetShootBallState = null;public BallState GetShootBallState()
        {
            
            if (m_Hook_GetShootBallState != null)
            {
                return m_Hook_GetShootBallState.Call(this)[0] as BallState;
            }

            if (m_Fix_GetShootBallState != null)
            {
                object[] _o = m_Fix_GetShootBallState.Call(this);
            }
BallState result = null;
            
            // Reads _state directly, relying on Start's first read of state to have created it.
            if (_state.behaviour == BallBehaviour.ID.SHOOT)
            {
                result = _state;
            }
            else
            {
                result = nextStates.Count > 0 ? nextStates.Find(delegate(BallState x) { return x.behaviour == BallBehaviour.ID.SHOOT && x.shootcancel == false; }) : null;
            }
            return result;
        }


        private static LuaFunction m_Hook_LateUpdate = null;
        /// <summary>
        /// Plays a bounce sound on the one frame in which the ball falls from above bounceHeight to
        /// at or below it; it then always stores this frame's position for the next comparison.
        /// </summary>
        private static LuaFunction m_Fix_LateUpdate = null;private void LateUpdate()
        {
            
            if (m_Hook_LateUpdate != null)
            {
                m_Hook_LateUpdate.Call(this);
                return;
            }

            if (m_Fix_LateUpdate != null)
            {
                object[] _o = m_Fix_LateUpdate.Call(this);
            }

if (lastPos.y > bounceHeight)
            {
                if (transform.position.y <= bounceHeight)
                {
                        // An owned ball, meaning a dribble, uses the clipNames set or a fallback
                        // clip; any other state plays the loose-bounce clip.
                        if (state.behaviour == BallBehaviour.ID.OWNED)
                        {
                            if (clipNames.Length > 0)
                            {
                                string clipName = RandomEx.Select(clipNames);
                                // In observer mode the third argument compares the holder with the
                                // watched character; when that character is not found, no sound
                                // plays at all.
                                if( GameManager.Instance.m_bMyObserverMode == true )
                                {
                                    Character target = Character.GetByID(CharacterManager.Instance.m_uObserverTargetID);
                                    if (target != null)
                                    {
                                        Sound.Play(clipName, audioSource, owner == target);
                                    }
                                }
                                else
                                {
                                    Sound.Play(clipName, audioSource, owner == Character.user);
                                }
                            }
                            else
                            {
                                // Fallback used when no clip names were assigned in the inspector.
                                Sound.Play("bound_dribble", audioSource);
                            }
                        }
                        else
                        {
                            Sound.Play("bound_loose", audioSource);
                        }
                }
            }

            lastPos = transform.position;
        }

        private static LuaFunction m_Hook_ManualUpdate = null;
        /// <summary>
        /// Applies ballState immediately, bypassing the queue: it stores ballState.DeepClone() as
        /// the current state and swaps controls. Unlike Update, it leaves _prevState, the time
        /// stamp, the replay, counting and analyzer listeners and stateChangedDelegate untouched.
        /// The listeners receive the argument, not the stored clone.
        /// </summary>
        private static LuaFunction m_Fix_ManualUpdate = null;public void ManualUpdate(BallState ballState)
        {
            
            if (m_Hook_ManualUpdate != null)
            {
                m_Hook_ManualUpdate.Call(this, ballState);
                return;
            }

            if (m_Fix_ManualUpdate != null)
            {
                object[] _o = m_Fix_ManualUpdate.Call(this, ballState);
            }

// The previous holder is taken from charID whatever the behaviour, whereas the check below uses
// owner, which requires OWNED.
Character lastOwner = Character.GetByID(state.charID);

            _state = ballState.DeepClone();
            curControl.enabled = false;
            curControl = controls[ballState.behaviour];
            curControl.enabled = true;

            if (lastOwner != owner && owner)
            {
                FlashEffect();
                owner.FlashEffect(0.3f);
            }

            // Throws if the new behaviour has no registered control, before any listener is
            // notified.
            Singleton<CharacterManager>.Instance.OnBallStateChanged(ballState);
            Singleton<CameraManager>.Instance.OnBallStateChanged(ballState);
            UIInMatchIndicator.Instance.OnBallStateChanged(ballState);
            ballEffectController.OnBallStateChanged(ballState);
            GameManager.Instance.cheerLeaderManager.OnBallStateChanged(ballState);
        }

        private static LuaFunction m_Hook_ManualUpdateControl = null;
        /// <summary>
        /// Lets a caller step the active control with its own delta time; a disabled control is
        /// skipped.
        /// </summary>
        private static LuaFunction m_Fix_ManualUpdateControl = null;public void ManualUpdateControl(float deltaTime)
        {
            
            if (m_Hook_ManualUpdateControl != null)
            {
                m_Hook_ManualUpdateControl.Call(this, deltaTime);
                return;
            }

            if (m_Fix_ManualUpdateControl != null)
            {
                object[] _o = m_Fix_ManualUpdateControl.Call(this, deltaTime);
            }

if (curControl.enabled)
            {
                curControl.ManualUpdate(deltaTime);
            }
        }

        private static LuaFunction m_Hook_FixedUpdate = null;
        /// <summary>
        /// Has no work of its own beyond the optional Lua calls.
        /// </summary>
        private static LuaFunction m_Fix_FixedUpdate = null;private void FixedUpdate()
        {
            
            if (m_Hook_FixedUpdate != null)
            {
                m_Hook_FixedUpdate.Call(this);
                return;
            }

            if (m_Fix_FixedUpdate != null)
            {
                object[] _o = m_Fix_FixedUpdate.Call(this);
            }
        }

        private static LuaFunction m_Hook_OnAffected = null;
        /// <summary>
        /// Starts the mark or wide-open effect on the character at the time of the "nomark_effect"
        /// event in its current animation. Marked wins over wide open, and neither flag does
        /// nothing; a missing character or event also does nothing.
        /// </summary>
        private static LuaFunction m_Fix_OnAffected = null;private void OnAffected(bool isMarked, bool isWideOpen, uint charID)
        {
            
            if (m_Hook_OnAffected != null)
            {
                m_Hook_OnAffected.Call(this, isMarked, isWideOpen, charID);
                return;
            }

            if (m_Fix_OnAffected != null)
            {
                object[] _o = m_Fix_OnAffected.Call(this, isMarked, isWideOpen, charID);
            }

Character c = Character.GetByID(charID);
            if (c != null)
            {
                CharacterAnimation.Event _event = c.CurAnimEvent("nomark_effect");
                if (_event != null)
                {
                    // Delay until the event, clamped at zero: character state time 30.0 plus event
                    // 0.5 at local 30.2 gives 0.3; an event already past gives 0.
                    float time = Mathf.Max(0, c.state.time + _event.time - GameTime.local);
                    if (isMarked)
                    {
                        c.effect.StartMark(time);
                    }
                    else if (isMarked == false && isWideOpen)
                    {
                        c.effect.StartWideOpen(time);
                    }
                }
            }
        }

        private static LuaFunction m_Hook_FlashEffect = null;
        /// <summary>
        /// Does nothing in highlight replay mode. It fetches FlashEffect again if the cached
        /// reference is missing, then starts a flash with 1 as its argument.
        /// </summary>
        private static LuaFunction m_Fix_FlashEffect = null;public void FlashEffect()
        {
            
            if (m_Hook_FlashEffect != null)
            {
                m_Hook_FlashEffect.Call(this);
                return;
            }

            if (m_Fix_FlashEffect != null)
            {
                object[] _o = m_Fix_FlashEffect.Call(this);
            }

if (ReplayManager.isHighlightMode)
            {
                return;
            }

            if (flashEffect == null)
            {
                flashEffect = GetComponent<FlashEffect>();
            }

            if (flashEffect != null)
            {
                flashEffect.StartFlash(1);
            }
        }

        private static LuaFunction m_Hook_EndFlashEffect = null;
        /// <summary>
        /// Uses Unity's bool conversion, so a destroyed FlashEffect counts as missing and is
        /// skipped.
        /// </summary>
        private static LuaFunction m_Fix_EndFlashEffect = null;public void EndFlashEffect(bool immediately = false)
        {
            
            if (m_Hook_EndFlashEffect != null)
            {
                m_Hook_EndFlashEffect.Call(this, immediately);
                return;
            }

            if (m_Fix_EndFlashEffect != null)
            {
                object[] _o = m_Fix_EndFlashEffect.Call(this, immediately);
            }

if (flashEffect)
            {
                flashEffect.EndFlash(immediately);
            }
        }

        private static LuaFunction m_Hook_EndEffects = null;
        /// <summary>
        /// Ends the flash and stops trail emission; the immediately flag is passed only to the
        /// flash.
        /// </summary>
        private static LuaFunction m_Fix_EndEffects = null;public void EndEffects(bool immediately = false)
        {
            
            if (m_Hook_EndEffects != null)
            {
                m_Hook_EndEffects.Call(this, immediately);
                return;
            }

            if (m_Fix_EndEffects != null)
            {
                object[] _o = m_Fix_EndEffects.Call(this, immediately);
            }

EndFlashEffect(immediately);
            ballEffectController.SetActiveSmoothTrailEmit(false);
        }

        /// <summary>
        /// Writes to the renderer only when the value changes, and skips a missing renderer.
        /// </summary>
        private void EnableMeshRenderer (bool value)
        {
            if (meshRenderer != null && meshRenderer.enabled != value)
            {
                meshRenderer.enabled = value;
            }
        }

        private static LuaFunction m_Hook_OnAnimEvent = null;
        /// <summary>
        /// Reacts to named animation events from the ball's animation; unknown names are ignored.
        /// </summary>
        private static LuaFunction m_Fix_OnAnimEvent = null;private void OnAnimEvent(string evt)
        {
            
            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(this, evt);
                return;
            }

            if (m_Fix_OnAnimEvent != null)
            {
                object[] _o = m_Fix_OnAnimEvent.Call(this, evt);
            }

switch (evt)
            {
                case "RimCollision":
                    // A rim hit ends slow motion by restoring timeScale 1 and clearing both the
                    // manual and slow-motion flags.
                    if (GameManager.Instance.isSlowMotionEnabled)
                    {
                        Time.timeScale = 1;
                        GameManager.Instance.manual = false;
                        GameManager.Instance.isSlowMotionEnabled = false;
                    }
                        
                    ballEffectController.SetActiveSmoothTrailEmit(false);
                    Sound.Play("rimhit", Stage.Instance.rimAudioSource);
                    // On a made shot the method stops here, so the last passer stays recorded;
                    // only a miss clears it and shows the shot helper.
                    if (state.goalIn) return;
                    SetLastPass(null);

                    // Chooses the helper code by shot kind: one for three-pointers, one for
                    // unmarked twos and one for marked twos.
                    if (state.threePoint)//3점짜리일 경우
                    {
                        GameManager.Instance.ui.plays.playHelper.Show(state.charID, UIPlayHelper.Category.Shoot, 101);
                    }
                    else if (!state.marked)//2점짜리인 경우인데 mark플래그가 false인 경우
                    {
                        GameManager.Instance.ui.plays.playHelper.Show(state.charID, UIPlayHelper.Category.Shoot, 300);
                    }
                    else
                    {
                        GameManager.Instance.ui.plays.playHelper.Show(state.charID, UIPlayHelper.Category.Shoot, 301);
                    }
                    break;
                case "Alleyoop":
                    FlashEffect();
                    break;
                case "Rebound":
                    FlashEffect();
                    break;
                case "BackboardCollision":
                    // The backboard clip follows the current state's threePoint flag.
                    string audioClipName = state.threePoint ? "backboard_far" : "backboard_near";
                    Sound.Play(audioClipName, audioSource);

                    break;
                case "GoalIn":
                    // Sets the scoreboard-change flag that ProcessPacket clears; outside observer
                    // mode Character.user must not be null here.
                    if (GameManager.Instance.m_bMyObserverMode)
                    {
                        CharacterManager.Instance.m_bMainObserverScoreboardChange = true;
                    }
                    else
                    {
                        Character.user.m_scoreboardChange = true;
                    }
                    ballEffectController.SetActiveSmoothTrailEmit(false);

                    // Three-pointers use the same base name with "_3point" appended.
                    string audioClipName2 = "swish";
                    if (state.threePoint) audioClipName2 += "_3point";

                    // 3포인트면 맞는 소리로.
                    Sound.Play(audioClipName2, Stage.Instance.netAudioSource);

                    Character character = Character.GetByID(state.charID);
                    // In single play only, a goal resets the shooter's four failure counters and
                    // advances its three success counters.
                    if (GameModeHelper.singlePlay && character != null)
                    {
                        CharacterStatistic statistic = character.stat;
                        statistic.dunkFailedCounter.Reset();
                        statistic.layupFailedCounter.Reset();
                        statistic.nomark2pointShotFailedCounter.Reset();
                        statistic.nomark3pointShotFailedCounter.Reset();

                        statistic.marked2pointShotSuccessCounter.Count();
                        statistic.marked3pointShotSuccessCounter.Count();
                        statistic.threepointShotSuccessCounter.Count();
                    }

                    break;
                // Hides the ball until DisappearEnd or the next Update transition shows it again.
                case "DisappearStart":
                    EnableMeshRenderer(false);
                    break;
                case "DisappearEnd":
                    EnableMeshRenderer(true);
                    break;
            }


        }

        private static LuaFunction m_Hook_IsLooseBall = null;
        /// <summary>
        /// Returns the value cached by the last Update instead of evaluating the state again.
        /// </summary>
        private static LuaFunction m_Fix_IsLooseBall = null;public bool IsLooseBall()
        {
            
            if (m_Hook_IsLooseBall != null)
            {
                return Convert.ToBoolean(m_Hook_IsLooseBall.Call(this)[0]);
            }

            if (m_Fix_IsLooseBall != null)
            {
                object[] _o = m_Fix_IsLooseBall.Call(this);
            }

return this.looseball;
        }

        private static LuaFunction m_Hook_IsLooseBall_1 = null;
        /// <summary>
        /// Evaluates the current state at an arbitrary time, using the cached flag as the previous
        /// value.
        /// </summary>
        private static LuaFunction m_Fix_IsLooseBall_1 = null;public bool IsLooseBall(float time)
        {
            
            if (m_Hook_IsLooseBall_1 != null)
            {
                return Convert.ToBoolean(m_Hook_IsLooseBall_1.Call(this, time)[0]);
            }

            if (m_Fix_IsLooseBall_1 != null)
            {
                object[] _o = m_Fix_IsLooseBall_1.Call(this, time);
            }

// Only the current state is consulted; queued states do not affect the answer.
return state.IsLooseBall(time, this.looseball);
        }

        /// <summary>
        /// Non-null only while the current state is OWNED and its charID resolves to a character.
        /// </summary>
        public Character owner
        {
            get
            {
                if (state.behaviour == BallBehaviour.ID.OWNED)
                {
                    return Character.GetByID(state.charID);
                }
                return null;
            }
        }
        
        /// <summary>
        /// Whoever the current state names, whatever the behaviour, so after a shot or pass it is
        /// the last holder.
        /// </summary>
        public Character lastOwner
        {
            get
            {
                return Character.GetByID(state.charID);
            }
        }

        /// <summary>
        /// The sender during a PASS, or the holder once OWNED, taken from the state's charID.
        /// </summary>
        public Character passSender
        {
            get
            {
                if (state.behaviour == BallBehaviour.ID.PASS || state.behaviour == BallBehaviour.ID.OWNED)
                {
                    return Character.GetByID(state.charID);
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the state's passReceiver id, and only during a PASS.
        /// </summary>
        public Character passReceiver
        {
            get
            {
                if (state.behaviour == BallBehaviour.ID.PASS)
                {
                    return Character.GetByID(state.passReceiver);
                }
                return null;
            }
        }

        private static LuaFunction m_Hook_IsOwner = null;
        /// <summary>
        /// True only if the ball is currently OWNED and the state's charID equals charID; queued
        /// states are ignored.
        /// </summary>
        private static LuaFunction m_Fix_IsOwner = null;public bool IsOwner(uint charID)
        {
            
            if (m_Hook_IsOwner != null)
            {
                return Convert.ToBoolean(m_Hook_IsOwner.Call(this, charID)[0]);
            }

            if (m_Fix_IsOwner != null)
            {
                object[] _o = m_Fix_IsOwner.Call(this, charID);
            }

if (state.behaviour == BallBehaviour.ID.OWNED && state.charID == charID)
            {
                return true;
            }
            return false;
        }

        private static LuaFunction m_Hook_PredictPosition = null;
        /// <summary>
        /// With isPhysics, asks predictPath for an offset relative to now: time 15.5 at local 15.0
        /// asks for 0.5. Otherwise it uses the state-based overload and discards the state it
        /// picks.
        /// </summary>
        private static LuaFunction m_Fix_PredictPosition = null;public Vector3 PredictPosition(float time, bool isPhysics = false)
        {
            
            if (m_Hook_PredictPosition != null)
            {
                return (Vector3)m_Hook_PredictPosition.Call(this, time, isPhysics)[0];
            }

            if (m_Fix_PredictPosition != null)
            {
                object[] _o = m_Fix_PredictPosition.Call(this, time, isPhysics);
            }

BallState _st = null;

            if( isPhysics )
            {
                return predictPath.GetPosition( time - GameTime.local );
            }

            return PredictPosition(time, ref _st);
        }

        private static LuaFunction m_Hook_PredictPosition_1 = null;
        /// <summary>
        /// Uses the first queued state's control when that state starts strictly before time and
        /// has a registered control; otherwise it uses the current state and curControl. States
        /// queued after the first are never considered. Example: current OWNED, next PASS at 10.2,
        /// query 10.5 gives the PASS control's position.
        /// </summary>
        private static LuaFunction m_Fix_PredictPosition_1 = null;public Vector3 PredictPosition(float time, ref BallState ballState)
        {
            
            if (m_Hook_PredictPosition_1 != null)
            {
                // The hook returns the position at index 0 and the chosen state at index 1; time
                // is passed, but not the incoming ballState.
                object[] _o1 = m_Hook_PredictPosition_1.Call(this, time);
                ballState = (BallState)_o1[1];
                return (Vector3)_o1[0];
            }

            if (m_Fix_PredictPosition_1 != null)
            {
                object[] _o = m_Fix_PredictPosition_1.Call(this, time);
            }

if (nextState != null && nextState.time < time && controls.ContainsKey(nextState.behaviour))
            {
                ballState = nextState;
                return controls[nextState.behaviour].GetPosition(nextState, time);

            }
            ballState = state;
            return curControl.GetPosition(state, time);
        }

        private static LuaFunction m_Hook_OnActionFailed = null;
        /// <summary>
        /// When a pass is current or queued, it rolls the ball back to an OWNED state if Find can
        /// locate one among the previous, current or queued states. That state is copied, stamped
        /// with the current time, the queue is emptied and the copy is applied at once; without
        /// one, nothing changes.
        /// </summary>
        private static LuaFunction m_Fix_OnActionFailed = null;public void OnActionFailed()
        {
            
            if (m_Hook_OnActionFailed != null)
            {
                m_Hook_OnActionFailed.Call(this);
                return;
            }

            if (m_Fix_OnActionFailed != null)
            {
                object[] _o = m_Fix_OnActionFailed.Call(this);
            }

//Pass Related
            bool isPassrelated = (state.behaviour == BallBehaviour.ID.PASS || (nextState != null && nextState.behaviour == BallBehaviour.ID.PASS));
            if (isPassrelated)
            {
                BallState ballState = new BallState();
                ballState = null;
                BallState tmpState = Find(BallBehaviour.ID.OWNED);
                if (tmpState != null)
                {
                    ballState = tmpState.DeepClone();
                }

                if (ballState != null)
                {
                    ballEffectController.Stop();
                    // The copy is stamped rather than the found state, which may still sit in the
                    // queue or be the previous state.
                    ballState.time = GameTime.local;
                    if (nextStates.Count > 0)
                    {
                        // Clearing the queue stops any queued pass or later state from overriding
                        // the rollback on the next Update.
                        nextStates.Clear();
                    }
                    ManualUpdate(ballState);
                }
            }
        }

        private static LuaFunction m_Hook_Reset = null;
        /// <summary>
        /// Reparents the ball under GameManager when that object exists and is active, then asks
        /// the host to reset the ball to pos at the current local time.
        /// </summary>
        private static LuaFunction m_Fix_Reset = null;public static void Reset(Vector3 pos)
        {
            
            if (m_Hook_Reset != null)
            {
                m_Hook_Reset.Call(pos);
                return;
            }

            if (m_Fix_Reset != null)
            {
                object[] _o = m_Fix_Reset.Call(pos);
            }

if (GameManager.Instance != null && GameManager.Instance.gameObject.activeSelf)
            {
                Singleton<Ball>.Instance.transform.SetParent(GameManager.Instance.transform);
            }
            
            HostController.Instance.host.ResetBallPosition(pos, GameTime.local);
        }

        /// <summary>
        /// One instance reused for every shoot request; each call overwrites its fields before
        /// sending it.
        /// </summary>
        private ShootReq ShootReq = new ShootReq();
        private static LuaFunction m_Hook_SendShootRequest = null;
        private static LuaFunction m_Fix_SendShootRequest = null;public void SendShootRequest(CharacterBehaviour.ID charBehavID, BallBehaviour.Type type, uint charID, float time, string animation, bool goalIn, float loseballTime, bool shootMarked, bool threePoint, Vector3 position, float cancelTime = 0f)
        {
            
            if (m_Hook_SendShootRequest != null)
            {
                m_Hook_SendShootRequest.Call(this, charBehavID, type, charID, time, animation, goalIn, loseballTime, shootMarked, threePoint, position, cancelTime);
                return;
            }

            if (m_Fix_SendShootRequest != null)
            {
                object[] _o = m_Fix_SendShootRequest.Call(this, charBehavID, type, charID, time, animation, goalIn, loseballTime, shootMarked, threePoint, position, cancelTime);
            }

if (GameModeHelper.singlePlay == false)
            {
                return;
            }

            ShootReq.charID = charID;
            ShootReq.time = time;
            ShootReq.animation = animation;
            ShootReq.characterBehaviour = charBehavID;
            ShootReq.type = type;
            ShootReq.marked = !Singleton<Ball>.Instance.nomark_shoot; //패스 노마크일 경우 sendrequest오기 전에 nomark =false 처리.
            // marked and passiveSkillId come from the singleton's skill fields, not from the
            // parameters.
            ShootReq.passiveSkillId = Singleton<Ball>.Instance.passiveSkillId;
            ShootReq.goalIn = goalIn;
            ShootReq.loseballTime = loseballTime;
            ShootReq.threePoint = threePoint;
            ShootReq.position = position;
            ShootReq.cancelTime = cancelTime;
            Messenger.Send<ShootReq>(11000u, ShootReq);
        }

        /// <summary>
        /// Reused across calls like ShootReq; each call overwrites its three fields.
        /// </summary>
        private OwnBallReq ownBallReq = new OwnBallReq();
        private static LuaFunction m_Hook_SendOwnBallRequest = null;
        /// <summary>
        /// Sends only in single play, like the other request builders except SendPassBallRequest.
        /// </summary>
        private static LuaFunction m_Fix_SendOwnBallRequest = null;public void SendOwnBallRequest(uint charID, float time, CharacterBehaviour.ID behaviourID)
        {
            
            if (m_Hook_SendOwnBallRequest != null)
            {
                m_Hook_SendOwnBallRequest.Call(this, charID, time, behaviourID);
                return;
            }

            if (m_Fix_SendOwnBallRequest != null)
            {
                object[] _o = m_Fix_SendOwnBallRequest.Call(this, charID, time, behaviourID);
            }

if (GameModeHelper.singlePlay == false)
            {
                return;
            }
            ownBallReq.charID = charID;
            ownBallReq.time = time;
            ownBallReq.charBehaviour = behaviourID;
            Messenger.Send<OwnBallReq>(11000u, ownBallReq);
        }

        private PhysicsBallReq physicsBallReq = new PhysicsBallReq();
        private static LuaFunction m_Hook_SendPhysicsBallRequest = null;
        /// <summary>
        /// Forwards to the overload with RANGE_SHOOT as the ball behaviour type.
        /// </summary>
        private static LuaFunction m_Fix_SendPhysicsBallRequest = null;public void SendPhysicsBallRequest(uint charID, float time, CharacterBehaviour.ID behaviourID, Vector3 position, Vector3 velocity)
        {
            
            if (m_Hook_SendPhysicsBallRequest != null)
            {
                m_Hook_SendPhysicsBallRequest.Call(this, charID, time, behaviourID, position, velocity);
                return;
            }

            if (m_Fix_SendPhysicsBallRequest != null)
            {
                object[] _o = m_Fix_SendPhysicsBallRequest.Call(this, charID, time, behaviourID, position, velocity);
            }

SendPhysicsBallRequest(charID, time, behaviourID, position, velocity, BallBehaviour.Type.RANGE_SHOOT);
        }

        private static LuaFunction m_Hook_SendPhysicsBallRequest_1 = null;
        /// <summary>
        /// Single play only; it fills the shared physicsBallReq and sends it with id 11000u.
        /// </summary>
        private static LuaFunction m_Fix_SendPhysicsBallRequest_1 = null;public void SendPhysicsBallRequest(uint charID, float time, CharacterBehaviour.ID behaviourID, Vector3 position, Vector3 velocity, BallBehaviour.Type ballBehaviourType)
        {
            
            if (m_Hook_SendPhysicsBallRequest_1 != null)
            {
                m_Hook_SendPhysicsBallRequest_1.Call(this, charID, time, behaviourID, position, velocity, ballBehaviourType);
                return;
            }

            if (m_Fix_SendPhysicsBallRequest_1 != null)
            {
                object[] _o = m_Fix_SendPhysicsBallRequest_1.Call(this, charID, time, behaviourID, position, velocity, ballBehaviourType);
            }

if (GameModeHelper.singlePlay == false)
            {
                return;
            }

            physicsBallReq.charID = charID;
            physicsBallReq.time = time;
            physicsBallReq.charBehaviour = behaviourID;
            physicsBallReq.velocity = velocity;
            physicsBallReq.position = position;
            physicsBallReq.ballBehaviourType = ballBehaviourType;

            Messenger.Send<PhysicsBallReq>(11000u, physicsBallReq);
        }



        /// <summary>
        /// Reused for every pass request.
        /// </summary>
        private PassBallReq passBallReq = new PassBallReq();
        private static LuaFunction m_Hook_SendPassBallRequest = null;
        /// <summary>
        /// Has no single-play check, so it fills and sends the request in every game mode.
        /// </summary>
        private static LuaFunction m_Fix_SendPassBallRequest = null;public void SendPassBallRequest (uint charID, uint receiverID, Vector3 startPosition, float startTime, string animation, BallBehaviour.PassType passType, bool isLongPass
              , CharacterBehaviour.ID id = CharacterBehaviour.ID.Pass, bool nicePass = false, float nicePassPercent = 0, float nicePassDuration = 0)
        {
            
            if (m_Hook_SendPassBallRequest != null)
            {
                m_Hook_SendPassBallRequest.Call(this, charID, receiverID, startPosition, startTime, animation, passType, isLongPass, id, nicePass, nicePassPercent, nicePassDuration);
                return;
            }

            if (m_Fix_SendPassBallRequest != null)
            {
                object[] _o = m_Fix_SendPassBallRequest.Call(this, charID, receiverID, startPosition, startTime, animation, passType, isLongPass, id, nicePass, nicePassPercent, nicePassDuration);
            }


passBallReq.sender = charID;
            passBallReq.receiver = receiverID;
            passBallReq.startPosition = startPosition;
            passBallReq.startTime = startTime;
            passBallReq.animation = animation;
            passBallReq.passType = passType;
            passBallReq.isLongPass = isLongPass;
            passBallReq.behaviour = id;
            passBallReq.nicePass = nicePass;
            passBallReq.nicePassPercent = nicePassPercent;
            passBallReq.nicePassDuration = nicePassDuration;


            Messenger.Send<PassBallReq>(11000u, passBallReq);
        }

        private static LuaFunction m_Hook_InterceptCooldownTime = null;
        /// <summary>
        /// Applies only when the current state was produced by an Intercept: every character on the
        /// intercepter's team, the intercepter included, gets a cooldown.
        /// </summary>
        private static LuaFunction m_Fix_InterceptCooldownTime = null;public void InterceptCooldownTime()
        {
            
            if (m_Hook_InterceptCooldownTime != null)
            {
                m_Hook_InterceptCooldownTime.Call(this);
                return;
            }

            if (m_Fix_InterceptCooldownTime != null)
            {
                object[] _o = m_Fix_InterceptCooldownTime.Call(this);
            }

if (state.charBehaviour == CharacterBehaviour.ID.Intercept)
            {
                Character charInterCept = Character.GetByID(state.passintercepter);
                // The intercepter is resolved from the state's passintercepter id, and that
                // character's team selects whom to put on cooldown.
                List<Character> teamList = Character.GetAllByTeam(charInterCept.team);
                for (int i = 0; i < teamList.Count; i++)
                {
                    teamList[i].skill.cooldownTime.Activate(8); // 팀 내 스틸 시도에 대한 쿨타임으로 8초 쿨타임을 줌..((기획안에 8초 -. 팀 기준.. 이건 개인 기준..
                }
            }
        }
    }
}
