/*
 * Drives a profile popup that shows one user's data in three tabs: the basic profile, recent match
 * records and all match records. Open takes the user data and a Lua table from the popup context,
 * and the tab handlers then fill widgets from that stored data. Most refresh methods first check
 * two static Lua functions: a set hook replaces the C# body entirely, while a set fix runs first
 * and the C# body still follows. Messages from the facade update the head icon, the head frame,
 * the title badge and the end of sharing. Sharing takes a screenshot of a region and opens a share
 * popup. NewBattleInfoSlot shows the game count and win rate for one game mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using I2.Loc;
using LuaInterface;
using SLua;

public class MyUserInfo : FEWINUIBehaviour
{
    /// <summary>
    /// Cleared in OnDestroy so the static field does not keep pointing at a destroyed panel.
    /// </summary>
    public static MyUserInfo Instance = null;
    /// <summary>
    /// Builds a new list on every read, naming the same four messages that OnMessage handles.
    /// </summary>
    List<string> MessageList
    {
        get
        {
            return new List<string>()
            {
                "UserHeadChange",
                "UserFrameChange",
                "End_Share",
                "UserGTitle"
            };
        }
    }

    #region Tab界面组件

    /// <summary>
    /// Tab toggles indexed like tabindex: 0 is the profile, 1 is the recent records, 2 is all
    /// records.
    /// </summary>
    public TabData[] tabs;
    public GameObject userInfoObj;
    public GameObject playerInfoObj;
    public GameObject oftenUseObj;
    public GameObject gameInfoObj;
    public GameObject battleInfoObj;
    public GameObject itemObj;
    #endregion

    #region 个人信息界面组件

    public Text userId;
    public Text userName;
    public Image userHead;
    public Image userHeadFrame;
    public Slider expSlider;
    public Text userLevel;
    public Text userLevel2;
    public Text userHeros;
    public Text userHeroSkins;
    public Text userPraise;
    public Text userFriends;
    public Text creditScore;
    //称号
    public GameObject gtitleTipLabel;
    public Image gtitleIcon;
    public CharacterView characterView;
    public BattleRecordPanel battleRecordPanel;
    public NewBattleInfoSlot[] battleInfoSlots;
    public UserHeadChange changeUserHead;

    public FrequentHeroSlot[] frequentHeroSlots;

    public Image img_division;
    public Image img_divisionnum;
    public GameObject img_divisionLock;
    public Image img_season;
    //最佳排位
    public Image recordRankImg;
    public GameObject recordRankImgLock;
    public GameObject HeadFrameChangeBtn;
    
    /// <summary>
    /// The user being displayed, set in Open; every refresh method reads it, so no tab handler may
    /// run before Open.
    /// </summary>
    private TeamUserData teamUserData;

    #endregion

    #region 战绩界面组件

    public Text scoreLabel;
    public Text scoreFieldLabel;
    public Text threePointLabel;
    public Text threePointFieldLabel;
    public Text reboundLabel;
    public Text reboundFieldLabel;
    public Text blockLabel;
    public Text blockFieldLabel;
    public Text assistLabel;
    public Text assistFieldLabel;
    public Text stealLabel;
    public Text stealFieldLabel;
    public Text floorballLabel;
    public Text floorFieldLabel;

    #endregion

    #region 动画
    public PathHoTween MyUserInfoPathTween;
    #endregion

    #region CreidtUI
    public CreditUI creditUI;
    #endregion

    #region 注册Lua方法
    public LuaTarget luatarget;
    #endregion

    /// <summary>
    /// Lua override pairs: for each pair, a non-null hook replaces the matching method and returns
    /// early, and a non-null fix runs before the C# body without stopping it.
    /// </summary>
    private static LuaInterface.LuaFunction m_Hook_UpdateBaseInfoUI;
    private static LuaInterface.LuaFunction m_Fix_UpdateBaseInfoUI;
    private static LuaInterface.LuaFunction m_Hook_UpdateSeason;
    private static LuaInterface.LuaFunction m_Fix_UpdateSeason;
    private static LuaInterface.LuaFunction m_Hook_UpdateClubIcon;
    private static LuaInterface.LuaFunction m_Fix_UpdateClubIcon;
    private static LuaInterface.LuaFunction m_Hook_UpdateBattleInfoUI;
    private static LuaInterface.LuaFunction m_Fix_UpdateBattleInfoUI;
    private static LuaInterface.LuaFunction m_Hook_UpdateFrequentHerosUI;
    private static LuaInterface.LuaFunction m_Fix_UpdateFrequentHerosUI;
    private static LuaInterface.LuaFunction m_Hook_UpdateBattleInfo;
    private static LuaInterface.LuaFunction m_Fix_UpdateBattleInfo;
    private static LuaInterface.LuaFunction m_Hook_ClickChangeHead;
    private static LuaInterface.LuaFunction m_Fix_ClickChangeHead;
    private static LuaInterface.LuaFunction m_Hook_CloseObj;
    private static LuaInterface.LuaFunction m_Fix_CloseObj;

    /// <summary>
    /// The body is cast directly, so it must be an int for the head and frame messages and a bool
    /// for End_Share, or the cast throws; other names are ignored.
    /// </summary>
    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);

        String name = message.Name;
        object body = message.Body;

        switch (name)
        {
            case "UserHeadChange":
                UpdateUserHead((int)body);
                break;
            case "UserFrameChange":
                UpdateUserHeadFrame((int)body);
                break;
            case "End_Share":
                EndShare((bool)body);
                break;
            case "UserGTitle":
                SetUserGTitle();
                break;
        }
    }

    void Awake()
    {

    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        Instance = null;
    }

    /// <summary>
    /// The context must be a MyUserInfoContext, otherwise the cast yields null and reading
    /// teamUserData throws; the Lua ShowUserInfo call receives the context's table.
    /// </summary>
    public override void Open()
    {
        base.Open();

        CommonFunc.HOTweenRestartById("MyUserInfoPanelIn");
        CommonFunc.HOTweenRestartById("MyUserInfoPanelColIn");

        MyUserInfoContext userInfoContext = context as MyUserInfoContext;

        teamUserData = userInfoContext.teamUserData;
       
        luatarget.InvokeLuaMethod("ShowUserInfo", new object[] { userInfoContext.table });
    }

    #region 界面表现

    /// <summary>
    /// Fills the profile tab from teamUserData: name, ID, head, frame, title, level progress, rank,
    /// counts, credit, season and share state.
    /// </summary>
    private void UpdateBaseInfoUI()
    {
        if (m_Hook_UpdateBaseInfoUI != null)
        {
            m_Hook_UpdateBaseInfoUI.Call(new object[] { this });
            return;
        }
        if (m_Fix_UpdateBaseInfoUI != null)
        {
            m_Fix_UpdateBaseInfoUI.Call(new object[] { this });
        }

        if (HeadFrameChangeBtn != null)
        {
            // The frame change button appears only when the shown uid matches the logged-in
            // player's uid, so other users' profiles cannot be edited.
            HeadFrameChangeBtn.SetActive(teamUserData.uid == UsersDataManager.instance.playUserData.uid);
        }

        userName.text = teamUserData.name;
        userId.text = string.Format("(ID:{0})", teamUserData.uid);
        UpdateUserHead(teamUserData.icon);
        UpdateUserHeadFrame(teamUserData.frame);

        //刷新称号
        facade.SendMessageCommand("UserGTitle", null);
        
        expSlider.value = (float)(teamUserData.level - ExpDataManager.instance.GetUserExpByLevel(teamUserData.level))
            / (float)(ExpDataManager.instance.GetUserExpByLevel(teamUserData.level+1)
            - ExpDataManager.instance.GetUserExpByLevel(teamUserData.level));

        float percentage = 0.0f;
        // Progress within the current level: with level threshold 1000, next threshold 1500 and
        // exp 1200, the fill is 200/500 = 0.4; at max level the bar is full, so no level+1 lookup
        // is made.
        if (teamUserData.level < ExpDataManager.instance.GetUserMaxLevel)
        {
            //判断当前经验是否满级
            percentage = (float)(teamUserData.exp - ExpDataManager.instance.GetUserExpByLevel(teamUserData.level)) /
                (float)(ExpDataManager.instance.GetUserExpByLevel(teamUserData.level + 1) -
                ExpDataManager.instance.GetUserExpByLevel(teamUserData.level));
        }
        else
        {
            percentage = 1.0f;
        }

       
        expSlider.value = percentage;
        string level = teamUserData.level.ToString();
        userLevel2.text = userLevel.text = level;

        // A rankStage of 0 shows the lock overlay, and the division icon is still loaded for stage
        // 0.
        img_divisionLock.gameObject.SetActive(teamUserData.rankStage == 0);
        DivisionData divisionData = DivisionDataManager.instance.GetDivisionDataByStage(teamUserData.rankStage);

        CommonFunc.ChangeLittleRankIcon(img_division, img_divisionnum, divisionData);

        userHeros.text = teamUserData.playerNum.ToString();
        userHeroSkins.text = teamUserData.skinNum.ToString();
        userPraise.text = teamUserData.goodNum.ToString();
        userFriends.text = teamUserData.friendNum.ToString();

        creditScore.text = teamUserData.credit.ToString();
        UpdateSeason();
        // Resets the share widgets to their normal, non-sharing state each time the profile is
        // refreshed.
        EndShare(false); //更新分享

    }


    private void UpdateUserHead(int icon)
    {
        // The icon id becomes the file name, for example 12 loads usericon/12.png into userHead.
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", icon), userHead);
    }

    private void UpdateUserHeadFrame(int frame)
    {
        CommonFunc.LoadHeadFrame(userHeadFrame, frame);
    }

    public void SetUserGTitle()
    {
        // The callback reports whether a title is shown, and the optional tip label follows it.
        CommonFunc.SetUserGTitle(teamUserData.gTitle, gtitleIcon, (show)=>
        {
            if (gtitleTipLabel != null)
            {
                gtitleTipLabel.SetActive(show);
            }
        });
    }

    /// <summary>
    /// Has no C# body beyond the Lua overrides, so with neither function set it does nothing.
    /// </summary>
    public void UpdateSeason()
    {
        if (m_Hook_UpdateSeason != null)
        {
            m_Hook_UpdateSeason.Call(new object[] { this });
            return;
        }
        if (m_Fix_UpdateSeason != null)
        {
            m_Fix_UpdateSeason.Call(new object[] { this });
        }
    }

    /// <summary>
    /// An empty string gives every image index 1; otherwise "3_7_12" gives indexes 3, 7 and 12 with
    /// types 1, 2 and 3, so clubIcons needs at least as many entries as parts, and int.Parse throws
    /// on a non-numeric part.
    /// </summary>
    private void ShowClubIcon(string icon, Image[] clubIcons)
    {
        var charArray = icon.ToCharArray();
        if (charArray.Length <= 0)
        {
            for (int i = 0; i < clubIcons.Length; i++)
            {
                UpdateClubIcon(1, i + 1, clubIcons[i]);
            }
        }
        else
        {
            var icons = icon.Split('_');
            for (int i = 0; i < icons.Length; i++)
            {
                UpdateClubIcon(int.Parse(icons[i]), i + 1, clubIcons[i]);
            }
        }
    }

    /// <summary>
    /// Type picks the layer (1 background, 2 frame, 3 mark) and index picks the sprite; the Lua
    /// overrides receive all three arguments.
    /// </summary>
    public void UpdateClubIcon(int index, int type, Image myClubIcon)
    {
        if (m_Hook_UpdateClubIcon != null)
        {
            m_Hook_UpdateClubIcon.Call(new object[] { this, index, type, myClubIcon });
            return;
        }
        if (m_Fix_UpdateClubIcon != null)
        {
            m_Fix_UpdateClubIcon.Call(new object[] { this, index, type, myClubIcon });
        }

        // A single-digit index gets one leading zero and then the format adds another, so 5 gives
        // cm_bg_005 and 12 gives cm_bg_012.
        if (type == 1)
        {//背景           
            string str = string.Empty;
            int index_str = index.ToString().Length;
            if (index_str <= 1)
            {
                str = "0" + index;
            }
            else
            {
                str = index.ToString();
            }
            myClubIcon.sprite = AssetBundleLoader.LoadSprite(string.Format("Images/Club/ClubMark_Bg/cm_bg_0{0}", str));
        }
        else if (type == 2)
        {//框
            string str = string.Empty;
            int index_str = index.ToString().Length;
            if (index_str <= 1)
            {
                str = "0" + index;
            }
            else
            {
                str = index.ToString();
            }
            myClubIcon.sprite = AssetBundleLoader.LoadSprite(string.Format("Images/Club/ClubMark_Board/cm_board_0{0}", str));
        }
        else if (type == 3)
        {//样式
            // Mark names are padded to three digits: 7 gives cm_mark_007, 42 gives cm_mark_042 and
            // 123 stays 123.
            string str = string.Empty;
            int index_str = index.ToString().Length;
            if (index_str == 1)
            {
                str = "00" + index;
            }
            else if (index_str == 2)
            {
                str = "0" + index;
            }
            else if (index_str == 3)
            {
                str = index.ToString();
            }
            myClubIcon.sprite = AssetBundleLoader.LoadSprite(string.Format("Images/Club/ClubMark_Mark/cm_mark_{0}", str));
        }
    }

    /// <summary>
    /// Fills every mode slot from one match list; the Lua overrides receive only the panel, not the
    /// list.
    /// </summary>
    private void UpdateBattleInfoUI(List<MatchGameData> list)
    {
        if (m_Hook_UpdateBattleInfoUI != null)
        {
            m_Hook_UpdateBattleInfoUI.Call(new object[] { this });
            return;
        }
        if (m_Fix_UpdateBattleInfoUI != null)
        {
            m_Fix_UpdateBattleInfoUI.Call(new object[] { this });
        }

        int listCount = list.Count;
        for (int i = 0; i < battleInfoSlots.Length; i++)
        {
            var slot = battleInfoSlots[i];
            // Clearing first means a slot with no matching data still shows 0 and 0.0.
            slot.Clear();
            var mode = (int)slot.mode;
            // Mode 999 is the total slot: for modes 1 (10 games, 6 wins), 2 (4, 1) and 10 (5, 5),
            // it shows 14 games and 7 wins, because mode 10 is skipped.
            if (mode == 999)//合计
            {
                int total = 0;
                int win = 0;
                MatchGameData mGD = new MatchGameData();
                mGD.mode = 999;
                for (int j = 0; j < listCount; j++)
                {
                    var data = list[j];
                    var smode = data.mode;
                    if (smode == 10)//排除器材
                    {

                    }
                    else
                    {
                        total += data.total;
                        win += data.win;
                    }
                }
                mGD.total = total;
                mGD.win = win;
                slot.SetData(mGD);
            }
            else
            {
                // Find returns the first entry with the slot's mode, or null when there is none,
                // and SetData then leaves the cleared labels.
                var data = list.Find(m => m.mode == mode);
                slot.SetData(data);
            }
        }

        // The best-rank image is refreshed along with the records whichever list was shown.
        ChangeBattleRecord();
    }


    /// <summary>
    /// 刷新常用球员的UI显示
    /// </summary>
    private void UpdateFrequentHerosUI()
    {
        if (m_Hook_UpdateFrequentHerosUI != null)
        {
            m_Hook_UpdateFrequentHerosUI.Call(new object[] { this });
            return;
        }
        if (m_Fix_UpdateFrequentHerosUI != null)
        {
            m_Fix_UpdateFrequentHerosUI.Call(new object[] { this });
        }

        for (int i = 0; i < frequentHeroSlots.Length; i++)
        {
            // Hides every slot first so that slots left over from an earlier, longer list do not
            // stay visible.
            frequentHeroSlots[i].gameObject.SetActive(false);
        }

        // Sorts teamUserData.heroList in place, so the stored order changes for later readers too.
        teamUserData.heroList.Sort();

        // Slot i shows hero i, so the hero list must not be longer than frequentHeroSlots.
        for (int i = 0; i < teamUserData.heroList.Count; i++)
        {
            frequentHeroSlots[i].gameObject.SetActive(true);
            frequentHeroSlots[i].SetData(teamUserData.heroList[i]);
        }

        // A per-device value passed as the last argument of LoadCharacterSkin; the original
        // comments say a larger value places the model higher.
        float sk = 0;

        if (PublicGameData.IfPad) //iPad4机型 （越大越往上）
        {
            sk = 7.9f;
        }
        else if (PublicGameData.IfHWPad) //华为Pad机型
        {
            sk = 8.86f;
        }
        else if (PublicGameData.IfHWPad2) //华为Pad机型2
        {
            sk = 9.5f;
        }
        else
        {
            sk = 10.5f; //（越大越往上）
        }

        if (teamUserData.mostMvpPlayer > 0)
        {
            List<SkinData> sk_list = CharacterDataManager.instance.GetSkinDataListByPlayerID(teamUserData.mostMvpPlayer);
            // The MVP player must have a skin with skinIndex 1, because a failed Find returns null
            // and reading skData.id would throw.
            SkinData skData = sk_list.Find(s => s.skinIndex == 1); //筛选球员初始皮肤
            characterView.LoadCharacterSkin(skData.id, false, false, 0f, 0f, sk);
        }
        else
        {
            // With no MVP player recorded, a fixed display character is loaded instead.
            characterView.LoadCharacterSkin(UsersDataManager.ShowUserInfoCharacterID, false, false, 0f, 0f, sk);
        }
    }



    /// <summary>
    /// 刷新战绩UI
    /// </summary>
    /// <param name="isRecent"></param>
    private void UpdateBattleInfo(bool isRecent)
    {
        if (m_Hook_UpdateBattleInfo != null)
        {
            m_Hook_UpdateBattleInfo.Call(new object[] { this });
            return;
        }
        if (m_Fix_UpdateBattleInfo != null)
        {
            m_Fix_UpdateBattleInfo.Call(new object[] { this });
        }

        // isRecent chooses the recent-game fields or the career totals; each stat gets a total
        // label and a per-game average label.
        if (isRecent == false)
        {
            scoreLabel.text = teamUserData.totalScore == 0 ? "0" : teamUserData.totalScore.ToString();
            scoreFieldLabel.text = GetAchievementField(teamUserData.totalScore, teamUserData.totalGames);
            threePointLabel.text = teamUserData.totalThreePoints == 0 ? "0" : teamUserData.totalThreePoints.ToString();
            threePointFieldLabel.text = GetAchievementField(teamUserData.totalThreePoints, teamUserData.totalGames);
            reboundLabel.text = teamUserData.totalBackBoard == 0 ? "0" : teamUserData.totalBackBoard.ToString();
            reboundFieldLabel.text = GetAchievementField(teamUserData.totalBackBoard, teamUserData.totalGames);
            blockLabel.text = teamUserData.totalBlock == 0 ? "0" : teamUserData.totalBlock.ToString();
            blockFieldLabel.text = GetAchievementField(teamUserData.totalBlock, teamUserData.totalGames);
            assistLabel.text = teamUserData.totalAssists == 0 ? "0" : teamUserData.totalAssists.ToString();
            assistFieldLabel.text = GetAchievementField(teamUserData.totalAssists, teamUserData.totalGames);
            stealLabel.text = teamUserData.totalSteals == 0 ? "0" : teamUserData.totalSteals.ToString();
            stealFieldLabel.text = GetAchievementField(teamUserData.totalSteals, teamUserData.totalGames);
            floorballLabel.text = teamUserData.totalFloors == 0 ? "0" : teamUserData.totalFloors.ToString();
            floorFieldLabel.text = GetAchievementField(teamUserData.totalFloors, teamUserData.totalGames);
        }
        else
        {
            scoreLabel.text = teamUserData.recentScore == 0 ? "0" : teamUserData.recentScore.ToString();
            scoreFieldLabel.text = GetAchievementField(teamUserData.recentScore, teamUserData.recentGames);
            threePointLabel.text = teamUserData.recentThreePoints == 0 ? "0" : teamUserData.recentThreePoints.ToString();
            threePointFieldLabel.text = GetAchievementField(teamUserData.recentThreePoints, teamUserData.recentGames);
            reboundLabel.text = teamUserData.recentBackBoard == 0 ? "0" : teamUserData.recentBackBoard.ToString();
            reboundFieldLabel.text = GetAchievementField(teamUserData.recentBackBoard, teamUserData.recentGames);
            blockLabel.text = teamUserData.recentBlock == 0 ? "0" : teamUserData.recentBlock.ToString();
            blockFieldLabel.text = GetAchievementField(teamUserData.recentBlock, teamUserData.recentGames);
            assistLabel.text = teamUserData.recentAssists == 0 ? "0" : teamUserData.recentAssists.ToString();
            assistFieldLabel.text = GetAchievementField(teamUserData.recentAssists, teamUserData.recentGames);
            stealLabel.text = teamUserData.recentSteals == 0 ? "0" : teamUserData.recentSteals.ToString();
            stealFieldLabel.text = GetAchievementField(teamUserData.recentSteals, teamUserData.recentGames);
            floorballLabel.text = teamUserData.recentFloors == 0 ? "0" : teamUserData.recentFloors.ToString();
            floorFieldLabel.text = GetAchievementField(teamUserData.recentFloors, teamUserData.recentGames);
        }
    }

    /// <summary>
    /// Per-game average to one decimal place, for example 57 over 10 games gives "5.7"; zero games
    /// returns "0.0" and avoids dividing by zero.
    /// </summary>
    private string GetAchievementField(int total, int totalGames)
    {
        if (totalGames == 0)
        {
            return "0.0";
        }
        return Math.Round((float)total / (float)totalGames, 1).ToString("0.0");
    }

    public void OnCheckGTitle()
    {
        FEPOPWINMgr.ShowPOPWin(new GameTitleWinContext());
    }

    #endregion

    #region UI事件处理

    /// <summary>
    /// 更换头像事件
    /// </summary>
    public void OnClickChangeHeadFrame()
    {
        if (m_Hook_ClickChangeHead != null)
        {
            m_Hook_ClickChangeHead.Call(new object[] { this });
            return;
        }
        if (m_Fix_ClickChangeHead != null)
        {
            m_Fix_ClickChangeHead.Call(new object[] { this });
        }

        // During matchmaking a localized floating message is shown, the frame dialog is not
        // opened, and the method returns.
        if (MatchManager.IsMatching)
        {
            //正在匹配游戏,不能打开信息界面
            if (FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("fe_PopWindows_isMatching"), 0.5f);
            }
            return;
        }
        if (LuaScriptMgr.Instance != null)
        {
            // Frame selection continues in the Lua UserHeadFrameCtrl.GetUserHeadFrame function.
            LuaScriptMgr.Instance.CallLuaFunction("UserHeadFrameCtrl.GetUserHeadFrame");
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseObj()
    {
        if (m_Hook_CloseObj != null)
        {
            m_Hook_CloseObj.Call(new object[] { this });
            return;
        }
        if (m_Fix_CloseObj != null)
        {
            m_Fix_CloseObj.Call(new object[] { this });
        }

        // Refreshes the lobby character first so it is current after the popup closes, then plays
        // the exit tweens and closes the popup through its context.
        if (null != FBGame_Main.instance)
        {
            FBGame_Main.instance.RefreshLobbyPlayer();
        }

        CommonFunc.HOTweenRestartById("MyUserInfoPanelOut");
        CommonFunc.HOTweenRestartById("MyUserInfoPanelColOut");
        FEPOPWINMgr.ClosePOPWIN(context);
        SceneData.LayoutOperation = 1001016.ToString();
    }

    /// <summary>
    /// 切换到野球生涯/传统模式战绩
    /// </summary>
    public void ChangeBattleRecord()
    {
        // A maxStage of 0 shows the lock and the "none" sprite; otherwise the division icon plus
        // one names the file, so icon 2 loads rank_3_00.png.
        recordRankImgLock.gameObject.SetActive(teamUserData.maxStage == 0);
        if (teamUserData.maxStage != 0)
        {
            DivisionData divisionData = DivisionDataManager.instance.GetDivisionDataByStage(teamUserData.maxStage); 
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_{0}_00.png", divisionData.icon + 1), this.recordRankImg);
        }
        else
        {
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_{0}_00.png", "none"), this.recordRankImg);
        }        
    }

    /// <summary>
    /// 点击信誉分界面帮助按钮
    /// </summary>
    public void OnClickCreditQuestionBtn()
    {
        // Opens a rule popup whose body is the localized GAMECREDIT_01 text.
        FEPOPWINMgr.ShowPOPWin(new GameRuleContext("信誉值", "信誉值规则", LocalizationManager.GetTranslation("GAMECREDIT_01")));
    }

    #endregion

    #region UI界面切换管理

    /// <summary>
    /// The profile groups and the record groups are exact opposites, so only one tab's content is
    /// visible at a time.
    /// </summary>
    void ShowBase()
    {
        userInfoObj.SetActive(true);
        playerInfoObj.SetActive(true);
        oftenUseObj.SetActive(true);
        gameInfoObj.SetActive(true);
        battleInfoObj.SetActive(false);
        itemObj.SetActive(false);
    }

    void ShowBattle()
    {
        userInfoObj.SetActive(false);
        playerInfoObj.SetActive(false);
        oftenUseObj.SetActive(false);
        gameInfoObj.SetActive(false);
        battleInfoObj.SetActive(true);
        itemObj.SetActive(true);
    }

    /// <summary>
    /// 个人信息
    /// </summary>
    public void OnClickTab1()
    {
        // Clicking the tab already open returns early; tabindex starts at -1, so the first click
        // always goes through.
        if (tabindex == 0)
        {
            return;
        }
        ShowBase();
        UpdateSeason();
        UpdateBaseInfoUI();
        UpdateFrequentHerosUI();
        if (creditUI != null)
        {
            creditUI.ShowCredit(false);
        }

        //更新战绩界面
        battleRecordPanel.UpdateUI(teamUserData);
        SetContents(0);
    }

    public void OnClickTab2()
    {
        if (tabindex == 1)
        {
            return;
        }
        ShowBattle();
        // Tab 2 shows the recent game list with the recent stats, and tab 3 shows matchGameList
        // with the career totals.
        UpdateBattleInfoUI(teamUserData.recentGameList);
        UpdateBattleInfo(true);
        SetContents(1);
    }

    public void OnClickTab3()
    {
        if (tabindex == 2)
        {
            return;
        }
        ShowBattle();
        UpdateBattleInfoUI(teamUserData.matchGameList);
        UpdateBattleInfo(false);
        SetContents(2);
    }

    /// <summary>
    /// -1 until the first tab is shown, which SetContents uses to skip the switch animation on
    /// first display.
    /// </summary>
    private int tabindex = -1;

    private void SetContents(int index)
    {
        {
            // The path tween plays only when switching from a tab already shown, and tabindex must
            // change after this check.
            if (tabindex >= 0)
            {
                MyUserInfoPathTween.Play();
            }

            tabindex = index;

            // Exactly one toggle, the one matching index, is checked.
            for (int i = 0; i < tabs.Length; i++)
            {
                bool check = (index == i ? true : false);
                
                tabs[i].SetCheck(check);
            }
        }
    }

    #endregion

    #region 用户信息分享

    public GameObject obj_shareBtn;
    public GameObject obj_share;

    public Image img_userIcon;
    public Image img_userFrame;
    public RawImage img_qrcode;
    public Text txt_userName;

    public GameObject obj_shareHide;

    public GameObject obj_bg; //3d战绩面板背景

    /// <summary>
    /// The capture rectangle is centred on obj_bg's screen position: on a 1920x1080 screen it is
    /// about 1698 by 1002 pixels, starting half those sizes left of and below the centre.
    /// </summary>
    public void OnShare()
    {
        //先设置页面相应图片、文字等信息（包括二维码）
        UpdateShareUI();

        float w = 0.884375f * Screen.width;
        float h = 0.92777777f * Screen.height;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(obj_bg.transform.position);
        Rect captureRect = new Rect(screenPos.x - w / 2f, screenPos.y - h / 2.0f, w, h);

        //先截屏然后弹出分享界面
        StartCoroutine(CommonFunc.CaptureByRect(Application.persistentDataPath + "/Shot4Share.jpg",
                CommonFunc.CreateTexture2D(captureRect), captureRect, () =>
                {
                    FEPOPWINMgr.ShowPOPWin(new ShareWinContext(Application.persistentDataPath + "/Shot4Share.jpg"));
                }));
    }

    /// <summary>
    /// Hides the share button and obj_shareHide and shows obj_share with the head, frame, QR code
    /// and name, all taken from the logged-in player rather than teamUserData.
    /// </summary>
    private void UpdateShareUI()
    {
        obj_shareBtn.SetActive(false);
        obj_shareHide.SetActive(false);
        img_userIcon.sprite = AssetBundleLoader.LoadSprite(
            string.Format("assets/fblobby/res/images/usericon/{0}.png", UsersDataManager.instance.GetHeadIconID(UsersDataManager.instance.headID)));
        CommonFunc.LoadHeadFrame(img_userFrame, UsersDataManager.instance.headFrame);
        img_qrcode.texture = CommonFunc.CreateQRCode();
        txt_userName.text = UsersDataManager.instance.playUserData.userName;
        obj_share.SetActive(true);
    }

    /// <summary>
    /// Undoes UpdateShareUI: the share panel is hidden, obj_shareHide returns, and the share button
    /// shows only when FindFunTag returns false for Function_Share.
    /// </summary>
    private void EndShare(bool isSuccess)
    {
        obj_share.SetActive(false);
        obj_shareBtn.SetActive(!CommonData.FindFunTag(FunTag.Function_Share) && true);
        obj_shareHide.SetActive(true);
    }

    #endregion

}

/// <summary>
/// Shows the game count and win rate for the matches of one mode, chosen by mode, whose numeric
/// value is compared against MatchGameData.mode.
/// </summary>
public class NewBattleInfoSlot : MonoBehaviour
{

    public Text battleCountLabel;//场次
    public Text rateLabel;//胜率
    public GameMode mode = GameMode.BATTLE_1V1;
    MatchGameData data;

    /// <summary>
    /// Stores the data and redraws at once; a null argument leaves the labels as they were.
    /// </summary>
    public void SetData(MatchGameData data_)
    {
        data = data_;
        UpdateUI();
    }

    [DoNotToLua]
    private static LuaInterface.LuaFunction m_Hook_UpdateUI = null;
    static LuaInterface.LuaFunction m_Fix_UpdateUI = null;
    void UpdateUI()
    {
        if (data != null)
        {
            battleCountLabel.text = data.total.ToString();
            if (data.total > 0)
            {
                // The win rate is a percentage to one decimal place, for example 7 wins out of 14
                // gives "50.0"; zero games gives "0.0" and avoids dividing by zero.
                rateLabel.text = Math.Round(((float)data.win / (float)data.total) * 100, 1).ToString("0.0");
            }
            else
            {
                rateLabel.text = "0.0";
            }

        }
    }

    /// <summary>
    /// Resets both labels to the zero display without touching the stored data.
    /// </summary>
    public void Clear()
    {
        battleCountLabel.text = "0";
        rateLabel.text = "0.0";
    }
}
