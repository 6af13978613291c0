/*
 * Keeps one persistent function-server connection that matches replies to requests and dispatches
 * pushes. Request numbers each call with a rising id and stores its callback. OnReceive runs on
 * the main thread through the base Update. It first looks the id up and uses that callback once;
 * otherwise it treats the frame as a push and calls the single handler for its tag, then every
 * multi handler. OnDisconnect fails all pending requests with "disconnected" before raising
 * Disconnected.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using CHSocket;

/// <summary>
/// 功能服长连接（out_game_ip:func_port，登录时由GetAutoFuncPort得到端口）。
/// 发：{"id":n,"tag":FuncNetTag,"args":{...}}；收：请求的回复 {"id":n,"tag":..,"data":[{"detail":{...}}]}，
/// 或服务器推送（1000-1099）{"tag":..,"data":[...]}，推送交给AddMatchSocketMsg登记的处理者。
/// </summary>
public class CHFuncSocket : CHSocket.CHSocket
{
    /// <summary>推送码，与FuncNetTag的1000段相同</summary>
    public enum MatchStatusKey
    {
        /// <summary>
        /// These values must equal the server's tags, because OnReceive matches them as plain
        /// integers.
        /// </summary>
        Matching = 1000, MatchingReady = 1001, SixMatchingReady = 1002, CancelReady = 1003,
        SelectPlayer1v1 = 1004, SelectPlayer3v3 = 1005, SelectPlayerRank = 1006, SelectPlayer3v3ai = 1007,
        GameReady1v1 = 1008, GameReady3v3 = 1009, GameReadyRank = 1010, GameReady3v3ai = 1011,
        SelectPlayerTimeOut = 1014, CancelMatch = 1018, GetFriendOnlineStatus = 1019, FriendInvitePop = 1020,
        GetGuildMemberStatus = 1026, ExchangeApply = 1027, CancelExchangePos = 1028, CheckPlayersNum = 1030,
        GetPlayerSkills = 1031, FourMatchingReady = 1033, FriendStatusChange = 1034, ContinuteTeamMatch = 1037, InvalidMatch = 1038,
        BeRemovedTeam = 1039, WaitTeamMemberReply = 1041, CreateGameRoomSuccess = 1043, GoodBattleNotice = 1044,
        // 不在FuncNetTag中，取1045（1045-1094未用）
        RefuseContinueMatch = 1045,
        WaitMatch = 1098,
    }

    static CHFuncSocket s_Instance;
    /// <summary>
    /// Created on first access; IsCreate checks for an instance without creating one.
    /// </summary>
    public static CHFuncSocket instance { get { return Create(ref s_Instance); } }
    public static bool IsCreate() { return s_Instance != null; }

    /// <summary>
    /// Pre-incremented from 0, so the first id is 1; OnReceive treats id 0 as a frame that has no
    /// id.
    /// </summary>
    int m_NextId;
    /// <summary>
    /// Pending requests by id; an entry is removed when its reply or a disconnect arrives.
    /// </summary>
    readonly Dictionary<int, CallBack> m_Requests = new Dictionary<int, CallBack>();
    // 每个推送码：一个替换式处理者（isMulti为false时登记），加若干并存的处理者（isMulti为true）
    readonly Dictionary<int, CallBack> m_Single = new Dictionary<int, CallBack>();
    readonly Dictionary<int, List<CallBack>> m_Multi = new Dictionary<int, List<CallBack>>();

    public void InitConnect(string ip, int port)
    {
        Connect(ip, port);
    }

    public void Request(FuncNetTag tag, string args, CallBack callBack)
    {
        m_Requests[++m_NextId] = callBack;
        // args must already be JSON text; it is inserted without quoting or escaping.
        Send("{\"id\":" + m_NextId + ",\"tag\":" + (int)tag + ",\"args\":" + args + "}");
    }

    public void AddMatchSocketMsg(MatchStatusKey key, GameObject obj, CallBackData success, CallAfterFun after = null, CallBackData fail = null, bool isMulti = false)
    {
        CallBack cb = new CallBack { obj = obj, success = success, after = after, fail = fail };
        // A second single registration for the same key replaces the first.
        if (!isMulti) m_Single[(int)key] = cb;
        else
        {
            if (!m_Multi.ContainsKey((int)key)) m_Multi[(int)key] = new List<CallBack>();
            // Multi handlers accumulate; registering the same one twice makes it run twice per
            // push.
            m_Multi[(int)key].Add(cb);
        }
    }

    public void RemoveMatchSocketDic(MatchStatusKey key, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail)
    {
        CallBack cb;
        // The single handler is matched on success alone, multi entries on success and obj; after
        // and fail are not compared.
        if (m_Single.TryGetValue((int)key, out cb) && cb.success == success) m_Single.Remove((int)key);
        if (m_Multi.ContainsKey((int)key)) m_Multi[(int)key].RemoveAll(c => c.success == success && c.obj == obj);
    }

    protected override void OnReceive(string text)
    {
        JsonData frame = JsonMapper.ToObject(text);
        IDictionary keys = frame;
        // A missing tag gives 0 and missing data gives "[]", so handlers get JSON text either way.
        int tag = keys.Contains("tag") ? (int)frame["tag"] : 0;
        string content = keys.Contains("data") ? frame["data"].ToJson() : "[]";
        CallBack cb;
        int id = keys.Contains("id") ? (int)frame["id"] : 0;
        // A frame whose id matches a pending request is a reply. Its callback is removed before it
        // runs, so it fires once and push handlers are skipped. Unknown ids fall through to push
        // dispatch by tag.
        if (id != 0 && m_Requests.TryGetValue(id, out cb))
        {
            m_Requests.Remove(id);
            cb.Reply(content);
            return;
        }
        // ToArray takes a snapshot, so a handler may remove itself or others while dispatch is
        // running.
        if (m_Single.TryGetValue(tag, out cb)) cb.Reply(content);
        if (m_Multi.ContainsKey(tag))
            foreach (CallBack c in m_Multi[tag].ToArray()) c.Reply(content);
    }

    /// <summary>断线（非主动关闭）</summary>
    public event System.Action Disconnected;

    protected override void OnDisconnect()
    {
        // Iterates a copy so callbacks may change m_Requests; each pending callback takes its
        // failure path with "disconnected".
        foreach (CallBack cb in new List<CallBack>(m_Requests.Values)) cb.Reply(null, "disconnected");
        m_Requests.Clear();
        if (Disconnected != null) Disconnected();
    }

    public void CloseAndDestory()
    {
        // Clearing s_Instance makes the next instance access build a new socket.
        Close();
        s_Instance = null;
        Destroy(gameObject);
    }
}
