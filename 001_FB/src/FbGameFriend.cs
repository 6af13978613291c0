/*
 * Drives a friends screen with three tabs: the player's game friends, incoming friend
 * applications, and recommended players (search results go through the same path). Each tab issues
 * an HttpModule request whose success callback parses the JSON reply into a FriendData list and
 * passes it to UpdateFriendList for display. The integer field type records which request was
 * issued last (1 friends, 2 applications, 3 recommendations or search). ParseFriendData, the count
 * label and the sorting code read it, so it must be set before the matching request goes out.
 * Awake hooks message names and UsersDataManager status callbacks that redraw the friend view
 * while type is 1. Batch actions join uids into an "&fuid=" query string and send it in one
 * request.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public partial class FBGameFriend : FEUIBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it refers to the most recently awakened
    /// screen until that screen is destroyed.
    /// </summary>
    public static FBGameFriend instance;

    public TabData[] tabDatas; // 切换好友列表里添加好友、好友申请、推荐好友
    public TabData[] tabDatas2; // 切换好友列表里添加好友、未添加好友、已添加好友
    /// <summary>
    /// Scroll list that UpdateOnLineFriend fills, only while its GameObject is active.
    /// </summary>
    public ScrollableAreaController dataController;
    public GameObject emptyObj;
    public GameObject searchObj;
    public InputField searchInput;
    public GameObject TabObj;
    public GameObject myFriendInfo;
    public GameObject btnGroup1;
    public GameObject btnGroup2;

    public Text friendCountLabel; // 正在游戏玩家的人数
    public Text tipLabel; // (已登陆)战友

    public GameObject RedMark;

    public Text EmptyLabel;

    /// <summary>
    /// Selected main tab: 0 friends, 1 applications, 2 recommendations. It picks the list
    /// FriendList returns, and Friend_GetAgreeFriend only acts when it is 0.
    /// </summary>
    private int tabIndex;
    /// <summary>
    /// Selected sort tab: 1 pairs with sortType 1 and 0 with sortType 2, so the default 0 matches
    /// sortType's starting value of 2.
    /// </summary>
    private int tabIndex2;

    public List<FriendData> friendList = new List<FriendData>();
    /// <summary>
    /// Cleared and refilled on each application-list reply, so it holds only the latest server
    /// answer; batch accept and refuse read it.
    /// </summary>
    public List<FriendData> applyFriendList = new List<FriendData>();
    public List<FriendData> pushFriendList = new List<FriendData>();
    public List<FriendData> searchUserList = new List<FriendData>();
    /// <summary>
    /// Read by UpdateOnLineFriend as the source it filters for online entries.
    /// </summary>
    private List<FriendData> typeList;
    /// <summary>
    /// Request kind that replies are parsed as: 1 friends, 2 applications, 3 recommendations or
    /// user search.
    /// </summary>
    private int type = 1;
    /// <summary>
    /// 1 sorts the whole list with SortFunc1; 2 splits online and offline friends and sorts each
    /// group separately (see SortFriend).
    /// </summary>
    private int sortType = 2;
    private static Action<Dictionary<int, int>> bls;

    /// <summary>
    /// Builds a fresh list on every read. Awake and OnDestroy use it to register and remove the
    /// same three names that OnMessage handles.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            List<string> messageList = new List<string>()
            {
                "Friend_GetAgreeFriend",
                "Friend_ChangeName",
                "Friend_UpdateNewApply"
            };

            return messageList;
        }
    }

    /// <summary>
    /// Wires up messaging and the UsersDataManager status callbacks; any later refresh of the
    /// friend view depends on these hooks.
    /// </summary>
    void Awake()
    {
        instance = this;
        // Removes any existing registration of the same names before registering them.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
        // The first delegate copies each friend's status from statusDict by uid. A friend whose
        // uid is missing from the dictionary keeps its old status; for example, {42: 1} only
        // changes the friend with uid 42.
        UsersDataManager.instance.FriendOnlineStatusChange(delegate(Dictionary<int, int> statusDict)
        {
            if(UsersDataManager.instance.friendList == null || (UsersDataManager.instance.friendList != null && UsersDataManager.instance.friendList.Count <= 0))
            {
                return;
            }
            for(int i = 0; i < UsersDataManager.instance.friendList.Count; i++)
            {
                FriendData tempFriend = UsersDataManager.instance.friendList[i];
                if(tempFriend == null)
                {
                    continue;
                }
                int temStatus = 0;
                if(statusDict.TryGetValue(tempFriend.uid, out temStatus))
                {
                    tempFriend.status = temStatus;
                }
            }

        }, delegate
        {
            // Unity's overloaded null check makes this callback do nothing once the component has
            // been destroyed. It also only redraws while the friend list is the active request
            // type.
            if(this != null && type == 1)
            {
                UpdateFriendList(UsersDataManager.instance.friendList, true);
            }
        });
        // Single-friend status update: it finds the friend by uid and redraws only while the
        // screen object is alive, active and showing friends.
        UsersDataManager.instance.FriendStatusChange(delegate(int uid, int status)
        {
            if(UsersDataManager.instance.friendList != null && UsersDataManager.instance.friendList.Count > 0)
            {
                FriendData tempFriend = UsersDataManager.instance.friendList.Find(delegate (FriendData x)
                {
                    return x.uid == uid;
                });
                if(tempFriend != null)
                {
                    tempFriend.status = status;
                    if (this != null && gameObject != null && gameObject.activeSelf && type == 1)
                    {
                        UpdateFriendList(UsersDataManager.instance.friendList, true);
                    }
                }
            }
        });
    }

    public override void OnMessage(IMessage message)
    {
        // Body is only read by the Friend_UpdateNewApply case, which expects a bool.
        string name = message.Name;
        object body = message.Body;

        switch (name)
        {
            // Only the friends tab reacts to an accepted request. It redraws immediately and hands
            // UsersDataManager another status delegate that, unlike Awake's, does not check
            // whether the GameObject is active.
            case "Friend_GetAgreeFriend":
                if (tabIndex == 0)
                {
                    if (this != null && type == 1)
                    {
                        UpdateFriendList(UsersDataManager.instance.friendList, true);
                    }
                    UsersDataManager.instance.FriendStatusChange(delegate (int uid, int status)
                    {
                        if(UsersDataManager.instance.friendList != null && UsersDataManager.instance.friendList.Count > 0)
                        {
                            FriendData tempFriend = UsersDataManager.instance.friendList.Find(delegate (FriendData x)
                            {
                                return x.uid == uid;
                            });
                            if (tempFriend != null)
                            {
                                tempFriend.status = status;
                                if (this != null && type == 1)
                                {
                                    UpdateFriendList(UsersDataManager.instance.friendList, true);
                                }
                            }
                        }
                    });
                }
                break;
            case "Friend_ChangeName":
                if (this != null && type == 1)
                {
                    UpdateFriendList(UsersDataManager.instance.friendList, true);
                }
                break;
            // Body true (sent by Open and Reopen) keeps the stored newFriendCount and only syncs
            // the red mark. Body false (sent after the application list changes) recomputes it as
            // 1 when any application remains, else 0. Example: three applications with body false
            // give count 1 and the mark shown.
            case "Friend_UpdateNewApply":
                if (applyFriendList == null)
                    return;
                bool hide = (bool)body;
                bool show = false;
                if (!hide)
                {
                    UsersDataManager.newFriendCount = applyFriendList.Count > 0 ? 1 : 0;
                }
                show = UsersDataManager.newFriendCount > 0;
                if (RedMark != null)
                {
                    RedMark.SetActive(show);
                }
                break;
        }
    }

    /// <summary>
    /// Opening always starts on the friends tab, which issues a friend-list request. The message
    /// that follows shows the red mark from the stored count without recomputing it.
    /// </summary>
    public override void Open()
    {
        base.Open();

        ClickTab1();

        facade.SendMessageCommand("Friend_UpdateNewApply", true);

        // TOP
        TopMain.NotifyTopMainUpdate();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Stop()
    {
        base.Stop();
    }

    /// <summary>
    /// Restarts the HOTween tweens registered under these ids for the list and the buttons.
    /// </summary>
    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        HOTween.Restart("friend_list_in");
        HOTween.Restart("friend_button_in");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        HOTween.Restart("friend_list_out");
        HOTween.Restart("friend_button_out");
    }

    /// <summary>
    /// Same tab reset and red-mark sync as Open, without the top bar notification.
    /// </summary>
    public override void Reopen()
    {
        base.Reopen();

        ClickTab1();
        facade.SendMessageCommand("Friend_UpdateNewApply", true);
    }

    /// <summary>
    /// For each tab, the selected one shows its check mark and contents and the others show their
    /// background. An index outside the array deselects every tab.
    /// </summary>
    private void SetTab(int index)
    {
        for (int i = 0; i < tabDatas.Length; i++)
        {
            bool selected = (index == i) ? true : false;
            if (tabDatas[i].CheckMark != null)
            {
                tabDatas[i].CheckMark.SetActive(selected);
            }
            if (tabDatas[i].BackGround != null)
            {
                tabDatas[i].BackGround.SetActive(!selected);
            }
            for (int j = 0; j < tabDatas[i].Contents.Length; j++)
            {
                if (tabDatas[i].Contents[j] != null)
                {
                    tabDatas[i].Contents[j].SetActive(selected);
                }
            }
        }
    }

    /// <summary>
    /// Clears every optional panel so each ClickTab method only switches on its own set.
    /// </summary>
    private void HideAll()
    {
        searchObj.SetActive(false);
        myFriendInfo.SetActive(false);
        btnGroup1.SetActive(false);
        btnGroup2.SetActive(false);
        TabObj.SetActive(false);
    }

    /// <summary>
    /// Has no guard against re-selection, so clicking the friends tab again sends a new request. It
    /// also records the guide layout id for this view.
    /// </summary>
    public void ClickTab1()
    {
        tabIndex = 0;
        SetTab(tabIndex);
        HideAll();
        searchObj.SetActive(true);
        TabObj.SetActive(true);
        myFriendInfo.SetActive(true);
        tipLabel.text = LocalizationManager.GetTranslation("BE_ONLINE");
        GetFriendList();
        SceneData.LayoutOperation = ((int)Guide_Parameter.FriendGameFriend).ToString();
    }

    /// <summary>
    /// Applications tab: it shows the batch accept and refuse buttons (btnGroup1) and fetches
    /// pending applications.
    /// </summary>
    public void ClickTab2()
    {
        tabIndex = 1;
        SetTab(tabIndex);
        HideAll();
        myFriendInfo.SetActive(true);
        tipLabel.text = LocalizationManager.GetTranslation("fe_gameLadder_TemaMatch_ApplyCount");
        btnGroup1.SetActive(true);
        GetApplyList();
        SceneData.LayoutOperation = ((int)Guide_Parameter.FriendApply).ToString();
    }

    public void ClickTab3()
    {
        // Repeated clicks on the recommendations tab are ignored, so no duplicate request is sent.
        if (tabIndex == 2)
            return;
        tabIndex = 2;
        SetTab(tabIndex);
        HideAll();
        btnGroup2.SetActive(true);
        GetPushFriendList();
    }

    public void GetFriendList()
    {
        // Set before the request so replies and redraws treat the data as the friend list.
        type = 1;
        HttpModule.instance.GetFriendList(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetFriendList);
    }

    /// <summary>
    /// Asks the server for online status, then parses the reply into the shared UsersDataManager
    /// list and tags every entry as a game friend.
    /// </summary>
    private void OnSuccessGetFriendList(string text)
    {
        if (this == null)
        {
            return;
        }
        HttpModule.instance.GetFriendOnlineStatus();
        UsersDataManager.instance.ParseFriendList(text);
        // 类型
        for (int i = 0; i < UsersDataManager.instance.friendList.Count; i++)
        {
            UsersDataManager.instance.friendList[i].friendType = EnumFriendType.GameFriend;
        }
    }

    private void GetApplyList()
    {
        // Set before the request so ParseFriendData tags the entries as ApplyFriend.
        type = 2;
        HttpModule.instance.GetFriendApplyInfo(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetApplyInfo);
    }

    /// <summary>
    /// Replaces the application list with the reply, makes the red mark recompute from the new
    /// count, then displays the list.
    /// </summary>
    private void OnSuccessGetApplyInfo(string text)
    {
        if (this == null)
        {
            return;
        }
        applyFriendList.Clear();
        JsonReader jsonReader = new JsonReader(text);
        ParseFriendData(jsonReader, applyFriendList);

        facade.SendMessageCommand("Friend_UpdateNewApply", false);

        // 更新列表
        UpdateFriendList(applyFriendList);
    }

    public void GetPushFriendList()
    {
        // Set before the request so parsed entries are tagged PushFriend.
        type = 3;
        HttpModule.instance.GetPushFriends(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetPushList);
    }

    private void OnSuccessGetPushList(string text)
    {
        if (this == null)
        {
            return;
        }
        pushFriendList.Clear();
        JsonReader jsonReader = new JsonReader(text);
        ParseFriendData(jsonReader, pushFriendList);

        // SortFunction puts online players first, then compares level gap, level and stage gap.
        pushFriendList.Sort(SortFunction);
        // 更新列表
        UpdateFriendList(pushFriendList);
    }

    /// <summary>
    /// Walks the LitJson tokens one by one and stops at the first ArrayEnd, so users must sit in
    /// that array. Each ObjectStart begins a new entry tagged from type, and known property names
    /// copy the next value into it. Unknown properties are skipped.
    /// </summary>
    public void ParseFriendData(JsonReader jsonReader, List<FriendData> list)
    {
        FriendData data = null;

        while (jsonReader.Read())
        {
            if ("ArrayEnd" == jsonReader.Token.ToString())
            {
                break;
            }
            if ("ObjectStart" == jsonReader.Token.ToString())
            {
                data = new FriendData();
                switch (type)
                {
                    case 1:
                        data.friendType = EnumFriendType.GameFriend;
                        break;
                    case 2:
                        data.friendType = EnumFriendType.ApplyFriend;
                        break;
                    case 3:
                        data.friendType = EnumFriendType.PushFriend;
                        break;
                }
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                // An entry is kept only when its uid is above zero. Its sort gaps are absolute
                // differences from the player, e.g. player level 30 and entry level 25 give
                // LevelSortAbs 5.
                if (data.uid > 0)
                {
                    data.LevelSortAbs = Mathf.Abs(data.level - UsersDataManager.instance.playUserData.level);
                    data.StageSortAbs = Mathf.Abs(data.rank_stage - UsersDataManager.stage);
                    list.Add(data);
                }
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "uid"))
                {
                    data.uid = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "name"))
                {
                    data.name = JsonUtil.GetValue(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "level"))
                {
                    data.level = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "iconid"))
                {
                    data.iconid = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "frame"))
                {
                    data.frame = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "rank_stage"))
                {
                    data.rank_stage = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "pre_online_seconds"))
                {
                    data.pre_online_seconds = JsonUtil.GetValueLong(jsonReader);
                }
            }
        }
    }

    /// <summary>
    /// Outside the applications view the label reads online/max with the online part colored, e.g.
    /// 3 of 10 shows a green 3 then /10. For applications only the total is shown. The optional
    /// callback runs after the labels are set.
    /// </summary>
    public void UpdateFriendLength(int online, int max, Action call = null)
    {
        if (friendCountLabel != null)
        {
            if (type != 2)
            {
                friendCountLabel.text = string.Format("<color=#5cffca>{0}</color>/{1}", online, max);
            }
            else
            {
                friendCountLabel.text = max + "";
            }
        }

        // 列表为空
        if (max <= 0)
        {
            if (EmptyLabel != null)
            {
                if (type != 2)
                {
                    EmptyLabel.text = LocalizationManager.GetTranslation("fe_mailBox_NotFriendData");
                }
                else
                {
                    EmptyLabel.text = LocalizationManager.GetTranslation("fe_mailBox_NotFriendApply");
                }
            }
        }
        else
        {
            if (EmptyLabel != null)
            {
                EmptyLabel.text = string.Empty;
            }
        }

        if (call != null)
        {
            call();
        }
    }

    /// <summary>
    /// Leaves the screen and resets the guide layout id to the default.
    /// </summary>
    public void OnReturnMain()
    {
        UIContextMgr.Pop();
        SceneData.LayoutOperation = ((int)Guide_Parameter.OpenFunDefault).ToString();
    }

    /// <summary>
    /// Input that is empty shows a popup. Input that is only whitespace is trimmed to empty and
    /// shows a floating tip instead. Anything else starts a user search parsed as type 3.
    /// </summary>
    public void OnClickSearch()
    {
        if (string.IsNullOrEmpty(searchInput.text))
        {
            FEPOPWindowUI.instance.ShowOk(LocalizationManager.GetTranslation("InputError1"), this.gameObject);
            return;
        }

        searchInput.text = searchInput.text.TrimStart();
        searchInput.text = searchInput.text.TrimEnd();

        if (string.IsNullOrEmpty(searchInput.text))
        {
            if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("checkillChar"), 0.5f);
            }
            return;
        }

        if (!string.IsNullOrEmpty(searchInput.text))
        {
            type = 3;
            HttpModule.instance.SearchUser(searchInput.text, null, OnSuccessSearchUser);
        }
    }

    /// <summary>
    /// Results are tagged PushFriend. The input is cleared even when nothing is found, and an empty
    /// result returns without redrawing, so the previous list stays on screen.
    /// </summary>
    public void OnSuccessSearchUser(string text)
    {
        if (this == null)
        {
            return;
        }
        searchUserList.Clear();
        JsonReader jsonReader = new JsonReader(text);
        ParseFriendData(jsonReader, searchUserList);
        searchInput.text = string.Empty;
        if (searchUserList.Count <= 0)
        {
            return;
        }

        // Users already in the friend list (matched by uid) get isGrayAdd false; OnAddAll only
        // collects entries whose isGrayAdd is true.
        for (int i = 0; i < searchUserList.Count; i++)
        {
            for (int j = 0; j < UsersDataManager.instance.friendList.Count; j++)
            {
                if (searchUserList[i].uid == UsersDataManager.instance.friendList[j].uid)
                {
                    searchUserList[i].isGrayAdd = false;
                    break;
                }
            }

        }

        UpdateFriendList(searchUserList);
    }

    /// <summary>
    /// Maps tabIndex to its source list; any index other than 0 to 2 yields null.
    /// </summary>
    private List<FriendData> FriendList
    {
        get
        {
            switch (tabIndex)
            {
                case 0:
                    return UsersDataManager.instance.friendList;                    
                case 1:
                    return applyFriendList;
                case 2:
                    return pushFriendList;
                default:
                    break;
            }
            return null;
        }
    }

    #region sort
    /// <summary>
    /// Order: level descending, then smaller pre_online_seconds first, then status ascending, then
    /// uid descending. Example: both at level 20, 60 seconds sorts before 3600 seconds.
    /// </summary>
    int SortFunc1(FriendData data1, FriendData data2)
    {
        if (data1.level.CompareTo(data2.level) != 0)
        {
            return -(data1.level.CompareTo(data2.level));
        }
        if (data2.pre_online_seconds > data1.pre_online_seconds)
        {
            return -1;
        }
        else if (data2.pre_online_seconds < data1.pre_online_seconds)
        {
            return 1;
        }
        if (data1.status.CompareTo(data2.status) != 0)
        {
            return data1.status.CompareTo(data2.status);
        }
        if (data1.uid.CompareTo(data2.uid) != 0)
        {
            return -(data1.uid.CompareTo(data2.uid));
        }
        return 0;
    }

    /// <summary>
    /// Order: smaller pre_online_seconds first, then level descending, then uid descending.
    /// </summary>
    int SortFunc2(FriendData data1, FriendData data2)
    {
        if (data2.pre_online_seconds > data1.pre_online_seconds)
        {
            return -1;
        }
        else if (data2.pre_online_seconds < data1.pre_online_seconds)
        {
            return 1;
        }
        if (data1.level.CompareTo(data2.level) != 0)
        {
            return -(data1.level.CompareTo(data2.level));
        }
        if (data1.uid.CompareTo(data2.uid) != 0)
        {
            return -(data1.uid.CompareTo(data2.uid));
        }
        return 0;
    }

    /// <summary>
    /// Order: level descending, then uid descending.
    /// </summary>
    int SortFunc3(FriendData data1, FriendData data2)
    {
        if (data1.level.CompareTo(data2.level) != 0)
        {
            return -(data1.level.CompareTo(data2.level));
        }
        if (data1.uid.CompareTo(data2.uid) != 0)
        {
            return -(data1.uid.CompareTo(data2.uid));
        }
        return 0;
    }


    /// <summary>
    /// With sortType 1 the input list is sorted in place and returned as is. The callback gets the
    /// online count: status above 0 for type 1, or pre_online_seconds within UserOffLineSeconds for
    /// type 2; for any other type it gets 0. Any other sortType returns an empty list.
    /// </summary>
    public List<FriendData> SortFriend(List<FriendData> list, Action<int> call = null)
    {
        int count = 0;
        List<FriendData> value = new List<FriendData>();
        if (sortType == 1)
        {
            list.Sort(SortFunc1);
            for (int j = 0; j < list.Count; j++)
            {
                if (type == 1)
                {
                    if (list[j].status > 0)
                    {
                        count++;
                    }
                }
                else if (type == 2)
                {
                    if (list[j].pre_online_seconds <= PublicGameData.UserOffLineSeconds)
                    {
                        count++;
                    }
                }
            }
            if (call != null)
            {
                call(count);
            }

            value = list;
        }
        else if (sortType == 2)
        {
            // Builds a new list with status above 0 first (SortFunc3) and status 0 after
            // (SortFunc2); entries with negative status are left out. Example: statuses 1,0,2,0
            // give two online entries and a count of 2.
            List<FriendData> pv_1 = new List<FriendData>();
            List<FriendData> pv_2 = new List<FriendData>();
            for (int k = 0; k < list.Count; k++)
            {
                if (list[k].status > 0)
                {
                    pv_1.Add(list[k]);
                }
                else if (list[k].status == 0)
                {
                    pv_2.Add(list[k]);
                }
            }

            pv_1.Sort(SortFunc3);

            count = pv_1.Count;
            pv_2.Sort(SortFunc2);

            value.AddRange(pv_1);
            value.AddRange(pv_2);
            if (call != null)
            {
                call(count);
            }


            pv_1.Clear();
            pv_1 = null;
            pv_2.Clear();
            pv_2 = null;
        }

        return value;
    }
    #endregion

    /// <summary>
    /// Keeps every entry whose status is not 0, so negative values count as online here. After
    /// initializing the list it scrolls to the top, since a normalized vertical position of 1 is
    /// the top in Unity.
    /// </summary>
    private void UpdateOnLineFriend()
    {
        List<FriendData> onLineList = new List<FriendData>();
        for (int i = 0; i < typeList.Count; i++)
        {
            FriendData data = typeList[i];
            if(data.status != 0)
            {
                onLineList.Add(data);
            }
        }
        if(dataController != null && dataController.gameObject.activeSelf)
        {
            dataController.InitializeWithData(onLineList, delegate ()
            {
                dataController.ScrollRect.verticalNormalizedPosition = 1;
            }, null, null, new object[0]);
        }
        
    }

    #region http请求 好友操作 begin
    /// <summary>
    /// 向服务器发起添加好友的请求
    /// </summary>
    public void HandleApply(string param, GameObject sender, CHSocket.CallBackData callBack)
    {
        // param is an already built "&fuid=" query string, such as the one OnAddAll produces.
        HttpModule.instance.ApplyFriend(UsersDataManager.instance.playUserData.sid, param, null, callBack, null);
    }

    /// <summary>
    /// reply is the answer code sent to the server: this class passes 1 to accept (ReceiveAll) and
    /// 2 to refuse (OnRefuseAll).
    /// </summary>
    public void HandleReplyFriendApply(string param,  int reply, CHSocket.CallBackData callBack)
    {
        HttpModule.instance.ReplyFriendApply(UsersDataManager.instance.playUserData.sid, param, reply, null, callBack, null);
    }

    public void OnChangeFriendGroup()
    {
        // Reloads recommendations, sending a new GetPushFriends request.
        GetPushFriendList();
    }

    /// <summary>
    /// Refuses every pending application in one request. Uids 7 and 9 give
    /// "&amp;fuid=7&amp;fuid=9"; an empty list sends nothing.
    /// </summary>
    public void OnRefuseAll()
    {
        if (applyFriendList.Count <= 0)
        {
            return;
        }
        string fuid = string.Empty;
        for (int i = 0; i < applyFriendList.Count; i++)
        {
            fuid += "&fuid=" + applyFriendList[i].uid;
        }
        HandleReplyFriendApply(fuid, 2, OnSuccessReplyRefuse);
    }

    /// <summary>
    /// Empties the list locally and shows it empty, then recomputes the red mark, which drops to 0.
    /// </summary>
    private void OnSuccessReplyRefuse(string content)
    {
        if (this == null)
        {
            return;
        }
        applyFriendList.Clear();
        UpdateFriendList(applyFriendList);
        facade.SendMessageCommand("Friend_UpdateNewApply", false);
    }

    /// <summary>
    /// Re-fetches the friend list and passes ReceiveAll as an extra callback, so the capacity check
    /// can use the refreshed friend count.
    /// </summary>
    public void OnReceiveAll()
    {
        if (applyFriendList.Count <= 0)
        {
            return;
        }

        HttpModule.instance.GetFriendList(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetFriendList, ReceiveAll);
    }

    /// <summary>
    /// Refuses the batch if it would overflow the cap, e.g. 5 applications plus 48 friends with a
    /// cap of 50 gives 53. Otherwise it sends reply 1, then clears the local list and recomputes
    /// the red mark without waiting for the response.
    /// </summary>
    void ReceiveAll()
    {
        if (applyFriendList.Count + UsersDataManager.instance.friendList.Count > UsersDataManager.friendMaxCount)
        {
            FEPOPWindowUI.instance.ShowOk("添加成功会超过上限，请逐个添加", this.gameObject);
            return;
        }
        string fuid = string.Empty;
        for (int i = 0; i < applyFriendList.Count; i++)
        {
            fuid += "&fuid=" + applyFriendList[i].uid;
        }
        HandleReplyFriendApply(fuid, 1, OnSuccessReplyReceive);
        applyFriendList.Clear();
        facade.SendMessageCommand("Friend_UpdateNewApply", false);
    }

    /// <summary>
    /// Reloads the application list so the view reflects what the server still holds after
    /// accepting.
    /// </summary>
    private void OnSuccessReplyReceive(string content)
    {
        if (this == null)
        {
            return;
        }
        GetApplyList();
    }
    #endregion

    #region 推荐好友处理

    /// <summary>
    /// Counts a friend as online when pre_online_seconds is within UserOffLineSeconds and writes
    /// online/total without color.
    /// </summary>
    private void UpdateFriendCount()
    {
        int onLinecount = 0;
        for (int i = 0; i < UsersDataManager.instance.friendList.Count; i++)
        {
            FriendData tempData = UsersDataManager.instance.friendList[i];
            if(tempData.pre_online_seconds <= PublicGameData.UserOffLineSeconds)
            {
                onLinecount++;
            }
        }
        // 更新文本
        friendCountLabel.text = onLinecount + "/" + UsersDataManager.instance.friendList.Count;
    }

    /// <summary>
    /// Stops when the friend list is already at the cap. Otherwise it requests every recommended
    /// player still marked addable, and shows a tip when none is left.
    /// </summary>
    public void OnAddAll()
    {
        if(UsersDataManager.instance.friendList.Count >= UsersDataManager.friendMaxCount)
        {
            FEPOPWindowUI.instance.ShowOk("好友列表已满");
            return;
        }
        string fuid = string.Empty;
        for (int i = 0; i < pushFriendList.Count; i++)
        {
            if (pushFriendList[i].isGrayAdd)
            {
                fuid += "&fuid=" + pushFriendList[i].uid;
            }
        }
        if (string.IsNullOrEmpty(fuid))
        {
            FEPOPWindowUI.instance.ShowOk(LocalizationManager.GetTranslation("TipInfo43"), this.gameObject);
            return;
        }
        HandleApply(fuid, this.gameObject, OnSuccessApplyAll);
    }

    private void AddAll()
    {
        
    }

    /// <summary>
    /// After a successful batch request every recommendation is marked as no longer addable and the
    /// list is redrawn.
    /// </summary>
    private void OnSuccessApplyAll(string text)
    {
        if (this == null)
        {
            return;
        }
        for (int i = 0; i < pushFriendList.Count; i++)
        {
            pushFriendList[i].isGrayAdd = false;
        }
        UpdateFriendList(pushFriendList);
    }
    #endregion

    #region 新的排序方式
    /// <summary>
    /// Same check mark, background and content toggling as SetTab, applied to the sort tabs.
    /// </summary>
    void SetTab2(int index)
    {
        for (int i = 0; i < tabDatas2.Length; i++)
        {
            bool selected = (index == i) ? true : false;
            if (tabDatas2[i].CheckMark != null)
            {
                tabDatas2[i].CheckMark.SetActive(selected);
            }
            if (tabDatas2[i].BackGround != null)
            {
                tabDatas2[i].BackGround.SetActive(!selected);
            }
            for (int j = 0; j < tabDatas2[i].Contents.Length; j++)
            {
                if (tabDatas2[i].Contents[j] != null)
                {
                    tabDatas2[i].Contents[j].SetActive(selected);
                }
            }
        }
    }

    /// <summary>
    /// Switches to the single-sort ordering and redraws the friend list; clicking it again while
    /// selected does nothing.
    /// </summary>
    public void OnClickTab1()
    {
        if (tabIndex2 == 1)
            return;
        tabIndex2 = 1;
        SetTab2(tabIndex2);
        sortType = 1;
        UpdateFriendList(UsersDataManager.instance.friendList);
    }

    /// <summary>
    /// Switches to the online and offline split ordering; it has no re-selection guard, so it
    /// always redraws.
    /// </summary>
    public void OnClickTab2()
    {
        tabIndex2 = 0;
        SetTab2(tabIndex2);
        sortType = 2;
        UpdateFriendList(UsersDataManager.instance.friendList);
    }
    #endregion
    /// <summary>
    /// Unregisters the message names registered in Awake and clears the static reference.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveMessage(this, MessageList);
        instance = null;
    }

    /// <summary>
    /// Players within UserOffLineSeconds count as online and sort ahead of offline ones. Ties go
    /// through CommonFunc.SortFunInt1 on level gap, then level, then stage gap.
    /// </summary>
    int SortFunction(FriendData a, FriendData b)
    {
        bool aOn = (a.pre_online_seconds <= PublicGameData.UserOffLineSeconds);
        bool bOn = (b.pre_online_seconds <= PublicGameData.UserOffLineSeconds);
        //在线的好友排序靠前
        if (aOn && !bOn)
        {
            return -1; 
        }
        if (!aOn && bOn)
        {
            return 1;
        }
        //等级差值排序
        int sortValue = CommonFunc.SortFunInt1(a.LevelSortAbs, b.LevelSortAbs);
        if(sortValue != 0)
        {
            return sortValue;
        }
        //等级排序
        sortValue = CommonFunc.SortFunInt1(a.level, b.level);
        if (sortValue != 0)
        {
            return sortValue;
        }
        //关卡差排序
        return CommonFunc.SortFunInt1(a.StageSortAbs, b.StageSortAbs);
    }
}
