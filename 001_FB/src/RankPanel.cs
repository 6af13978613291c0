/*
 * Runs the leaderboard screen. Opening hands the stored tab and position indices to a Lua script.
 * Clicking a board or position tab records the choice, updates the tab highlight and resets the
 * player's own summary row. Once both indices are set, it asks the HTTP module for that board. The
 * response callback rebuilds the shared rank list in the user data manager and fills the player's
 * own row. That list feeds the scroll view whose cells render each row. Closing clears both
 * indices so the next opening reapplies its tabs.
 */
using I2.Loc;
using Holoville.HOTween;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : FEUIBehaviour
{
    /// <summary>
    /// Set on Open or Reopen and cleared on destroy; list cells reach the user-detail popup through
    /// it, so it is null while no panel is open.
    /// </summary>
    public static RankPanel instance = null; 

	public ScrollableAreaController scrollControl;

    // 自己的信息
    public Text myPlayerName;

    public Text myRank;

    public Text myLevel;

    public Text myWinName;

    public Text myWinNum;

    public Image myIcon;

    public Image myFrame;

    public GameObject mvpObj;

    public Text mvpTxt;

    public GameObject qualifyObj;

    public Image qualifyImage;
    public Image qualifyNum;

    public Text qualifyStage;

    // 切换职位
    public GameObject prefessionTabObj;

    public TabData[] rankTab;

    public TabData[] professionTab;

    // 玩法规则
	public GameObject ruleObj;

    /// <summary>
    /// Popup showing another player's details; it is hidden each time ShowWinRank runs and shown by
    /// a cell's info callback.
    /// </summary>
    public RankUserInfo fbGameChatUiInfo;

    public Image former_1;
    public Image former_2;
    public Image former_3;
    public GameObject ranktip;
    public GameObject norank;

    public GameObject rankStarObj;
    public Text rankStarNum;
    public Text rankName;
    public GameObject tipObj;

    /// <summary>
    /// Selected board as a GameConstants.RankType value; -1 means no board is chosen yet, and
    /// GetWinRankInfo will not fetch while it is negative.
    /// </summary>
    int rankIndex = -1;

    /// <summary>
    /// Selected position as a GameConstants.RankProfessionTable value; -1 until a position tab is
    /// applied.
    /// </summary>
    int professionIndex = -1;

    /// <summary>
    /// True from Open until the first fetch, so that first fetch skips the list slide-in tween.
    /// </summary>
    bool IsFirst = false;

    /// <summary>
    /// Context given when the panel opened; its tabIndex and positionIndex choose the tabs.
    /// </summary>
    RankPanelContext rankContext;

    public LuaTarget luatarget;

    public override void Open()
    {
        base.Open();
        IsFirst = true;
        instance = this;
        rankContext = context as RankPanelContext;

        // Passes the context's board tab index and position index to the Lua script's "Open"
        // function.
        luatarget.InvokeLuaMethod("Open",new object[]{rankContext.tabIndex,rankContext.positionIndex });

    }

    /// <summary>
    /// Repeats the Open setup after the base reopen, so a reopened panel also resets IsFirst and
    /// sends the indices to Lua again.
    /// </summary>
    public override void Reopen()
    {
        base.Reopen();
        base.Open();
        IsFirst = true;
        instance = this;
        rankContext = context as RankPanelContext;
        luatarget.InvokeLuaMethod("Open", new object[] { rankContext.tabIndex, rankContext.positionIndex });

    }

    private void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }
    
    /// <summary>
    /// 显示胜率榜界面
    /// </summary>
    public void ShowWinRank()
    {
        // Applies the board tab first, then the position tab. While professionIndex is still -1,
        // the board click's fetch returns early, so the position click does the one request. A tab
        // that already matches the stored index is skipped by its own guard.
        gameObject.SetActive(true);
        fbGameChatUiInfo.gameObject.SetActive(false);

        switch (rankContext.tabIndex)
        {
            // mvp榜
            case 0:
                OnClickRankTab1();
                break;
            // 排位赛排行榜
            case 1:
                OnClickRankTab2();
                break;

            // 胜场榜
            case 2:
                OnClickRankTab3();
                break;

            // 胜率榜
            case 3:
                OnClickRankTab4();
                break;
        }

        switch (rankContext.positionIndex)
        {
            // 全部
            case 0:
                OnClickProfessionTab1();
                break;
            // C位
            case 1:
                OnClickProfessionTab2();
                break;

            // 大前卫
            case 2:
                OnClickProfessionTab3();
                break;

            // 小前卫
            case 3:
                OnClickProfessionTab4();
                break;
            // 控卫
            case 4:
                OnClickProfessionTab5();
                break;
            // 分卫
            case 5:
                OnClickProfessionTab6();
                break;
        }
    }

    /// <summary>
    /// Shows the player's name, level, head icon and frame, and starts with the "no rank" badge.
    /// The placement is replaced only if the player appears in the returned list. The per-board
    /// widgets stay hidden until ShowObj runs in the response callback.
    /// </summary>
    void UpdateUI()
	{
        myPlayerName.text = UsersDataManager.instance.playUserData.userName;
        myLevel.text = UsersDataManager.instance.playUserData.level.ToString();
        ShowRank((int)GameConstants.RankingListRank.NoRank);
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", UsersDataManager.instance.GetHeadIconID(UsersDataManager.instance.headID)), myIcon);
        CommonFunc.LoadHeadFrame(myFrame,UsersDataManager.instance.headFrame);

        mvpObj.gameObject.SetActive(false);
        qualifyObj.gameObject.SetActive(false);
        rankStarObj.gameObject.SetActive(false);
        myWinName.gameObject.SetActive(false);
        // The qualifying board has no position split, so the position tabs are hidden there.
        prefessionTabObj.SetActive(rankIndex != (int)GameConstants.RankType.qualifying);
        // 玩家自己信息

        GetWinRankInfo();
    }

    void GetWinRankInfo()
    {
        // Needs both a board and a position; the first tab click after opening reaches here with
        // the other index still -1.
        if (rankIndex < 0 || professionIndex < 0)
            return;

        // Qualifying ignores the position; the other boards send it, with "0" for All.
        var profession = GetProfessionPos();
        switch (rankIndex)
        {
            case (int)GameConstants.RankType.mvp:
                HttpModule.instance.GetMVPRankInfo(profession,null, OnSuccessGetRankInfo);
                break;
            case (int)GameConstants.RankType.qualifying:
                HttpModule.instance.GetQualifyingRankInfo(null, OnSuccessGetRankInfo);
                break;
            case (int)GameConstants.RankType.win:
                HttpModule.instance.GetWinNumRankInfo(profession,null, OnSuccessGetRankInfo);
                break;
            case (int)GameConstants.RankType.winRate:
                HttpModule.instance.GetWinRateRankInfo(profession,null,OnSuccessGetRankInfo);
                break;
        }
        // Skips the slide-in tween on the first fetch after opening or reopening; later tab
        // changes restart it.
        if (!IsFirst)
            HOTween.Restart("RankPanelListLeftIn");
        IsFirst = false;
    }

    void OnSuccessGetRankInfo(string text)
    {
        // Unity's overloaded equality treats a destroyed component as null, so a reply that
        // arrives after the panel is destroyed is dropped.
        if(this==null) {
            return;
        }
        // The list is shared through UsersDataManager and rebuilt for each reply; list cells read
        // their rows from it.
        UsersDataManager.instance.lstRankInfos.Clear();
        Debug.Log("OnSuccessGetRankInfo: " + text);
        var json = JsonMapper.ToObject(text);
        for (int i = 0; i < json.Count; ++i)
        {
            var data = json[i];
            if (CommonFunc.CheckJsonDataHasKey(data, "detail"))
            {
                var jsonData = data["detail"];
                float num = 0;
                int star = 0;
                // The value keys are checked in order and each one found overwrites num. If
                // several are present, the last one wins: a win rate overrides a win count, which
                // overrides rank or MVP.
                if (CommonFunc.CheckJsonDataHasKey(jsonData, "my_mvp"))
                {
                    num = CommonFunc.ParseIntFromString(jsonData, "my_mvp");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonData, "my_rank"))
                {
                    num = CommonFunc.ParseIntFromString(jsonData, "my_rank");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonData, "my_win_num"))
                {
                    num = CommonFunc.ParseIntFromString(jsonData, "my_win_num");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonData, "my_win_rate"))
                {
                    num = CommonFunc.ParseFloatFromString(jsonData, "my_win_rate");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonData, "my_star"))
                {                 
                    star = CommonFunc.ParseIntFromString(jsonData, "my_star");                    
                }

                // The player's own value is shown before the list is parsed. ParseRankListData
                // then calls SetMyRankInfo if the player's uid is listed, which overwrites this
                // value and the rank badge.
                ShowObj();
                SetRankingContent(num,star);

                if (CommonFunc.CheckJsonDataHasKey(jsonData, "rank_list"))
                {
                    var list = jsonData["rank_list"];
                    ParseRankListData(list);
                }
                
            }
        }
        // The empty-board tip is shown when no rows were parsed, including when no element had
        // "detail" or "rank_list".
        tipObj.SetActive(UsersDataManager.instance.lstRankInfos.Count == 0);
        // Scrolls back to the top before giving the new rows to the scroll view; the callback
        // slides the content in horizontally from an offset of 400 to 0.
        scrollControl.ScrollRect.verticalNormalizedPosition = 1;
        scrollControl.InitializeWithData(UsersDataManager.instance.lstRankInfos, ()=> { CommonFunc.AddTweenAnimationHorizontal(scrollControl.GetContent(), 400, 0);},
            null, null);
    }

    /// <summary>
    /// The MVP and qualifying boards use their own widgets; the win and win-rate boards share the
    /// title and number texts.
    /// </summary>
    void ShowObj()
    {
        mvpObj.SetActive(rankIndex == (int)GameConstants.RankType.mvp);
        qualifyObj.SetActive(rankIndex == (int)GameConstants.RankType.qualifying);
        myWinName.gameObject.SetActive(rankIndex != (int)GameConstants.RankType.mvp
            && rankIndex != (int)GameConstants.RankType.qualifying);
        myWinNum.gameObject.SetActive(rankIndex != (int)GameConstants.RankType.mvp
            && rankIndex != (int)GameConstants.RankType.qualifying);
    }

    /// <summary>
    /// Returns null for qualifying and any other board not listed, which leaves the title text
    /// empty.
    /// </summary>
    string GetLocalizedTitle()
    {
        if(rankIndex == (int)GameConstants.RankType.mvp)
        {
            return LocalizationManager.GetTranslation("LadderTournamentTip_MVP");
        }
        else if(rankIndex == (int)GameConstants.RankType.win)
        {
            return LocalizationManager.GetTranslation("RankWins");
        }
        else if(rankIndex == (int)GameConstants.RankType.winRate)
        {
            return LocalizationManager.GetTranslation("SuccessRate");
        }
        return null;
    }

    /// <summary>
    /// Rows get their rank from their position in the array, starting at 1, not from a rank field.
    /// The board's value comes from whichever of mvp, stage, win_num or win_rate appears last in
    /// the checked order. Keys that are missing leave the field's default.
    /// </summary>
    void ParseRankListData(JsonData data)
    {
        int num = 0;
        if (data != null)
        {
            for (int i = 0; i < data.Count; ++i)
            {
                var info = new RankInfo();
                var model = data[i];

                if(CommonFunc.CheckJsonDataHasKey(model,"uid"))
                {
                    info.uid = CommonFunc.ParseIntFromString(model, "uid");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "name"))
                {
                    info.userName = CommonFunc.ParseStringFromJsonData(model, "name");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "mvp"))
                {
                    info.num = CommonFunc.ParseIntFromString(model, "mvp");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "stage"))
                {
                    info.num = CommonFunc.ParseIntFromString(model, "stage");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "frame"))
                {
                    info.frame = CommonFunc.ParseIntFromString(model, "frame");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "win_num"))
                {
                    info.num = CommonFunc.ParseIntFromString(model, "win_num");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "win_rate"))
                {
                    info.num = CommonFunc.ParseFloatFromString(model, "win_rate");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "level"))
                {
                    info.level = CommonFunc.ParseIntFromString(model, "level");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "icon"))
                {
                    info.icon = CommonFunc.ParseIntFromString(model, "icon");
                }
                if (CommonFunc.CheckJsonDataHasKey(model, "star"))
                {
                    info.star = CommonFunc.ParseIntFromString(model, "star");
                }
                num++;
                info.rank = num;
                // The cell uses rankingType to choose which widgets to show for this row.
                info.rankingType = rankIndex;

                UsersDataManager.instance.lstRankInfos.Add(info);
                // If the player's uid appears in the list, the own-row summary takes that row's
                // value and position.
                if (UsersDataManager.instance.playUserData.uid == info.uid)
                {
                    SetMyRankInfo(info);
                }
            }
        }
    }

    /// <summary>
    /// For the MVP board the float prints as is, so 7 shows "7". Win rate is printed with a percent
    /// sign, so 52.5 becomes "52.5%". A win count is truncated to an int, so 12.0 shows "12".
    /// </summary>
    void SetRankingContent(float num, int star)
    {
        if (rankIndex == (int)GameConstants.RankType.mvp)
        {
            mvpTxt.text = num.ToString();
        }
        else if (rankIndex == (int)GameConstants.RankType.qualifying)
        {
            // On the qualifying board the value holds a stage number, cast to int to look up its
            // division.
            var divisionData = DivisionDataManager.instance.GetDivisionDataByStage((int)num);
            // 匹配不到时，数据有问题
            CommonFunc.ChangeLittleRankIcon(qualifyImage,qualifyNum,divisionData);
            // With no matching division, the star count is hidden and the stage text falls back to
            // the "USERINFO10" translation.
            rankStarObj.SetActive(divisionData!=null);

            if (divisionData == null)
            {
                qualifyStage.text = LocalizationManager.GetTranslation("USERINFO10");
            }
            else
            {
                qualifyStage.text = divisionData.name;
                rankStarNum.text = star.ToString();
            }
        }
        else if (rankIndex == (int)GameConstants.RankType.winRate)
        {
            myWinName.text = GetLocalizedTitle();
            myWinNum.text = string.Format("{0}%", num);
        }
        else
        {
            myWinName.text = GetLocalizedTitle();
            myWinNum.text = ((int)num).ToString();
        }
    }

    void SetMyRankInfo(RankInfo info)
    {
        SetRankingContent(info.num, info.star);
        ShowRank(info.rank);
    }

    /// <summary>
    /// Hides every placement widget first, so only one shows: the no-rank badge, a medal for places
    /// 1 to 3, or the number text for 4 and beyond. myRank's text changes only in the numeric case.
    /// </summary>
    void ShowRank(int rank)
    {
        former_1.gameObject.SetActive(false);
        former_2.gameObject.SetActive(false);
        former_3.gameObject.SetActive(false);
        norank.gameObject.SetActive(false);
        ranktip.gameObject.SetActive(false);
        if (rank==(int)GameConstants.RankingListRank.NoRank)
        {
            norank.gameObject.SetActive(true);
            return;
        }
        switch (rank)
        {
            case 1:
                former_1.gameObject.SetActive(true);
                break;
            case 2:
                former_2.gameObject.SetActive(true);
                break;
            case 3:
                former_3.gameObject.SetActive(true);
                break;
            default:
                myRank.text = rank.ToString();
                ranktip.gameObject.SetActive(true);
                break;
        }
    }

    public void OnClose()
    {
        // When the main screen asks for it, closing this panel opens the activity screen on its
        // tab at index 2.
        if (FBGame_Main.instance.IsShowActivityWhenCloseRank)
        {
            PublicDataManager.ActivityTabIndex = 2;
            FBGame_Main.instance.OnEnterActivity();
        }

        SceneData.LayoutOperation = 1001018.ToString();
    }

    /// <summary>
    /// mvp榜
    /// </summary>
    public void OnClickRankTab1()
    {
        // Clicking the tab that is already selected does nothing, so no request is sent again.
        // Close resets the index to let the next opening apply the tab.
        if (rankIndex == (int)GameConstants.RankType.mvp)
            return;

        rankIndex = (int)GameConstants.RankType.mvp;
        SetContents(0, 1);
    }

    /// <summary>
    /// 排位赛排行榜
    /// </summary>
    public void OnClickRankTab2()
    {
        if (rankIndex == (int)GameConstants.RankType.qualifying)
            return;

        rankIndex = (int)GameConstants.RankType.qualifying;
        SetContents(1, 1);
    }

    /// <summary>
    /// 胜场榜
    /// </summary>
    public void OnClickRankTab3()
    {
        if (rankIndex == (int)GameConstants.RankType.win)
            return;

        rankIndex = (int)GameConstants.RankType.win;
        SetContents(2, 1);
    }

    /// <summary>
    /// 胜率榜
    /// </summary>
    public void OnClickRankTab4()
    {
        if (rankIndex == (int)GameConstants.RankType.winRate)
            return;

        rankIndex = (int)GameConstants.RankType.winRate;
        SetContents(3, 1);
    }

    public void OnClickProfessionTab1()
    {
        if (professionIndex == (int)GameConstants.RankProfessionTable.All)
            return;
        professionIndex = (int)GameConstants.RankProfessionTable.All;
        SetContents(0,2);
    }

    public void OnClickProfessionTab2()
    {
        if (professionIndex == (int)GameConstants.RankProfessionTable.C)
            return;

        professionIndex = (int)GameConstants.RankProfessionTable.C;
        SetContents(1, 2);
    }

    public void OnClickProfessionTab3()
    {
        if (professionIndex == (int)GameConstants.RankProfessionTable.PF)
            return;

        professionIndex = (int)GameConstants.RankProfessionTable.PF;
        SetContents(2, 2);
    }

    public void OnClickProfessionTab4()
    {
        if (professionIndex == (int)GameConstants.RankProfessionTable.SF)
            return;
        professionIndex = (int)GameConstants.RankProfessionTable.SF;
        SetContents(3, 2);
    }

    public void OnClickProfessionTab5()
    {
        if (professionIndex == (int)GameConstants.RankProfessionTable.PG)
            return;
        professionIndex = (int)GameConstants.RankProfessionTable.PG;
        SetContents(4, 2);
    }

    public void OnClickProfessionTab6()
    {
        if (professionIndex == (int)GameConstants.RankProfessionTable.SG)
            return;
        professionIndex = (int)GameConstants.RankProfessionTable.SG;
        SetContents(5, 2);
    }

    /// <summary>
    /// tabType 1 selects the board tabs, and any other value the position tabs. Only the tab at
    /// index is checked; for example, SetContents(2, 2) checks professionTab[2] and unchecks the
    /// rest. The UI is then refreshed and a fetch is started.
    /// </summary>
    void SetContents(int index,int tabType)
    {
        var tab = tabType == 1 ? rankTab : professionTab;
        for (int i = 0; i < tab.Length; ++i)
        {
            var isCheck = index == i ? true : false;
            tab[i].SetCheck(isCheck);
        }
        UpdateUI();
    } 

    /// <summary>
    /// All and any unmatched index map to "0", which is sent as the position for every board except
    /// qualifying.
    /// </summary>
    string GetProfessionPos()
    {
        string value = string.Empty;
        switch (professionIndex)
        {
            case (int)GameConstants.RankProfessionTable.C:
                value = "C";
                break;
            case (int)GameConstants.RankProfessionTable.PF:
                value = "PF";
                break;
            case (int)GameConstants.RankProfessionTable.SF:
                value = "SF";
                break;
            case (int)GameConstants.RankProfessionTable.PG:
                value = "PG";
                break;
            case (int)GameConstants.RankProfessionTable.SG:
                value = "SG";
                break;
            default:
                value = "0";
                break;
        }
        return value;
    }

    /// <summary>
    /// 游戏玩法规则
    /// </summary>
    public void OnClickRuleBtn()
    {
        // The rule text key is the board index plus one; for example, rankIndex 2 reads
        // "RankRule3".
        FEPOPWINMgr.ShowPOPWin(new GameRuleContext(LocalizationManager.GetTranslation("SceneName54"), LocalizationManager.GetTranslation("RankRule"),
            CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation((string.Format("RankRule{0}", rankIndex + 1))))));
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        HOTween.Restart("RankPanelListIn");
		HOTween.Restart("RankPanelBottomIn");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        HOTween.Restart("RankPanelListOut");
		HOTween.Restart("RankPanelBottomOut");
    }

    public override void Close()
    {
        base.Close();
        // 关闭的时候重置
        rankIndex = -1;
        professionIndex = -1;
    }
}
