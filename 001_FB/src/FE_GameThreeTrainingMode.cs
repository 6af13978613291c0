/*
 * Runs the hero and opponent selection screen for single-player matches (1-on-1, 2-on-2, 3-on-3
 * and story stages), where a Lua script handles opening, closing and incoming messages while the
 * C# side keeps the team state. The hero list comes from UsersDataManager, is filtered by expiry
 * and position, and its cells can mark players, which triggers a server call and a scroll to that
 * player. Shared state lives in the static selectedHeroList and skinID and in the instance lists
 * awayHeroList, playerEquipSkillList and the story teams. A start runs in a fixed order:
 * IfGameReady validates team sizes, ControlHeroGameDataReady moves the controlled hero to the
 * front, a countdown coroutine plays, then AssignGame writes the teams through the Utile save
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class FE_GameThreeTrainingMode : FEUIBehaviour
{
    /// <summary>
    /// Set in UIAwake and cleared in OnDestroy, so it is null whenever no screen of this type is
    /// alive.
    /// </summary>
    public static FE_GameThreeTrainingMode instance;
    /// <summary>
    /// Read from the base context in UIAwake, Open and Reopen; the story start reads m_StoryStage
    /// from it, so a story match needs a context that holds a stage.
    /// </summary>
    FE_GameThreeTrainingModeContext wcontext;
    public GridLayoutGroup uiGrid;
    public ScrollableAreaController scrollarea_herolist;
    /// <summary>
    /// Character id of the hero the user controls; -1 means none, and ClearFightData, OnDisable and
    /// cancelling that hero all set it back to -1.
    /// </summary>
    [HideInInspector]
    public int controlPlayer = -1;
    /// <summary>
    /// Opponent skill sets filled by OnSuccessOpponentSkill; every AI team save in this class
    /// passes this list, so it carries whatever the last reply held.
    /// </summary>
    List<PlayerEquipSkill> playerEquipSkillList = new List<PlayerEquipSkill>();

    /// <summary>
    /// Skin id for the hero at index 0 of the team; GameNormalStart looks it up by skin id, and
    /// ClearFightData resets it to -1.
    /// </summary>
    public static int skinID = -1;
    /// <summary>
    /// The user's team; because it is static it survives between openings until FightingInit clears
    /// it, and index 0 is read as the controlled hero once SortSelectedHero has run.
    /// </summary>
    public static List<CharacterData> selectedHeroList = new List<CharacterData>();
    
    private bool IsFirst = true;
    private bool IsGetTiwce = true;

    /// <summary>
    /// startImg1's raycastTarget decides whether the start control takes clicks, and startImg2
    /// shows the ready or unready sprite.
    /// </summary>
    public GameObject startBtn;        
    public Image startImg1;       
    public Image startImg2;  
    public GameObject heroListObj;  
	public GameObject skinListObj;
    public CenterView centerView;
    
    public GameObject btnObj;        
    /// <summary>
    /// Static flag cleared when a 1-on-1 start begins and when the guided 1-on-1 picks its
    /// opponent.
    /// </summary>
    public static bool isReady;

    public GameObject SkillObj;
    public GridLayoutGroup SkillGrid;
    public FeverSkillCompenent feverskillUI;
    /// <summary>
    /// Forwards to feverskillUI.effect_root, so it needs feverskillUI assigned.
    /// </summary>
    public GameObject EmptySkillObj { get { return feverskillUI.effect_root; } }

    public Text SkillTitleLabel;

    public Text PlayerNameLabel;
    public Text PlayerNickNameLabel;
    public Text PlayerLevelLabel;
    public Text PlayerHeightLabel;
    public Text PlayerWinRateLabel;
    public Image PositionImg;
    
	public GameObject TeamInfoObj;
    public Text TeamDescLabel;
    public Text DifficultyLevelLabel;
    public Text TeamTitleLabel;
    public GameObject[] GradeImgs;
    public GameObject ResetOpponentBtn;

    public GameReadyGo[] GameNums;
    public GameReadyGo GameGo;
    public SkillDetailWin skillDetailWin;
    /// <summary>
    /// Hero whose skin, level and height are shown; set by UpdatePlayerSkin and read by
    /// ShowModelInfo and OnShowSkill.
    /// </summary>
    int CharacterID = 0;
    /// <summary>
    /// Id of the latest stats request; a reply for any other id is cached but not displayed.
    /// </summary>
    int CurrentCharID=0;
    List<int> LearnedSkillList;
    List<int> LearnedFancySkillList;
    public TabDatas TabDatas;
    public Button[] selectBtns;
    
    /// <summary>
    /// Per-character stats cache, created on the first UpdatePlayerBattleInfo call.
    /// </summary>
    Dictionary<int, LobbyPlayerData> LobbyShowDataDic;           

    public GameObject obj_storyfight;
    public GameObject obj_normalfight;
    public FBGameSkinAttributeTip gameskinAttributeTip;
    public LuaTarget luaTarget;

    /// <summary>
    /// Registers the static instance and reads the typed context as soon as the UI wakes.
    /// </summary>
    public override void UIAwake()
    {
        base.UIAwake();
        instance = this;
        wcontext = this.context as FE_GameThreeTrainingModeContext;
    }

    public override void Open()
    {
        // After the base open, control passes to the Lua "Open" function with the root object and
        // the typed context.
        base.Open();
        this.wcontext = this.context as FE_GameThreeTrainingModeContext;
        luaTarget.InvokeLuaMethod("Open", this.gameObject, wcontext);
    }

    public override void Close()
    {
        base.Close();
        // The base close runs before the Lua "Close" function is told.
        luaTarget.InvokeLuaMethod("Close");
    }

    public override void Reopen()
    {
        base.Reopen();
        Debug.Log("<color=red>" + AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager") + "</color>  " + this.context);
        // The context is read again on reopen because the Lua "Open" call needs the current one.
        this.wcontext = this.context as FE_GameThreeTrainingModeContext;
        luaTarget.InvokeLuaMethod("Open", this.gameObject, wcontext);
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        // The Lua "ResetScene" function runs after the base open animation has been started.
        ReSetScence();
    }

    void FightingSelect()
    {
        // Any story mode other than None builds the story layout; otherwise the normal training
        // layout is used.
        if (CommonData.storyGameMode != FBLobby2Game.StoryGameMode.None)
        {
            StoryFighting();
        }
        else
        {

            NomalFighting();

        }
    }

    void FightingInit()
    {
        // Both teams are emptied before the player fetch, so picks from an earlier session do not
        // carry over.
        selectedHeroList.Clear();
        awayHeroList.Clear();
        GetAllPlayers();
    }
    void InitData()
    { 
        // Walks the owned players and clears InStory on each one that has not expired; a player
        // with end_time 100 and now_dt 150 gives -50 and is skipped, while end_time 0 never
        // expires.
        for (int i = 0; i < UsersDataManager.instance.playerList.Count; i++)
        {
            if (UsersDataManager.instance.playerList[i].end_time != 0
                && UsersDataManager.instance.playerList[i].end_time - UsersDataManager.now_dt < 0)
            {
                continue;
            }
            UsersDataManager.instance.playerList[i].InStory = false;
        }
        // The skill detail popup is hidden only when it is assigned.
        if (skillDetailWin != null) 
        {
            skillDetailWin.HideUI();
        }
            
    }
    void NomalFighting()
    {
        // Shows the normal-fight panel and hides the story one; StoryFighting does the reverse.
        obj_normalfight.SetActive(true);
        obj_storyfight.SetActive(false);

        //训练模式
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            // 1-on-1 always shows one grade image and the first difficulty texts.
            SetGradeCount(1);
            DifficultyLevelLabel.text = I2.Loc.LocalizationManager.GetTranslation("DifficultyLevelInfo_DifLevel1");
            TeamDescLabel.text = I2.Loc.LocalizationManager.GetTranslation("DifficultyLevelInfo_Desc4");
        }
        // 3-on-3 outside the guide, or in GuideNotMoni3V3, loads the stored enemy ids and returns,
        // so none of the 1-on-1 guide set-up below runs for it.
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3
            && (CommonData.guideMode == GuideFightMode.None || CommonData.guideMode == GuideFightMode.GuideNotMoni3V3))
        {
            SelectRandomThreePlayers();
            return;
        }
        if(FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            if (CommonData.guideMode == GuideFightMode.GuideSingle1V1)
            {
                // The guided 1-on-1 draws a random shooting-guard opponent and then waits in that
                // coroutine for the start click.
                StartCoroutine(Guide_1V1SelectEnermy("SG"));
                // Clearing the listeners first means a start click only sets the guide flag, which
                // the coroutine above polls.
                startBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                startBtn.GetComponent<Button>().onClick.AddListener(Guide_SetGuideReady);
            }
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2)
        {

            // 2-on-2 fills its opponents from the same stored enemy ids as 3-on-3.
            SelectRandomThreePlayers();

        }
    }
    List<SkinData> story_myteam = new List<SkinData>();
    List<SkinData> story_aiteam = new List<SkinData>();
    void StoryFighting()
    {
        obj_normalfight.SetActive(false);
        obj_storyfight.SetActive(true);
        // Both story teams are emptied so Story_AddMyTeam and Story_AddAITeam start from nothing.
        story_myteam.Clear();
        story_aiteam.Clear();
        btnObj.SetActive(false);
        StartCoroutine(YieldSetStoryTeam());
    }
    IEnumerator YieldSetStoryTeam()
    {
        yield return 0;
    }
    private void ClearFightData()
    {
        // A regular-season enemy makes this screen zero the enemy ids and load the regular season
        // scene instead of setting a layout to return to.
        if (PublicGameData.RegularEnemyId != 0)
        {
            PublicGameData.RegularEnemyId = 0;
            UsersDataManager.enemyId1 = 0;
            UsersDataManager.enemyId2 = 0;
            UsersDataManager.enemyId3 = 0;
            UISceneMgr.instance.LoadSceneAsync("gameRegularSeason",
                SceneLoading.LoadingType.FadeInOut);
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            // The return layout is stored as the decimal text of the LayoutID value, for example
            // "7" for a member whose value is 7.
            SceneData.LayoutOperation = ((int)(LayoutID.GameSingle3V3)).ToString();
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
        {
            SceneData.LayoutOperation = ((int)(LayoutID.GameThree3V3)).ToString();
        }
        ResetHeroSlots();//点返回后理应重新挂载
        // The team info panel and its three labels are cleared so the next opponent starts with
        // blank text.
        if (TeamInfoObj != null && TeamInfoObj.activeSelf)
            TeamInfoObj.SetActive(false);
        if (TeamDescLabel != null)
            TeamDescLabel.text = string.Empty;
        if (DifficultyLevelLabel != null)
            DifficultyLevelLabel.text = string.Empty;
        if (TeamTitleLabel != null)
            TeamTitleLabel.text = string.Empty;

        // Control state goes back to "nothing chosen": no controlled hero and skin -1.
        controlPlayer = -1;
        IsFirst = true;
        skinID = -1;
    }

    void ReSetScence()
    {
        luaTarget.InvokeLuaMethod("ResetScene");
    }

    void ResetHeroSlots()
    {
    }

    void ResetSelectedHeroSlots()
    {
    }

    void OnEnable()
    {
    }

    List<CharacterData> awayHeroList = new List<CharacterData>();
    List<CharacterData> tempPlayerList = new List<CharacterData>();
    void GetAllPlayers()
    {
        // Players already cached in UsersDataManager are shown at once on the first tab; otherwise
        // they are fetched and shown from OnSuccessGetPlayers.
        if (UsersDataManager.instance.playerList.Count > 0)
        {
            tabs.SetContents(0);
            tabIndex = 0;
            UpdateHeroList();
        }
        else
        {
            HttpModule.instance.GetPlayers(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetPlayers);
        }
    }

    void OnSuccessGetPlayers(string text)
    {
		// Unity's overloaded == makes a destroyed component compare equal to null, so a reply
		// arriving after the screen is gone is dropped.
		if(this == null){
			return;
		}
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(text);
		// The reply is read as an array whose first element holds a "detail" object.
		LitJson.JsonData data = jd[0]["detail"];
        ParsePlayerListData(data);
    }
    
    public void ParsePlayerListData(LitJson.JsonData data)
    {
        // A missing "detail" or a detail without "player_list" leaves the player data and the list
        // untouched.
        if (data != null && CommonFunc.CheckJsonDataHasKey(data, "player_list"))
        {
            LitJson.JsonData plList = data["player_list"];
            ParsePlayersData(plList);
        }
    }
    void ParsePlayersData(LitJson.JsonData data)
    {
        // The parsed players go into the shared UsersDataManager before the list is rebuilt from
        // it.
        UsersDataManager.instance.ParsePlayersData(data);
        UpdateHeroList();
    }

    int @add = 10;
    void UpdateHeroList(bool isUpdate = true)
    {
        // Builds the "all" tab: players not yet expired, sorted with PLAYER_SORT_FUNC, then handed
        // to the scroll area.
        List<CharacterData> listdata = new List<CharacterData>();
        for (int i = 0; i < UsersDataManager.instance.playerList.Count; i++)
        {
            if (UsersDataManager.instance.playerList[i].end_time != 0
                && UsersDataManager.instance.playerList[i].end_time - UsersDataManager.now_dt < 0)
            {
                continue;
            }
            listdata.Add(UsersDataManager.instance.playerList[i]);
        }
        listdata.Sort(GlobalConfigureManager.PLAYER_SORT_FUNC);
        // tempPlayerList mirrors what is shown so SetMarkPlayer can find a player's row
        // afterwards.
        tempPlayerList.Clear();
        tempPlayerList.AddRange(listdata);

        // SetMarkPlayer is passed for two of the scroll area's callbacks, so marking and unmarking
        // a cell both reach the server call.
        Action<bool, int> markPlayer = SetMarkPlayer;
        scrollarea_herolist.InitializeWithData(listdata, delegate () 
        {
            if (isUpdate)
            {
                // With isUpdate true the list jumps to the top; UpdateTabSwipe(false) after a mark
                // skips this so the marked player's scroll position can be set instead.
                scrollarea_herolist.ScrollRect.verticalNormalizedPosition = 1;
            }
        }, null, null, markPlayer, markPlayer);
    }

    public void UpdateSelectedHeroByPosition(string position, CharacterData data, int index)
    {
    }
	public void ChangeScorllSkin(){
	}

	void UpdateHeroListByPosition(string position1,string position2)
    {
       // Filters owned players by one or two positions, with an empty string meaning no second
       // position; ("PF", "SF") keeps both forward kinds.
       List<CharacterData> positionData = new List<CharacterData>();                    //两个位置的网络数据
       for (int i = 0; i < UsersDataManager.instance.playerList.Count; i++)
        {
            CharacterData data = UsersDataManager.instance.playerList[i];
            // The position comes from the static character data looked up by id, not from the
            // owned player entry.
            CharacterData characterData = CharacterDataManager.instance.GetCharacterDataByID(data.characterID);
                
            // The same expiry rule as UpdateHeroList applies, so a tab never shows a player the
            // "all" tab hides.
            if (data.end_time != 0
                && data.end_time - UsersDataManager.now_dt < 0)
            {
                continue;
            }
            
            if (position1 != string.Empty) 
            {
                if (characterData.position == position1)
                {
                    positionData.Add(data);
                }
            }
            if (position2 != string.Empty)
            {
                if (characterData.position == position2)
                {
                    positionData.Add(data);
                }
            }
        }
        positionData.Sort(GlobalConfigureManager.PLAYER_SORT_FUNC);
        tempPlayerList.Clear();
        tempPlayerList.AddRange(positionData);
        Action<bool, int> markPlayer = SetMarkPlayer;
        // Unlike the "all" tab, no completion callback is given, so the scroll position is not
        // reset here.
        scrollarea_herolist.InitializeWithData(positionData, null, null, null, markPlayer, markPlayer);
    }
    public void UpdateAwayHeroByPosition(string position, CharacterData data, int index)
    {
    }

    /// <summary>
    /// Shows win-rate stats for a hero from the cache, or requests them and shows them when the
    /// reply matches the latest request.
    /// </summary>
    public void UpdatePlayerBattleInfo(int charID)  //接受该英雄的胜场信息
    {
        CurrentCharID = charID;

        // The cache is created on the first call only; IsGetTiwce stays false afterwards.
        if (IsGetTiwce)
        {
            IsGetTiwce = false;
            LobbyShowDataDic = new Dictionary<int, LobbyPlayerData>();
        }

        if (!LobbyShowDataDic.ContainsKey(charID))
        {
            // The id is captured in a local so the reply is filed under the id it was asked for
            // even if CurrentCharID moves on.
            int requestCharID = charID;
            HttpModule.instance.GetPlayerGameInfo(UsersDataManager.instance.playUserData.sid, CurrentCharID, null, (string content) => OnSuccessGetInfo(content, requestCharID));
        }
        else 
        {
            ShowModelInfo(LobbyShowDataDic[charID]);
        }
    }

    /// <summary>
    /// Builds a LobbyPlayerData from "game_total_num" and "game_win_num"; int.Parse throws
    /// FormatException if either is not an integer string.
    /// </summary>
    private void OnSuccessGetInfo(string content, int replyCharID)
    {
		if(this ==null){
			return;
		}
        LobbyPlayerData data = null;
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(content);
        LitJson.JsonData detail = jd[0]["detail"];
        data = new LobbyPlayerData();
        data.TotalNum = int.Parse(detail["game_total_num"].ToString());
        data.WinNum = int.Parse(detail["game_win_num"].ToString());
        data.PlayerName = I2.Loc.LocalizationManager.GetTranslation("playername_" + replyCharID);
        data.PlayerNickName = CharacterDataManager.instance.GetCharacterDataByID(replyCharID).characterNick;
        // With 8 games and 6 wins, LoseNum is 2 and Rate 0.75; with 0 games Rate keeps its default
        // and ShowModelInfo shows "0".
        data.LoseNum = data.TotalNum - data.WinNum;
        if (data.TotalNum > 0)
        {
            data.Rate = data.WinNum / (float)data.TotalNum;
        }
        // Negative ids are kept out of ShowLobbyCharDic but are still cached and shown here.
        if(replyCharID >= 0)
        {
            UsersDataManager.instance.ShowLobbyCharDic.LobbyPlayerDataAddOrReplace(replyCharID, data);
        }

        // The reply is filed under the id it was requested for. An id already
        // cached here is not overwritten, though ShowLobbyCharDic is.
        if (!LobbyShowDataDic.ContainsKey(replyCharID))
        {
            LobbyShowDataDic.Add(replyCharID, data);
        }

        if (replyCharID == CurrentCharID)
            ShowModelInfo(data);
    }

    /// <summary>
    /// Writes the win rate from the given stats, but level and height come from CharacterID, the
    /// hero set by UpdatePlayerSkin.
    /// </summary>
    void ShowModelInfo(LobbyPlayerData player)
    {
        if (player.TotalNum <= 0)
        {
            PlayerWinRateLabel.text = "0";
        }
        else
        {
            // The rate is shown as a rounded whole percent: 2 wins of 3 gives 0.667, then 66.7,
            // shown as "67".
            int rate = Mathf.RoundToInt(player.Rate * 100);
            PlayerWinRateLabel.text = rate.ToString();
        }
        // Level comes from the owned player entry; a hero the user does not own shows level "1".
        CharacterData pd = UsersDataManager.instance.playerList.Find
           ((CharacterData x) =>
           {
               return x.characterID == CharacterID;
           });
        if (pd != null)
        {
            
            PlayerLevelLabel.text = pd.level.ToString();
        }
        else
        {
            PlayerLevelLabel.text = "1";
        }
        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(CharacterID);
        // Height is read from the static character data, which must have an entry for CharacterID.
        PlayerHeightLabel.text = cd.height.ToString();
    }

    public void UpdatePlayerSkin(int id)    //传入英雄ID
    {
        // Records the hero whose details are shown before the turn step runs.
        CharacterID = id;
        TurnTo();
    }

    void TurnTo()
    {
    }

    public void OnSlotUpdate()
    {
    }

    public void SetSkinSelect()
    {
    }

    public void ResetSkinData(int id)
    {
    }

    /// <summary>
    /// Sets the name labels for a skin id; the id must exist in CharacterDataManager.skinList,
    /// because the result is read without a null check.
    /// </summary>
    public void ResetSkinName(int skin)
    {
        SkinData sd = CharacterDataManager.skinList.Find((SkinData one) =>
        {
            return one.id == skin;
        });

        string nickName = string.Empty;

        if(PlayerNameLabel != null)
            PlayerNameLabel.text = I2.Loc.LocalizationManager.GetTranslation("playername_" + sd.playerID);

        // skinIndex 1, the same skin this class falls back to when a player's skin is 0, shows the
        // character nickname; any other skin shows its localized "skinname_" text.
        if (sd.skinIndex != 1)
        {
            nickName = I2.Loc.LocalizationManager.GetTranslation("skinname_" + sd.id);
        }
        else
        {
            nickName = CharacterDataManager.instance.GetCharacterDataByID(sd.playerID).characterNick;
        }
        if(PlayerNickNameLabel!=null)
            PlayerNickNameLabel.text = nickName;
    }
    void UpdateFeverSkill(int charID)
    {
        // The fever skill is chosen from the static character data for charID and handed to
        // feverskillUI to display.
        FeverSkillData data = SkillDataManager.instance.GetFeverSkillByCharacter(CharacterDataManager.instance.GetCharacterDataByID(charID));
        feverskillUI.SetData(data);
    }

    void UpdatePlayerSkill(int charID)  //这里主要是得到技能信息，然后设置slot上的技能信息
    {
        // Hides the fever effect root while the equipped skills are shown.
        if (EmptySkillObj != null && EmptySkillObj.activeSelf)
            EmptySkillObj.SetActive(false);
        // The title is the "TipInfo37" template filled with the localized name of charID.
        SkillTitleLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("TipInfo37"), I2.Loc.LocalizationManager.GetTranslation("playername_" + charID));
        LearnedSkillList = new List<int>();
        LearnedFancySkillList = new List<int>();
        // Takes the first owned entry with charID, adds each nonzero id from equipSkills then
        // equipFancySkills, and stops at the break; no match leaves the lists empty.
        for (int i = 0; i < UsersDataManager.instance.playerList.Count; i++) 
        {
            if (UsersDataManager.instance.playerList[i] != null
                && UsersDataManager.instance.playerList[i].characterID == charID)
            {
                for (int m = 0; m < UsersDataManager.instance.playerList[i].equipSkills.Count; m++)
                {
                    if (UsersDataManager.instance.playerList[i].equipSkills[m] != 0)
                    {
                        LearnedSkillList.Add((int)UsersDataManager.instance.playerList[i].equipSkills[m]);
                    }
                }
                for (int m = 0; m < UsersDataManager.instance.playerList[i].equipFancySkills.Count; m++)
                {
                    if (UsersDataManager.instance.playerList[i].equipFancySkills[m] != 0)
                    {
                        LearnedSkillList.Add((int)UsersDataManager.instance.playerList[i].equipFancySkills[m]);
                    }
                }
                break;
            }
        }
        LearnedSkillList.AddRange(LearnedFancySkillList);
        // The ids are sorted with CommonFunc.SortFunInt1 before being turned into SkillData
        // entries.
        LearnedSkillList.Sort(CommonFunc.SortFunInt1);

        List<SkillData> sdataList = new List<SkillData>();
        for (int i = 0; i < LearnedSkillList.Count; i++) 
        {
            if (LearnedSkillList[i] != 0)
            {
                SkillData sdata = SkillDataManager.instance.GetSkillData(LearnedSkillList[i]);
                sdataList.Add(sdata);
            }
        }
    }

    public void OnReturnMain()
    {
	//休赛期的话传值并返回
        if (PublicGameData.RegularEnemyId != 0)
        {

            PublicGameData.RegularEnemyId = 0;
            //恢复战力
            UsersDataManager.enemyId1 = 0;
            UsersDataManager.enemyId2 = 0;
            UsersDataManager.enemyId3 = 0;
            UISceneMgr.instance.LoadSceneAsync("gameRegularSeason",
                SceneLoading.LoadingType.FadeInOut);
        }
        else
        {
            // Otherwise the top UI context is popped and the return layout is set for the current
            // mode.
            UIContextMgr.Pop();
		//设置返回场景id
	
            if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
            {
				        SceneData.LayoutOperation = ((int)(LayoutID.GameSingle3V3)).ToString();
            }
            else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
            {
              SceneData.LayoutOperation = ((int)(LayoutID.GameThree3V3)).ToString();
            }
        }
    }

    public void OnShowSkill()
    {
        // Shows the skills of the hero currently on display, the one set by UpdatePlayerSkin.
        UpdatePlayerSkill(this.CharacterID);
    }

    public void OnHideSkill()
    {
        // Starts the "GameTrainSkillListOut" tween, whose first callback starts the column-out
        // tween; SkillObj is deactivated in the delegate passed after the null argument rather
        // than at once.
        CommonFunc.HOTweenRestartById("GameTrainSkillListOut", delegate
        {
            CommonFunc.HOTweenRestartById("GameTrainSkillListColOut");
        },
        null,
        delegate
        {
            SkillObj.SetActive(false);
        }, this);
    }

    void ResetResetOpponentBtn(bool active)
    {
        // SetActive is called only when the current state differs from the one asked for.
        if (ResetOpponentBtn != null && ResetOpponentBtn.activeSelf == !active)
            ResetOpponentBtn.SetActive(active);
    }

    public void OnStartGame()
    {
        GameStarting();
    }

    private void AssignGame()
    {
        // A story mode of None saves a training match; any story mode saves the story teams.
        if (CommonData.storyGameMode == FBLobby2Game.StoryGameMode.None)
        {
            GameNormalStart_NumCallingAfter();
        }
        else
        {
            GameStoryStart_NumCallingAfter();
        }
    }

    bool guideIsReady = false;
    /// <summary>
    /// Handles the start click: validation, then either the story branch or the 1-on-1 branch, each
    /// starting the countdown that ends in AssignGame.
    /// </summary>
    void GameStarting()
    {
        guideIsReady = true;
        if (CommonData.guideMode != GuideFightMode.None)
        {
            guideIsReady = true;
        }

        // IfGameReady shows its own floating message, so an early return here needs no further
        // feedback.
        if (!IfGameReady())
        {
            return;
        }
        // An unpassed story stage starts with the current controlled hero and no skin list, and
        // skips the 1-on-1 set-up below.
        if (CommonData.storyGameMode != FBLobby2Game.StoryGameMode.None && !CommonData.story_stage.IsPass)
        {
            ControlHeroGameDataReady(controlPlayer, false);
            StartCoroutine(OnUpdateStartGameTime(AssignGame));

            return;
        }
        // The opponent reset button is hidden once a start is under way.
        ResetResetOpponentBtn(false);
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            isReady = false;
            // In 1-on-1 the first team member becomes the controlled hero; an empty or null first
            // entry keeps the old controlPlayer.
            if (selectedHeroList != null && selectedHeroList.Count > 0)
            {
                if (selectedHeroList[0] != null)
                {
                    controlPlayer = selectedHeroList[0].characterID;
                }
            }
            ControlHeroGameDataReady(controlPlayer, true);
            StartCoroutine(OnUpdateStartGameTime(AssignGame));
        }
    }

    /// <summary>
    /// Prepares the team for the match; the sort must come before the save, because GameNormalStart
    /// and the story start treat index 0 as the controlled hero.
    /// </summary>
    void ControlHeroGameDataReady(int _controlPlayer, bool _showSkin = true)
    {
        controlPlayer = _controlPlayer;

        if (_showSkin)
            ShowSkinList();

        SortSelectedHero();
        
        SetHomeController();

        // Opponent skills are fetched only for a regular-season 3-on-3 with at least three
        // opponents; the reply fills playerEquipSkillList in OnSuccessOpponentSkill.
        if (PublicGameData.RegularEnemyId > 0 && FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3
            && awayHeroList.Count >= 3)
        {
            HttpModule.instance.GetOpponentSkill(PublicGameData.RegularEnemyId, awayHeroList[0].characterID,
                awayHeroList[1].characterID, awayHeroList[2].characterID, null, OnSuccessOpponentSkill);
        }

        // Start clicks stop and the ready sprite is shown, so a second click cannot start another
        // countdown.
        SetStartBtnDisable();
	
    }

    /// <summary>
    /// Plays the skin panel and list tweens, then shows the skins of controlPlayer.
    /// </summary>
    void ShowSkinList()
    {
        // The buttons tween and skinListObj become visible in the callback of "GameTrainSkillIn",
        // not right away.
        CommonFunc.HOTweenRestartById("GameTrainSkillIn", delegate
        {
            CommonFunc.HOTweenRestartById("GameTrainBtnsIn");
            skinListObj.SetActive(true);
        });

        // heroListObj is hidden from the delegate passed after the null argument of the players
        // tween.
        CommonFunc.HOTweenRestartById("GameTrainPlayersIn", delegate
        {
            CommonFunc.HOTweenRestartById("GameTrainTabIn");
        }, null, delegate
        {
            heroListObj.SetActive(false);
        });
        UpdatePlayerSkin(controlPlayer);
    }
	
	/// <summary>
	/// Moves the controlled hero to index 0 and keeps the order of the others; with [A, B, C] and C
	/// in control the list becomes [C, A, B].
	/// </summary>
	void SortSelectedHero()
	{
		int index = 0;
		CharacterData temp = null;
		for(int i = 0;i<selectedHeroList.Count;i++)
		{
			if(selectedHeroList[i].characterID == controlPlayer)
			{
				index = i;
				temp = selectedHeroList[i];
				break;
			}
		}
		
		selectedHeroList.RemoveAt(index);
		selectedHeroList.Insert(0,temp);
		
	}
    
    void SetHomeController()
    {
        
    }

    /// <summary>
    /// Sets story state from the context's stage, completes story_myteam with skins for any
    /// selected hero missing from it, and saves both story teams.
    /// </summary>
    void GameStoryStart_NumCallingAfter()
    {
        CommonData.story_stage = wcontext.m_StoryStage;
        // A stage not passed or being passed counts as Start; a passed one below its maximum stars
        // is Repeat, and one at the maximum is PerfectRepeat.
        if (CommonData.story_stage.Story.NotPass || CommonData.story_stage.Story.Passing)
        {
            CommonData.storyPartState = StoryPartState.Start;
        }
        else if (wcontext.m_StoryStage.Story.IsPassed && wcontext.m_StoryStage.Story.FinishedStar != wcontext.m_StoryStage.Story.MaxStoryStar)
        {
            CommonData.storyPartState = StoryPartState.Repeat;
        }
        else if (wcontext.m_StoryStage.Story.IsPassed)
        {
            CommonData.storyPartState = StoryPartState.PerfectRepeat;
        }

        // The stage state follows IsPass alone, separate from the part state above.
        if (CommonData.story_stage.IsPass)
        {
            CommonData.StoryStageState = StoryStageState.Repeat;
        }
        else
        {
            CommonData.StoryStageState = StoryStageState.Start;
        }

        Debug.Log("故事开始状态：" + CommonData.storyPartState.ToString());
        SkinData sData = null;
        for (int i = 0; i < selectedHeroList.Count; i++)
        {
            // The first hero, the controlled one after sorting, goes to the front of story_myteam
            // when missing, first as its skinIndex 1 skin.
            if (i == 0)
            {
                SkinData temp = story_myteam.Find((SkinData x) =>
                {
                    return x.playerID == selectedHeroList[i].characterID;
                });
                if (temp == null)
                {
                    sData = CharacterDataManager.skinList.Find((SkinData x) =>
                    {
                        return x.skinIndex == 1 && x.playerID == selectedHeroList[i].characterID;
                    });
                    story_myteam.Insert(0, sData);
                    //替换故事刷新第二次主角穿装备
                    CharacterData temp_ = UsersDataManager.instance.playerList.Find((CharacterData x) =>
                    {
                        return x.characterID == story_myteam[0].playerID;
                    });
                    if (temp_ != null)
                    {
                        SkinData skin_ = UsersDataManager.instance.GetSkinData(temp_);
                        // On a passed stage that front skin is replaced with the skin
                        // UsersDataManager.GetSkinData gives for the owned player, provided the
                        // user owns the hero.
                        if (CommonData.story_stage.IsPass)
                        {
                            story_myteam.RemoveAt(0);
                            story_myteam.Insert(0, skin_);
                        }
                    }
                }

            }
            else
            {
                SkinData temp = story_myteam.Find((SkinData x) =>
                {
                    return x.playerID == selectedHeroList[i].characterID;
                });
                // Each other missing hero must be owned, because its skin field is read from
                // playerList; skin 0 falls back to the skinIndex 1 skin, any other value is looked
                // up by skin id.
                if (temp == null)
                {
                    CharacterData temp_ = UsersDataManager.instance.playerList.Find((CharacterData x) =>
                    {
                        return x.characterID == selectedHeroList[i].characterID;
                    });
                    int sd_index = temp_.skin;
                    SkinData temp_sd = null;
                    if (sd_index == 0)
                    {
                        temp_sd = CharacterDataManager.skinList.Find((SkinData x) =>
                        {
                            return x.skinIndex == 1 && x.playerID == selectedHeroList[i].characterID;
                        });
                    }
                    else
                    {
                        temp_sd = CharacterDataManager.skinList.Find((SkinData x) =>
                        {
                            return x.id == sd_index;
                        });
                    }
                    story_myteam.Add(temp_sd);
                }
            }
        }

        // The save runs in a fixed order: prepare, add the user's team with 0, add the AI team
        // with the opponent skills, then save.
        Utile.LobbyGameComputerDataSaveReady();
        Utile.LobbyGameDataAddComputerMyself(story_myteam, 0);
        Utile.LobbyGameDataAddComputerAISelf(story_aiteam, playerEquipSkillList);
        Utile.LobbyGameDataSave();
    }

    /// <summary>
    /// Builds the same story state and teams as GameStoryStart_NumCallingAfter, except that the
    /// first hero always keeps its skinIndex 1 skin.
    /// </summary>
    void StoryGameStar()
    {
        CommonData.story_stage = wcontext.m_StoryStage;
        if (CommonData.story_stage.Story.NotPass || CommonData.story_stage.Story.Passing)
        {
            CommonData.storyPartState = StoryPartState.Start;
        }
        else if (wcontext.m_StoryStage.Story.IsPassed && wcontext.m_StoryStage.Story.FinishedStar != wcontext.m_StoryStage.Story.MaxStoryStar)
        {
            CommonData.storyPartState = StoryPartState.Repeat;
        }
        else if (wcontext.m_StoryStage.Story.IsPassed)
        {
            CommonData.storyPartState = StoryPartState.PerfectRepeat;
        }

        if (CommonData.story_stage.IsPass)
        {
            CommonData.StoryStageState = StoryStageState.Repeat;
        }
        else
        {
            CommonData.StoryStageState = StoryStageState.Start;
        }

        Debug.Log("故事开始状态：" + CommonData.storyPartState.ToString());
        SkinData sData = null;
        for (int i = 0; i < selectedHeroList.Count; i++)
        {
            if (i == 0)
            {
                SkinData temp = story_myteam.Find((SkinData x) =>
                {
                    return x.playerID == selectedHeroList[i].characterID;
                });
                if (temp == null)
                {
                    sData = CharacterDataManager.skinList.Find((SkinData x) =>
                    {
                        return x.skinIndex == 1 && x.playerID == selectedHeroList[i].characterID;
                    });
                    story_myteam.Insert(0, sData);
                }

            }
            else
            {
                SkinData temp = story_myteam.Find((SkinData x) =>
                {
                    return x.playerID == selectedHeroList[i].characterID;
                });
                if (temp == null)
                {
                    CharacterData temp_ = UsersDataManager.instance.playerList.Find((CharacterData x) =>
                    {
                        return x.characterID == selectedHeroList[i].characterID;
                    });
                    int sd_index = temp_.skin;
                    SkinData temp_sd = null;
                    if (sd_index == 0)
                    {
                        temp_sd = CharacterDataManager.skinList.Find((SkinData x) =>
                        {
                            return x.skinIndex == 1 && x.playerID == selectedHeroList[i].characterID;
                        });
                    }
                    else
                    {
                        temp_sd = CharacterDataManager.skinList.Find((SkinData x) =>
                        {
                            return x.id == sd_index;
                        });
                    }
                    story_myteam.Add(temp_sd);
                }
            }
        }

        Utile.LobbyGameComputerDataSaveReady();
        Utile.LobbyGameDataAddComputerMyself(story_myteam, 0);
        Utile.LobbyGameDataAddComputerAISelf(story_aiteam, playerEquipSkillList);
        Utile.LobbyGameDataSave();
    }

    /// <summary>
    /// Reads the opponent skill reply as a token stream and rebuilds playerEquipSkillList from the
    /// objects inside "skill_list".
    /// </summary>
    public void OnSuccessOpponentSkill(string text)
    {
		if(this == null){
			return;
		}
        playerEquipSkillList.Clear();
        // Token kinds are compared through their names ("ArrayEnd", "PropertyName" and so on), so
        // each check depends on LitJson's token names.
        LitJson.JsonReader jd1 = new LitJson.JsonReader(text);
        while (jd1.Read())
        {
            // The outer scan stops at the first array end it sees; it is reached once the inner
            // loop has consumed the end of "skill_list".
            if ("ArrayEnd" == jd1.Token.ToString()) break;

            if ("PropertyName" == jd1.Token.ToString() && JsonUtil.IsPropertyName(jd1, "skill_list"))
            {
                PlayerEquipSkill tempSkill = null;
                while (jd1.Read())
                {
                    if ("ArrayEnd" == jd1.Token.ToString()) break;

                    // Each object in "skill_list" starts a new entry, and the entry is added to
                    // the list when that object closes.
                    if ("ObjectStart" == jd1.Token.ToString())
                    {
                        tempSkill = new PlayerEquipSkill();
                    }
                    else if ("ObjectEnd" == jd1.Token.ToString())
                    {
                        playerEquipSkillList.Add(tempSkill);
                    }
                    else if ("PropertyName" == jd1.Token.ToString())
                    {
                        if (JsonUtil.IsPropertyName(jd1, "playerid"))
                        {
                            tempSkill.playerid = JsonUtil.GetValueInt(jd1);
                        }
                        else if (JsonUtil.IsPropertyName(jd1, "level"))
                        {
                            tempSkill.level = JsonUtil.GetValueInt(jd1);
                        }
                        else if (JsonUtil.IsPropertyName(jd1, "skill_slots"))
                        {
                            // The nested slot objects are consumed here up to the end of
                            // "skill_slots", so their braces never start or close a player entry.
                            while (jd1.Read())
                            {
                                if ("ArrayEnd" == jd1.Token.ToString()) break;

                                if ("PropertyName" == jd1.Token.ToString())
                                {
                                    if (JsonUtil.IsPropertyName(jd1, "id"))
                                    {
                                        int tempSid = JsonUtil.GetValueInt(jd1);
                                        // Slot ids with no SkillData are dropped; a reply like
                                        // {"playerid":7,"level":3,"skill_slots":[{"id":101}]} puts
                                        // 101 in equipSkills when its type is 1 and in
                                        // equipFancySkills otherwise.
                                        SkillData sdata = SkillDataManager.instance.GetSkillDataByID(tempSid);
                                        if (sdata != null)
                                        {
                                            if (sdata.type == 1)
                                            {
                                                tempSkill.equipSkills.Add((uint)tempSid);
                                            }
                                            else
                                            {
                                                tempSkill.equipFancySkills.Add((uint)tempSid);
                                            }
                                        }
                                    }
                                    else if (JsonUtil.IsPropertyName(jd1, "end_dt"))
                                    {

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void SetStartBtnEnable()
    {
        // Clicks come back on, and the unready sprite is shown.
        if (startImg1 != null && !startImg1.raycastTarget)
            startImg1.raycastTarget = true;
        if (startImg2 != null)
            startImg2.sprite = unreadyImg;
    }
    void SetStartBtnDisable()
    {
        // Clicks stop, and the ready sprite is shown.
        if (startImg1 != null && startImg1.raycastTarget)
            startImg1.raycastTarget = false;
        if (startImg2 != null)
            startImg2.sprite = readyImg;
    }

    public void OnResetOpponents()
    {
        // Hides the opponent info, then fills opponents again from the stored enemy ids in 2-on-2
        // and 3-on-3, or shows the opponent buttons in 1-on-1.
        if (TeamInfoObj != null && TeamInfoObj.activeSelf)
            TeamInfoObj.SetActive(false);
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2 ||
            FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
            SelectRandomThreePlayers();
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1 && btnObj != null && !btnObj.activeSelf)
            btnObj.SetActive(true);

    }

    List<uint> GetSkillByPlayerId(int playerid, bool ifFerver = false)
    {
        // Returns the fancy or normal skill list of the first entry for playerid, as the stored
        // list object itself, or null when that player has no entry.
        int len = playerEquipSkillList.Count;
        for (int i = 0; i < len; i++)
        {
            if (playerEquipSkillList[i].playerid == playerid)
            {

                if (ifFerver)
                {
                    return playerEquipSkillList[i].equipFancySkills;
                }
                else
                {
                    return playerEquipSkillList[i].equipSkills;
                }
            }
        }
        return null;
    }

    int GetOpponentLevel(int playerid)
    {
        // Level of the first entry for playerid; 1 when there is none.
        int len = playerEquipSkillList.Count;
        for (int i = 0; i < len; i++)
        {
            if (playerEquipSkillList[i].playerid == playerid)
            {
                return playerEquipSkillList[i].level;
            }
        }
        return 1;
    }

    //倒计时
    IEnumerator OnUpdateStartGameTime(Action timeLeftDone)
    {
        // Modes other than 1-on-1 first yield Yielders.Get(0) before the countdown begins.
        if (FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            yield return Yielders.Get(0);
        }

        // timeValue starts at 5 and each pass subtracts 5, so the loop body runs once: five
        // numbered steps and the "go" step, waiting 1+1+1+1+0.85+1 = 5.85 seconds in total.
        int timeValue = 5;
        SingletonMono<AudioManager>.Instance.PlayClip("lobby_ting");
        
        while (timeValue > 0)
        {
            SingletonMono<AudioManager>.Instance.PlayClip("lobby_ting");
            // GameNums needs at least five entries; each slot may hold null, and that step's tween
            // is then skipped.
            if (GameNums[0] != null)
                GameNums[0].SetTweenStart(true, true);
            CommonFunc.HOTweenRestartById("GoNumFiveIn");
            timeValue--;
            yield return new WaitForSeconds(1f);

            if (GameNums[1] != null)
                GameNums[1].SetTweenStart(true, true);
            SingletonMono<AudioManager>.Instance.PlayClip("lobby_ting");
            CommonFunc.HOTweenRestartById("GoNumFourIn");
            timeValue--;
            yield return new WaitForSeconds(1f);

            if (GameNums[2] != null)
                GameNums[2].SetTweenStart(true, true);
            SingletonMono<AudioManager>.Instance.PlayClip("lobby_ting");
            CommonFunc.HOTweenRestartById("GoNumThreeIn");
            timeValue--;
            yield return new WaitForSeconds(1f);

            if (GameNums[3] != null)
                GameNums[3].SetTweenStart(true, true);
            SingletonMono<AudioManager>.Instance.PlayClip("lobby_ting");
            CommonFunc.HOTweenRestartById("GoNumTwoIn");
            timeValue--;
            yield return new WaitForSeconds(1f);

            if (GameNums[4] != null)
                GameNums[4].SetTweenStart(true, false);
            SingletonMono<AudioManager>.Instance.PlayClip("lobby_ting");
            CommonFunc.HOTweenRestartById("GoNumOneIn");
            timeValue--;
            yield return new WaitForSeconds(0.85f);

            SingletonMono<AudioManager>.Instance.PlayClip("ReadyGO");
            if (GameGo != null)
                GameGo.SetTweenScaleStart(true, true);
            CommonFunc.HOTweenRestartById("GoNumGoIn");
            yield return new WaitForSeconds(1f);
        }

        // The controlled hero is stored for the match before the callback saves the teams.
        PublicDataManager.instance.curplayerid = controlPlayer;
        if (timeLeftDone != null) timeLeftDone();
    }

    void GameNormalStart_NumCallingAfter()   //开始游戏单挑   
    {
        // Builds the training teams: the first hero uses skinID, the rest use their owned skin or
        // skinIndex 1, and opponents use skinIndex 1.
        List<SkinData> default_myteam = new List<SkinData>();
        List<SkinData> default_aiteam = new List<SkinData>();

        SkinData sData = null;
        for (int i = 0; i < selectedHeroList.Count; i++)
        {
            if (i == 0)
            {
                sData = CharacterDataManager.skinList.Find(one => one.id == skinID);
            }
            else
            {
                // Each hero after the first must be in playerList; its skin field is 0 when no
                // skin is set, which picks the skinIndex 1 fallback.
                uint skinId = (uint)UsersDataManager.instance.playerList.Find((CharacterData one) => { return one.characterID == selectedHeroList[i].characterID; }).skin;
                if (skinId != 0)
                {
                    sData = CharacterDataManager.skinList.Find(one => one.id == skinId);
                }
                else
                {
                    sData = CharacterDataManager.skinList.Find(one => one.playerID == selectedHeroList[i].characterID && one.skinIndex == 1);
                }
            }
            default_myteam.Add(sData);
        }

        for (int i = 0; i < awayHeroList.Count; i++)
        {
            sData = CharacterDataManager.skinList.Find(one => one.playerID == awayHeroList[i].characterID && one.skinIndex == 1);
            // SkinData is a reference type, so giving the opponent's name to skinName changes the
            // shared entry in CharacterDataManager.skinList.
            sData.skinName = awayHeroList[i].characterName;
            default_aiteam.Add(sData);
        }

        // The story mode is set to None so later checks treat this match as training.
        CommonData.storyGameMode = FBLobby2Game.StoryGameMode.None;

        // Same save order as the story start: prepare, user team with 0, AI team with opponent
        // skills, save.
        Utile.LobbyGameComputerDataSaveReady();

        Utile.LobbyGameDataAddComputerMyself(default_myteam, 0);

        Utile.LobbyGameDataAddComputerAISelf(default_aiteam, playerEquipSkillList);
        Utile.LobbyGameDataSave();
    }

    /**从面板上获得自己选择的人物信息
       */
    private void _StartGame()
    {
        // Builds and saves the same teams as GameNormalStart but leaves the story mode as it is.
        List<SkinData> default_myteam = new List<SkinData>();
        List<SkinData> default_aiteam = new List<SkinData>();

        SkinData sData = null;
        for (int i = 0; i < selectedHeroList.Count; i++)
        {
            if (i == 0)
            {
                sData = CharacterDataManager.skinList.Find(one => one.id == skinID);
            }
            else
            {
                uint skinId = (uint)UsersDataManager.instance.playerList.Find((CharacterData one) => { return one.characterID == selectedHeroList[i].characterID; }).skin;
                if (skinId != 0)
                {
                    sData = CharacterDataManager.skinList.Find(one => one.id == skinId);
                }
                else
                {
                    sData = CharacterDataManager.skinList.Find(one => one.playerID == selectedHeroList[i].characterID && one.skinIndex == 1);
                }
            }
            default_myteam.Add(sData);
        }

        for (int i = 0; i < awayHeroList.Count; i++)
        {
            sData = CharacterDataManager.skinList.Find(one => one.playerID == awayHeroList[i].characterID && one.skinIndex == 1);
            sData.skinName = awayHeroList[i].characterName;
            default_aiteam.Add(sData);
        }

        Utile.LobbyGameComputerDataSaveReady();

        Utile.LobbyGameDataAddComputerMyself(default_myteam, 0);

        Utile.LobbyGameDataAddComputerAISelf(default_aiteam, playerEquipSkillList);
        Utile.LobbyGameDataSave();
    }


    /**选中对手球员根据position
     */
    public void OnSelectChallengePlayerByPosition(string position)
    {
        // Picks one random opponent whose position matches exactly; at least one character must
        // match, because the pick indexes the matches directly.
        awayHeroList.Clear();
        //根据位置获得玩家
        List<CharacterData> SameData = new List<CharacterData>();
        for (int i = 0; i < CharacterDataManager.characterList.Count; i++)
        {
            CharacterData temp = CharacterDataManager.characterList[i];
            if (temp.position == position)
            {
                SameData.Add(temp);
            }
        }
        btnObj.SetActive(false);
        //得到位置数据
        int randomNumber = UnityEngine.Random.Range(0, SameData.Count);
        // Random.Range with integers excludes its upper bound, so four matches give an index from
        // 0 to 3.
        CharacterData sData = SameData[randomNumber];
        awayHeroList.Add(sData);
        UpdateAwayHeroByPosition(sData.position, sData, 10);

        // In 1-on-1 the opponent info panel shows grade one, the first difficulty texts and the
        // opponent's name.
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            SetGradeCount(1);
            DifficultyLevelLabel.text = I2.Loc.LocalizationManager.GetTranslation("DifficultyLevelInfo_DifLevel1");
            TeamDescLabel.text = I2.Loc.LocalizationManager.GetTranslation("DifficultyLevelInfo_Desc4");
            TeamTitleLabel.text = sData.characterName;
            ResetResetOpponentBtn(true);
            if (TeamInfoObj != null)
                TeamInfoObj.SetActive(true);
        }

        //1v1 直接赋值
        switch (position.ToLower()) {
            // The position is lowercased here, so "SG" and "sg" pick the same background layout,
            // while the match above needs the exact case.
            case "c":
                SceneData.LayoutOperation = ((int)LayoutID.GameThree3V3Select_BG_C).ToString();
                break;
            case "pf":
                SceneData.LayoutOperation = ((int)LayoutID.GameThree3V3Select_BG_PF).ToString();
                break;
            case "sf":
                SceneData.LayoutOperation = ((int)LayoutID.GameThree3V3Select_BG_SF).ToString();
                break;
            case "sg":
                SceneData.LayoutOperation = ((int)LayoutID.GameThree3V3Select_BG_SG).ToString();
                break;
            case "pg":
                SceneData.LayoutOperation = ((int)LayoutID.GameThree3V3Select_BG_PG).ToString();
                break;
        }
    }

    /**选择对手
    */
    void SelectRandomThreePlayers()
    {
        // Opponents are added only when all three stored enemy ids are nonzero; with any of them
        // zero, awayHeroList stays as it was.
        if (UsersDataManager.enemyId1 != 0 &&
           UsersDataManager.enemyId2 != 0 &&
           UsersDataManager.enemyId3 != 0)
        {
            AddTrainingEnemyPlayers(UsersDataManager.enemyId1);
            AddTrainingEnemyPlayers(UsersDataManager.enemyId2);
            AddTrainingEnemyPlayers(UsersDataManager.enemyId3);
        }
    }

    void SetRodom(TrainFormationData formationData)     //对手整体通过编号
    {
        // Fills the opponent info from a formation: title, text, grade images and the
        // "DifficultyLevelInfo_DifLevel" key with dif appended, so dif 2 gives
        // "DifficultyLevelInfo_DifLevel2".
        if (formationData != null)
        {
            awayHeroList.Clear();
            TeamTitleLabel.text = formationData.title;
            TeamDescLabel.text = formationData.desc;
            SetGradeCount(formationData.dif);
            DifficultyLevelLabel.text = I2.Loc.LocalizationManager.GetTranslation(string.Format("DifficultyLevelInfo_DifLevel{0}", formationData.dif));
            ResetResetOpponentBtn(true);
            if (TeamInfoObj != null)
                TeamInfoObj.SetActive(true);
            
            // 3-on-3 takes the formation's first three players and 2-on-2 the first two, each with
            // the formation's name for that slot.
            if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
            {
                AddTrainingEnemyPlayers(formationData.player1,formationData.name1);
                AddTrainingEnemyPlayers(formationData.player2,formationData.name2);
                AddTrainingEnemyPlayers(formationData.player3, formationData.name3);
            }
            else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2)
            {
                AddTrainingEnemyPlayers(formationData.player1, formationData.name1);
                AddTrainingEnemyPlayers(formationData.player2, formationData.name2);
            }
         }
    }

    

    /**底部添加对手球员
    */
    void AddTrainingEnemyPlayers(int playerid,string name ="")  //传入playerId
    {
        // The counter goes up before use, so the first opponent added after load gets index 11.
        @add = @add + 1;
        CharacterData data = CharacterDataManager.instance.GetCharacterDataByID(playerid);
        // A new CharacterData is built so a custom name does not change the static character
        // entry.
        CharacterData tempData = new CharacterData();
        tempData.characterID = playerid;
        tempData.characterNick = data.characterNick;
        tempData.position = data.position;
        tempData.burstID = data.burstID;
        // An empty or missing name leaves characterName unset on the copy.
        if (!string.IsNullOrEmpty(name)) tempData.characterName = name;
        awayHeroList.Add(tempData);
        UpdateAwayHeroByPosition(tempData.position, tempData, @add);
    }
    /**排序函数
    */
    int SortFun(CharacterData data1, CharacterData data2)
    {
        // Sorts by level from high to low, then by character id from low to high: levels 5 and 3
        // put level 5 first, and equal levels put id 2 before id 7.
        if (data1.level.CompareTo(data2.level) != 0)
            return -data1.level.CompareTo(data2.level);
        else if (data1.characterID.CompareTo(data2.characterID) != 0)
            return data1.characterID.CompareTo(data2.characterID);
        else
            return 0;
    }

    void UpdateOftenUsePlayer()
    {
        List<CharacterData> ofenList = new List<CharacterData>();
        for (int i = 0; i < UsersDataManager.instance.oftenUseList.Count; i++)
        {
            int id = UsersDataManager.instance.oftenUseList[i];
            CharacterData data1 = UsersDataManager.instance.GetPlayerById(id);
            ofenList.Add(data1);
        }
    }

    //查询是否在team数据，
    public bool IfInMySelectPlayerList(int id)
    {
        // A negative id or an empty team is never a member; null entries are skipped.
        if (id < 0 || selectedHeroList.Count <= 0) return false;
        bool found = false;
        for (int i = 0; i < selectedHeroList.Count; i++)
        {
            if (selectedHeroList[i] != null && selectedHeroList[i].characterID == id)
            {
                found = true;
                break;
            }
        }
        return found;
    }

    /**取消英雄
    */
    public void OnShowCancelSelect(int id)
    {
        // During a guide only the controlled hero can be removed; any other id is ignored.
        if (CommonData.guideMode != GuideFightMode.None && id != controlPlayer) return;
        //从选中的数据移除
        CharacterData tempData = null;
        foreach (CharacterData temp in selectedHeroList)
        {
            if (temp.characterID == id)
            {
                tempData = temp;
                break;
            }
        }
        // The first entry with that id is removed, and a removed controlled hero clears
        // controlPlayer.
        selectedHeroList.Remove(tempData);
        
        if (controlPlayer == id) {
            controlPlayer = -1;
        }

        scrollarea_herolist.NotifyCell(0);
    }

    /// <summary>
    /// Tab strip for the position filters; tab 0 shows all heroes, 1 centers, 2 forwards and 3
    /// guards.
    /// </summary>
    public TabDatas tabs;
    int tabIndex = 0;

    public void OnClickFilterAll()
    {
        // When SetContents returns true the current list is kept and tabIndex is not changed.
        if (tabs.SetContents(0))
            return;
       
        // tabIndex is stored so UpdateTabSwipe can rebuild the same filter later.
        tabIndex = 0;
        UpdateHeroList();
    }

    public void OnClickFilterC()
    {
        if (tabs.SetContents(1))
            return;

        tabIndex = 1;
        UpdateHeroListByPosition("C", string.Empty);
    }

    public void OnClickFilterF()
    {
        if (tabs.SetContents(2))
            return;

        tabIndex = 2;
        // Forwards show both "PF" and "SF" players.
        UpdateHeroListByPosition("PF", "SF");
    }

    public void OnClickFilterG()
    {
        if (tabs.SetContents(3))
            return;

        tabIndex = 3;
        // Guards show both "PG" and "SG" players.
        UpdateHeroListByPosition("PG", "SG");
    }

    /// <summary>
    /// Hides all grade images, then shows the first count of them: count 3 with five images shows
    /// images 0 to 2, and count 0 or less shows none.
    /// </summary>
    public void SetGradeCount(int count)
    {
        for (int i = 0; i < GradeImgs.Length; i++)
        {
            if (GradeImgs[i] != null)
                GradeImgs[i].SetActive(false);
        }
        if (count <= 0)
        {
            return;
        }
        for (int i = 0; i < GradeImgs.Length; i++)
        {
            if (GradeImgs[i] != null)
                GradeImgs[i].SetActive(i < count);
        }
    }

    public void SetAllPlayersReady()
    {
        
    }

    /// <summary>
    /// Both sprites are loaded from the asset bundle on first use and kept afterwards.
    /// </summary>
    Sprite _unreadyImg;
    Sprite unreadyImg
    {
        get
        {
            if (_unreadyImg == null)
            {
                _unreadyImg = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/match/matchnum/readyText_00.png");
            }
            return _unreadyImg;
        }
    }

    Sprite _readyImg;
    Sprite readyImg
    {
        get
        {
            if (_readyImg == null)
            {
                _readyImg = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/match/matchnum/readyText_01.png");
            }
            return _readyImg;
        }
    }
    /// <summary>
    /// Needs a non-empty team, a team of the mode's size and at least that many opponents, checked
    /// in this order with a message for the first failure.
    /// </summary>
    bool IfGameReady()
    {
        int maxCount = 0;
        int selectedCount = selectedHeroList.Count;
        int awayCount = awayHeroList.Count;
        // Modes other than 1-on-1, 2-on-2 and 3-on-3 leave maxCount at 0, so only the empty-team
        // check applies.
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            maxCount = 1;
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
        {
            maxCount = 3;
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2)
        {
            maxCount = 2;
        }
        if (selectedCount == 0)
        {
            if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("ChooseTeamMemeber"), 0.5f, 1);
            return false;
        }
        // In 3-on-3 a team of two fails here with "TeamNotEnough" before opponents are checked.
        if (selectedCount < maxCount)
        {
            if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
            FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TeamNotEnough"), 0.5f, 1);
            return false;
        }
        if (awayCount < maxCount)
        {
            if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("ChooseOpponents"), 0.5f, 1);
            return false;
        }
        return true;
    }

    public void UpdateTabSwipe(bool isUpdate = true)
    {
        // Rebuilds the list for the current tab; isUpdate only matters on tab 0, the one list that
        // resets its scroll.
        switch (tabIndex)
        {
            case 0:
                UpdateHeroList(isUpdate);
                break;
            case 1:
                UpdateHeroListByPosition("C", string.Empty);
                break;
            case 2:
                UpdateHeroListByPosition("PF", "SF");
                break;
            case 3:
                UpdateHeroListByPosition("PG", "SG");
                break;
        }
    }

    void OnDisable(){
		// Hiding the screen drops the controlled hero, returns to tab 0 and forgets the shown
		// list.
		controlPlayer = -1;
        tabIndex = 0;
        tempPlayerList.Clear();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Unregisters the same four message names as Awake before the static handle is cleared.
        RemoveMessage(this, MessageList);
        instance = null;
    }

    /// <summary>
    /// Shared by the guide coroutines; Guide_SelectMyHome reads it before drawing an id, so it must
    /// already be assigned by Guide_SelectEnermy or Guide_SetDifferentIDWithMyself.
    /// </summary>
    System.Random random;

    public IEnumerator Guide_1V1SelectEnermy(string position)
    {
        // Picks one random opponent of the given position, then waits until the guide flag is set
        // and starts the match once.
        isReady = false;
        awayHeroList.Clear();
        //根据位置获得玩家
        List<CharacterData> cList = new List<CharacterData>();
        for (int i = 0; i < CharacterDataManager.characterList.Count; i++)
        {
            CharacterData temp = CharacterDataManager.characterList[i];
            if (temp.position == position)
            {
                cList.Add(temp);
            }
        }
        //得到位置数据
        int index = UnityEngine.Random.Range(0, cList.Count);
        
        // At least one character must have the position, as in OnSelectChallengePlayerByPosition.
        CharacterData sData = cList[index];
        awayHeroList.Add(sData);
        UpdateAwayHeroByPosition(sData.position, sData, 0);

        // The flag is cleared after the pick so only a later Guide_SetGuideReady call ends the
        // wait.
        guideIsReady = false;
        while(true)
        {
            yield return Yielders.EndOfFrame;
            if(guideIsReady)
            {
                OnStartGame();
                break;
            }
        }
    }

    void Guide_SetGuideReady()
    {
        // Wired to the start button in the guided 1-on-1, so a click ends the waiting loop there.
        guideIsReady = true;
        btnObj.SetActive(false);
        SingletonMono<AudioManager>.Instance.PlayClip("11SecensOpen");
    }
    public void Guide_Robot1V1StartGame()
    {
        // Shows the first team member's skin and makes the start button visible.
        btnObj.SetActive(false);
        UpdatePlayerSkin(selectedHeroList[0].characterID);
        startBtn.SetActive(true);
    }

    public void Guide_Robot1V1StartGame2()
    {
    }

    public void Guide_SelectHero(string position,CharacterData data,int index)
    {
    }

    public void Guide_SelectAwayHero(string position, CharacterData data,int index)
    {
    }

    public void Guide_RobotSelectHero()
    {
    }

    /// <summary>
    /// 选择我的队伍
    /// </summary>
    IEnumerator Guide_SelectMyHome()
    {
        yield return 0;
        // Each wait is 3 divided by a whole number from 3 to 5, because Next's upper bound is
        // excluded: 1, 0.75 or 0.6 seconds.
        float const_time = 3f;
        int random_yield_time = random.Next(3, 6);
        yield return new WaitForSeconds(const_time / random_yield_time);
        int index = 0;
        int heroID = Guide_SetDifferentIDWithMyself();

        CharacterData data = CharacterDataManager.instance.GetCharacterDataByID(heroID);
        // The robot hero is a copy of the static character entry and takes the first guide robot's
        // name, so the shared data keeps its own name.
        CharacterData tempData1 = new CharacterData();
        tempData1.characterID = data.characterID;
        tempData1.characterNick = data.characterNick;
        tempData1.position = data.position;
        tempData1.burstID = data.burstID;
        if (selectedHeroList.Count <= 3)
        {
            selectedHeroList.Add(tempData1);
        }

        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            index = 0;
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
        {
            index = 1;
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2)
        {
            index = 1;
        }
        tempData1.characterName = PublicGameData.guide_robots[0].name;
        Guide_SelectHero(tempData1.position, tempData1, 10);
        UpdateHeroList();
        Guide_SetSlotCanClick(data.characterID);

        random_yield_time = random.Next(3, 6);
        yield return new WaitForSeconds(const_time / random_yield_time);

        heroID = Guide_SetDifferentIDWithMyself();



        data = CharacterDataManager.instance.GetCharacterDataByID(heroID);
        CharacterData tempData2 = new CharacterData();
        tempData2.characterID = data.characterID;
        tempData2.characterNick = data.characterNick;
        tempData2.position = data.position;
        tempData2.burstID = data.burstID;
        if (selectedHeroList.Count <= 3)
        {
            selectedHeroList.Add(tempData2);
        }
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
        {
            index = 0;
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
        {
            index = 2;
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
        {
            index = 1;
        }
        tempData2.characterName = PublicGameData.guide_robots[1].name;
        Guide_SelectHero(tempData2.position, tempData2, 10);
        UpdateHeroList();
        Guide_SetSlotCanClick(data.characterID);
    }

    void Guide_SetSlotCanClick(int characterID)
    {
    }

    /// <summary>
    /// 随机选择对手的队伍
    /// </summary>
    IEnumerator Guide_SelectEnermy()  //呢称换成指定对手的
    {
        float const_time = 3f;
        // A new generator is created here, which also prepares the field for Guide_SelectMyHome.
        random = new System.Random();
        int random_yield_time = random.Next(3, 6);

        // With all three stored enemy ids set they are added one at a time with short random
        // pauses; otherwise a random formation at difficulty 1 is used with guide robot names 2 to
        // 4.
        if (UsersDataManager.enemyId1 != 0 &&
           UsersDataManager.enemyId2 != 0 &&
           UsersDataManager.enemyId3 != 0)
        {
            yield return new WaitForSeconds(const_time / random_yield_time);
            AddTrainingEnemyPlayers(UsersDataManager.enemyId1);

            random_yield_time = random.Next(3, 6);
            yield return new WaitForSeconds(const_time / random_yield_time);
            AddTrainingEnemyPlayers(UsersDataManager.enemyId2);

            random_yield_time = random.Next(3, 6);
            yield return new WaitForSeconds(const_time / random_yield_time);
            AddTrainingEnemyPlayers(UsersDataManager.enemyId3);
        }
        else
        {
            awayHeroList.Clear();

            PublicDataManager.DifficultyLevel = 1;
            List<TrainFormationData> formationDatas = TrainFormationManager.instance.GetRandomFormation();
            TrainFormationData formationData = formationDatas[0];
            Debug.LogFormat("{0} ------------ ",formationData);
            if (formationData != null)
                {
                   TeamTitleLabel.text = formationData.title;
                   random_yield_time = random.Next(3, 6);
                    yield return new WaitForSeconds(const_time / random_yield_time);
                    AddTrainingEnemyPlayers(formationData.player1, PublicGameData.guide_robots[2].name);

                    random_yield_time = random.Next(3, 6);
                    yield return new WaitForSeconds(const_time / random_yield_time);
                    AddTrainingEnemyPlayers(formationData.player2, PublicGameData.guide_robots[3].name);

                    random_yield_time = random.Next(3, 6);
                    yield return new WaitForSeconds(const_time / random_yield_time);
                    AddTrainingEnemyPlayers(formationData.player3, PublicGameData.guide_robots[4].name);
                 }
            }
        
        yield return 0;
        // The flag is cleared before polling so only a later click starts the match.
        guideIsReady = false;
        while(true)
        {
            yield return Yielders.EndOfFrame;
            if(guideIsReady)
            {
                OnStartGame();
                break;
            }
        }
        
    }

    int Guide_SetDifferentIDWithMyself()
    {
        Debug.Log("has random new ID.....");
        int id = 0;
        // The generator is seeded from Time.captureFramerate, so each call with the same value
        // draws the same sequence.
        random = new System.Random(UnityEngine.Time.captureFramerate);
        while(true)
        {
            // Next(1, Count) never returns 0, so the first character in the list is never chosen.
            id = random.Next(1,CharacterDataManager.characterList.Count);
            id = CharacterDataManager.characterList[id].characterID;
            CharacterData t = selectedHeroList.Find((CharacterData x) =>
            {
                return x.characterID == id;
            });
            //有的英雄我没有，我选他干嘛
            if (t == null && UsersDataManager.instance.playerList.Find(x => x.characterID == id) != null)
            {   
                break;
            }
        }
        return id;
    }

    public void Guide_HideReturnButton()
    {
        facade.SendMessageCommand("TopMain_HideButton", null);
    }

    public void Guide_HideSelectTab()
    {
        // Hides the three position tabs, leaving only the "all" tab.
        tabs.obj_tab[1].tab.gameObject.SetActive(false);
        tabs.obj_tab[2].tab.gameObject.SetActive(false);
        tabs.obj_tab[3].tab.gameObject.SetActive(false);

    }

    public void Guide_UI1V1SingleChange()
    {
        // The start button stops taking input and both images get the grey material.
        startBtn.GetComponent<Button>().interactable = false;
        if (startImg2 != null)
        {
            startImg2.sprite = unreadyImg;
            startImg2.material = UsersDataManager.instance.WhiteBlackMaterial;
        }
        if(startImg1 != null)
            startImg1.material = UsersDataManager.instance.WhiteBlackMaterial;
    }

    public void Guide_CanNotCancel()
    {
    }

    public void Guide_startBtn_inactive()
    {
        startBtn.SetActive(false);
    }

    public void Guide_BtnObj_active()
    {
        btnObj.SetActive(true);
    }

    public void Guide_SetTitleName()
    {
        facade.SendMessageCommand("TopMain_SetScenceName", "3V3多人对战");
    }

    public void Guide_setSecondPlayer()
    {
    }

    public void Guide_setThirdPlayer()
    {
        
    }

    public void Guide_SelectFirstCharacter()
    {

    }

    public void Guide_Set3V3CharacterContrllo()
    {

    }

    void Guide_3V3Start()
    {
        
    }

    public void Guide_UpdateHeroList()
    {
        UpdateHeroList();
    }

    public void Guide_POP3v3()
    {
    }
   
     #region 故事模式人物选择
    public void Story_SetPlayerControl(string playID)
    {
        // The argument is a skin id as text; int.Parse throws FormatException on non-numeric text,
        // and the controlled hero becomes that skin's owner.
        controlPlayer = CharacterDataManager.instance.GetSkinDataByID(int.Parse(playID)).playerID;
    }

    public int Story_AddMyTeam(string _skinID)
    {
        // Adds the skin to story_myteam and its character to selectedHeroList, then returns the
        // character id.
        SkinData sd = CharacterDataManager.instance.GetSkinDataByID(int.Parse(_skinID));
        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(sd.playerID);
        story_myteam.Add(sd);
        selectedHeroList.Add(cd);
        scrollarea_herolist.NotifyCell(0);
        Story_UpdateSelectedHeroByPosition(cd.position, sd);
        return sd.playerID;
    }

    public void Story_AddAITeam(string _skinID)
    {
        SkinData sd = CharacterDataManager.instance.GetSkinDataByID(int.Parse(_skinID));
        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(sd.playerID);
        Story_UpdateSelectedEnemyHeroByPosition(cd.position, sd);
        // The opponent's name is written into the shared skin entry before it joins story_aiteam.
        sd.skinName = cd.characterName;
        story_aiteam.Add(sd);
    }

    public void Story_UpdateSelectedHeroByPosition(string position, SkinData data)
    {
      
    }

    public void Story_UpdateSelectedEnemyHeroByPosition(string position, SkinData data)
    {

    }

    private void Story_GoIntoStory(int id)
    {
    }

    private void Story_AutoAddTeam()
    {
        // The user's own team is filled automatically only on an unpassed stage; the enemy team
        // always is.
        if (!wcontext.m_StoryStage.IsPass)
            Story_AutoAddMyTeam();
        Story_AutoAddEnemyTeam();
    }

    private void Story_AutoAddMyTeam()
    {
        for (int i = 0; i < wcontext.m_StoryStage.self_team.playerID.Count; i++)
        {
            if (i == 0)
            {
                // The first skin sets the controlled hero only when the stage lists exactly the
                // mode's team size: one for 1-on-1, two for 2-on-2, otherwise three.
                if (wcontext.m_StoryStage.self_team.playerID.Count == (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1? 1:
                    FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2? 2: 3))
                {
                    controlPlayer = CharacterDataManager.instance.GetSkinDataByID(wcontext.m_StoryStage.self_team.playerID[i]).playerID;
                }
            }
            Story_AddMyTeam(wcontext.m_StoryStage.self_team.playerID[i].ToString());
        }
    }

    private void Story_AutoAddEnemyTeam()
    {
        // Each enemy skin id is passed as text to Story_AddAITeam.
        for (int i = 0; i < wcontext.m_StoryStage.enermy_team.playerID.Count; i++)
        {
            Story_AddAITeam(wcontext.m_StoryStage.enermy_team.playerID[i].ToString());
        }
    }
	#endregion
    #region 消息监听
    
    private List<string> MessageList
    {
        get
        {
            // A new list is built on each read, so Awake and OnDestroy each pass their own copy of
            // the same four names.
            return new List<string>()
            {
                "Computer_SelectFightingHero",
                "Computer_OnChangedPlayerSkin",
                "Computer_MarkedPlayer",
                "Computer_OnGetPlayerNameInfo"
            };
        }
    }

    void Awake()
    {
        // Any earlier registration of these names is removed before registering again.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }

    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        string name = message.Name;
        object body = message.Body;
        // The message name and body go unchanged to the Lua "OnMessage" function after the base
        // handler.
        luaTarget.InvokeLuaMethod("OnMessage", name, body);
    }

    #endregion
    private void SetMarkPlayer(bool set, int playerId)
    {
        // Sends the mark or unmark for playerId; on reply the marked state is parsed, the current
        // tab is rebuilt without jumping to the top, and the list scrolls to that player.
        HttpModule.instance.MarkPlayer(UsersDataManager.instance.playUserData.sid, playerId,null, (string content) =>
           {
               UsersDataManager.instance.ParseMarkPlayerInfo(content, set);
               UpdateTabSwipe(false);

              
               // The scroll position is 1 minus the player's share of the list: a value of 5 from
               // GetHeroIndexInCharacterList with 20 players gives 0.25, so the scroll is set to
               // 0.75, where 1 is the top.
               float temp = Utile.GetHeroIndexInCharacterList(tempPlayerList, playerId)/(float)tempPlayerList.Count;
               Debug.Log("=========  " + (1-temp));
               scrollarea_herolist.ScrollRect.verticalNormalizedPosition = 1-temp;


           },null,null);
    }
}
