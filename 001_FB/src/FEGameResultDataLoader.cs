/*
 * Gathers end-of-match results for the result screen and reports them to the server. GetResultData
 * drives it: in multiplayer modes the server's battle-end JSON fills Herolist and the team scores
 * through callbacks, while in single-player modes Herolist is built from FBLobby2Game's
 * per-character results. Either path then splits heroes into own and enemy lists by m_MyteamID,
 * grades each hero, picks an MVP and flags machine-controlled heroes. Outside single-player story
 * matches it then calls AddExp, whose server reply fills the reward, experience and currency
 * fields. Story matches instead upload the first hero's stats and hand the reply to Lua.
 * DataIsReady is raised at the end of each non-story path; in the local path this happens before
 * AddExp's request is made.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using enum_StoryGameMode = FBLobby2Game.StoryGameMode;

public class FEGameResultDataLoader
{
    public Dictionary<int, int> myHeroIDDictionary;//记录进游戏前玩家使用的英雄Lv,从服务器返回结果后会检查是否升级
    /// <summary>
    /// Pairs with myHeroIDDictionary: it uses the same model keys and holds the hero's exp before
    /// the match, or 0 when the lookup failed.
    /// </summary>
    public Dictionary<int, int> myHeroExpDictionary;

    /// <summary>
    /// Scores from the local user's point of view: in multiplayer homeScore is the score of the
    /// team holding the user's uid, in single-player both are copied from FBLobby2Game's home and
    /// away scores.
    /// </summary>
    public int homeScore;
    public int awayScore;
    /// <summary>
    /// twoPoint through loose are filled only in GetResultStoryData, from Herolist[0], and ToString
    /// prints them.
    /// </summary>
    public int twoPoint;
    public int threePoint;
    public int rebound;
    public int block;
    public int steal;
    public int assists;
    public int loose;
    /// <summary>
    /// The rank values are set only when the battle-end detail carries a rankStar object; otherwise
    /// they keep their earlier values.
    /// </summary>
    public int rankWin;
    public int rankStayWin;
    public int rankMaxScore;
    /// <summary>
    /// The local user's team as found in the server result list; AllotHeroList compares every
    /// hero's team against it.
    /// </summary>
    public int m_MyteamID;

    #region 结果页相关configData 数据结构
    /// <summary>
    /// Stays null until InitLevelUpDataList creates it.
    /// </summary>
    [HideInInspector]
    public List<ResultLevelUpData> levelUpDataList;
    /// <summary>
    /// userAddExp, addCoin and the double flags are written by OnSuccessBattleEnd only when their
    /// keys appear in the reply, so a missing key leaves the previous value.
    /// </summary>
    [HideInInspector]
    public int userAddExp;
    [HideInInspector]
    public int addCoin;
    [HideInInspector]
    public int isDoubleCoin;
    [HideInInspector]
    public int isDoubleExp;
    [HideInInspector]
    public bool doubleActivityOpenFlag;//双倍活动开始标记
    [HideInInspector]
    public bool canBack;
    /// <summary>
    /// Loaded from upper_limit_coin, while expTotal below is loaded from upper_limit_exp.
    /// </summary>
    [HideInInspector]
    public int coinTotal;
    [HideInInspector]
    public int expTotal;
    /// <summary>
    /// trophy_small fills trophyNormalNum and trophy_big fills trophyHeighNum.
    /// </summary>
    [HideInInspector]
    public int trophyNormalNum;
    [HideInInspector]
    public int trophyHeighNum;
    #endregion

    /// <summary>
    /// Every participant of the match. In the local path index 0 is the main character; in
    /// multiplayer the list is sorted by team before it is used.
    /// </summary>
    public List<GameResultHeroSlot.GameResultHeroSlotData> Herolist = new List<GameResultHeroSlot.GameResultHeroSlotData>();
    /// <summary>
    /// Own-team and enemy partitions of Herolist, built by AllotHeroList from each hero's team and
    /// m_MyteamID.
    /// </summary>
    public List<GameResultHeroSlot.GameResultHeroSlotData> MyHerolist = new List<GameResultHeroSlot.GameResultHeroSlotData>();
    public List<GameResultHeroSlot.GameResultHeroSlotData> EnemyHerolist = new List<GameResultHeroSlot.GameResultHeroSlotData>();
    private bool _dataIsReady;

    /// <summary>
    /// charID of the MVP, sent with AddExp's BattleEnd request.
    /// </summary>
    public int m_MVP_CharacterID;
    /// <summary>
    /// Set by SetResultMVPData to the matching Herolist entry. AddExp reads its uid, so it must be
    /// set before AddExp runs.
    /// </summary>
    public GameResultHeroSlot.GameResultHeroSlotData M_MVP_Hero;

    public List<RewardData> gameResultRewardList = new List<RewardData>();
    public List<int> starIndexList = new List<int>();
    [HideInInspector]
    public List<RewardData> resultRewardList = new List<RewardData>();
    [HideInInspector]
    public List<int> playerAddExpList = new List<int>();

	string fakeInfo = "[{\"detail\":{\"guid\":\"26a46800f6b2e077c6536cv1076f0v2a\",\"result_list\":" +
		"[{\"assist\":0,\"block\":0,\"charid\":2,\"doublepoint\":2,\"model\":5,\"rebound\":0,\"score\":7,\"steal\":1,\"team\":0,\"threepoints\":1,\"temp_uid\":" + UsersDataManager.instance.playUserData.uid + ",\"loose\":1,\"level\":2,\"nickname\":\"QAZ\",\"attack_evaluation_score\":0.04,\"assort_evaluation_score\":4,\"guard_evaluation_score\":6},"
		+ "{\"assist\":0,\"block\":0,\"charid\":2,\"doublepoint\":2,\"model\":5,\"rebound\":0,\"score\":7,\"steal\":1,\"team\":0,\"threepoints\":1,\"temp_uid\":100010148,\"loose\":1,\"level\":2,\"nickname\":\"QAZ\",\"attack_evaluation_score\":0.04,\"assort_evaluation_score\":4,\"guard_evaluation_score\":6},"
		+ "{\"assist\":0,\"block\":0,\"charid\":2,\"doublepoint\":2,\"model\":5,\"rebound\":0,\"score\":7,\"steal\":1,\"team\":0,\"threepoints\":1,\"temp_uid\":100010148,\"loose\":1,\"level\":2,\"nickname\":\"QAZ\",\"attack_evaluation_score\":0.04,\"assort_evaluation_score\":4,\"guard_evaluation_score\":6},"
		+ "{\"assist\":0,\"block\":0,\"charid\":2,\"doublepoint\":2,\"model\":5,\"rebound\":0,\"score\":7,\"steal\":1,\"team\":1,\"threepoints\":1,\"temp_uid\":100010148,\"loose\":1,\"level\":2,\"nickname\":\"QAZ\",\"attack_evaluation_score\":0.04,\"assort_evaluation_score\":4,\"guard_evaluation_score\":6},"
		+ "{\"assist\":0,\"block\":0,\"charid\":2,\"doublepoint\":2,\"model\":5,\"rebound\":0,\"score\":7,\"steal\":1,\"team\":1,\"threepoints\":1,\"temp_uid\":100010148,\"loose\":1,\"level\":2,\"nickname\":\"QAZ\",\"attack_evaluation_score\":0.04,\"assort_evaluation_score\":4,\"guard_evaluation_score\":6},"
		+ "{\"assist\":0,\"block\":0,\"charid\":2,\"doublepoint\":2,\"model\":5,\"rebound\":0,\"score\":7,\"steal\":1,\"team\":1,\"threepoints\":1,\"temp_uid\":100010148,\"loose\":1,\"level\":2,\"nickname\":\"QAZ\",\"attack_evaluation_score\":0.04,\"assort_evaluation_score\":4,\"guard_evaluation_score\":6}"
		+ "],\"team0_score\":11,\"team1_score\":15}}]";

    #region 获取游戏结果信息
    /// <summary>
    /// Set to true by the local non-story path, by BattleAfter and by GetStoryDataAfter; no code
    /// here sets it back to false.
    /// </summary>
    public bool DataIsReady
    {
        get
        {
            return _dataIsReady;
        }
        set
        {
            _dataIsReady = value;
        }
    }

	/// <summary>
	/// 打游戏结束前保存英雄Id
	/// </summary>
	public void SaveHeroDataBeforGetResultData()
	{
		// Both dictionaries are recreated on every call, so only the latest pre-match snapshot is
		// kept.
		myHeroIDDictionary = new Dictionary<int, int>();
		myHeroExpDictionary = new Dictionary<int, int>();
		for (int i = 0, loopTo = FBLobby2Game.Instance.characters.Count; i < loopTo; i++)
		{
			var curHero = FBLobby2Game.Instance.characters[i];
			// Only characters owned by the local user are recorded, and they are keyed by model.
			if (curHero.uid == UsersDataManager.instance.playUserData.uid)
			{
				// Find returns null when no skin uses this model, which leaves playerId at 0.
				var skinData = CharacterDataManager.skinList.Find(one => one.model == (int)curHero.model);
				int playerId = 0;
				if (skinData != null)
				{
					playerId = skinData.playerID;
				}
				// If the player lookup fails, for example when a null result is dereferenced for
				// level, the catch logs the error and records level 1 and exp 0 for that model.
				try
				{
					myHeroIDDictionary.AddOrReplace((int)curHero.model, UsersDataManager.instance.GetPlayerById(playerId).level);
					myHeroExpDictionary.AddOrReplace((int)curHero.model, UsersDataManager.instance.GetPlayerById(playerId).exp);
				}
				catch (Exception ex)
				{
					Debug.Log(ex.Message);
					myHeroIDDictionary.AddOrReplace((int)curHero.model, 1);
					myHeroExpDictionary.AddOrReplace((int)curHero.model, 0);
				}
			}
		}
	}

    /// <summary>
    /// The order matters: in single-player modes GetResultFromLocal fills Herolist and the scores
    /// before GetResultStoryData reads them. Each step checks the game mode itself, so only the
    /// steps that match the mode do any work.
    /// </summary>
    public void GetResultData()
    {
        MatchManager.SetIsActived(true);

        UpdateUserStatus();
        GetResultFromServer();
        GetResultFromLocal();
        GetResultStoryData();
    }

    private void UpdateUserStatus()
    {
        HttpModule.instance.GameEndSetTeamMember(FBLobby2Game.Instance.networkKey);
    }

    private void GetResultFromServer()
    {
        // Only the four multiplayer modes query the server. ParseBattleEndInfo and BattleAfter are
        // passed to HttpModule as callbacks, and BattleAfter relies on the Herolist and scores
        // that the parse fills.
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_2ON2
			|| FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0
			|| FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI4)
        {
            HttpModule.instance.GetBattleEndInfo(UsersDataManager.instance.playUserData.sid, FBLobby2Game.Instance.networkKey, null, ParseBattleEndInfo, BattleAfter);
        }
    }

    private void GetResultFromLocal()
    {
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2
                   || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)//单机模式
        {
            homeScore = (int)FBLobby2Game.Instance.homeScore;
            awayScore = (int)FBLobby2Game.Instance.awayScore;

			GetLocalXMLData();

            // This order is required: grades must exist before SetResultMVPData compares them, and
            // M_MVP_Hero must be set before AddExp reads its uid.
            AllotHeroList();
            SetResultGradeData();
            SetResultMVPData();
            SetHeroMachine();

            // In story matches this step triggers neither DataIsReady nor AddExp;
            // GetResultStoryData uploads the result instead.
            if (CommonData.storyGameMode == enum_StoryGameMode.None)
            {
                DataIsReady = true;

                AddExp();
            }

        }
    }

    private void GetResultStoryData()
    {
        if (CommonData.storyGameMode != enum_StoryGameMode.None)
        {
            // A tie counts as a win here, whereas GetGameResult reports a win only when homeScore
            // is strictly greater.
            bool isWin = (homeScore >= awayScore);
            if (CommonData.storyGameMode != enum_StoryGameMode.None)
            {
                // Only Herolist[0] is reported, so nothing is uploaded when the list is empty.
                if (Herolist.Count > 0)
                {
                    int scoreDiff = Mathf.Abs(homeScore - awayScore);

                    twoPoint = Herolist[0].score;
                    threePoint = Herolist[0].three_score;
                    rebound = Herolist[0].rebound;
                    block = Herolist[0].block;
                    steal = Herolist[0].steal;
                    assists = Herolist[0].assists;
                    loose = Herolist[0].loose;

                    // The sort is ascending, so the rank sent is Herolist[0]'s position counted
                    // from the lowest total. Totals 10, 4 and 7 sort to 4, 7, 10; a first hero
                    // with 10 gets FindIndex 2, plus 1, which is rank 3. Equal totals give the
                    // first matching position.
                    List<int> dataList = Herolist.ConvertAll(p => p.total_score);
                    dataList.Sort();

                    // 上传数据
                    HttpModule.instance.SetStoryResult(UsersDataManager.instance.playUserData.sid, CommonData.storySection, CommonData.storyID, isWin ? 1 : 0, homeScore, scoreDiff, Herolist[0].total_score,
                        Herolist[0].score, Herolist[0].three_score, Herolist[0].rebound, Herolist[0].block, Herolist[0].steal, Herolist[0].assists, Herolist[0].loose, Herolist[0].dunk,
                        awayScore, dataList.FindIndex(p => p == Herolist[0].total_score) + 1, CharacterDataManager.instance.GetPlayerIdByModelId(Herolist[0].charID), null, SuccessGetStoryResult);
                }
            }
        }
    }

    private void SuccessGetStoryResult(string storyInfo)
    {
        // Passes the server's story reply and this loader to the Lua handler
        // StoryGlobal.OnReceiveStoryResult.
        LuaScriptMgr.Instance.CallLuaFunction("StoryGlobal.OnReceiveStoryResult", storyInfo, this);
    }
	#endregion
    #region 获取游戏结果数据
    /// <summary>
    /// Builds Herolist by pairing FBLobby2Game.characters and playerResults at the same index, so
    /// playerResults needs at least as many entries as characters. An empty characters list makes
    /// the Herolist[0] reads at the end throw.
    /// </summary>
    private void GetLocalXMLData()
    {
        Herolist.Clear();
        GameResultHeroSlot.GameResultHeroSlotData hero = null;
        for (int i = 0; i < FBLobby2Game.Instance.characters.Count; i++)
        {
            hero = new GameResultHeroSlot.GameResultHeroSlotData();
            hero.uid = (int)FBLobby2Game.Instance.characters[i].uid;
            hero.charID = (int)FBLobby2Game.Instance.characters[i].model;
            hero.playerName = FBLobby2Game.Instance.characters[i].nickName;
            hero.score = (int)FBLobby2Game.Instance.playerResults[i].points;
            hero.three_score = (int)FBLobby2Game.Instance.playerResults[i].threepoints;
            // points and threepoints are treated as counts of made shots: 4 two-pointers and 2
            // three-pointers give 4*2 + 2*3 = 14.
            hero.total_score = hero.score * 2 + hero.three_score * 3;
            hero.rebound = (int)FBLobby2Game.Instance.playerResults[i].rebound;
            hero.assists = (int)FBLobby2Game.Instance.playerResults[i].assist;
            hero.twoPointTry = (int)FBLobby2Game.Instance.playerResults[i].pointstry;
            hero.threePointTry = (int)FBLobby2Game.Instance.playerResults[i].threepointstry;
            hero.steal = (int)FBLobby2Game.Instance.playerResults[i].steal;
            hero.block = (int)FBLobby2Game.Instance.playerResults[i].block;
            hero.team = (int)FBLobby2Game.Instance.playerResults[i].team;
            hero.loose = (int)FBLobby2Game.Instance.playerResults[i].loose;
            hero.dunk = (int)FBLobby2Game.Instance.playerResults[i].dunk;
            // Only the first half of the characters gets a level. With 6 characters, indices 0, 1
            // and 2 map to battlePlayer1, 2 and 3; the others, and any failed lookup, keep the
            // default level.
            if (i < FBLobby2Game.Instance.characters.Count / 2)
            {
                int id = i == 0 ? PublicDataManager.instance.battlePlayer1 : (i == 1 ? PublicDataManager.instance.battlePlayer2 : PublicDataManager.instance.battlePlayer3);
                var data = UsersDataManager.instance.GetPlayerById(id);
                if (data != null)
                {
                    hero.level = data.level;
                }
            }
            Herolist.Add(hero);
        }
        //注意，这里约定第1个，索引为0的，为主角色
        PublicDataManager.instance.score = Herolist[0].score;
        PublicDataManager.instance.three_score = Herolist[0].three_score;
        PublicDataManager.instance.total_score = Herolist[0].total_score;
        PublicDataManager.instance.rebound = Herolist[0].rebound;
        PublicDataManager.instance.assists = Herolist[0].assists;
        PublicDataManager.instance.steal = Herolist[0].steal;
        PublicDataManager.instance.block = Herolist[0].block;
        PublicDataManager.instance.dribble = Herolist[0].dribble;
        PublicDataManager.instance.dunk = Herolist[0].dunk;
    }

    /// <summary>
    /// Expects a JSON array whose first element holds a detail object with result_list,
    /// team0_score, team1_score and an optional rankStar object.
    /// </summary>
    private void ParseBattleEndInfo(string info)
    {
        Herolist.Clear();
		Debug.Log(info);
        string skilllist = string.Empty;
        GameResultHeroSlot.GameResultHeroSlotData hero = null;
        LitJson.JsonData json = LitJson.JsonMapper.ToObject(info);

        //获得detail
        LitJson.JsonData detail = json[0]["detail"];

        //获得guild
        string guild = CommonFunc.ParseStringFromJsonData(detail, "detail");

        //获得result_list
        LitJson.JsonData resultlist = detail["result_list"];

        //获得team0分数
        int team0score = CommonFunc.ParseIntFromString(detail, "team0_score");

        //获得team1分数
        int team1score = CommonFunc.ParseIntFromString(detail, "team1_score");

		if (CommonFunc.CheckJsonDataHasKey(detail, "rankStar"))
		{
			LitJson.JsonData rankStar = detail ["rankStar"];
			rankWin = CommonFunc.ParseIntFromString(rankStar, "win");
			rankStayWin = CommonFunc.ParseIntFromString(rankStar, "stay_win");
			rankMaxScore = CommonFunc.ParseIntFromString(rankStar, "max_score");
		}

        // The field mapping differs from the local path: the server's score becomes total_score,
        // doublepoint becomes score, and model becomes charID.
        for (int j = 0; j < resultlist.Count; j++)
        {
            hero = new GameResultHeroSlot.GameResultHeroSlotData();
            //临时users_id
            hero.uid = CommonFunc.ParseIntFromString(resultlist[j], "temp_uid");
            //team
            hero.team = CommonFunc.ParseIntFromString(resultlist[j], "team");
            //charID
            int charid = CommonFunc.ParseIntFromString(resultlist[j], "charid");
            hero.playerName = CommonFunc.ParseStringFromJsonData(resultlist[j], "nickname");
            //pid
            hero.charID = CommonFunc.ParseIntFromString(resultlist[j], "model");
            //score
            hero.total_score = CommonFunc.ParseIntFromString(resultlist[j], "score"); 
            //doublepoint
            hero.score = CommonFunc.ParseIntFromString(resultlist[j], "doublepoint");
            //threepoint
            hero.three_score = CommonFunc.ParseIntFromString(resultlist[j], "threepoints");
            //assist
            hero.assists = CommonFunc.ParseIntFromString(resultlist[j], "assist");
            //block
            hero.block = CommonFunc.ParseIntFromString(resultlist[j], "block");
            //rebound
            hero.rebound = CommonFunc.ParseIntFromString(resultlist[j], "rebound");
            //steal
			hero.steal = CommonFunc.ParseIntFromString(resultlist [j], "steal");
			//loose
			hero.loose = CommonFunc.ParseIntFromString(resultlist [j], "loose");
            //level
            hero.level = CommonFunc.ParseIntFromString(resultlist[j], "level");

			//KPI attack_evaluation_score
			hero.attack_evaluation_score = CommonFunc.ParseFloatFromString(resultlist[j], "attack_evaluation_score");

			//KPI assort_evaluation_score
			hero.assort_evaluation_score = CommonFunc.ParseFloatFromString(resultlist[j], "assort_evaluation_score");
            
			//KPI guard_evaluation_score
			hero.guard_evaluation_score = CommonFunc.ParseFloatFromString(resultlist[j], "guard_evaluation_score");

            // A hero is marked isControl when its name field is non-empty and does not contain
            // name_; a missing or empty name gives false.
            skilllist = CommonFunc.ParseStringFromJsonData(resultlist[j], "name");
            if (!string.IsNullOrEmpty(skilllist) && !skilllist.Contains("name_"))
            {
                hero.isControl = true;
            }
            else
            {
                hero.isControl = false;
            }
            Herolist.Add(hero);
        }
        //获取当前玩家及队伍team0 team1分数
        for (int n = 0; n < Herolist.Count; n++)
        {
            // Home and away come from the user's team. With the user on team 1, team0_score 18 and
            // team1_score 20 give homeScore 20 and awayScore 18. If no entry carries the user's
            // uid, the team and the scores keep their earlier values.
            if (Herolist[n].uid == UsersDataManager.instance.playUserData.uid)
            {
                m_MyteamID = Herolist[n].team;
                if (Herolist[n].team == 0)
                {
                    homeScore = team0score;
                    awayScore = team1score;
                }
                else
                {
                    homeScore = team1score;
                    awayScore = team0score;
                }
            }
        }
    }

    /// <summary>
    /// 网络游戏后服务器更新玩家信息
    /// </summary>
    private void BattleAfter()
    {
        // SetMultyBattleData, which ends by calling AddExp, runs before DataIsReady is raised.
        SetMultyBattleData();
        DataIsReady = true;
    }

    private void AddExp()
    {
        GameResultHeroSlot.Tutorial_ResultData dayGuideResult = new GameResultHeroSlot.Tutorial_ResultData();
        dayGuideResult.plays = new List<string>();
        // With current_group 30 the BattleEnd request also receives Herolist; otherwise the
        // arguments are the same without it. The MVP flag is 1 when M_MVP_Hero belongs to the
        // local user, and the story flag is 1 when the mode is anything other than
        // StoryGameMode.None.
        if (EventCenterManager.current_group == 30)
        {
            HttpModule.instance.BattleEnd(GetGameResult(), GetGameMode(), m_MVP_CharacterID,
                M_MVP_Hero.uid == UsersDataManager.instance.playUserData.uid ? 1 : 0, GetGameTrainMode(),
                GetGameTrainTime(), CommonData.storyGameMode == enum_StoryGameMode.None ? 0 : 1, EventCenterManager.current_group, OnSuccessBattleEnd,Herolist);
        }else{
            HttpModule.instance.BattleEnd(GetGameResult(), GetGameMode(), m_MVP_CharacterID,
			    M_MVP_Hero.uid == UsersDataManager.instance.playUserData.uid ? 1 : 0, GetGameTrainMode(),
				GetGameTrainTime(), CommonData.storyGameMode == enum_StoryGameMode.None ? 0 : 1, EventCenterManager.current_group, OnSuccessBattleEnd);
        }
        if (PublicGameData.teamId == 0)
        {
            HttpModule.instance.ResetMatchStatus(1);
        }
    }

    private void OnSuccessBattleEnd(string text)
    {
        int playerAddExp1 = 0;
        int playerAddExp2 = 0;
        // Both lists are cleared first, so they hold only this reply. Every scalar below is
        // written only when its key is present and otherwise keeps its previous value.
        resultRewardList.Clear();
        playerAddExpList.Clear();
        LitJson.JsonData json = LitJson.JsonMapper.ToObject(text);
        LitJson.JsonData info = json[0]["detail"];
        if (CommonFunc.CheckJsonDataHasKey(info, "level"))
            UsersDataManager.instance.playUserData.level = CommonFunc.ParseIntFromString(info, "level");
        if (CommonFunc.CheckJsonDataHasKey(info, "exp"))
            UsersDataManager.instance.playUserData.exp = CommonFunc.ParseIntFromString(info, "exp");
        if (CommonFunc.CheckJsonDataHasKey(info, "mvp"))
            UsersDataManager.instance.playUserData.mvp = CommonFunc.ParseIntFromString(info, "mvp");
        if (CommonFunc.CheckJsonDataHasKey(info, "credit"))
            UsersDataManager.instance.playUserData.credit = CommonFunc.ParseIntFromString(info, "credit");
        if (CommonFunc.CheckJsonDataHasKey(info, "user_add_exp"))
            userAddExp = CommonFunc.ParseIntFromString(info, "user_add_exp");
        // Present keys are appended in order, so when only player_add_exp1 and player_add_exp3 are
        // present the list is [exp1, exp3] and the positions shift.
        if (CommonFunc.CheckJsonDataHasKey(info, "player_add_exp1"))
            playerAddExpList.Add(CommonFunc.ParseIntFromString(info, "player_add_exp1"));
        if (CommonFunc.CheckJsonDataHasKey(info, "player_add_exp2"))
            playerAddExpList.Add(CommonFunc.ParseIntFromString(info, "player_add_exp2"));
        if (CommonFunc.CheckJsonDataHasKey(info, "player_add_exp3"))
            playerAddExpList.Add(CommonFunc.ParseIntFromString(info, "player_add_exp3"));
        if (CommonFunc.CheckJsonDataHasKey(info, "upper_limit_exp"))
            expTotal = CommonFunc.ParseIntFromString(info, "upper_limit_exp");
        if (CommonFunc.CheckJsonDataHasKey(info, "upper_limit_coin"))
            coinTotal = CommonFunc.ParseIntFromString(info, "upper_limit_coin");
        if (CommonFunc.CheckJsonDataHasKey(info, "trophy_big"))
            trophyHeighNum = CommonFunc.ParseIntFromString(info, "trophy_big");
        if (CommonFunc.CheckJsonDataHasKey(info, "trophy_small"))
            trophyNormalNum = CommonFunc.ParseIntFromString(info, "trophy_small");
        // 遗留数据
        if (CommonFunc.CheckJsonDataHasKey(info, "add_coin"))
        {
            // The coin reward is added only when add_coin is positive, and it comes first in
            // resultRewardList, ahead of the fragment rewards and the server's rewards list.
            addCoin = CommonFunc.ParseIntFromString(info, "add_coin");
            if (addCoin > 0)
            {
                resultRewardList.Add(new RewardData() { @param = 0, RewardKey = 0, RewardType = REWARDTYPE.COIN, RewardValue = addCoin });
            }
        }
        if (CommonFunc.CheckJsonDataHasKey(info, "token_money"))
            UsersDataManager.instance.playUserData.gamecoin = CommonFunc.ParseIntFromString(info, "token_money");

        if (CommonFunc.CheckJsonDataHasKey(info, "double_coin"))
            isDoubleCoin = CommonFunc.ParseIntFromString(info, "double_coin");
        if (CommonFunc.CheckJsonDataHasKey(info, "double_exp"))
            isDoubleExp = CommonFunc.ParseIntFromString(info, "double_exp");

        //全局配置数据
        if (CommonFunc.CheckJsonDataHasKey(info, "nowdt"))
            UsersDataManager.now_dt = CommonFunc.ParseLongFromString(info, "nowdt");
        // These write static fields on UsersDataManager, so they change those values for every
        // reader, not only for this loader.
        if (CommonFunc.CheckJsonDataHasKey(info, "double_coin_count"))
            UsersDataManager.double_coint_count = CommonFunc.ParseIntFromString(info, "double_coin_count");
        if (CommonFunc.CheckJsonDataHasKey(info, "double_coin_dt"))
            UsersDataManager.double_coint_dt = CommonFunc.ParseLongFromString(info, "double_coin_dt");
        if (CommonFunc.CheckJsonDataHasKey(info, "double_exp_count"))
            UsersDataManager.double_exp_count = CommonFunc.ParseIntFromString(info, "double_exp_count");
        if (CommonFunc.CheckJsonDataHasKey(info, "double_exp_dt"))
            UsersDataManager.double_exp_dt = CommonFunc.ParseLongFromString(info, "double_exp_dt");

        //返回双方玩家信息
        if (CommonFunc.CheckJsonDataHasKey(info, "player_list"))
        {
            LitJson.JsonData items = info["player_list"];
            UsersDataManager.instance.GetResultPlayData(items);
        }

        //通用奖励
        if (CommonFunc.CheckJsonDataHasKey(info, "add_player_frag"))
        {
            // Fragment rewards are added as ITEM rewards with keys 450 and 550, and only when
            // their counts are positive.
            playerAddExp1 = CommonFunc.ParseIntFromString(info, "add_player_frag");
            if (playerAddExp1 > 0)
            {
                resultRewardList.Add(new RewardData(REWARDTYPE.ITEM, 450, 0, playerAddExp1));
            }
        }
        if (CommonFunc.CheckJsonDataHasKey(info, "add_skin_frag"))
        {
            playerAddExp2 = CommonFunc.ParseIntFromString(info, "add_skin_frag");
            if (playerAddExp2 > 0)
            {
                resultRewardList.Add(new RewardData(REWARDTYPE.ITEM, 550, 0, playerAddExp2));
            }
        }

        if (CommonFunc.CheckJsonDataHasKey(info, "double_activity"))
        {
            // Only the value 1 turns the flag on; any other value that is present turns it off.
            doubleActivityOpenFlag = CommonFunc.ParseIntFromString(info, "double_activity") == 1;
        }

        //返回奖励列表
        if (CommonFunc.CheckJsonDataHasKey(info, "rewards"))
        {
            LitJson.JsonData items = info["rewards"];
            for (int i = 0; i < items.Count; i++)
            {
                RewardData rewardData = new RewardData();
                // Each entry's type, key, value and param are read as text and parsed with
                // int.Parse, which throws FormatException when the text is not an integer and
                // stops the rest of this handler.
                rewardData.RewardType   = (REWARDTYPE)int.Parse(items[i]["type"].ToString());
                rewardData.RewardKey    = int.Parse(items[i]["key"].ToString());
                rewardData.RewardValue  = int.Parse(items[i]["value"].ToString());
                rewardData.param        = int.Parse(items[i]["param"].ToString());
                resultRewardList.Add(rewardData);
            }
        }

        if (CommonFunc.CheckJsonDataHasKey(info, "CreditRewardRatio"))
        {
            UsersDataManager.creditRewardRatio = CommonFunc.ParseFloatFromString(info, "CreditRewardRatio");
        }
    }
    #endregion
    #region 计算比赛数据
    public int GetGameResult()
    {
        // A tie returns 0, the same as a loss.
        return homeScore > awayScore ? 1 : 0;
    }

    private int GetGameMode()
    {
        // Modes not listed keep the default code 10. SINGLE_3ON3 sends 7 when RegularEnemyId is
        // nonzero and 23 otherwise; MULTI_3ON3_AI0 sends 6 in 3v3 rank mode and 3 otherwise.
        int gameMode = 10;//未定义模式
        switch (FBLobby2Game.Instance.gameMode)
        {
            case FBLobby2Game.GameMode.MULTI_3ON3_AI0:
                gameMode = PublicGameData.is3v3RankMode ? 6 : 3;
                break;
            case FBLobby2Game.GameMode.MULTI_3ON3_AI4:
                gameMode = 2;
                break;
            case FBLobby2Game.GameMode.MULTI_1ON1:
                gameMode = 1;
                break;
            case FBLobby2Game.GameMode.MULTI_2ON2:
                gameMode = 5;
                break;
            case FBLobby2Game.GameMode.SINGLE_3ON3:
                gameMode = PublicGameData.RegularEnemyId != 0 ? 7 : 23;
                break;
            case FBLobby2Game.GameMode.SINGLE_1ON1:
                gameMode = 21;
                break;
            case FBLobby2Game.GameMode.SINGLE_2ON2:
                gameMode = 22;
                break;
        }
        return gameMode;
    }

    private int GetGameTrainMode()
    {
        int gameTrainMode = 0;
        // Only enum values below 3 map to a train mode, as the value plus 1: value 2 gives 3, and
        // any higher value gives 0.
        if ((int)FBLobby2Game.Instance.gameMode < 3)
        {
            gameTrainMode = (int)FBLobby2Game.Instance.gameMode + 1;
        }
        return gameTrainMode;
    }

    private int GetGameTrainTime()
    {
        // Seconds since PublicGameData.trainMatchTime, truncated toward zero by the int cast:
        // 125.8 gives 125.
        return (int)(Time.time - PublicGameData.trainMatchTime);
    }

    private void SetMultyBattleData()
    {
        Debug.Log("Battle Data");
        // Sorting by team first produces the positions SetHeroMachine relies on. Grades must be
        // computed before MVP selection, and the MVP must be chosen before AddExp.
        HeroListSortByTeam();
        AllotHeroList();
        SetResultGradeData();
        SetResultMVPData();
        SetHeroMachine();
        // A loss stores GUIDE_FIRST_FAILE as 1 in PlayerPrefs; wins and ties leave it untouched.
        if (homeScore < awayScore)
        {
            PlayerPrefs.SetInt("GUIDE_FIRST_FAILE", 1);
        }
        AddExp();
    }

    private void HeroListSortByTeam()
    {
        // List.Sort is not stable, so heroes on the same team may change their relative order.
        // Only the grouping is guaranteed, with lower team numbers first.
        Herolist.Sort((x, y) => x.team.CompareTo(y.team));
    }

    private void AllotHeroList()
    {
        for (int i = 0; i < Herolist.Count; i++)
        {
            // Heroes whose team equals m_MyteamID go to MyHerolist and all others go to
            // EnemyHerolist; entries are appended to whatever the lists already hold.
            if (Herolist[i].team == m_MyteamID)
            {
                MyHerolist.Add(Herolist[i]);
            }
            else
            {
                EnemyHerolist.Add(Herolist[i]);
            }
        }
    }
    /// <summary>
    /// 更新MVP数据
    /// </summary>
    private void SetResultGradeData()
    {
        for (int i = 0; i < Herolist.Count; i++)
        {
			// grade comes from Utile.GetMvpScore and is the value MVPData ranks heroes by.
			Herolist[i].grade = Utile.GetMvpScore(Herolist[i]);
        }
    }

    private void SetResultMVPData()
    {
        // The MVP comes from the winning side: the enemy list on a loss, the own list on a win,
        // and all heroes on a tie.
        if (homeScore < awayScore)
        {
            M_MVP_Hero = MVPData(EnemyHerolist);
        }
        else if (homeScore > awayScore)
        {
            M_MVP_Hero = MVPData(MyHerolist);
        }
        else if (homeScore == awayScore)
        {
            M_MVP_Hero = MVPData(Herolist);
        }

        // The chosen hero is located in Herolist by uid, charID and model, so that M_MVP_Hero and
        // m_MVP_CharacterID refer to that entry; the first match wins.
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (Herolist[i].uid == M_MVP_Hero.uid &&
                Herolist[i].charID == M_MVP_Hero.charID &&
                Herolist[i].model == M_MVP_Hero.model)
            {
                Herolist[i].isMVP = 1;
                M_MVP_Hero = Herolist[i];
                m_MVP_CharacterID = M_MVP_Hero.charID;
                break;
            }
        }
    }

    private void SetHeroMachine()
    {
        for (int i = 0; i < Herolist.Count; i++)
        {
            if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2
                 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)//单机模式
            {
                // In single-player only index 0, the main character, is human-controlled.
                if (i != 0)
                {
                    Herolist[i].isMechine = true;
                }
                else
                {
                    Herolist[i].isMechine = false;
                }
            }
            else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI4)//3v3故事模式
            {
                // After HeroListSortByTeam, a list with three heroes per team has each team's
                // first hero at positions 0 and 3; only those two are marked as not machine.
                if (i == 0 || i == 3)
                {
                    Herolist[i].isMechine = false;
                }
                else
                {
                    Herolist[i].isMechine = true;
                }
            }
			else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_2ON2
					 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0)//联网模式
            {
                Herolist[i].isMechine = false;
            }
        }
    }

    private void GetStoryDataAfter()
    {
        DataIsReady = true;
    }

    private GameResultHeroSlot.GameResultHeroSlotData MVPData(List<GameResultHeroSlot.GameResultHeroSlotData> _heroList)
    {
        // Starting at -1 lets any non-negative grade replace it, and equal grades go to
        // CompareSameScore. Grades 5, 7, 7 pick index 1 first, then compare entries 1 and 2. An
        // empty list makes the index access below throw ArgumentOutOfRangeException.
        double score = -1;
        int index = 0;
        for (int i = 0; i < _heroList.Count; i++)
        {
            if (_heroList[i].grade > score)
            {
                score = _heroList[i].grade;
                index = i;
            }
            else if (_heroList[i].grade == score)
            {
                index = CompareSameScore(_heroList[index], _heroList[i], index, i);
            }
        }
        _heroList[index].isMVP = 1;
        return _heroList[index];
    }

    /// <summary>
    /// 如果MVP分析相同  比较分值  助攻 盖帽 篮板 3分 2分
    /// </summary>
    /// <param name="data1"></param>
    /// <param name="data2"></param>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    private int CompareSameScore(GameResultHeroSlot.GameResultHeroSlotData data1, GameResultHeroSlot.GameResultHeroSlotData data2, int a, int b)
    {
        // Tie-breaks compare assists, block, rebound, steal, dribble, three_score and score, in
        // that order, and return the index of the hero with the higher value; the first difference
        // decides.
        if (data1.assists > data2.assists)
        {
            return a;
        }
        else if (data1.assists < data2.assists)
        {
            return b;
        }

        if (data1.block > data2.block)
        {
            return a;
        }
        else if (data1.block < data2.block)
        {
            return b;
        }

        if (data1.rebound > data2.rebound)
        {
            return a;
        }
        else if (data1.rebound < data2.rebound)
        {
            return b;
        }

        if (data1.steal > data2.steal)
        {
            return a;
        }
        else if (data1.steal < data2.steal)
        {
            return b;
        }

        if (data1.dribble > data2.dribble)
        {
            return a;
        }
        else if (data1.dribble < data2.dribble)
        {
            return b;
        }

        if (data1.three_score > data2.three_score)
        {
            return a;
        }
        else if (data1.three_score < data2.three_score)
        {
            return b;
        }

        if (data1.score > data2.score)
        {
            return a;
        }
        else if (data1.score < data2.score)
        {
            return b;
        }

        // When every stat is equal the earlier index a wins, so among full ties the first hero in
        // list order stays MVP.
        return a;
    }
	#endregion
    #region 结果页相关初始化
    public void InitLevelUpDataList()
    {
        // Replaces any previous list with an empty one.
        levelUpDataList = new List<ResultLevelUpData>();
    }

	public override string ToString(){
		return string.Format("homeScore:{0}, awayScore:{1},twoPoint:{2}, threePoint:{3}, rebound:{4}, block:{5}, steal:{6}, assists:{7}, loose:{8}", 
		                     homeScore, awayScore, twoPoint, threePoint, rebound, block, steal, assists, loose);
	}
	#endregion
}
