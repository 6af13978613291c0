/*
 * Defines the UI context that opens the team-ready panel, with a flag for custom mode, and the
 * static handlers for match-socket messages. Each handler parses the server's JSON. It then either
 * updates entries in UsersDataManager.instance.friendList, forwards a friend to Lua, or posts a
 * named facade command. FE_GameTeamReady's OnMessage receives those commands and passes them on to
 * Lua. The static mFriendData object is shared by every call that reports a friend who is not in
 * the local list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Holoville.HOTween;
using LuaFramework;
using LitJson;

//Assetbundle_path:assets/fblobby/res/prefab/functionpanel/gamesecondui/TeamReady.prefab
//Class name:FE_GameTeamReadyContext
//ReferencedAssets:FBGame_Main/BP

public class FE_GameTeamReadyContext : UIContext {
	/// <summary>
	/// Read by FE_GameTeamReady in Open and Reopen and passed to the Lua view.
	/// </summary>
	public bool isCustomMode;

	//Constructor
	public FE_GameTeamReadyContext(bool isCustomMode = false):base(37, "assets/fblobby/res/prefab/functionpanel/gamesecondui/TeamReady.prefab", new string[]{"FBGame_Main/BP"}, 0f, null) {
		this.isCustomMode = isCustomMode;
	}

    /// <summary>
    /// One shared instance, overwritten by each status change for an unknown uid and reused by
    /// every such call.
    /// </summary>
    public static FriendData mFriendData = new FriendData();

    /// <summary>
    /// Expects an array of items, each of which may hold a detail.friend_status array of uid and
    /// status entries. Missing uid or status fields become 0, and uids not in the friend list are
    /// skipped. For example, an entry with uid 12 and status 1 sets the status of friend 12 to 1.
    /// One update message is posted after the loop, even if nothing matched.
    /// </summary>
    public static void OnSuccessGetStatus(string info)
    {
        JsonData json = JsonMapper.ToObject(info);
        for (int i = 0; i < json.Count; i++)
        {
            JsonData item = json[i];
            if (CommonFunc.CheckJsonDataHasKey(item, "detail"))
            {
                JsonData detail = item["detail"];
                if (CommonFunc.CheckJsonDataHasKey(detail, "friend_status"))
                {
                    JsonData friendStatus = detail["friend_status"];
                    for (int j = 0; j < friendStatus.Count; j++)
                    {
                        JsonData friendData = friendStatus[j];
                        int uid = 0;
                        int status = 0;
                        if (CommonFunc.CheckJsonDataHasKey(friendData, "uid"))
                        {
                            uid = CommonFunc.ParseIntFromString(friendData, "uid");
                        }
                        if (CommonFunc.CheckJsonDataHasKey(friendData, "status"))
                        {
                            status = CommonFunc.ParseIntFromString(friendData, "status");
                        }
                        FriendData friend = UsersDataManager.instance.friendList.Find((FriendData x) => { return x.uid == uid; });
                      
                        if (friend != null)
                        {
                            friend.status = status;
                        }
                    }
                }
            }
        }
        AppFacade.Instance.SendMessageCommand("TeamReady_FriendStatusUpdate", null);
    }

    public static void OnSuccessChangeFriendStatus(string info)
    {
        // Declared outside the loop, so an item whose detail lacks uid or status keeps the value
        // from the previous item.
        int uid = 0;
        int status = 0;
        JsonData json = JsonMapper.ToObject(info);
        for (int i = 0; i < json.Count; i++)
        {
            JsonData item = json[i];
            if (CommonFunc.CheckJsonDataHasKey(item, "detail"))
            {
                JsonData detail = item["detail"];
                if (CommonFunc.CheckJsonDataHasKey(detail, "uid"))
                {
                    uid = CommonFunc.ParseIntFromString(detail, "uid");
                }
                if (CommonFunc.CheckJsonDataHasKey(detail, "status"))
                {
                    status = CommonFunc.ParseIntFromString(detail, "status");
                }
                FriendData friend = UsersDataManager.instance.friendList.Find((FriendData x) => { return x.uid == uid; });
                if (friend != null)
                {
                    friend.status = status;
                    Util.CallMethod("Game", "EventSendMessage", "TeamReady_FriendStatusChangeUpdate", friend);
                }
                else
                {
                    // Unknown friends are still reported to Lua, through the shared mFriendData,
                    // so Lua receives the same object each time.
                    mFriendData.uid = uid;
                    mFriendData.status = status;
                    Util.CallMethod("Game", "EventSendMessage", "TeamReady_FriendStatusChangeUpdate", mFriendData);
                }
            }
        }
    }

    public static void OnSuccessContinuteTeamMatch(string info)
    {
        AppFacade.Instance.SendMessageCommand("TeamReady_MatchContinue", null);
    }

    public static void BeRemovedTeam(string info)
    {
        AppFacade.Instance.SendMessageCommand("TeamReady_MatchRemoveTeam", info);
    }

    /// <summary>
    /// Reads the name from the first item's detail with no key checks, so the JSON must be a
    /// non-empty array whose first item has a detail object.
    /// </summary>
    public static void WaitTeamMemberReply(string info)
    {
        JsonData json = JsonMapper.ToObject(info);
        JsonData submsg = json[0]["detail"];
        string curPlayerName = CommonFunc.ParseStringFromJsonData(submsg, "name");
        AppFacade.Instance.SendMessageCommand("TeamReady_MatchWaitAllMemberInRoom", curPlayerName);
    }

    /// <summary>
    /// Reads tokens until the first array end and keeps the last name and pos property seen. The
    /// result is packed as "name;pos" for OnMessage to split; pos stays -1 when absent.
    /// </summary>
    public static void OnSuccessExchangeApply(string info)
    {
        string name = string.Empty;
        int pos = -1;

        JsonReader reader = new JsonReader(info);
        while (reader.Read())
        {
            if ("ArrayEnd" == reader.Token.ToString())
            {
                break;
            }
            if ("PropertyName" == reader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(reader, "name"))
                {
                    name = JsonUtil.GetValue(reader);
                }
                else if (JsonUtil.IsPropertyName(reader, "pos"))
                {
                    pos = JsonUtil.GetValueInt(reader);
                }
            }
        }
        if (pos == -1)
        {
            pos = -1;
        }
        AppFacade.Instance.SendMessageCommand("TeamReady_Room_ExchangePosApply", string.Format("{0};{1}", name, pos));
    }

    public static void OnSuccessCancelExchangePos(string info)
    {
        AppFacade.Instance.SendMessageCommand("TeamReady_Room_CancelExchangePos", null);
    }

    /// <summary>
    /// Uses the same token scan as the exchange request, but only for name. Nothing is posted when
    /// the name is missing or empty.
    /// </summary>
    public static void OnSuccessRefuseContinueMatch(string info)
    {
        string name = string.Empty;
        JsonReader reader = new JsonReader(info);
        while (reader.Read())
        {
            if ("ArrayEnd" == reader.Token.ToString())
            {
                break;
            }
            if ("PropertyName" == reader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(reader, "name"))
                {
                    name = JsonUtil.GetValue(reader);
                }
            }
        }
        if (!string.IsNullOrEmpty(name))
        {
            AppFacade.Instance.SendMessageCommand("TeamReady_Room_RefuseContinueMatch", name);
        }
    }
}
