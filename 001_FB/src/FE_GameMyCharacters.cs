/*
 * Drives a character roster screen whose main behaviour runs in a Lua script, which Open,
 * Recovery, Reopen, Stop and Close call into. When a position tab is chosen, the code filters the
 * shared character list, copies expiry times from the player's own list, sorts a copy and fills a
 * scroll area with it. UpdateList is the hub. It picks the character to show from the context's
 * heroID or the static charID, and it restores or works out the scroll position once the area is
 * filled. The static fields instance, tabIndex, charID and CurrentSkinID hold state that other
 * classes read; Close resets tabIndex and charID. Messages registered in Awake let other code
 * toggle the stand effect and the 3D model.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using LuaFramework;

public class FE_GameMyCharacters : FEUIBehaviour
{
    /// <summary>
    /// -1 means no tab is chosen; the OnClickHero methods set 0 to 3 for the all, C, F and G tabs,
    /// and Close sets it back to -1.
    /// </summary>
    public static int tabIndex = -1;
    /// <summary>
    /// Set from the base context in Open, Recovery and Reopen. UpdateList reads heroID and
    /// scroll_normalize from it without a null check, so it must be set before any list is built.
    /// </summary>
    private FEGameMyCharacterContext wcontext;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; HotEvaluationSlot checks it for null before calling
    /// in.
    /// </summary>
    public static FE_GameMyCharacters instance;

    public UnityEngine.UI.GridLayoutGroup uiGrid;
    public CharacterView characterView;
    public GameObject standEffect;
    public CenterView centerView;
    public UnityEngine.UI.GridLayoutGroup SkinGrid;

    /// <summary>
    /// Id of the selected character, shared statically. UpdateList falls back to it when the
    /// context has no heroID, SetMarkedPlayer sends it to the server and Close resets it to -1.
    /// </summary>
    public static int charID;
    public GameObject Btn;
    /// <summary>
    /// Skin id passed to the model loader, the accessory tool and the new player popup; it starts
    /// at -1 and Close does not reset it.
    /// </summary>
    public static int CurrentSkinID = -1;
    private int CharacterID;

    public TabDatas tabs;
    public UnityEngine.UI.ScrollRect rect_heroSlots;

    [HideInInspector]
    public List<SkinData> skinList = new List<SkinData>();
    [Header("heroList")]
    public ScrollableAreaController rectare_heroSlots;

    public FBGameSkinAttributeTip gameskinAttributeTip;
    public LuaTarget luaTarget;


    /// <summary>
    /// Sorted copy of the list last given to the scroll area; SetMarkedPlayer reads it to turn
    /// charID into a scroll position.
    /// </summary>
    private List<CharacterData> tempPlayerList = new List<CharacterData>();

    public override void UIAwake()
    {
        base.UIAwake();
    }

    /// <summary>
    /// A new list is built on each read, so Awake and OnDestroy pass the same names; the first two
    /// must match the cases in OnMessage.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            return new List<string>
            {
                "MyCharacterNewPlayerEffectActive",
                "MyCharacterModelActive",
                "GameShop_ItemBuySuccess"
            };
        }
    }

    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        var _name = message.Name;
        var body = message.Body;  
        switch (_name)
        {
            case "MyCharacterNewPlayerEffectActive":
                if(standEffect != null)
                {
                    // The body is cast straight to bool, so senders of these two messages must
                    // pass a boolean.
                    standEffect.SetActive((bool)body);
                }
                break;
            case "MyCharacterModelActive":
                if(characterView != null)
                {
                    characterView.gameObject.SetActive((bool)body);
                    ProfilerSample.BeginSample("UIProfiler CharacterView LoadCharacterSkin");
                    // Reloads the model with the current skin each time it is shown, then sends
                    // the view's rendered texture on through the Lua side.
                    characterView.StartLoadCharacterSkin(CurrentSkinID, false, true);
                    ProfilerSample.EndSample();
                    Util.CallMethod("Game", "EventSendMessage", "NewPlayerInfo_ShowPlayerModel", characterView.rawImg.texture);
                }                
                break;
            default:
                break;
        }
    }

    void Awake()
    {
        instance = this;
        // Removing before registering keeps this receiver from being registered twice for the same
        // names.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);

        Material material = UsersDataManager.instance.WhiteBlackMaterial;
    }



    public override void UIStart()
    {
        base.UIStart();

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveMessage(this, MessageList);
        instance = null;
    }

    public override void Open()
    {
        base.Open();

        // With a missing or empty player list, the Lua Open does not run and wcontext keeps its
        // old value.
        if (UsersDataManager.instance.playerList == null || UsersDataManager.instance.playerList.Count == 0)
        {
        }
        else
        {
            wcontext = context as FEGameMyCharacterContext;
            luaTarget.InvokeLuaMethod("Open", null);
        }
    }

    public override void Close()
    {
        base.Close();

        if(wcontext != null)
        {
            // Saving the scroll position lets UpdateList restore it later, because it applies any
            // saved value other than 1.
            wcontext.scroll_normalize = rect_heroSlots.verticalNormalizedPosition;
        }

        FEPOPWINMgr.ShowRecoverPOPWin();

        // Clears the shared selection so the next open starts with no tab and no chosen character.
        PublicDataManager.EnterSkinID = -1;
        tabIndex = -1;
        charID = -1;
        tempPlayerList.Clear();

        luaTarget.InvokeLuaMethod("Close", null);
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        TweenIn();
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        TweenOut(null);
    }

    public override void Stop()
    {
        base.Stop();
        luaTarget.InvokeLuaMethod("Stop", null);
    }

    public override void Recovery()
    {
        base.Recovery();

        // Runs the same Lua Open as Open, but without the empty player list check; Reopen calls
        // ReOpen instead.
        wcontext = context as FEGameMyCharacterContext;
        luaTarget.InvokeLuaMethod("Open", null);
    }

    public override void Reopen()
    {
        base.Reopen();

        wcontext = context as FEGameMyCharacterContext;
        luaTarget.InvokeLuaMethod("ReOpen", null);
    }

    void OnEnable()
    {
    }

    public void ShowMyCharacterInfo(params object[] param)
    {
    }

    void GetPlayersInfo()
    {
        HttpModule.instance.GetPlayers(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetPlayers);
    }

    void OnSuccessGetPlayers(string text)
    {
        // Parses the server reply into the user data before the list is rebuilt from it, then
        // selects the first tab both locally and in PublicDataManager.
        UsersDataManager.instance.GetCharacterInfo(text);

        UpdateList(CharacterDataManager.characterList);
        tabs.SetContents(0);
        PublicDataManager.TabIndex = tabIndex = 0;
    }

    void ShowPlayers()
    {
        UpdateCharacterList();
    }

    public void UpdatePlayerSkin(int id, int index = 0)
    {
    }

    public void ReUpdateSkinSlots()
    {
    }

    void OnTurnTo()
    {
    }

    public void UpdateSlots()
    {
    }

    void UpdateCharacterList(bool flag = false)
    {
        UpdateList(CharacterDataManager.characterList, flag);
    }

    void UpdateHeroListByPosition(string position1, string position2, bool flag = false)
    {
        // Keeps characters whose position equals either argument, in characterList order; an empty
        // string turns that argument off, for example ("C", "") keeps only C.
        List<CharacterData> list = new List<CharacterData>();

        for(int i = 0; i < CharacterDataManager.characterList.Count; i++)
        {
            CharacterData data = CharacterDataManager.characterList[i];

            if (position1 != string.Empty && data.position == position1)
            {
                list.Add(data);
            }

            if (position2 != string.Empty && data.position == position2)
            {
                list.Add(data);
            }
        }

        UpdateList(list, flag);
    }

    void UpdateList(List<CharacterData> list, bool flag = true)
    {
        //會去拿UsersDataManager.instance.playerList的資料

        for (int i = 0; i < list.Count; i++)
        {
            // Copies end_time from the player's own entry with the same characterID onto the entry
            // itself, so the sort sees expiry. Entries are the same objects as in
            // CharacterDataManager.characterList, so the change persists there.
            CharacterData outChar = UsersDataManager.instance.playerList.Find(x => x.characterID == list[i].characterID);
            if (outChar != null)
            {
                list[i].end_time = outChar.end_time;
            }
        }
        // Sorts a copy so the caller's list keeps its order.
        List<CharacterData> clist = new List<CharacterData>();
        clist.AddRange(list);
        clist.Sort(GlobalConfigureManager.PLAYER_SORT_FUNC);

        //store? the temp player list
        tempPlayerList.Clear();
        tempPlayerList.AddRange(clist);

        // A positive heroID from the context wins over charID. Below 1000 it is looked up as a
        // character id. Otherwise it is a skin id, and the skin's playerID and skinIndex pick the
        // character and skin; for example, 1500 is searched in skinList.
        if(wcontext.heroID > 0)
        {
            //如果是角色
            if(wcontext.heroID < 1000)
            {
                CharacterData now_player = CharacterDataManager.characterList.Find(x => x.characterID == wcontext.heroID);
                
                //如果找不到，則点左边第一个角色
                if(now_player == null)
                {
                    // If the id is not found, the first entry of the sorted list is selected.
                    SelectFirstCharacter(clist);
                }
                else
                {
                    ShowSelectedPlayer(now_player);
                }
            }
            //如果是皮肤
            else
            {
                SkinData skindata = CharacterDataManager.skinList.Find(x=>x.id == wcontext.heroID);
                
                //如果找不到，则点左边第一个角色
                if(skindata == null)
                {
                    SelectFirstCharacter(clist);
                }
                else
                {
                    CharacterData skin_player = CharacterDataManager.characterList.Find(x => x.characterID == skindata.playerID);
                    ShowSelectedPlayer(skin_player, skindata.skinIndex);
                }
            }
        }
        else
        {
            // Without a heroID, charID picks the character, and the first sorted entry is used
            // when it is unset or not found.
            if (charID <= 0)
            {
                SelectFirstCharacter(clist);
            }

            // The lookup uses the full list, so a character outside the current tab's filter can
            // stay selected.
            CharacterData _cc = CharacterDataManager.characterList.Find(x => x.characterID == charID);

            if(_cc == null)
            {
                SelectFirstCharacter(clist);
            }else
            {
                ShowSelectedPlayer(_cc);
            }
        }


        // The scroll area is filled only while this object is active; the selection above happens
        // either way.
        if (gameObject.activeSelf)
        {
            // The same SetMarkedPlayer delegate fills two callback slots of InitializeWithData;
            // the second lambda only clears this local reference.
            Action<bool> temp_call = SetMarkedPlayer;

            rectare_heroSlots.InitializeWithData(clist, () =>
            {
                // A saved scroll value other than 1 wins. Otherwise a positive heroID scrolls to
                // charID's share of the list, and otherwise flag plays the horizontal slide-in.
                if(instance.wcontext != null && instance.wcontext.scroll_normalize != 1f)
                {
                    rect_heroSlots.verticalNormalizedPosition = wcontext.scroll_normalize;
                }
                else if (wcontext.heroID > 0)
                {
                    float num = 0f;

                        // 1 is the top of a vertical ScrollRect. For example, index 5 of 20 gives
                        // num 0.25 and a position of 0.75.
                        num = Utile.GetHeroIndexInCharacterList(clist, charID) / (float)clist.Count;
                        rect_heroSlots.verticalNormalizedPosition = 1 - num;
                }
                else if (flag)
                {
                    CommonFunc.AddTweenAnimationHorizontal(rectare_heroSlots.GetContent(), 500, -112);
                }

            }, () =>
            {
                temp_call = null;
            }, null, temp_call, temp_call);
        }
    }

    void SelectFirstCharacter(List<CharacterData> clist)
    {
        // Needs a non-empty list. Stores the first entry's id as the shared charID, then shows the
        // entry with that id from the full character list.
        charID = clist[0].characterID;
        CharacterData now_player = CharacterDataManager.characterList.Find(x => x.characterID == charID);
        if (now_player != null)
        {
            instance.ShowSelectedPlayer(now_player);
        }
    }




    /// <summary>
    /// Comparison for List.Sort: owned characters go before unowned ones. Among owned ones, an
    /// expired timed hero (end_time nonzero and before now_dt) goes after a permanent one (end_time
    /// 0). All other pairs order by level, highest first, then by characterID ascending. For
    /// example, levels 5 and 3 give -(5.CompareTo(3)) = -1, so level 5 comes first. Equal level and
    /// id fall through to 1.
    /// </summary>
    private int SortByOwned(CharacterData data1, CharacterData data2)
    {
        bool data1Owned = UsersDataManager.instance.IfHasThisHero(data1.characterID);
        bool data2Owned = UsersDataManager.instance.IfHasThisHero(data2.characterID);
        if (data1Owned && !data2Owned)
        {
            return -1;
        }
        if (!data1Owned && data2Owned)
        {
            return 1;
        }
        else if (data1Owned && data2Owned && (data1.end_time != 0) && (data1.end_time - UsersDataManager.now_dt < 0) && data2.end_time == 0)
        {
            return 1;
        }
        else if (data1Owned && data2Owned && (data2.end_time != 0) && (data2.end_time - UsersDataManager.now_dt < 0) && data1.end_time == 0)
        {
            return -1;
        }
        else if (data1Owned && data2Owned && data2.end_time == 0 && data1.end_time == 0)
        {
            if (data1.level.CompareTo(data2.level) != 0)
            {
                return -data1.level.CompareTo(data2.level);
            }
            if (data1.characterID.CompareTo(data2.characterID) != 0)
            {
                return data1.characterID.CompareTo(data2.characterID);
            }
        }
        else
        {
            if (data1.level.CompareTo(data2.level) != 0)
            {
                return -data1.level.CompareTo(data2.level);
            }
            if (data1.characterID.CompareTo(data2.characterID) != 0)
            {
                return data1.characterID.CompareTo(data2.characterID);
            }
        }

        return 1;
    }

    List<CharacterData> SortPlayerList(List<CharacterData> list)
    {
        // Puts characters found in oftenUseList first, walking that list from its last entry to
        // its first, then appends the rest in their original order. For example, oftenUseList [7,
        // 3] and list [1, 3, 7] give [3, 7, 1]; ids missing from list are skipped.
        List<CharacterData> re = new List<CharacterData>();
        int oftenUseCount = UsersDataManager.instance.oftenUseList.Count;
        int totalCount = list.Count;

        for (int i = oftenUseCount - 1; i >= 0; i--)
        {
            for (int j = 0; j < totalCount; j++)
            {
                if (list[j].characterID == UsersDataManager.instance.oftenUseList[i])
                {
                    re.Add(list[j]);
                    break;
                }
            }
        }
        for (int i = 0; i < totalCount; i++)
        {
            if (!UsersDataManager.instance.oftenUseList.Contains(list[i].characterID))
            {
                re.Add(list[i]);
            }
        }
        return re;
    }

    public void OnShowMyCharacterInfo()
    {
        // Ignores presses while more than one finger touches the screen.
        if (Input.touchCount > 1)
        {
            return;
        }
    }


    /// <summary>
    /// 進入技能整理
    /// </summary>
    public void OnEnterSkillManager()
    {
    }

    void OpenSkillManager()
    {
    }

    /// <summary>
    /// 進入配件整理
    /// </summary>
    public void OnEnterAccessory()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Loads accessory data for the skin currently shown.
        FE_GamePlayerAccessoryTool.Instance.GetOrnamentInfo(CurrentSkinID);
    }

    /// <summary>
    /// 進入訓練
    /// </summary>
    public void OnEnterTrain()
    {
    }

    /// <summary>
    /// 根据当前页签更新列表
    /// </summary>
    public void UpdateSwipe(bool flag = true)
    {
        // Rebuilds the list for the tab stored in PublicDataManager.TabIndex, with the same
        // filters as the OnClickHero methods. Any other value skips the rebuild but still reaches
        // SetTab. A false flag skips only the slide-in animation.
        switch (PublicDataManager.TabIndex)
        {
            //所有
            case 0:
                UpdateCharacterList(flag);
                break;
            //C
            case 1:
                UpdateHeroListByPosition("C", string.Empty, flag);
                break;
            //F
            case 2:
                UpdateHeroListByPosition("PF", "SF", flag);
                break;
            //G
            case 3:
                UpdateHeroListByPosition("PG", "SG", flag);
                break;
        }
        SetTab(PublicDataManager.TabIndex);
    }

    /// <summary>
    /// 购买新英雄后，再刷新滑动，选中该英雄
    /// </summary>
    /// <param name="charID"></param>
    public void BuyHeroAfterUpdateSwipe(int charID = -1)
    {
        // Same tab switch as UpdateSwipe, always with animation. The parameter hides the static
        // charID, which is not changed here.
        switch (PublicDataManager.TabIndex)
        {
            //所有
            case 0:
                UpdateCharacterList(true);
                break;
            //C
            case 1:
                UpdateHeroListByPosition("C", string.Empty, true);
                break;
            //F
            case 2:
                UpdateHeroListByPosition("PF", "SF", true);
                break;
            //G
            case 3:
                UpdateHeroListByPosition("PG", "SG", true);
                break;
        }

        // The bought character is looked up in the player's own list; if no entry has that id, the
        // selection stays as UpdateList set it.
        CharacterData now_player = UsersDataManager.instance.playerList.Find(x => x.characterID == charID);

        if(now_player != null)
        {
            instance.ShowSelectedPlayer(now_player);
        }
        SetTab(PublicDataManager.TabIndex);
    }

    void SetTab(int index)
    {
    }


    public void SetSkinSelect()
    {
    }

    private void SetMarkedPlayer(bool set)
    {
        // Sends the shared charID with the flag to the server. On reply it stores the result and
        // rebuilds the current tab without animation, which also refills tempPlayerList before it
        // is read below.
        HttpModule.instance.MarkPlayer(UsersDataManager.instance.playUserData.sid, charID, null, content =>
        {
            UsersDataManager.instance.ParseMarkPlayerInfo(content, set);
            UpdateSwipe(false);
            //先找到所在坐标
            float num = 0;
            num = Utile.GetHeroIndexInCharacterList(tempPlayerList, charID) / (float)tempPlayerList.Count;

            // Marking always scrolls to the character. Unmarking scrolls only when the target
            // position is under 0.75; for example, index 10 of 20 gives 0.5 and scrolls.
            if(set || (!set && 1 - num < 0.75f))
            {
                rectare_heroSlots.ScrollRect.verticalNormalizedPosition = 1 - num;
            }
            
        }, null);
    }

    public void CheckAllPlayersOftenUse()
    {
    }

    public void OnSlotUpdate()
    {
    }

    public void OnClickShowSkill()
    {
    }

    public void AddHotweenPosition()
    {
        // Each call adds another tween component and starts it at once: a 0.3 second relative move
        // of -58 on local x.
        HoTweenPosition htp = Btn.AddComponent<HoTweenPosition>();
        htp.isFrom = false;
        htp.isEffect = true;
        htp.isRelative = true;
        htp.isStart = false;
        htp.isOnEnable = false;
        htp.isLocalPosition = true;
        htp.time = 0.3f;
        htp.target_v = new Vector3(-58, 0, 0);
        htp.Init();
        htp.Excute();
    }


    public void OnEnterMap()
    {
        UISceneMgr.instance.LoadSceneAsync("gameHeroManager", SceneLoading.LoadingType.FadeInOut);
    }



    public enum EnumInfoType:int
    {
        PlayerInfo,
        PlayerEvaluation     
    }

    public void ShowSelectedPlayer(CharacterData charData, int index = 0)
    {
    }

    /// <summary>
    /// 点击查看英雄信息
    /// </summary>
    /// <param name="type"> 0:基本信息 1:评价</param>
    public void ShowPlayerInfoByType(EnumInfoType type, Action call = null)
    {
    }

    public void OnShowPlayerInfo()
    {
        ShowPlayerInfoByType(EnumInfoType.PlayerInfo, delegate()
        {
            // Callback run by ShowPlayerInfoByType that hides the fever skill effect when it is
            // active.
            if (SetFeverSkillEffect.activeSelf)
            {
                SetFeverSkillEffect.SetActive(false);
            }
        });
    }

    public GameObject SetFeverSkillEffect
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    void TweenIn()
    {
        // Restarts the in tweens for the list, model and info parts by id; TweenOut mirrors them.
        CommonFunc.HOTweenRestartById("MyCharacterListIn", null, null, null, null);
        CommonFunc.HOTweenRestartById("MyCharacterModelIn", null, null, null, null);
        CommonFunc.HOTweenRestartById("MyCharacterInfoIn", null, null, null, null);
    }

    void TweenOut(Action callBack = null)
    {
        CommonFunc.HOTweenRestartById("MyCharacterListOut", null, null, null, null);
        // Only the model out tween carries the callback, so callBack runs when that tween
        // finishes.
        CommonFunc.HOTweenRestartById("MyCharacterModelOut", null, null, delegate()
        {
            if (callBack != null)
            {
                callBack();
            }
        });
        CommonFunc.HOTweenRestartById("MyCharacterInfoOut", null, null, null, null);
    }

    //名称需要与lua端的一样
    public void Guide_JiEn()
    {
        Debug.Log("-------------------");
        List<CharacterData> list = new List<CharacterData>();
        list.AddRange(UsersDataManager.instance.playerList);
        list.Sort(SortByOwned);
    }

    public void OnClickSkillTraining()
    {
        // Starts skill training by saving a training-mode match setup.
        OnSaveGameXml();
    }

    public void Guide_PreLoadSkillReviewPanel()
    {
        Debug.Log(" ----------------------------------------------------------- ");
    }

    public void Guide_PreLoadRookie()
    {
        UIContextMgr.PreLoad(new FE_GameRookieModeContext());
    }

    public void Gudie_PreGetJienSkill()
    {
    }

    public void Gudie_GotoRookie()
    {
        // Hides every popup window before pushing the rookie mode context.
        FEPOPWINMgr.HideAllWin();
        UIContextMgr.SacrificeSelfPush(new FE_GameRookieModeContext());
    }

    public void Guide_FindJIEN()
    {
    }

    public void Guide_PreLoadEXPPanel()
    {
    }

    public void Guide_PreGetExpMedecine()
    {
    }

    /// <summary>
    /// 保存训练模式的对局数据
    /// </summary>
    void OnSaveGameXml()
    {
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.TRAINING;

        // The mode is set first. The setup is saved only when the player has at least one
        // character, and it uses the skin with skinIndex 1 of the first character in playerList.
        if (UsersDataManager.instance.playerList != null && UsersDataManager.instance.playerList.Count > 0 && UsersDataManager.instance.playerList[0] != null)
        {
            List<SkinData> skinList = new List<SkinData>();
            SkinData skin = CharacterDataManager.skinList.Find(x => x.skinIndex == 1 && x.playerID == UsersDataManager.instance.playerList[0].characterID);
            skinList.Add(skin);

            Utile.LobbyGameComputerDataSaveReady();
            Utile.LobbyGameDataAddComputerMyself(skinList, 0);

            Utile.LobbyGameDataSave();
        }
    }

    private void AutoUpdateHero()
    {
        // Replays the click handler for the stored tabIndex; -1 or any other unknown value falls
        // back to the all tab.
        switch (tabIndex)
        {
            case 0:
                OnClickHeroAll();
                break;
            case 1:
                OnClickHeroC();
                break;
            case 2:
                OnClickHeroF();
                break;
            case 3:
                OnClickHeroG();
                break;
            default:
                OnClickHeroAll();
                break;
        }
    }

    public void OnClickHeroAll()
    {
        // Each tab handler filters the full list, shows it with animation and records its index
        // both here and in PublicDataManager, which UpdateSwipe reads.
        UpdateList(CharacterDataManager.characterList, true);
        tabs.SetContents(0);
        PublicDataManager.TabIndex = tabIndex = 0;
    }

    public void OnClickHeroC()
    {
        UpdateList(CharacterDataManager.characterList.FindAll(x=>x.position == "C"), true);
        tabs.SetContents(1);
        PublicDataManager.TabIndex = tabIndex = 1;
    }

    public void OnClickHeroF()
    {
        UpdateList(CharacterDataManager.characterList.FindAll(x=>x.position == "PF" || x.position == "SF"), true);
        tabs.SetContents(2);
        PublicDataManager.TabIndex = tabIndex = 2;
    }

    public void OnClickHeroG()
    {
        UpdateList(CharacterDataManager.characterList.FindAll(x=>x.position == "PG" || x.position == "SG"), true);
        tabs.SetContents(3);
        PublicDataManager.TabIndex = tabIndex = 3;
    }

    public void OnClickReturn()
    {
        UIContextMgr.Pop();
    }

    public void OnEnterCharacterTrain()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Opens training for the shared charID.
        Utile.OpenTrain(charID);
    }

    public void SetModelActive(string command, bool show)
    {
        // Sends the flag as the body of the named command.
        facade.SendMessageCommand(command, show);
    }

    public void OnClickShow3DPanel()
    {
        // Opens the new player popup, passing CurrentSkinID to the constructor's charID parameter.
        FEPOPWINMgr.ShowPOPWin(new MyPlayerNewAddedPanelContext(CurrentSkinID), null);
    }
}
