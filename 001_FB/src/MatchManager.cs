/*
 * Runs online matchmaking through one persistent instance. Init creates it and registers handlers
 * for the match push messages on the current function-server socket, and registers them again only
 * when that socket object changes. StartMatch sends the request and raises GetMatchInfoEvent, and
 * the push handlers then move the flow on. A MatchingReady push shows the confirm panel, a
 * SelectPlayer push opens the pick screen, and CreateGameRoomSuccess fills FBLobby2Game and saves
 * the lobby data. The cancel, invalid-match and disconnect paths clear IsMatching and the waiting
 * flag, while the guide methods skip the server and push the training pick screen with a chosen
 * mode.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using CHSocket;

/// <summary>
/// 在线匹配：向功能服发起/取消匹配，接收匹配推送；匹配成功弹出确认框（MatchReadyPanel），全员确认后进入选人（FBGameThreeMatchReady），
/// 房间建好（CreateGameRoomSuccess，选人界面记下比赛服）后进入比赛。
/// 登录与每次进大厅时Init，之后常驻。
/// </summary>
public class MatchManager : MonoBehaviour
{
    /// <summary>3v3准备面板的一位玩家（交给Lua显示）</summary>
    public class ReadyUserInfo
    {
        /// <summary>
        /// Field names must match the keys of each users entry, because JsonMapper maps them by
        /// name.
        /// </summary>
        public int uid;
        public string name;
        public int level;
        public int index;
    }

    static MatchManager s_Instance;
    /// <summary>Init之前为null</summary>
    public static MatchManager instance { get { return s_Instance; } }
    public static bool IsEmpty() { return s_Instance == null; }

    /// <summary>在大厅中（可以匹配）；进比赛或回标题时关掉</summary>
    public static bool isActived;
    /// <summary>
    /// Static, so it guards StartMatch against a second request until a cancel, an invalid match, a
    /// disconnect or room creation clears it.
    /// </summary>
    public static bool IsMatching;
    /// <summary>
    /// The parameter has the same name as the field, so only the class prefix reaches the static
    /// field.
    /// </summary>
    public static void SetIsActived(bool isActived) { MatchManager.isActived = isActived; }

    /// <summary>匹配模式，同FE_MatchTimer的"GameModel"+模式</summary>
    public uint matchGameMode;
    /// <summary>
    /// When set, CancelMatch skips the server request and only resets the local state.
    /// </summary>
    public bool isMatchRobot;
    public bool beKickPop;
    public List<int> GetTeamFriendList = new List<int>();
    /// <summary>
    /// Set by the WaitMatch push and cleared on start, cancel and disconnect; IsOnWaitingMatch
    /// needs it together with IsMatching.
    /// </summary>
    bool m_Waiting;

    public event Action CancelMatchEvent;
    public event Action<PublicMatchData.MatchGameMode> GetMatchInfoEvent;
    public event Action HasFriendDeleted;

    /// <summary>
    /// The connection that the match handlers were last added to.
    /// </summary>
    static CHFuncSocket s_Socket;

    /// <summary>建实例，并在（重新登录后新建的）功能服连接上登记匹配推送</summary>
    public static void Init()
    {
        if (s_Instance == null)
        {
            GameObject go = new GameObject("MatchManager");
            DontDestroyOnLoad(go);
            s_Instance = go.AddComponent<MatchManager>();
        }
        CHFuncSocket socket = CHFuncSocket.instance;
        // Comparing against the current socket stops a repeated Init from adding duplicate
        // handlers, while a new connection after re-login still gets its own set.
        if (s_Socket == socket) return;
        s_Socket = socket;
        socket.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.CancelMatch, null, s_Instance.OnMatchCanceled, null, null, true);
        socket.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.InvalidMatch, null, s_Instance.OnInvalidMatch, null, null, true);
        // WaitMatch and BeRemovedTeam only set flags for later readers and ignore their content.
        socket.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.WaitMatch, null, content => s_Instance.m_Waiting = true, null, null, true);
        socket.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.BeRemovedTeam, null, content => s_Instance.beKickPop = true, null, null, true);
        socket.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.CreateGameRoomSuccess, null, s_Instance.OnCreateGameRoomSuccess, null, null, true);
        // All three ready pushes go to one handler, which reads the mode from the push data rather
        // than from the key.
        foreach (CHFuncSocket.MatchStatusKey key in new[] { CHFuncSocket.MatchStatusKey.MatchingReady, CHFuncSocket.MatchStatusKey.SixMatchingReady, CHFuncSocket.MatchStatusKey.FourMatchingReady })
            socket.AddMatchSocketMsg(key, null, s_Instance.OnMatchingReady, null, null, true);
        foreach (CHFuncSocket.MatchStatusKey key in new[] { CHFuncSocket.MatchStatusKey.SelectPlayer1v1, CHFuncSocket.MatchStatusKey.SelectPlayer3v3, CHFuncSocket.MatchStatusKey.SelectPlayerRank, CHFuncSocket.MatchStatusKey.SelectPlayer3v3ai })
            socket.AddMatchSocketMsg(key, null, s_Instance.OnSelectPlayerStart, null, null, true);
        // Disconnected is subscribed once for each new socket, following the same guard as the
        // registrations above.
        socket.Disconnected += s_Instance.OnDisconnected;
    }

    /// <summary>
    /// Mode numbers 1 to 5 are sent in the request and later index the game-mode table when the
    /// room is created.
    /// </summary>
    public void OnStart1v1() { StartMatch(1); }
    public void OnStart2v2() { StartMatch(2); }
    public void OnStart3v3() { StartMatch(3); }
    public void OnStartRank() { StartMatch(4); }
    public void OnStartSingle3v3() { StartMatch(5); }

    void StartMatch(uint mode)
    {
        if (IsMatching) return;
        matchGameMode = mode;
        IsMatching = true;
        m_Waiting = false;
        // The body is built by string concatenation; for example, mode 3 with teamId 12 gives
        // {"mode":3,"teamId":12}.
        CHFuncSocket.instance.Request(FuncNetTag.Matching, "{\"mode\":" + mode + ",\"teamId\":" + PublicGameData.teamId + "}", new CallBack());
        // Listeners receive the mode cast to PublicMatchData.MatchGameMode, so the two numberings
        // must agree.
        if (GetMatchInfoEvent != null) GetMatchInfoEvent((PublicMatchData.MatchGameMode)mode);
    }

    public void CancelMatch()
    {
        // The server is told only while a real match is pending; robot matches and stopped matches
        // only reset locally.
        if (IsMatching && !isMatchRobot)
            CHFuncSocket.instance.Request(FuncNetTag.CancelMatch, "{\"mode\":" + matchGameMode + "}", new CallBack());
        // The local reset and CancelMatchEvent run even when no request is sent, so every
        // CancelMatch call notifies listeners.
        OnMatchCanceled(null);
    }

    void OnMatchCanceled(string content)
    {
        IsMatching = false;
        m_Waiting = false;
        if (CancelMatchEvent != null) CancelMatchEvent();
    }

    /// <summary>匹配失效（InvalidMatch）：[{"detail":{"mode","content"}}]，结束匹配并弹出失效说明</summary>
    void OnInvalidMatch(string text)
    {
        OnMatchCanceled(text);
        // State is reset first, so a failure to parse detail.content from the first array element
        // still leaves the match stopped.
        FEPOPWINMgr.ShowPOPWin(new MatchInvalidMatchContext(CommonFunc.ParseStringFromJsonData(JsonMapper.ToObject(text)[0]["detail"], "content")));
    }

    /// <summary>功能服断线：匹配已失效，隐藏匹配计时器，不再发取消</summary>
    void OnDisconnected()
    {
        // Unlike OnMatchCanceled, this path raises no CancelMatchEvent and sends nothing, because
        // the connection is gone.
        IsMatching = false;
        m_Waiting = false;
        foreach (TopMain top in PublicGameData.TopMainList)
            if (top != null) top.HideMatchTimerWhenDisconnect();
    }

    /// <summary>服务器排队中（WaitMatch），回到有顶栏的界面时继续显示匹配</summary>
    public bool IsOnWaitingMatch() { return IsMatching && m_Waiting; }
    public void OnContinueWaitingMatch()
    {
        // Replays the stored mode so that a newly shown top bar can display the matching panel
        // again.
        if (GetMatchInfoEvent != null) GetMatchInfoEvent((PublicMatchData.MatchGameMode)matchGameMode);
    }

    /// <summary>充值到账后刷新顶栏的金币钻石</summary>
    public void CheckPayStatus()
    {
        TopMain.NotifyTopMainUpdateCoinAndCash();
    }

    /// <summary>
    /// 匹配成功：[{"detail":{"guid","mode","users":[{"uid","name","level","index"}]}}]。记下房间guid与匹配模式（自定义房间也由此得知），弹出确认框并把各位玩家交给它的格子
    /// </summary>
    void OnMatchingReady(string text)
    {
        JsonData detail = JsonMapper.ToObject(text)[0]["detail"];
        PublicMatchData.Match_Room_Guid = CommonFunc.ParseStringFromJsonData(detail, "guid");
        // A new room guid resets the flag, so a room-created push is ignored until the pick screen
        // sets the flag for this room.
        PublicMatchData.CreateGameRoomSuccess = false;
        // Overwrites the mode set by StartMatch with the pushed one, which later chooses the game
        // mode for the room.
        matchGameMode = (uint)CommonFunc.ParseIntFromString(detail, "mode");
        // The users array is serialized again and mapped onto ReadyUserInfo by field name.
        ReadyUserInfo[] slots = JsonMapper.ToObject<ReadyUserInfo[]>(detail["users"].ToJson());
        FEPOPWINMgr.ShowPOPWin(new MatchReadyPanelContext(slots), () =>
        {
            foreach (ReadyUserInfo slot in slots) AppFacade.Instance.SendMessageCommand(Messenger.Match_3V3Slot_Panel_SetPlayerSlot, slot);
        });
    }

    /// <summary>全员确认，开始选人（SelectPlayer推送）：关掉确认框，打开选人界面；之后的选人推送归选人界面</summary>
    void OnSelectPlayerStart(string text)
    {
        // Once the pick screen is on top, later SelectPlayer pushes are left to it, so the screen
        // is not pushed twice.
        if (UIContextMgr.GetCurrentUIContext() is FBGameThreeMatchReadyContext) return;
        AppFacade.Instance.SendMessageCommand("Match_Panel_StartGame");
        UIContextMgr.Push(new FBGameThreeMatchReadyContext());
    }

    /// <summary>
    /// 房间建好：选人界面（FBGameThreeMatchReady.CreateGameRoomSuccess）已记下比赛服，是本次匹配的房间时置了CreateGameRoomSuccess，
    /// 于是保存比赛数据（匹配模式对应的比赛模式、房间的角色 characters，自己的为USER_ORIGINAL）进入比赛场景。
    /// </summary>
    void OnCreateGameRoomSuccess(string text)
    {
        // Room pushes that the pick screen has not marked for this match are dropped.
        if (!PublicMatchData.CreateGameRoomSuccess) return;
        IsMatching = false;
        // The server address is read from the PlayerPrefs values that the pick screen wrote, and
        // the room guid also serves as the network key.
        FBLobby2Game.Instance.ip = PlayerPrefs.GetString("NewGameServerIP");
        FBLobby2Game.Instance.port = (uint)PlayerPrefs.GetInt("NewGameServerPort");
        // The table that follows is indexed by matchGameMode, so 1 gives MULTI_1ON1, 2 gives
        // MULTI_2ON2, 3 and 4 give MULTI_3ON3_AI0 and 5 gives MULTI_3ON3_AI4; the mode must lie
        // between 0 and 5.
        FBLobby2Game.Instance.networkKey = PublicMatchData.Match_Room_Guid;
        // 1 1v1, 2 2v2, 3 3v3, 4 排位3v3, 5 人机3v3（同GameResultHeroInfo.OnClickOneMore）
        FBLobby2Game.Instance.gameMode = new[] { FBLobby2Game.GameMode.MULTI_1ON1, FBLobby2Game.GameMode.MULTI_1ON1, FBLobby2Game.GameMode.MULTI_2ON2,
            FBLobby2Game.GameMode.MULTI_3ON3_AI0, FBLobby2Game.GameMode.MULTI_3ON3_AI0, FBLobby2Game.GameMode.MULTI_3ON3_AI4 }[matchGameMode];
        // The characters come from detail.characters of the first array element and are mapped by
        // field name.
        FBLobby2Game.Instance.characters = new List<FBLobby2Game.CharacterInfo>(JsonMapper.ToObject<FBLobby2Game.CharacterInfo[]>(JsonMapper.ToObject(text)[0]["detail"]["characters"].ToJson()));
        // Only the entry whose uid equals the local user's is retyped, which marks the character
        // that this client plays.
        foreach (FBLobby2Game.CharacterInfo character in FBLobby2Game.Instance.characters)
            if (character.uid == UsersDataManager.instance.playUserData.uid) character.type = FBLobby2Game.CharacterType.USER_ORIGINAL;
        // Saving runs after every match field is set, so it stores the complete match data.
        Utile.LobbyGameDataSave();
    }

    // 新手引导：与机器人"匹配"，直接进入选人（FE_GameThreeTrainingMode）
    public void SetRobotMatchObjActiveTure() { matchGameMode = 5; }
    public void Set3V3MultyRobotMatchObjActiveTure() { matchGameMode = 3; }
    public void Guide_Set1V1RobotState() { PublicGameData.IsStrongestMode = false; CommonData.gameSelectPro = FBLobby2Game.SelectPro.None; }
    public void AddRobotMatchReadyFun() { EnterRobotMatch(FBLobby2Game.GameMode.SINGLE_3ON3, GuideFightMode.GuideSingle3V3); }
    public void AddRobot3V3MultyMatchReadyFun() { EnterRobotMatch(FBLobby2Game.GameMode.SINGLE_3ON3, GuideFightMode.GuideMulty3V3); }
    public void AddRobot1V1SingleMatchReadyFun() { EnterRobotMatch(FBLobby2Game.GameMode.SINGLE_1ON1, GuideFightMode.GuideSingle1V1); }

    /// <summary>
    /// Sets the game mode and guide mode before pushing the training pick screen, with no server
    /// match involved.
    /// </summary>
    void EnterRobotMatch(FBLobby2Game.GameMode gameMode, GuideFightMode guideMode)
    {
        FBLobby2Game.Instance.gameMode = gameMode;
        CommonData.guideMode = guideMode;
        UIContextMgr.Push(new FE_GameThreeTrainingModeContext());
    }
}
