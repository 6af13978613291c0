/*
 * Controls the team-ready panel and mostly relays server and game events to Lua through
 * Util.CallMethod("Game", "EventSendMessage", ...). Awake registers match-socket callbacks in
 * FE_GameTeamReadyContext. Those callbacks parse server JSON and post named facade messages, which
 * OnMessage receives and forwards to Lua. Open and Reopen copy the custom-mode flag from the
 * panel's context and pass it to the Lua target. Close and ReturnMain leave the team on the server
 * and then reset shared static state in PublicGameData. The instance field is set in Awake and
 * cleared in OnDestroy.
 */
using LuaFramework;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FE_GameTeamReady : FEUIBehaviour
{
    public static FE_GameTeamReady instance;

    public override void UIStart()
    {
        base.UIStart();
    }

    /// <summary>
    /// Builds a new list on each read. The same names go to RemoveMessage and RegisterMessage in
    /// Awake and to RemoveMessage in OnDestroy, and each name has a matching case in OnMessage.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            return new List<string>() { 
                "TopMain_CamcelMatch", "Friend_ChangeName", "TeamReady_FriendStatusUpdate",
                "TeamReady_FriendStatusChangeUpdate", "Frined_DeletFriend", "TeamReady_MatchContinue",
                "TeamReady_MatchRemoveTeam", "TeamReady_MatchWaitAllMemberInRoom", "TeamReady_Room_RefuseContinueMatch",
                "TeamReady_Room_ExchangePosApply", "TeamReady_Room_CancelExchangePos", "TeamReady_TeamInfoListUpdate",
                "TeamReady_ForwardTeamInfo"
           };
        }
    }

    public FE_GameTeamReadyContext wcontext = null;
    public bool onMatching = false;
    public TeamReadyCustomMode customModePanel;
    public bool IsCustomMode = false;

    public LuaTarget luaTarget;
    #region OverrideMethods
    /// <summary>
    /// The socket callbacks are static methods on the context class, so they run without a panel
    /// reference and talk back only through facade messages.
    /// </summary>
    private void Awake()
    {
        instance = this;
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GetFriendOnlineStatus, null, FE_GameTeamReadyContext.OnSuccessGetStatus, null, null, true);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.FriendStatusChange, null, FE_GameTeamReadyContext.OnSuccessChangeFriendStatus, null, null, true);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.ContinuteTeamMatch, null, FE_GameTeamReadyContext.OnSuccessContinuteTeamMatch, null, null, false);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.BeRemovedTeam, null, FE_GameTeamReadyContext.BeRemovedTeam, null, null, false);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.WaitTeamMemberReply, null, FE_GameTeamReadyContext.WaitTeamMemberReply, null, null, false);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.ExchangeApply, null, FE_GameTeamReadyContext.OnSuccessExchangeApply, null, null, false);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.CancelExchangePos, null, FE_GameTeamReadyContext.OnSuccessCancelExchangePos, null, null, false);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.RefuseContinueMatch, null, FE_GameTeamReadyContext.OnSuccessRefuseContinueMatch, null, null, false);
        // MatchManager may not exist yet when Awake runs, so its events are subscribed from a
        // polling coroutine instead of here.
        StartCoroutine(AddEvent());
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }

    /// <summary>
    /// Checks once per frame until MatchManager.instance is non-null, subscribes the three handlers
    /// once, then ends. If the manager never appears, it keeps polling for as long as the coroutine
    /// runs.
    /// </summary>
    IEnumerator AddEvent()
    {
        while (true)
        {
            if (MatchManager.instance != null)
            {
                MatchManager.instance.HasFriendDeleted += NotifyFriendDelete;
                MatchManager.instance.CancelMatchEvent += HideFightBtn;
                MatchManager.instance.GetMatchInfoEvent += ShowFightBtn;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Runs on MatchManager.CancelMatchEvent and posts TopMain_CamcelMatch through the facade. This
    /// panel is registered for that name, so OnMessage forwards it to Lua.
    /// </summary>
    private void HideFightBtn()
    {
       
        facade.SendMessageCommand("TopMain_CamcelMatch", null);
    }

    /// <summary>
    /// Runs on GetMatchInfoEvent; the match mode is ignored, and the only effect is hiding the
    /// return button.
    /// </summary>
    private void ShowFightBtn(PublicMatchData.MatchGameMode matchMode)
    {
        HideReturnBtn();
    }

    public override void Open()
    {
        base.Open();
        // The cast yields null for any other context type, so Open expects the panel to be pushed
        // with an FE_GameTeamReadyContext.
        wcontext = context as FE_GameTeamReadyContext;
        IsCustomMode = wcontext.isCustomMode;
        luaTarget.InvokeLuaMethod("Open", IsCustomMode);
    }

    void OnEnable()
    {
        // Runs on every enable, not only the first, so team info is requested again each time the
        // panel becomes active.
        StartCoroutine(GetPublicGameData());
    }

    public override void Reopen()
    {
        base.Reopen();
        wcontext = context as FE_GameTeamReadyContext;
        IsCustomMode = wcontext.isCustomMode; 
        luaTarget.InvokeLuaMethod("Reopen", IsCustomMode);
    }

    public override void Stop()
    {
        base.Stop();
    }

    public override void Close()
    {
        base.Close();
        // Uses Unity's object truth test, so the Lua Close call is skipped when the target is
        // unassigned or destroyed.
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("Close");
        }
        if (MatchManager.instance != null)
        {
            MatchManager.instance.GetTeamFriendList.Clear();
        }
        // Leaving the team comes last, after Lua has closed the view and the cached team friend
        // list is emptied.
        ReturnMain();
    }
    #endregion

    /// <summary>
    /// Waits 1.5 seconds, then requests rank team info only if a team id is set. If teamId is 0 by
    /// then, nothing is requested.
    /// </summary>
    IEnumerator GetPublicGameData()
    {
        yield return Yielders.Get(1.5f);
        Debug.Log("---- 延迟获取 public Game Data");
        if (PublicGameData.teamId != 0)
        {
            HttpModule.instance.GetRankGameTeamInfo(PublicGameData.teamId);
        }
    }

    private void UpdateFriendStatus()
    {
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_UpdateFriendList");
    }

    public void UpdateGuildMemberStatus(List<FriendData> _list)
    {
        
    }

    private void UpdateFriendList()
    {
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_UpdateFriendList");
    }

    public void HideReturnBtn()
    { 
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_HideReturnBtn");
    }

    public void ShowReturnBtn()
    {
       Util.CallMethod("Game", "EventSendMessage", "TeamReady_ShowReturnBtn");
    }

    /// <summary>
    /// 离开队伍
    /// </summary>
	public void LeaveTeam()
    {
        UIContextMgr.Pop();
    }

	/// <summary>
	/// 拒绝邀请
	/// </summary>
	/// <param name="fuid">对方UID</param>
    public void FriendRefuseInvite(int fuid, string inviteName)
    {
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_FriendRefuseInvite", fuid, inviteName);     
    }

    /// <summary>
    /// 成功邀请
    /// </summary>
    /// <param name="fuid">对方UID</param>
    public void FriendAgreeInvite(int fuid)
    {
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_FriendAgreeInvite", fuid);
        
    }

    /// <summary>
    /// Reads PublicGameData.teamId before ExitTeamReady zeroes it, so this order matters. A nonzero
    /// id leaves that rank team; otherwise match status is reset with argument 1.
    /// </summary>
    public void ReturnMain()
    {
        if (PublicGameData.teamId != 0)
        {
            HttpModule.instance.ExitRankTeam(PublicGameData.teamId, 0, gameObject, string.Empty);
        }
        else
        {
            HttpModule.instance.ResetMatchStatus(1);
        }

        // Local team state is cleared right after the request is issued, without waiting for the
        // server's reply.
        ExitTeamReady();
    }

    /// <summary>
    /// 退出组队
    /// </summary>
    public void ExitTeamReady()
    {
        Debug.Log("退出组队");
        if (PublicGameData.teamId != 0)
        {
            PublicGameData.teamId = 0;
        }
        if (onMatching)
        {
            onMatching = false;
        }
        CHChatSocket.instance.SetTeamChannel();
        if (PublicGameData.IsRankTeamMatch)
        {
            PublicGameData.IsRankTeamMatch = false;
            HttpModule.instance.GetRankGameUserInfo(UsersDataManager.instance.playUserData.sid, null, UsersDataManager.OnSuccessGetRankUser, GetRankGameUserInfoAfter, null);
        }
    }

    public void GetRankGameUserInfoAfter()
    {
       
    }

    void NotifyFriendDelete()
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // MatchManager event that still holds this handler does nothing after destruction.
        if (this == null)
            return;
        UpdateFriendStatus();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Both singletons are checked before use because, during teardown, they may no longer
        // exist.
        if (CHFuncSocket.IsCreate())
        {
            CHFuncSocket.instance.RemoveMatchSocketDic(CHFuncSocket.MatchStatusKey.GetFriendOnlineStatus, null, FE_GameTeamReadyContext.OnSuccessGetStatus, null, null);
            CHFuncSocket.instance.RemoveMatchSocketDic(CHFuncSocket.MatchStatusKey.FriendStatusChange, null, FE_GameTeamReadyContext.OnSuccessChangeFriendStatus, null, null);
        }
        if (!MatchManager.IsEmpty())
        {
            MatchManager.instance.HasFriendDeleted -= NotifyFriendDelete;
            MatchManager.instance.CancelMatchEvent -= HideFightBtn;
            MatchManager.instance.GetMatchInfoEvent -= ShowFightBtn;
        }
        RemoveMessage(this, MessageList);
        instance = null;
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        HOTween.Restart("TeamReadyFriendListIn");
        HOTween.Restart("TeamReadyLobbyIn");
        // The start-button tween is skipped while a match is in progress, but PlayStopAni always
        // plays its out tween.
        if (!CommonData.IsMathching)
        {
            HOTween.Restart("TeamReadyStartBtnIn");
        }
        HOTween.Restart("TeamReadyChatIn");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        HOTween.Restart("TeamReadyFriendListOut");
        HOTween.Restart("TeamReadyLobbyOut");
        HOTween.Restart("TeamReadyStartBtnOut");
        HOTween.Restart("TeamReadyChatOut");
    }

    /// <summary>
    /// Maps each registered message name to a Lua event of the same or a related name. Payloads
    /// arrive as strings via body.ToString(), except the team info list.
    /// </summary>
    public override void OnMessage(IMessage message)
    {
        string name = message.Name;
        object body = message.Body;
        switch (name)
        {
            case "TopMain_CamcelMatch":
                Util.CallMethod("Game", "EventSendMessage", "TopMain_CamcelMatch");
                break;
            case "Friend_ChangeName":
                // A name change, a status refresh, a single status change and a friend deletion
                // all lead to the same friend-list refresh in Lua.
                UpdateFriendStatus();
                break;
            case "TeamReady_FriendStatusUpdate":
                UpdateFriendStatus();
                break;
            case "TeamReady_FriendStatusChangeUpdate":
                UpdateFriendStatus();
                break;
            case "Frined_DeletFriend":
                UpdateFriendStatus();
                break;
            case "TeamReady_MatchContinue":
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_MatchContinue");
                break;
            case "TeamReady_MatchRemoveTeam":
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_MatchRemoveTeam", body.ToString());
                break;
            case "TeamReady_MatchWaitAllMemberInRoom":
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_MatchWaitAllMemberInRoom", body.ToString());
                break;
            case "TeamReady_Room_RefuseContinueMatch":
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_Room_RefuseContinueMatch", body.ToString());
                break;
            case "TeamReady_Room_ExchangePosApply":
                // The body is the "name;pos" string built by OnSuccessExchangeApply. For example,
                // "abc;2" splits into ["abc","2"], giving nickName "abc" and pos 2. A missing pos
                // arrives as "-1".
                string[] send = body.ToString().Split(';');
                string nickName = send[0];
                int pos = int.Parse(send[1]);
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_Room_ExchangePosApply", nickName, pos);
                break;
            case "TeamReady_Room_CancelExchangePos":
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_Room_CancelExchangePos");
                break;
            case "TeamReady_TeamInfoListUpdate":
                // The body must be a List<FriendData>, or the cast throws InvalidCastException.
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_TeamInfoListUpdate", (List<FriendData>)body);
                break;
            case "TeamReady_ForwardTeamInfo":
                Util.CallMethod("Game", "EventSendMessage", "TeamReady_ForwardTeamInfo", body.ToString());
                break;
        }
    }
}
