/*
 * Static session state for the client: the channel server, game-server lists with the selected
 * server, ports and flags set after login, match-mode switches and screen-shape checks.
 * currentServer and current.ip derive from selectServerID and gameServerDataList, and
 * SetRecommentServer writes selectServerID. GetFromChannelServer is a coroutine that builds a
 * query URL from ChannelServer and hands the reply text to a callback. Clear resets login state
 * and then calls ClearLobby, whose body is in the lobby half of this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LuaFramework;

/// <summary>
/// 全局公共数据：渠道服、游戏服列表与当前服、登录后得到的端口、会话状态
/// </summary>
public static partial class PublicGameData
{
    /// <summary>渠道服地址 ip:port（FBGameTitleStart.ChannelServer）</summary>
    public static string ChannelServer = string.Empty;
    public static string CurrentVersion = string.Empty;
    public static string SvnNumber = string.Empty;
    public static bool isOpenLogoShow;
    public static int isOpenSDK;
    public static int isOpenActivityCode;
    public static bool isGuide;
    public static string notice = string.Empty;
    public static List<string> ResearchUrls = new List<string>();

    public static List<GameServerData> gameServerDataList = new List<GameServerData>();
    public static Dictionary<string, GameServerAccountInfo> GameServerAccountDict = new Dictionary<string, GameServerAccountInfo>();
    public static bool firstGetServerList;
    /// <summary>选服界面选中的服务器ID；0为未选</summary>
    public static int selectServerID;

    /// <summary>选中的服务器；未选或已不在列表时取列表第一个（推荐服排在前面）</summary>
    public static GameServerData currentServer
    {
        // With selectServerID at 0, or an id no longer listed, the lookup gives null and the first
        // server is used; an empty list yields null.
        get { return GetGameServerByServerID(selectServerID) ?? (gameServerDataList.Count > 0 ? gameServerDataList[0] : null); }
    }

    /// <summary>当前连接的游戏服地址（测延迟用）</summary>
    public static class current
    {
        /// <summary>
        /// Gives an empty string rather than null when currentServer is null.
        /// </summary>
        public static string ip { get { return currentServer != null ? currentServer.out_game_ip : string.Empty; } }
    }

    public static int auto_func_port;
    public static int auto_match_port;
    public static int auto_chat_port;
    /// <summary>比赛服协议（CreateGameRoomSuccess推送的in_game_protocol，如"ENET"）</summary>
    public static string InGameProtocol = string.Empty;

    public static bool isSdkLogin;
    public static bool reLogin;
    public static bool isRepair;
    public static bool isLoginSuccess;
    public static bool isNotFirstLogin;
    public static bool isLuaState;
    public static string FLAG_LOAD_FAILE = string.Empty;
    public static int teamId;

    /// <summary>模型ID大于此值的是皮肤</summary>
    public static int PLAYER_NUM = 200;
    /// <summary>离线超过此秒数算不在线</summary>
    public static long UserOffLineSeconds = 300;
    public static long onlineSeconde = 300;
    public static float FootShadowPos = 0.01f;

    public static FBUserState fbUserState;
    public static TimerInfo NowDtInfo = new TimerInfo("NowDt", null);

    // 比赛模式
    public static bool IsStrongestMode;
    public static bool is3v3RankMode;
    public static bool IsRankTeamMatch;
    public static int RegularEnemyId;
    public static float trainMatchTime;
    public static DateTime matchRemainTime;
    public static int random_chraracterModule;
    public static int SkillCharacterID;
    public static int firstGameRewardNum;

    public static int isTransfer;
    public class GuideRobot { public string name; }
    /// <summary>新手引导比赛中的机器人（0、1为己方，2起为对手）</summary>
    public static List<GuideRobot> guide_robots = new List<GuideRobot>();
    public static List<GoodsData> goodsData = new List<GoodsData>();
    public static bool canClickPayButton = true;
    public static bool onPaySuccessStatus;
    public static string payOrderSerialInfo = string.Empty;
    public static bool isGetOffLineNum;

    /// <summary>
    /// Long side over short side, so orientation does not matter; Max(1, …) keeps a zero dimension
    /// from dividing by zero. 2048x1536 gives 1.333, under 1.4, so IfPad is true. 1920x1200 gives
    /// 1.6 for IfHWPad, and 1280x768 gives 1.667 for IfHWPad2.
    /// </summary>
    static float Aspect { get { return (float)Math.Max(Screen.width, Screen.height) / Math.Max(1, Math.Min(Screen.width, Screen.height)); } }
    /// <summary>4:3屏（iPad）</summary>
    public static bool IfPad { get { return Aspect < 1.4f; } }
    /// <summary>16:10屏</summary>
    public static bool IfHWPad { get { return Mathf.Abs(Aspect - 1.6f) < 0.02f; } }
    /// <summary>5:3屏</summary>
    public static bool IfHWPad2 { get { return Mathf.Abs(Aspect - 5f / 3f) < 0.02f; } }

    /// <summary>随机球场（3、5、6号场）</summary>
    public static int GetRandGameStage()
    {
        int[] stages = { 3, 5, 6 };
        // Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2 with
        // equal chance.
        return stages[UnityEngine.Random.Range(0, stages.Length)];
    }

    /// <summary>注销或重新登录时清掉上一次会话的数据</summary>
    public static void Clear()
    {
        // Resets only the team id, the login flag, the goods list and the lobby lists; server
        // selection, ports and mode flags keep their values.
        teamId = 0;
        isLoginSuccess = false;
        goodsData.Clear();
        ClearLobby();
    }

    /// <summary>
    /// Partial method declaration whose body is in the lobby half of this class; Clear calls it
    /// last.
    /// </summary>
    static partial void ClearLobby();

    /// <summary>GET http://ChannelServer + path?k1=v1&amp;k2=v2，把回复文本交给callBack（失败时交null，由callBack的解析报错）</summary>
    public static IEnumerator GetFromChannelServer(string path, Action<string> callBack, string[] keyValues)
    {
        StringBuilder url = new StringBuilder("http://").Append(ChannelServer).Append(path);
        // Entries are taken as key/value pairs: the first pair is prefixed with ? and the rest
        // with &, with keys and values escaped. An odd trailing key is ignored, and keyValues must
        // not be null. Path "/list" with {"a","1","b","2"} gives ChannelServer + "/list?a=1&b=2".
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
            url.Append(i == 0 ? '?' : '&').Append(WWW.EscapeURL(keyValues[i])).Append('=').Append(WWW.EscapeURL(keyValues[i + 1]));
        WWW www = new WWW(url.ToString());
        yield return www;
        // An error is logged with the full URL, and the callback still runs but receives null
        // instead of the text.
        if (!string.IsNullOrEmpty(www.error))
            Debug.LogError("GetFromChannelServer " + url + " : " + www.error);
        if (callBack != null)
            callBack(string.IsNullOrEmpty(www.error) ? www.text : null);
    }

    public static GameServerData GetGameServerByServerID(int id)
    {
        return gameServerDataList.Find(x => x.id == id);
    }

    /// <summary>SDK登录时选推荐服，没有推荐服则选第一个</summary>
    public static void SetRecommentServer()
    {
        // The first server flagged recemmend wins, otherwise the first in the list; an empty list
        // leaves selectServerID unchanged.
        GameServerData gsd = gameServerDataList.Find(x => x.recemmend);
        if (gsd == null && gameServerDataList.Count > 0) gsd = gameServerDataList[0];
        if (gsd != null) selectServerID = gsd.id;
    }

    /// <summary>重新查询各服上的角色</summary>
    public static void ClearServerRequest()
    {
        // Drops only the per-server account info and keeps the server list itself.
        GameServerAccountDict.Clear();
    }

    public static void ClearServerList()
    {
        gameServerDataList.Clear();
        GameServerAccountDict.Clear();
    }
}
