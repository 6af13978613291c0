/*
 * Runs one match scene from loading to exit and routes server game states to the rest of the game.
 * Awake reads the animation clip CSV into AnimDataList and puts the scene into its idle setup.
 * Start is a coroutine that works through network, replay, stage, animation, cinematic, behaviour
 * and effect setup, reporting progress 0, 15, 30, 55 and 80 as it goes. The first CharacterInfos
 * packet completes loading and sends the ready packet. Each later GameState packet switches the
 * single enabled GameBehaviour and is passed on to the camera, character, replay, analyzer,
 * cheerleader and AI managers. Most methods first check a Lua Hook/Fix pair, which can replace the
 * C# body or run before it.
 */
#define RECORD_PROFILE

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;
using System;
using System.IO;


namespace FB
{
    /// <summary>
    /// Singleton&lt;GameManager&gt; provides the instance this file reaches as GameManager.Instance
    /// and Singleton&lt;GameManager&gt;.Instance. OnDestroy calls the base class's OnDestroy before
    /// raising its Lua event.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        // lua override variables
        private static LuaFunction m_Hook_ForceMainMenu  = null;
        /// <summary>
        /// Each method that checks these fields uses one Hook/Fix pair. A non-null Hook runs in Lua
        /// instead of the C# body, and any return value comes from the first Lua result. A non-null
        /// Fix runs first and the C# body then continues. All of them start null, so the C# bodies
        /// run until something assigns a LuaFunction.
        /// </summary>
        private static LuaFunction m_Fix_ForceMainMenu  = null;
        private static LuaFunction m_Hook_stringTouint = null;
        private static LuaFunction m_Fix_stringTouint = null;
        private static LuaFunction m_Hook_GetAnimationDataByString = null;
        private static LuaFunction m_Fix_GetAnimationDataByString = null;
        private static LuaFunction m_Hook_GetAnimationDataByID = null;
        private static LuaFunction m_Fix_GetAnimationDataByID = null;
        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake = null;
        private static LuaFunction m_Hook_OnUserReady2Play = null;
        private static LuaFunction m_Fix_OnUserReady2Play = null;
        private static LuaFunction m_Hook_ObserverLoad = null;
        private static LuaFunction m_Fix_ObserverLoad = null;
        private static LuaFunction m_Hook_StartInGame = null;
        private static LuaFunction m_Fix_StartInGame = null;
        private static LuaFunction m_Hook_OnUserRejoinDone = null;
        private static LuaFunction m_Fix_OnUserRejoinDone = null;
        private static LuaFunction m_Hook_OnClientIsLoadingOnPlaying = null;
        private static LuaFunction m_Fix_OnClientIsLoadingOnPlaying = null;
        private static LuaFunction m_Hook_OnScoreChanged = null;
        private static LuaFunction m_Fix_OnScoreChanged = null;
        private static LuaFunction m_Hook_Start = null;
        private static LuaFunction m_Fix_Start = null;
        private static LuaFunction m_Hook_CheckRefreshState = null;
        private static LuaFunction m_Fix_CheckRefreshState = null;
        private static LuaFunction m_Hook_OnApplicationPause = null;
        private static LuaFunction m_Fix_OnApplicationPause = null;
        private static LuaFunction m_Hook_ShowReturnToGameDialogue = null;
        private static LuaFunction m_Fix_ShowReturnToGameDialogue = null;
        private static LuaFunction m_Hook_Update = null;
        private static LuaFunction m_Fix_Update = null;
        private static LuaFunction m_Hook_FixedUpdate = null;
        private static LuaFunction m_Fix_FixedUpdate = null;
        private static LuaFunction m_Hook_HandleGameLoadState = null;
        private static LuaFunction m_Fix_HandleGameLoadState = null;
        private static LuaFunction m_Hook_IsLoadStart = null;
        private static LuaFunction m_Fix_IsLoadStart = null;
        private static LuaFunction m_Hook_IsLoadComplete = null;
        private static LuaFunction m_Fix_IsLoadComplete = null;
        private static LuaFunction m_Hook_HandleCharacterInfos = null;
        private static LuaFunction m_Fix_HandleCharacterInfos = null;
        private static LuaFunction m_Hook__HandleCharacterInfos = null;
        private static LuaFunction m_Fix__HandleCharacterInfos = null;
        private static LuaFunction m_Hook_HandleGameState = null;
        private static LuaFunction m_Fix_HandleGameState = null;
        private static LuaFunction m_Hook_HandleGameStateCoroutine = null;
        private static LuaFunction m_Fix_HandleGameStateCoroutine = null;
        private static LuaFunction m_Hook_YieldByGameBehaviour = null;
        private static LuaFunction m_Fix_YieldByGameBehaviour = null;
        private static LuaFunction m_Hook_OnRoundReady = null;
        private static LuaFunction m_Fix_OnRoundReady = null;
        private static LuaFunction m_Hook_ClearWhenRoundReady = null;
        private static LuaFunction m_Fix_ClearWhenRoundReady = null;
        private static LuaFunction m_Hook_ManualUpdate = null;
        private static LuaFunction m_Fix_ManualUpdate = null;
        private static LuaFunction m_Hook_HandleFreezeUser = null;
        private static LuaFunction m_Fix_HandleFreezeUser = null;
        private static LuaFunction m_Hook_SingltonObjectInitialized = null;
        private static LuaFunction m_Fix_SingltonObjectInitialized = null;
        private static LuaFunction m_Hook_SendLoadingCompletePacket = null;
        private static LuaFunction m_Fix_SendLoadingCompletePacket = null;
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize = null;
        private static LuaFunction m_Hook_SetReplay = null;
        private static LuaFunction m_Fix_SetReplay = null;
        private static LuaFunction m_Hook_SetNetwork = null;
        private static LuaFunction m_Fix_SetNetwork = null;
        private static LuaFunction m_Hook_OnGameEnd = null;
        private static LuaFunction m_Fix_OnGameEnd = null;
        private static LuaFunction m_Hook_SetStage = null;
        private static LuaFunction m_Fix_SetStage = null;
        private static LuaFunction m_Hook_SetBasicTraining = null;
        private static LuaFunction m_Fix_SetBasicTraining = null;
        private static LuaFunction m_Hook_SetTutorial = null;
        private static LuaFunction m_Fix_SetTutorial = null;
        private static LuaFunction m_Hook_SetTraining = null;
        private static LuaFunction m_Fix_SetTraining = null;
        private static LuaFunction m_Hook_OnDestroy = null;
        private static LuaFunction m_Fix_OnDestroy = null;

        /// <summary>
        /// Holds clip data keyed by clip id. ParseAnimationClipID refills it and makes sure key 0
        /// exists, because both lookup methods return entry 0 when nothing matches.
        /// </summary>
        public Dictionary<uint, AnimationData> AnimDataList = new Dictionary<uint, AnimationData>();

        /// <summary>
        /// Filled by Initialize from child components, inactive ones included. Start initializes
        /// them in array order, and GetBehaviour searches them linearly.
        /// </summary>
        private GameBehaviour[] gameBehaviours;
        /// <summary>
        /// The one behaviour UpdateCurrentBehaviour keeps enabled. The others stay disabled after
        /// Initialize.
        /// </summary>
        private GameBehaviour current;
        /// <summary>
        /// Holds the OnEnableCoroutine started on current. It is stopped on that same behaviour
        /// before another one is enabled.
        /// </summary>
        private Coroutine currentEnableCoroutine;
        /// <summary>
        /// Start sets NetworkEstablished, and HandleGameLoadState moves the value to Loading or
        /// Complete. Update compares its numeric value with Loading, so the order of the enum
        /// members matters here.
        /// </summary>
        private GameLoadingState loadState;

        public GameManager() : base()
        {
        }
        
        /// <summary>
        /// True only after Start finds a host controller, or after HandleGameLoadState sees every
        /// peer at 100.
        /// </summary>
        public bool isLoaded
        {
            get { return loadState == GameLoadingState.Complete; }
        }
        
        /// <summary>
        /// Reads the current state set by HandleGameStateCoroutine or ManualUpdate. It is true only
        /// for BallClear and Playing.
        /// </summary>
        public bool isDuringGame
        {
            get { return (state.behaviour == GameBehaviour.ID.BallClear || state.behaviour == GameBehaviour.ID.Playing); }
        }
        
        // Singleton
        public GameEffect effect { get { return _effect; } }
        /// <summary>
        /// Adds an AnimationContainer the first time it is read while the field is null. Awake does
        /// the same, so both paths cache a single component.
        /// </summary>
        public AnimationContainer animationContainer
        {
            get
            {
                if (_animationContainer == null)
                {
                    _animationContainer = gameObject.AddComponent<AnimationContainer>();
                }

                return _animationContainer;
            }
        }
        public GameAnalyzer analyzer { get { return _analyzer; } }
        public ChatHandler chatHandler { get { return _chatHandler; } }
        public TutorialManager tutorialManager { get { return _tutorialManager; } }
        public TrainingManager trainingManager { get { return _trainingManager; } }
        public BasicTrainingManager basicTrainingManager { get { return _basicTrainingManager; } }
        /// <summary>
        /// Uses GetComponent, not AddComponent, so the value stays null if the object has no
        /// CheerLeaderManager. Each read then tries the lookup again.
        /// </summary>
        public CheerLeaderManager cheerLeaderManager
        {
            get
            {
                if(null == _cheerLeaderManager)
                {
                    _cheerLeaderManager = GetComponent<CheerLeaderManager>();
                }
                return _cheerLeaderManager;
            }
        }

        //
        // Public Method
        //

        public static void ForceMainMenu()
        {
            // Static, so it can be called without an instance reference. The C# body marks the
            // game as quitting, then sends a LogOut for this peer on channel 0 with reason code 2,
            // and then forces a garbage collection.
            if (m_Hook_ForceMainMenu != null)
            {
                m_Hook_ForceMainMenu.Call();
                return;
            }
            else if (m_Fix_ForceMainMenu != null)
            {
                m_Fix_ForceMainMenu.Call();
            }

            GameManager.Instance.onQuitGame = true;

            var value = new LogOut();
            value.clientId = Message.Channel.peerID;
            value.reason = 2;
            Messenger.Send(0u, value);

            System.GC.Collect();
        }

        /// <summary>
        /// A failed TryParse leaves 0. An empty, null, non-numeric, negative or larger-than-uint
        /// string therefore gives 0. For example, "42" gives 42, and both "abc" and "-1" give 0. A
        /// Hook result is converted with Convert.ToUInt32.
        /// </summary>
        public static uint stringTouint(string str)
        {
            if (m_Hook_stringTouint != null)
            {
                var _ret_ = m_Hook_stringTouint.Call(str);
                return Convert.ToUInt32(_ret_[0]);
            }
            else if (m_Fix_stringTouint != null)
            {
                m_Fix_stringTouint.Call(str);
            }

            uint index = 0;
            uint.TryParse(str, out index);

            return index;
        }
        
        /// <summary>
        /// Scans every entry and compares the clip name exactly, so the match is case-sensitive. It
        /// returns the first match in dictionary enumeration order, or entry 0 on a miss. The
        /// empty-table check only logs and does not return.
        /// </summary>
        public AnimationData GetAnimationDataByString(string strAnim)
        {
            if (m_Hook_GetAnimationDataByString != null)
            {
                var _ret_ = m_Hook_GetAnimationDataByString.Call(this, strAnim);
                return _ret_[0] as AnimationData;
            }
            else if (m_Fix_GetAnimationDataByString != null)
            {
                m_Fix_GetAnimationDataByString.Call(this, strAnim);
            }

            if (AnimDataList.Count == 0)
            { 
                // Error
                FBDebug.Log("GetAnimationDataByString : Animation Data Error");
            }

            foreach (var it in AnimDataList)
            {
                uint nAnimID = it.Value.m_uClipID;
                string strClipName = it.Value.m_StrClipName;
                // Entries with clip id 0 are skipped, so the fallback entry is never returned as a
                // name match. For example, asking for a name stored under id 12 returns
                // AnimDataList[12].
                if (nAnimID > 0 && strClipName == strAnim && AnimDataList.ContainsKey(nAnimID))
                {
                    return AnimDataList[nAnimID];
                }
            }

            return AnimDataList[0];
        }

        /// <summary>
        /// A direct dictionary lookup. An id missing from the table, such as 9999 when only 1 to
        /// 300 were parsed, returns the default entry under key 0.
        /// </summary>
        public AnimationData GetAnimationDataByID(uint nAnimID)
        {
            if (m_Hook_GetAnimationDataByID != null)
            {
                var _ret_ = m_Hook_GetAnimationDataByID.Call(this, nAnimID);
                return _ret_[0] as AnimationData;
            }
            else if (m_Fix_GetAnimationDataByID != null)
            {
                m_Fix_GetAnimationDataByID.Call(this, nAnimID);
            }

            if (AnimDataList.Count == 0)
            {
                // Error
                FBDebug.Log("GetAnimationDataByID : Animation Data Error");
            }

            if (AnimDataList.ContainsKey(nAnimID))
            {
                return AnimDataList[nAnimID];
            }

            return AnimDataList[0];
        }

        /// <summary>
        /// Expects a header row, then data rows with the id in column 0 and the clip name in column
        /// 1. Every data row read needs at least two columns. Ids go through stringTouint, so a
        /// non-numeric id becomes key 0. For example, rows "1,Idle", "1,Run", "x,Walk" keep 1 as
        /// Idle, drop Run, and store Walk under 0.
        /// </summary>
        public void ParseAnimationClipID(CsvFile.CsvFileReader reader)
        {
            AnimDataList.Clear();

            var row = new List<String>();

            // Reads and discards the header row before the loop.
            reader.ReadRow(row);

            while (reader.ReadRow(row))
            {
                // A row with an empty first column ends parsing, so any rows after it are ignored.
                if (row[0].Length == 0)
                {
                    break;
                }

                uint id = stringTouint(row[0]);

                // For a repeated id, the first row wins and later rows are skipped.
                if (AnimDataList.ContainsKey(id))
                {
                    continue;
                }

                AnimationData data = new AnimationData();

                // ID is unique id
                data.m_uClipID = id;

                data.m_StrClipName = row[1];

                AnimDataList.Add(id, data);
            }

            // Key 0 gets a default AnimationData only when no row supplied it. This keeps the
            // fallback lookups in both GetAnimationData methods on an existing key.
            if (!AnimDataList.ContainsKey(0))
            {
                AnimationData data = new AnimationData();
                AnimDataList.Add(0, data);
            }
        }

        /// <summary>
        /// The setup order matters. The cheerleader component is cached, the UI is initialized, the
        /// animation container exists before the clip table is parsed, and the table is filled
        /// before Initialize resets the scene objects. Any existing SoundManager is then
        /// uninitialized, and Start later reloads its sounds.
        /// </summary>
        void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }
            else if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(this);
            }

            if (null == _cheerLeaderManager)
            {
                _cheerLeaderManager = GetComponent<CheerLeaderManager>();
            }

            ui.Initialize();

            if (_animationContainer == null)
            {
                _animationContainer = gameObject.AddComponent<AnimationContainer>();
            }

            // Animation clip table
            TextAsset clipTable = AssetBundleLoader.LoadTextAsset("assets/fbgame/res/tables/", "characteranimationclips.csv");
            MemoryStream stream = new MemoryStream(clipTable.bytes);
            stream.Seek(0, SeekOrigin.Begin);

            // Disposing the reader at the end of the using block closes it before the stream
            // itself is closed below.
            using (var reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
            {
                ParseAnimationClipID(reader);
            }

            stream.Close();

            // Sets time scale to 1, collects the behaviours, and deactivates the character manager
            // and the ball. Start reactivates the ball after the stage loads.
            Initialize();

            if (Singleton<SoundManager>.Instance != null)
            {
                Singleton<SoundManager>.Instance.Uninitialize();
            }
        }

        /// <summary>
        /// Replaced as a whole by the list from the first CharacterInfos packet handled in
        /// _HandleCharacterInfos.
        /// </summary>
        public List<CharacterInfo> characterInfos = new List<CharacterInfo>();
        public Vector3 BaseBallPositon = new Vector3(0,0.12f,8.15f);

        /// <summary>
        /// isFeverZoneEnabled is overwritten in Initialize from
        /// GlobalConfigureManager.SHOW_BURST_SKILL_AREA, and isExtraGame is reset to false there,
        /// so Inspector values for these two do not survive Awake.
        /// </summary>
        [HeaderAttribute("Option")]
        public bool isBallAnimationGrouped;
        public bool isFeverZoneEnabled;
        public bool isExtraGame;
        public bool isFeverGauge;

        // Definitions
        [System.NonSerialized]
        public GameState state = new GameState();
        /// <summary>
        /// Update calls SynchronizeServerTime every frame in multiplayer once loading has begun and
        /// the messenger is connected. HandleGameState toggles its bad-network display.
        /// </summary>
        public GameTimeSynchronizer gameTimeSynchronizer = new GameTimeSynchronizer();

        // Singletons
        private GameEffect _effect;
        private AnimationContainer _animationContainer;
        /// <summary>
        /// Created with the object and initialized in _HandleCharacterInfos with every character.
        /// HandleGameState can seed team scores into it.
        /// </summary>
        private GameAnalyzer _analyzer = new GameAnalyzer();
        /// <summary>
        /// Initialized in Start after the network step, with the lobby's game mode and this
        /// manager.
        /// </summary>
        private ChatHandler _chatHandler = new ChatHandler();

        // Controllers
        public NPCController npcController;
        /// <summary>
        /// Start waits on its Initialize before the camera manager and MatchSettings are set up.
        /// </summary>
        public CinematicController cinematic;
        public PacketHandler packetHandler;

        // UI
        public UIGame ui;
        public Transform uiParent;
        public Transform uiCharacterRoot;
        public GameObject uiCharacterOriginal;
        public Camera ArcadeCamera;

        // Debug
        public DebugManager debug;

        // Tutorial
        private TutorialManager _tutorialManager;
        /// <summary>
        /// These three managers stay null until SetBasicTraining, SetTutorial or SetTraining loads
        /// its additive scene and finds the component there.
        /// </summary>
        private TrainingManager _trainingManager;
        private BasicTrainingManager _basicTrainingManager;
        private CheerLeaderManager _cheerLeaderManager;

        // Private Variables
        private bool isMemoryChecked;                   // 메모리 부족 체크해본 적 있는지 체크

        /// <summary>
        /// Set by HandleGameStateCoroutine when a GoalIn, ExtraTimeAttack or MatchResult state
        /// arrives while Time.timeScale is below 1. While it is true, the replay manager is given
        /// the saved slow-motion state.
        /// </summary>
        [HideInInspector]
        public bool isSlowMotionEnabled = false;

        public bool IsBuzzerBeater = false;
        /// <summary>
        /// Set by ForceMainMenu and cleared at the start of Start.
        /// </summary>
        public bool onQuitGame = false;

        /// <summary>
        /// The last progress sent by SendLoadingCompletePacket. The OnConnected handler resends it,
        /// and Update copies it into m_LastConnectLoadingRate when the connection drops.
        /// </summary>
        public uint m_LastResourceLoadingRate = 0;
        /// <summary>
        /// Lets _HandleCharacterInfos act only on the first CharacterInfos packet after Start
        /// clears it. Later packets are ignored.
        /// </summary>
        public bool m_bRecieveCharacterInfo = false;

        public bool m_bLoadedAll = false;
        /// <summary>
        /// True while Start runs its loading steps. It is cleared only when Start reaches its end,
        /// so an early exit after a failed replay load leaves it true.
        /// </summary>
        public bool m_bOnResourceLoad = false;

        /// <summary>
        /// 0 means no return-to-game dialogue is pending. OnApplicationPause sets it to
        /// GameTime.local when an observer resumes, and Update resets it to 0 when it hides the
        /// dialogue.
        /// </summary>
        public float m_fStartReturntoGameTime = 0.0f;

        /// <summary>
        /// Update requires this to be less than one second behind GameTime.local before it closes
        /// the return-to-game dialogue.
        /// </summary>
        public float m_fLastPacketReceiveTime = 0.0f;
        /// <summary>
        /// HandleGameStateCoroutine clears this as soon as a state other than AttackReady arrives.
        /// </summary>
        public bool m_bReset = false;

        public bool m_bPausedGame = false;
        /// <summary>
        /// Set by OnUserRejoinDone for observers. ObserverLoad needs it, together with
        /// m_bMyObserverMode, before it starts the game view.
        /// </summary>
        public bool m_bReadyObserverGame = false;
        /// <summary>
        /// Keeps ObserverLoad from calling StartInGame more than once while it stays true.
        /// </summary>
        public bool m_bStartObserverGame = false;
        /// <summary>
        /// Update sets this whenever the current behaviour is MatchResult.
        /// </summary>
        public bool m_bEndObserverGame = false;
        public bool m_bMyObserverMode = false;

        /// <summary>
        /// Set by OnClientIsLoadingOnPlaying. Like observer mode, it lets HandleGameState seed
        /// analyzer scores from a MatchWaiting state.
        /// </summary>
        public bool m_bIsReconnection = false;

        public bool IsGameReconnected = false;
        public bool IsGameReconnectedFromBegin = false;
        public bool IsPlayhighlightRunning = false;

        /// <summary>
        /// Values at or below 0, including this initial -1000, mean no rate is recorded yet. Update
        /// copies the last loading rate on a disconnect. For example, dropping at 30 percent stores
        /// 30, and later drops leave it at 30.
        /// </summary>
        public int m_LastConnectLoadingRate = -1000;

        public float m_fObserverDelayTime = 0.5f;

        public bool m_bFirstScore = true;

        /// <summary>
        /// Start sets this to true only in single play. Otherwise it stays false until
        /// OnUserReady2Play runs.
        /// </summary>
        public bool IsReady2Play = true;

        /// <summary>
        /// Start sets Loading, and _HandleCharacterInfos sets Playing when it sends the ready
        /// packet. The OnConnected handler resends ready only in the Playing state.
        /// </summary>
        public ConnectionState m_nConnectState = ConnectionState.None;

        public delegate void StateChangedDelegate(GameState characterState);
        public StateChangedDelegate stateChangedDelegate;

        /// <summary>
        /// Set by HandleFreezeUser from the server's freeze flag.
        /// </summary>
        public bool freezing = false;
        /// <summary>
        /// Turned on together with slow motion. It lets ManualUpdate apply states and stops
        /// HandleGameStateCoroutine from moving GameTime.local forward.
        /// </summary>
        public bool manual = false;

        public void OnUserReady2Play()
        {
            if (m_Hook_OnUserReady2Play != null)
            {
                m_Hook_OnUserReady2Play.Call(this);
                return;
            }
            else if (m_Fix_OnUserReady2Play != null)
            {
                m_Fix_OnUserReady2Play.Call(this);
            }

            this.IsReady2Play = true;
        }

        /// <summary>
        /// Needs observer mode plus the ready flag set by OnUserRejoinDone. The start flag then
        /// makes the first qualifying call run StartInGame and later calls do nothing.
        /// </summary>
        public void ObserverLoad()
        {
            if (m_Hook_ObserverLoad != null)
            {
                m_Hook_ObserverLoad.Call(this);
                return;
            }
            else if (m_Fix_ObserverLoad != null)
            {
                m_Fix_ObserverLoad.Call(this);
            }

            if (m_bMyObserverMode && m_bReadyObserverGame)
            {
                if (!m_bStartObserverGame)
                {
                    m_bStartObserverGame = true;
                    m_bEndObserverGame = false;
                    this.StartInGame();
                }
            }
        }

        /// <summary>
        /// Hides the loading UI, sets up NPCs, resets every character's name tag, builds the team
        /// UI and starts the background music. It also flags the game as reconnected.
        /// </summary>
        public void StartInGame()
        {
            if (m_Hook_StartInGame != null)
            {
                m_Hook_StartInGame.Call(this);
                return;
            }
            else if (m_Fix_StartInGame != null)
            {
                m_Fix_StartInGame.Call(this);
            }

            IsGameReconnected = true;
            ui.SetLoadingUI(false);
            npcController.SetUp();

            var list = Character.GetAll();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ui.nametag.ResetNameTag();
            }

            ui.SetupTeamUI(false);

            Sound.PlayBGM();
        }

        /// <summary>
        /// 중간에 난입했을 때 StartInGame으로 호출되게 하여주세요.
        /// </summary>
        public void OnUserRejoinDone()
        {
            // Observers only mark themselves ready here and wait for ObserverLoad to start the
            // game view. Players start at once. In both cases the arcade camera movement is reset
            // if it exists.
            if (m_Hook_OnUserRejoinDone != null)
            {
                m_Hook_OnUserRejoinDone.Call(this);
                return;
            }
            else if (m_Fix_OnUserRejoinDone != null)
            {
                m_Fix_OnUserRejoinDone.Call(this);
            }

            if (Singleton<GameManager>.Instance.m_bMyObserverMode == true)
            {
                m_bReadyObserverGame = true;
            }
            else
            {
                StartInGame();
            }

            if (ArcadeTargetInfo.cameraMovement != null)
            {
                ArcadeTargetInfo.cameraMovement.Reset();
            }
        }

        /// <summary>
        /// 중간에 로딩창 보여야 한다고 서버에서 패킷 날라올 경우..
        /// </summary>
        public void OnClientIsLoadingOnPlaying()
        {
            // Marks both reconnection flags. m_bIsReconnection then lets HandleGameState take
            // scores from MatchWaiting states.
            if (m_Hook_OnClientIsLoadingOnPlaying != null)
            {
                m_Hook_OnClientIsLoadingOnPlaying.Call(this);
                return;
            }
            else if (m_Fix_OnClientIsLoadingOnPlaying != null)
            {
                m_Fix_OnClientIsLoadingOnPlaying.Call(this);
            }

            IsGameReconnectedFromBegin = true;
        
            m_bIsReconnection = true;
        }

        /// <summary>
        /// Does nothing outside the main mode. Observers update only the observer UI. Players
        /// refresh the score popup once the bulletin board is initialized, and always refresh the
        /// present-condition UI.
        /// </summary>
        public void OnScoreChanged()
        {
            if (m_Hook_OnScoreChanged != null)
            {
                m_Hook_OnScoreChanged.Call(this);
                return;
            }
            else if (m_Fix_OnScoreChanged != null)
            {
                m_Fix_OnScoreChanged.Call(this);
            }
            if (GameModeHelper.isNotMainMode)
            {
                return;
            }

            if (Singleton<GameManager>.Instance.m_bMyObserverMode == true)
            {
                Singleton<GameManager>.Instance.ui.observer.OnScoreChanged();
                return;
            }

            if(Singleton<GameManager>.Instance.ui.commons.bulletinBoard.isInitialized)
            {
                Singleton<GameManager>.Instance.ui.commons.bulletinBoard.popUpScore.OnScoreChanged();
            }
            Singleton<GameManager>.Instance.ui.commons.presentCondition.ui.UpdateCondition();
        }

        /// <summary>
        /// Each step waits for the one before it, and progress is reported at fixed points. Sounds
        /// load first, then the network connection (0), the wait for the server's Loading state
        /// (15), replay setup, the stage scene (30), animations, the cinematic, the camera and
        /// match settings (55), each behaviour and the effects (80). 100 is sent later from
        /// _HandleCharacterInfos.
        /// </summary>
        IEnumerator Start()
        {
            if (m_Hook_Start != null)
            {
                m_Hook_Start.Call(this);
                yield break;
            }
            else if (m_Fix_Start != null)
            {
                m_Fix_Start.Call(this);
            }

            // Readiness
            if (GameModeHelper.singlePlay)
            {
                this.IsReady2Play = true;
            }
            else
            {
                this.IsReady2Play = false;
            }

            onQuitGame = false;
            m_bLoadedAll = false;
            m_bRecieveCharacterInfo = false;

            m_bOnResourceLoad = true;
            m_nConnectState = ConnectionState.Loading;
            IsPlayhighlightRunning = false;

            FBProfiler.BeginDiagnosticsCodeTime();

            Singleton<SoundManager>.Instance.UnloadETCSounds();
            yield return Singleton<SoundManager>.Instance.InitializeETC();

            Singleton<SoundManager>.Instance.Loading_Sound("Loading");

            yield return StartCoroutine(SetNetwork());              // Waiting for connection with game server
            loadState = GameLoadingState.NetworkEstablished;

            SendLoadingCompletePacket(0);   // Send loading status 0%
            // In multiplayer this loop holds until a LoadingStates packet reaches
            // HandleGameLoadState and sets loadState to Loading. Single play skips it.
            while (!GameModeHelper.singlePlay && loadState != GameLoadingState.Loading)
            {
                yield return null;
            }
            SendLoadingCompletePacket(15);

            ui.loading.UpdateInfo("Network Setting Complete");
            chatHandler.Initialize(FBLobby2Game.Instance.gameMode, this);

            GameTime.ResetAcumulateTimes();

            // When the replay file cannot be loaded, the game quits through the UI and the
            // remaining loading steps are skipped.
            if (!SetReplay())          // It also checks whether RP is on or not
            {
                ui.OnReplayQuitGame();
                yield break;
            }

            yield return StartCoroutine(SetStage());                // Waiting for loading stage file
            SendLoadingCompletePacket(30);
            // The ball was deactivated in Initialize. It is switched on only after the stage scene
            // exists.
            Singleton<Ball>.Instance.gameObject.SetActive(true);

            yield return StartCoroutine(
                animationContainer.Initialization(FBLobby2Game.Instance)); // + Waiting for animation clip instantiation

            yield return cinematic.Initialize();
            Singleton<CameraManager>.Instance.Initialize();
            MatchSettings.Instance.Init();

            SendLoadingCompletePacket(55);

            // initialize states
            for (int i = 0; i < gameBehaviours.Length; i++)
            {
                yield return StartCoroutine(gameBehaviours[i].Initialize());
            }

            ui.loading.UpdateInfo("Game Behaviours Loading Complete");

            // Initialize singleton affiliations
            _effect = new GameEffect();
            _effect.Initialize();

            SendLoadingCompletePacket(80); 
            // Only a present host marks loading complete here. Without one, loadState reaches
            // Complete only through HandleGameLoadState.
            if (HostController.Instance != null && HostController.Instance.host != null)
            {
                HostController.Instance.host.OnResoureLoaded();
                loadState = GameLoadingState.Complete;
            }

            m_bOnResourceLoad = false;
        }

        /// <summary>
        /// Returns true as soon as any non-null character is moving, and false for an empty list.
        /// Update uses this to decide whether the return-to-game dialogue can close.
        /// </summary>
        bool CheckRefreshState()
        {
            if (m_Hook_CheckRefreshState != null)
            {
                var _ret_ = m_Hook_CheckRefreshState.Call(this);
                return Convert.ToBoolean(_ret_[0]);
            }
            else if (m_Fix_CheckRefreshState != null)
            {
                m_Fix_CheckRefreshState.Call(this);
            }

            var chars = Character.GetAll();

            for (int i = 0; i < chars.Count; ++i)
            {
                var character = chars[i];;

                if (character != null)
                {
                    if (character.m_bIsMoving)
                    {//이동중이면 자동으로 게임이 진행된다...
                        return true;
                    }
                }
            }
            return false;
        }

        //OnApplicationPause is sent to all game objects when the player pauses
        //onpause가 되면 호출된다...
        void OnApplicationPause(bool paused)
        {
            // Acts only when an observer resumes and no dialogue is pending. It records the resume
            // time and shows the delay popup, and Update later hides it.
            if (m_Hook_OnApplicationPause != null)
            {
                m_Hook_OnApplicationPause.Call(this, paused);
                return;
            }
            else if (m_Fix_OnApplicationPause != null)
            {
                m_Fix_OnApplicationPause.Call(this, paused);
            }

            if (m_bMyObserverMode == true && paused == false)
            {
                if (m_fStartReturntoGameTime <= 0)
                {
                    float currentTime = GameTime.local;
                    m_fStartReturntoGameTime = currentTime;
                    ShowReturnToGameDialogue(true);
                }
            }
        }

        /// <summary>
        /// true shows the localized return-to-game delay popup, and false closes that popup type.
        /// </summary>
        public void ShowReturnToGameDialogue(bool visible)
        {
            if (m_Hook_ShowReturnToGameDialogue != null)
            {
                m_Hook_ShowReturnToGameDialogue.Call(this, visible);
                return;
            }
            else if (m_Fix_ShowReturnToGameDialogue != null)
            {
                m_Fix_ShowReturnToGameDialogue.Call(this, visible);
            }

            if (visible == true)
            {
                ui.popUp.PopUp(PopUpController.PopUpType.type0, true
                    , new PopUpDetails(Localization.Localize("_TITLE")
                        , Localization.Localize("RETURN_TO_GAME_DELAY"))
                    , true);
            }
            else
            {
                ui.popUp.PopUp(PopUpController.PopUpType.type0, false);
            }
        }
        
        /// <summary>
        /// Runs each frame in order: observer end detection, closing the return-to-game dialogue,
        /// recording the loading rate at a disconnect, then advancing game time and syncing server
        /// time once loading has begun.
        /// </summary>
        void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            else if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }

            //Observer
            if (state.behaviour == GameBehaviour.ID.MatchResult)
            {
                m_bEndObserverGame = true;
            }

            if (m_bMyObserverMode == true)
            {
                if (m_fStartReturntoGameTime > 0)
                {
                    float currentTime = GameTime.local;
                    float delayTime  = currentTime - m_fStartReturntoGameTime;
                    float deltaTime = currentTime - m_fLastPacketReceiveTime;
                    // For example, with the dialogue shown at local time 50 and a packet at 59.6,
                    // at time 60 the delay is 10 and the packet gap 0.4. The dialogue closes if 10
                    // exceeds RETURN_TO_GAME_TIME_SCOPE and some character is moving.
                    if (CheckRefreshState() == true && delayTime > Define.RETURN_TO_GAME_TIME_SCOPE && deltaTime < 1.0f)
                    {
                        m_fStartReturntoGameTime = 0;
                        ShowReturnToGameDialogue(false);
                    }
                }
            }

            // connect check
            if (!Messenger.IsConnected() && m_LastConnectLoadingRate <= 0)
            {
                m_LastConnectLoadingRate = (int) m_LastResourceLoadingRate;
            }

            // States numbered below Loading end the frame here, so game time neither accumulates
            // nor synchronizes before loading starts.
            if ((int) loadState < (int) GameLoadingState.Loading )
            {
                return;
            }

            if (!Messenger.IsConnected())
            {
                // While disconnected, time keeps accumulating only on the match result screen
                // without a highlight running.
                if (state.behaviour == GameBehaviour.ID.MatchResult && IsPlayhighlightRunning == false)
                {
                    GameTime.AcumulateTimes(Time.deltaTime);
                }
                return;
            }

            // Replay playback does not advance the accumulated game time here.
            if (!ReplayManager.isReplayingMode)
            {
                GameTime.AcumulateTimes(Time.deltaTime);
            }

            if (!GameModeHelper.singlePlay)
            {
                gameTimeSynchronizer.SynchronizeServerTime();
            }
        }

        public const uint SIZE_KB = 1024;
        /// <summary>
        /// SIZE_MB is 1024 × 1024 = 1,048,576 bytes.
        /// </summary>
        public const uint SIZE_MB = SIZE_KB * 1024;

        /// <summary>
        /// Checks memory on each physics step until the first time total allocated memory exceeds
        /// the limit. It then sets isMemoryChecked and stops checking.
        /// </summary>
        void FixedUpdate()
        {
            if (m_Hook_FixedUpdate != null)
            {
                m_Hook_FixedUpdate.Call(this);
                return;
            }
            else if (m_Fix_FixedUpdate != null)
            {
                m_Fix_FixedUpdate.Call(this);
            }

            // 메모리 부족 체크
            if (isMemoryChecked == true)
            {
                return;
            }

            // 1,048,576 × 1024 = 1,073,741,824 bytes, which is 1 GiB and fits in a uint, whose
            // maximum is 4,294,967,295.
            uint LIMIT = SIZE_MB * 1024;

            if (UnityEngine.Profiling.Profiler.GetTotalAllocatedMemory() > LIMIT)
            {
                isMemoryChecked = true;
            }
        }


        // 게임 로딩 상태 체크
        public void HandleGameLoadState(LoadingStates loadingStates)
        {
            if (m_Hook_HandleGameLoadState != null)
            {
                m_Hook_HandleGameLoadState.Call(this, loadingStates);
                return;
            }
            else if (m_Fix_HandleGameLoadState != null)
            {
                m_Fix_HandleGameLoadState.Call(this, loadingStates);
            }

            // Both tests run on every packet, and Complete is checked last, so it wins. For
            // example, with loadState at Complete and entries [100, 40], IsLoadStart returns true
            // and IsLoadComplete false, so loadState becomes Loading.
            ui.loading.FeedLoadingStates(loadingStates);
            
            if (IsLoadStart(loadingStates) == true)
            {
                this.loadState = GameLoadingState.Loading;
            }

            if (IsLoadComplete(loadingStates) == true)
            {
                loadState = GameLoadingState.Complete;
            }

        }

        /// <summary>
        /// Returns true whenever loadState is anything other than Loading, so the first packet
        /// after the network step moves it to Loading whatever its progress values are. While
        /// loadState is already Loading, it returns true only if every entry's progress is 0, or if
        /// the list is empty.
        /// </summary>
        bool IsLoadStart(LoadingStates cmd)
        {
            if (m_Hook_IsLoadStart != null)
            {
                var _ret_ = m_Hook_IsLoadStart.Call(this, cmd);
                return Convert.ToBoolean(_ret_[0]);
            }
            else if (m_Fix_IsLoadStart != null)
            {
                m_Fix_IsLoadStart.Call(this, cmd);
            }

            if (this.loadState != GameLoadingState.Loading) // already started
            {
                return true;
            }

            var loadings = cmd.loadingState;

            for (int i = 0; i < loadings.Count; i++)
            {
                if (loadings[i].progress != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True only when each entry's progress is exactly 100, and true for an empty list. For
        /// example, [100, 100] gives true and [100, 99] gives false.
        /// </summary>
        bool IsLoadComplete(LoadingStates cmd)
        {
            if (m_Hook_IsLoadComplete != null)
            {
                var _ret_ = m_Hook_IsLoadComplete.Call(this, cmd);
                return Convert.ToBoolean(_ret_[0]);
            }
            else if (m_Fix_IsLoadComplete != null)
            {
                m_Fix_IsLoadComplete.Call(this, cmd);
            }

            var loadings = cmd.loadingState;

            for (int i = 0; i < loadings.Count; i++)
            {
                if (loadings[i].progress != 100)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the loading work as a coroutine on this object so its sound and scene steps can
        /// wait across frames.
        /// </summary>
        public void HandleCharacterInfos(CharacterInfos characterInfos)
        {
            if (m_Hook_HandleCharacterInfos != null)
            {
                m_Hook_HandleCharacterInfos.Call(this, characterInfos);
                return;
            }
            else if (m_Fix_HandleCharacterInfos != null)
            {
                m_Fix_HandleCharacterInfos.Call(this, characterInfos);
            }

            StartCoroutine(_HandleCharacterInfos(characterInfos));
        }

        /// <summary>
        /// Acts only once per Start. It stores the character list, initializes the characters,
        /// sounds, ball effects, observer UI, analyzer and any training or tutorial scene, and
        /// enables MatchWaiting. Single play with a host then starts the game locally. Otherwise it
        /// reports 100 percent, marks Playing and sends ready.
        /// </summary>
        IEnumerator _HandleCharacterInfos(CharacterInfos characterInfos)
        {
            if (m_Hook__HandleCharacterInfos != null)
            {
                m_Hook__HandleCharacterInfos.Call(this, characterInfos);
                yield break;
            }
            else if (m_Fix__HandleCharacterInfos != null)
            {
                m_Fix__HandleCharacterInfos.Call(this, characterInfos);
            }

            if (m_bRecieveCharacterInfo == false)
            {
                m_bRecieveCharacterInfo = true;

                this.characterInfos = characterInfos.charInfos;
                Singleton<CharacterManager>.Instance.Initialize(characterInfos);

                yield return Singleton<SoundManager>.Instance.Initialize();
                yield return Singleton<SoundManager>.Instance.CharacterInitialize();
                yield return Singleton<SoundManager>.Instance.mcu.Initialize();

                Singleton<Ball>.Instance.ballEffectController.Initialize();

                if (m_bMyObserverMode == true)
                {
                    ui.InitializeObserver();
                }

                analyzer.Initialize(Character.GetAll());

                // Only the three training and tutorial modes load an extra scene. Any other mode
                // goes straight to MatchWaiting.
                switch (FBLobby2Game.Instance.gameMode)
                {
                    case FBLobby2Game.GameMode.TRAINING:
                    {
                        yield return StartCoroutine(SetTraining());
                    }
                    break;
                    case FBLobby2Game.GameMode.TUTORIAL:
                    {
                        yield return StartCoroutine(SetTutorial());
                    }
                    break;
                    case FBLobby2Game.GameMode.BASIC_TRAINING:
                    {
                        yield return StartCoroutine(SetBasicTraining());
                    }
                    break;
                }

                UpdateCurrentBehaviour(GameBehaviour.ID.MatchWaiting);
                m_bLoadedAll = true;

                if (HostController.Instance != null && HostController.Instance.host != null && GameModeHelper.singlePlay)
                {
                    HostController.Instance.host.OnGameStartCmd(characterInfos);
                }
                else
                {
                    SendLoadingCompletePacket(100);
                    ui.loading.UpdateInfo("Loading Complete, Please wait...");

                    m_nConnectState = ConnectionState.Playing;
                    this.SendReady2Play();
                }
            }
        }
         
        /// <summary>
        /// The checks below read the previous state, because HandleGameStateCoroutine replaces
        /// state only after it starts. For example, a packet that arrives while MatchResult is
        /// current disables the bad-network UI and ends the connection.
        /// </summary>
        public void HandleGameState(GameState gameState)
        {
            if (m_Hook_HandleGameState != null)
            {
                m_Hook_HandleGameState.Call(this, gameState);
                return;
            }
            else if (m_Fix_HandleGameState != null)
            {
                m_Fix_HandleGameState.Call(this, gameState);
            }

            // if the packet that contains playing state
            // this is gonna be blinked after playing state except for the heap up on playing.
            if (state.behaviour == GameBehaviour.ID.Playing)
            {
                gameTimeSynchronizer.EnableBadNetDisplayUI();
            }

            // if the packet that contains match result state
            if (state.behaviour == GameBehaviour.ID.MatchResult)
            {
                gameTimeSynchronizer.DisableBadNetDisplayUI();
                OnGameEnd();   // End game in advance
            }

            if (m_bMyObserverMode == true || m_bIsReconnection == true)
            {
                if (state.behaviour == GameBehaviour.ID.MatchWaiting)
                {
                    if (gameState.scores != null)
                    {
                        if (gameState.scores.Count > 0)
                        {
                            // Indexes scores by the user's team and opponent team values, so the
                            // list needs more entries than the larger of the two. Count > 0 alone
                            // does not guarantee that.
                            _analyzer.SetTeamScore(gameState.scores[Character.user.team], gameState.scores[Character.user.opponentTeam], GameAnalyzer.Turn.Last);
                        }
                    }
                }
            }

            StartCoroutine(HandleGameStateCoroutine(gameState));
        }

        /// <summary>
        /// Drops the packet if any required singleton is missing. Otherwise it compares behaviours
        /// before replacing state, applies slow-motion timing, waits as YieldByGameBehaviour
        /// requires, and then switches behaviour and notifies the managers. The character and AI
        /// managers are notified only when the behaviour changed.
        /// </summary>
        IEnumerator HandleGameStateCoroutine(GameState gameState)
        {
            if (m_Hook_HandleGameStateCoroutine != null)
            {
                m_Hook_HandleGameStateCoroutine.Call(this, gameState);
                yield break;
            }
            else if (m_Fix_HandleGameStateCoroutine != null)
            {
                m_Fix_HandleGameStateCoroutine.Call(this, gameState);
            }

            // Singlton Object Loading Check
            if (!SingltonObjectInitialized())
            {
                yield break;
            }

            bool behaviourChanged = false;

            if (this.state.behaviour != gameState.behaviour)
            {
                behaviourChanged = true;
            }

            if (gameState.behaviour != GameBehaviour.ID.AttackReady && Singleton<GameManager>.Instance.m_bReset == true)
            {
                Singleton<GameManager>.Instance.m_bReset = false;      
            }

            // state now refers to the same GameState object as gameState, so the time written next
            // also changes the packet passed to the managers below.
            state = gameState;
            GameTime.originMatchRemainTime = gameState.matchRemainTime;
            state.time = GameTime.local;

            float timeDiff = state.time - GameTime.local;
            DebugUI.Text("TimeDiff", timeDiff, false);

            FBDebug.Log("-------------------------------------------------------------1");
            // Logs the first two participants' teams, so each state handled here must have at
            // least two participants.
            FBDebug.Log(string.Format("팀 : {0}", gameState.participants[0].team));
            FBDebug.Log(string.Format("팀 : {0}", gameState.participants[1].team));

            GameState tempState = null;
            if (Time.timeScale < 1.0f)
            {
                if (gameState.behaviour == GameBehaviour.ID.GoalIn
                    || gameState.behaviour == GameBehaviour.ID.ExtraTimeAttack
                    || gameState.behaviour == GameBehaviour.ID.MatchResult)
                {
                    // tempState refers to the same object as state, so it also sees the scaled
                    // time. For example, with timeScale 0.5, a time of 10 becomes 10 × 1.5 = 15.
                    tempState = state;
                    state.time *= (1.0f + Time.timeScale);
                    isSlowMotionEnabled = true;
                    manual = true;
                }
            }

            // Only local messenger mode, outside manual mode, jumps the clock forward, and only
            // when local time is behind the state time. It never moves the clock backward.
            if (!manual && (MessengerManager.Instance.IsLocal && GameTime.local < state.time))
            {
                GameTime.local = state.time;
            }

            // Opening states switch behaviour immediately. Every other state first goes through
            // YieldByGameBehaviour.
            if (state.behaviour != GameBehaviour.ID.Opening)
            {
                yield return YieldByGameBehaviour(state);
            }

            UpdateCurrentBehaviour(gameState.behaviour);
            npcController.OnGameStateChanged(gameState);
            Singleton<CameraManager>.Instance.OnGameStateChanged(gameState);

            if (behaviourChanged)
            {
                Singleton<CharacterManager>.Instance.OnGameStateChanged(gameState);
            }

            if (GameModeHelper.singlePlay && GameModeHelper.isNotMainMode == false)
            {// Teacher refresh
                Singleton<CharacterManager>.Instance.RefreshMentorBehavs();
            }

            if(isSlowMotionEnabled)
            {
                Singleton<ReplayManager>.Instance.OnGameStateChanged(tempState);
            }
            else
            {
                Singleton<ReplayManager>.Instance.OnGameStateChanged(gameState);
            }

            analyzer.OnGameStateChanged(gameState);

            cheerLeaderManager.OnGameStateChanged(gameState);

            if (behaviourChanged)
            {
                if(Singleton<AIManager>.Instance)
                {
                    Singleton<AIManager>.Instance.OnGameStateChanged(gameState);
                }
            }
            
        }

        /// <summary>
        /// GoalIn waits until the ball's loose-ball moment: for example, ball time 20 plus a
        /// loose-ball time of 1.5 minus state time 20.5 is 1 second. ExtraTimeAttack waits
        /// state.time minus 1.5 times local time. Other behaviours return without waiting.
        /// </summary>
        IEnumerator YieldByGameBehaviour(GameState state)
        {
            if (m_Hook_YieldByGameBehaviour != null)
            {
                m_Hook_YieldByGameBehaviour.Call(this, state);
                yield break;
            }
            else if (m_Fix_YieldByGameBehaviour != null)
            {
                m_Fix_YieldByGameBehaviour.Call(this, state);
            }

            switch (state.behaviour)
            {
                case GameBehaviour.ID.GoalIn:
                {
                    // The goal in message may be processed after the behaviour message, so wait it until the goal in ball animation to be done
                    var ball = BallState.GetBallState();

                    // With no ball state, the behaviour switch goes ahead without any wait.
                    if (ball == null)
                    {
                        DebugUI.Watch("BallState is Null");
                        yield break;
                    }

                    var ballAnim = BallAnimation.Find(ball.animation);
                    if (!ballAnim)
                    {
                        // When no BallAnimation matches, the ball state's own loseballTime takes
                        // the place of the animation's loose-ball time.
                        yield return new WaitForSeconds(ball.time + ball.loseballTime - state.time);
                        yield break;
                    }
                
                    yield return new WaitForSeconds((ball.time + ballAnim.GetLooseBallTime()) - state.time);
                }
                break;

                case GameBehaviour.ID.ExtraTimeAttack:
                {
                    yield return new WaitForSeconds(state.time - GameTime.local * 1.5f);
                }
                break;
            }
        }

        /// <summary>
        /// Does nothing if the requested behaviour is already current. Otherwise the old
        /// behaviour's enable coroutine is stopped on that same behaviour before the behaviour is
        /// disabled. An id with no matching behaviour leaves current null and nothing enabled.
        /// </summary>
        void UpdateCurrentBehaviour(GameBehaviour.ID id)
        {
            if (current && current.gameBehavID == id)
            {
                return;
            }

            if (current)
            {
                if (currentEnableCoroutine != null)
                {
                    current.StopCoroutine(currentEnableCoroutine);
                    currentEnableCoroutine = null;
                }
                current.enabled = false;
            }
            current = GetBehaviour(id);
            if (current)
            {
                current.enabled = true;
                currentEnableCoroutine = current.StartCoroutine(current.OnEnableCoroutine());
            }
        }

        public void OnRoundReady()
        {
            if (m_Hook_OnRoundReady != null)
            {
                m_Hook_OnRoundReady.Call(this);
                return;
            }
            else if (m_Fix_OnRoundReady != null)
            {
                m_Fix_OnRoundReady.Call(this);
            }

            // Runs the static cleanup coroutine on this instance so it can wait across frames.
            StartCoroutine(ClearWhenRoundReady());
        }

        /// <summary>
        /// Seconds that the fake FPS display stays up after the collections in ClearWhenRoundReady.
        /// </summary>
        static float fakeFPSTime = 1.0f;
        /// <summary>
        /// Shows the fake FPS and waits for the end of the frame. It then forces a full collection
        /// over all generations and a Lua collection when LuaScriptMgr is found, and restores the
        /// real FPS after the fakeFPSTime wait.
        /// </summary>
        public static IEnumerator ClearWhenRoundReady()
        {
            if (m_Hook_ClearWhenRoundReady != null)
            {
                m_Hook_ClearWhenRoundReady.Call();
                yield break;
            }
            else if (m_Fix_ClearWhenRoundReady != null)
            {
                m_Fix_ClearWhenRoundReady.Call();
            }

            FPSDisplay.ShowFakeFPS();
            yield return Yielders.EndOfFrame;

            System.GC.Collect(System.GC.MaxGeneration, System.GCCollectionMode.Forced);

            var mgr = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");

            if (mgr != null)
            {
                mgr.LuaGC();
            }

            yield return Yielders.Get(fakeFPSTime);
            FPSDisplay.ShowRealFPS();
        }

        /// <summary>
        /// Builds the enum name from the type name by removing every "FB." substring, then parses
        /// it case-insensitively. For example, a type FB.Foo would look up ID "Foo". Enum.Parse
        /// throws when no member has that name.
        /// </summary>
        public T GetBehaviour<T>() where T : GameBehaviour
        {
            string PathItemName = typeof(T).ToString().Replace("FB.", System.String.Empty);
            GameBehaviour.ID id = (GameBehaviour.ID)System.Enum.Parse(typeof(GameBehaviour.ID), PathItemName, true);
            return (T)System.Convert.ChangeType(GetBehaviour(id), typeof(T));
        }

        /// <summary>
        /// Returns the first behaviour with the id, or null. It needs gameBehaviours to be filled
        /// by Initialize first.
        /// </summary>
        public GameBehaviour GetBehaviour(GameBehaviour.ID id)
        {
            for (int i = 0; i < gameBehaviours.Length; i++)
            {
                if (gameBehaviours[i].gameBehavID == id)
                {
                    return gameBehaviours[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Works only in manual mode. During a highlight only the cheerleaders see the state.
        /// Otherwise the state is applied directly, and GameTime.local is set to it even if that
        /// moves time backward.
        /// </summary>
        public void ManualUpdate(GameState gamestate)
        {
            if (m_Hook_ManualUpdate != null)
            {
                m_Hook_ManualUpdate.Call(this, gamestate);
                return;
            }
            else if (m_Fix_ManualUpdate != null)
            {
                m_Fix_ManualUpdate.Call(this, gamestate);
            }

            if (!manual)
            {
                return;
            }

            if (ReplayManager.isHighlightMode)
            {
                cheerLeaderManager.OnGameStateChanged(gamestate);
            }
            else
            {
                state = gamestate;
                GameTime.local = state.time;
                UpdateCurrentBehaviour(state.behaviour);
                Singleton<CameraManager>.Instance.OnGameStateChanged(state);
                Singleton<CharacterManager>.Instance.OnGameStateChanged(state);
            }
        }

        /// <summary>
        /// Stores the flag and hides the NetworkWarning notice for both true and false.
        /// </summary>
        public void HandleFreezeUser(bool isFreezing)
        {
            if (m_Hook_HandleFreezeUser != null)
            {
                m_Hook_HandleFreezeUser.Call(this, isFreezing);
                return;
            }
            else if (m_Fix_HandleFreezeUser != null)
            {
                m_Fix_HandleFreezeUser.Call(this, isFreezing);
            }
            freezing = isFreezing;
            ui.commons.notifies.Hide("NetworkWarning");
        }

        /// <summary>
        /// Returns false if the messenger, camera, character, replay or AI manager is missing.
        /// HandleGameStateCoroutine then ignores that packet.
        /// </summary>
        bool SingltonObjectInitialized()
        {
            if (m_Hook_SingltonObjectInitialized != null)
            {
                var _ret_ = m_Hook_SingltonObjectInitialized.Call(this);
                return Convert.ToBoolean(_ret_[0]);
            }
            else if (m_Fix_SingltonObjectInitialized != null)
            {
                m_Fix_SingltonObjectInitialized.Call(this);
            }

            if (!MessengerManager.Instance || Singleton<CameraManager>.Instance == null
                || Singleton<CharacterManager>.Instance == null || Singleton<ReplayManager>.Instance == null
                || Singleton<AIManager>.Instance == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a ready packet on channel 0. The payload defaults to 1. This method has no Lua
        /// hook.
        /// </summary>
        public void SendReady2Play(uint data = 1)
        {
            var value = new C2SReady2Play();
            value.data = data;
            Messenger.Send(0u, value);
        }
        
        /// <summary>
        /// Records the rate before sending, so the OnConnected handler can resend the last reported
        /// progress after a reconnect.
        /// </summary>
        void SendLoadingCompletePacket(uint value)
        {
            if (m_Hook_SendLoadingCompletePacket != null)
            {
                m_Hook_SendLoadingCompletePacket.Call(this, value);
                return;
            }
            else if (m_Fix_SendLoadingCompletePacket != null)
            {
                m_Fix_SendLoadingCompletePacket.Call(this, value);
            }

            m_LastResourceLoadingRate = value;

            var cmd = new LoadingComplete();
            cmd.peerID = Message.Channel.peerID;
            cmd.progress = value;
            Messenger.Send(0u, cmd);

            ui.loading.FeedLocalProgressBar(cmd); // required for singleplay progress
        }

        public void Debug_SendGameOptionReq(Debug_GameOptionPacket.optionType type, float value1 = 0, int value2 = 0)
        {
            var gameOptionPacket = new Debug_GameOptionPacket();
            gameOptionPacket.type = type;
            // Negative values are clamped to 0, so -2.5 is sent as 0, while value2 is sent
            // unchanged.
            gameOptionPacket.value1 = Mathf.Max(0, value1);
            gameOptionPacket.value2 = value2;

            // Single play sends to channel 10100u. Multiplayer sends to the user's character
            // client channel.
            if (GameModeHelper.singlePlay)
            {
                Messenger.Send(10100u, gameOptionPacket);
            }
            else
            {
                Messenger.Send(Message.Channel.CHARACTER_CLIENT(Character.user.charID), gameOptionPacket);
            }
        }
        
        /// <summary>
        /// Returns false when NPC controller initialization fails. Every behaviour is left
        /// disabled, with the state set to MatchWaiting, until UpdateCurrentBehaviour enables one.
        /// </summary>
        public bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                var _ret_ = m_Hook_Initialize.Call(this);
                return Convert.ToBoolean(_ret_[0]);
            }
            else if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }

            // Writes the default of 1 only when the key is absent, so a stored choice is kept.
            if (!PlayerPrefs.HasKey("FEVER_ENABLE"))
            {
                PlayerPrefs.SetInt("FEVER_ENABLE", 1);
            }

            // 피버존 옵션 (Define값을 유지해주기 위함)
            isFeverZoneEnabled = GlobalConfigureManager.SHOW_BURST_SKILL_AREA;

            var readiness = true;
            Time.timeScale = 1f;
            gameBehaviours = GetComponentsInChildren<GameBehaviour>(true);

            // Keeps the screen from dimming or sleeping while the match scene runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            Singleton<CharacterManager>.Instance.gameObject.SetActive(false);
            Singleton<Ball>.Instance.gameObject.SetActive(false);
            isExtraGame = false;

            state.behaviour = GameBehaviour.ID.MatchWaiting;

            for (int i = 0; i < gameBehaviours.Length; i++)
            {
                gameBehaviours[i].enabled = false;
            }

            readiness &= npcController.Initialize();

            return readiness;
        }
        
        /// <summary>
        /// Outside replay mode, recording starts with GameTime.now reset to 0. In replay mode, a
        /// failed file load returns false and Start quits. Otherwise it plays as a highlight
        /// replay.
        /// </summary>
        bool SetReplay()
        {
            if (m_Hook_SetReplay != null)
            {
                var _ret_ = m_Hook_SetReplay.Call(this); 
                return Convert.ToBoolean(_ret_[0]);
            }
            else if (m_Fix_SetReplay != null)
            {
                m_Fix_SetReplay.Call(this);
            }

            if (FBLobby2Game.Instance.replay == false)  // Recording is on
            {
                GameTime.now = 0;
                Singleton<ReplayManager>.Instance.SetReplayConfigurationBy(ReplayManager.Mode.Recording);
            }
            else    // Replay is on
            {
                bool readiness = Singleton<ReplayManager>.Instance.LoadReplay(FBLobby2Game.Instance.replayFileName);

                if (false == readiness)
                {
                    return false;
                }

                Singleton<ReplayManager>.Instance.SetReplayConfigurationBy(ReplayManager.Mode.HighlightReplaying);
            }
            
            ui.loading.UpdateInfo("Replay Setting Complete");

            return true;
        }

        /// <summary>
        /// Picks the messenger mode: local for single play, ENET when the protocol string is
        /// exactly "ENET", and TCP otherwise. It then waits for the connection and subscribes to
        /// the two channels. The OnConnected handler is registered only after the first connection,
        /// so it applies to reconnects.
        /// </summary>
        IEnumerator SetNetwork()
        {
            if (m_Hook_SetNetwork != null)
            {
                m_Hook_SetNetwork.Call(this);
                yield break;
            }
            else if (m_Fix_SetNetwork != null)
            {
                m_Fix_SetNetwork.Call(this);
            }

            MessengerManager.Instance.mode = MessengerManager.Mode.NONE;

            if (GameModeHelper.singlePlay)
            {
                Message.Channel.peerID = 1;
                Message.Channel.hostID = 1;
                MessengerManager.Instance.mode = MessengerManager.Mode.LOCAL;
            }
            else if (PublicGameData.InGameProtocol.Equals("ENET"))
            {
                MessengerManager.Instance.mode = MessengerManager.Mode.ENET;
            }
            else
            {
                MessengerManager.Instance.mode = MessengerManager.Mode.TCP;
            }

            MessengerManager.Instance.current.SetOnJoinFail(delegate()
            {
                MessengerManager.Instance.current.EndConnection();

                // Requires the MatchResult behaviour to be a MatchEndResult, since this cast
                // throws for any other type.
                MatchEndResult result = (MatchEndResult)GetBehaviour(GameBehaviour.ID.MatchResult);
                StartCoroutine(result.ExitToLobbyCoroutine());
                return;
            });

            while (Messenger.IsConnected() == false)
            {
                yield return null;
            }

            Messenger.Subscribe(Message.Channel.THIS_GAME_CLIENT);
            Messenger.Subscribe(10000u);

            MessengerManager.Instance.current.SetOnConnected(delegate()
            {
                // After a reconnect during play, ready is sent again. Until loading is complete,
                // the last progress is sent again.
                if (this.m_nConnectState == ConnectionState.Playing)
                {
                    IsGameReconnected = true;
                    SendReady2Play();
                }

                if (this.loadState != GameLoadingState.Complete)
                {//자신의 로딩 퍼센트를 보낸다...
                    SendLoadingCompletePacket(m_LastResourceLoadingRate);
                }
                return;
            });
        }

        public void OnGameEnd()
        {
            if (m_Hook_OnGameEnd != null)
            {
                m_Hook_OnGameEnd.Call(this);
                return;
            }
            else if (m_Fix_OnGameEnd != null)
            {
                m_Fix_OnGameEnd.Call(this);
            }

            // HandleGameState calls this when a packet arrives while the current state is
            // MatchResult.
            MessengerManager.Instance.current.EndConnection();
        }

        /// <summary>
        /// Loads a stage scene only when no Stage singleton exists. It waits for the load to finish
        /// and then for the Stage singleton to appear. When a Stage already exists, it returns
        /// without updating the loading text.
        /// </summary>
        IEnumerator SetStage()
        {
            if (m_Hook_SetStage != null)
            {
                m_Hook_SetStage.Call(this);
                yield break;
            }
            else if (m_Fix_SetStage != null)
            {
                m_Fix_SetStage.Call(this);
            }

            AsyncOperation async = null;

            if (Singleton<Stage>.Instance == null)
            {   // In Game일 때
                String StageFileName;

                // {0:d3} pads the stage number to three digits, so stage 7 gives "Stage007" and
                // the bundle path "assets/fbgame/scenes/Stage007".
                StageFileName = "Stage" + string.Format("{0:d3}", FBLobby2Game.Instance.stage);

                string strBundlePath = string.Format("assets/fbgame/scenes/{0}", StageFileName);
                async = UISceneMgr.instance.LoadSceneAsyncWithBundlePath(strBundlePath
                    , StageFileName, LoadSceneMode.Additive);
            }

            if (null == async)
            {
                yield break;
            }

            while (false == async.isDone)
            {
                yield return null;
            }

            // Make sure that Stage is existed
            while (!Singleton<Stage>.Instance)
            {
                yield return null;
            }

            ui.loading.UpdateInfo("Stage Loading Complete");
        }

        const string BASIC_TRAINING                 = "BasicTraining";
        const string BASIC_TRAINING_PATH        = "assets/fbgame/scenes/BasicTraining/BasicTraining";
        /// <summary>
        /// Runs only in basic-training mode outside replay. It loads the scene additively and then
        /// initializes the BasicTrainingManager found in it, so the scene must contain one.
        /// </summary>
        IEnumerator SetBasicTraining()
        {
            if (m_Hook_SetBasicTraining != null)
            {
                m_Hook_SetBasicTraining.Call(this);
                yield break;
            }
            else if (m_Fix_SetBasicTraining != null)
            {
                m_Fix_SetBasicTraining.Call(this);
            }

            if (false == GameModeHelper.isBasicTraining)
            {
                yield break;
            }

            if(ReplayManager.isReplayingMode)   // If replay, BasicTraining disable
            {
                yield break;
            }

            // Additive Scene Load
            AsyncOperation async = UISceneMgr.instance.LoadSceneAsyncWithBundlePath(BASIC_TRAINING_PATH, BASIC_TRAINING, LoadSceneMode.Additive);

            // Load Waiting
            while (false == async.isDone)
            {
                yield return null;
            }

            _basicTrainingManager = UnityEngine.GameObject.FindObjectOfType<BasicTrainingManager>();
            yield return basicTrainingManager.Initialize();
        }

        const string TUTORIAL                   = "Tutorial"; 
        const string TUTORIAL_PATH          = "assets/fbgame/scenes/Tutorial";
        /// <summary>
        /// Same flow as SetBasicTraining for the tutorial scene. It needs a TutorialManager present
        /// once the scene has loaded.
        /// </summary>
        IEnumerator SetTutorial()
        {
            if (m_Hook_SetTutorial != null)
            {
                m_Hook_SetTutorial.Call(this);
                yield break;
            }
            else if (m_Fix_SetTutorial != null)
            {
                m_Fix_SetTutorial.Call(this);
            }

            if (false == GameModeHelper.isTutorial)
            {
                yield break;
            }

            if (ReplayManager.isReplayingMode)      // Disable tutorial in the replay mode
            {
                yield break;
            }

            // Additive Scene Load
            AsyncOperation async = UISceneMgr.instance.LoadSceneAsyncWithBundlePath(TUTORIAL_PATH, TUTORIAL, LoadSceneMode.Additive);

            // Load Waiting
            while (false == async.isDone)
            {
                yield return null;
            }

            _tutorialManager = UnityEngine.GameObject.FindObjectOfType<TutorialManager>();
            yield return tutorialManager.Initialize();
        }

        const string TRAINING                      = "Training";
        const string TRAINING_PATH         = "assets/fbgame/scenes/Training";
        /// <summary>
        /// Same flow for the training scene. It needs a TrainingManager in that scene.
        /// </summary>
        IEnumerator SetTraining()
        {
            if (m_Hook_SetTraining != null)
            {
                m_Hook_SetTraining.Call(this);
                yield break;
            }
            else if (m_Fix_SetTraining != null)
            {
                m_Fix_SetTraining.Call(this);
            }

            if(false == GameModeHelper.isTraining)
            {
                yield break;
            }
            if (ReplayManager.isReplayingMode)   // Disable training in Replay mode 
            {
                yield break;
            }

            AsyncOperation async = UISceneMgr.instance.LoadSceneAsyncWithBundlePath(TRAINING_PATH, TRAINING, LoadSceneMode.Additive);

            while (false == async.isDone)
            {
                yield return null;
            }

            _trainingManager = UnityEngine.GameObject.FindObjectOfType<TrainingManager>();
            yield return trainingManager.Initialize();
        }

        /// <summary>
        /// A set Hook replaces the base OnDestroy call as well as the Lua event. Otherwise base
        /// cleanup runs before Event_LeavingIngame is dispatched to Lua.
        /// </summary>
        void OnDestroy()
        {
            if (m_Hook_OnDestroy != null)
            {
                m_Hook_OnDestroy.Call(this);
                return;
            }
            else if (m_Fix_OnDestroy != null)
            {
                m_Fix_OnDestroy.Call(this);
            }

            base.OnDestroy();

            if (LuaScriptMgr.Instance != null)
            {
                LuaScriptMgr.Instance.DispatchLuaEvent("Event_LeavingIngame");
            }
        }
    }
}
