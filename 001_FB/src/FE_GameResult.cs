/*
 * Drives the post-match result panel. On Open and Reopen it takes the FEGameResultDataLoader from
 * its FE_GameResultContext, then hands the Open and Close events to Lua through luatarget. The
 * static instance lets other code reach the panel until OnDestroy clears it. Stat helpers scan the
 * loader's Herolist for per-stat maxima, and SetLableMax uses those maxima to highlight the
 * leading values. Exiting first deletes the match's replay file unless a replay record already
 * points to it, then routes by game mode: it pops the UI context stack, starts a Lua rank query,
 * or loads the regular-season scene. Saving a replay appends a record built from the loader's
 * scores and hero rows, and offers a replace prompt once 20 are stored; strongest-mode and story
 * replies arrive as JSON parsed token by token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class FE_GameResult : FEUIBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; ResultDataLoader returns null whenever this is null.
    /// </summary>
    public static FE_GameResult instance;
    /// <summary>
    /// UI数据上下文
    /// </summary>
    FE_GameResultContext wcontext;
    /// <summary>
    /// Assigned from the context in Open and Reopen; the stat scans, SaveReplay and
    /// GetStrongestGameEnd all read its Herolist or scores, so they need Open to have run first.
    /// </summary>
    public FEGameResultDataLoader resultDataLoader;
    /// <summary>
    /// 普通对战结算界面
    /// </summary>
    public NormalGameResult normalResult;
    /// <summary>
    /// 退出游戏
    /// </summary>
    public Button exitBtn;
    /// <summary>
    /// 切换场景遮罩
    /// </summary>
    public GameObject changeSceneMask;
    /// <summary>
    /// 保存回放按钮
    /// </summary>
    public Button saveReplayBtn;

    public static int ShowIndex;

    //游戏数据

    private int left_score = 0;    //左边人物分数
    private int right_score = 0;    //右边人物分数
    /// <summary>
    /// Filled only by GetMax and otherwise left at 0; the GetPlay... getters return these stored
    /// values rather than rescanning.
    /// </summary>
    private int max_score = 0;    //最大分
    private int max_two_shoot = 0;    //最大两分球
    private int max_three_shoot = 0;    //最大三分球
    private int max_steal = 0;    //最大抢断球
    private int max_block = 0;    //最大盖帽
    private int max_backboard = 0;    //最大篮板

    private int max_assist = 0;    //最大助攻
    private int max_loose = 0;    //最大失误

    /// <summary>
    /// Filled by GetStrongestGameEnd from Herolist rows 0 and 1; only their player names are sent.
    /// </summary>
    private GameResultHeroSlot.GameResultHeroSlotData strongestData1 = null;

    private GameResultHeroSlot.GameResultHeroSlotData strongestData2 = null;

    public LuaTarget luatarget;

    /// <summary>
    /// 为了部分UI可以使用这个数据而产生
    /// </summary>
    [HideInInspector]
    public List<GameResultHeroSlot.GameResultHeroSlotData> slotDataList = new List<GameResultHeroSlot.GameResultHeroSlotData>();

    

    /// <summary>
    /// 左右界面：2（右）
    /// </summary>
    int side = 1;

    /// <summary>
    /// Yields the loader only while a panel instance exists; SaveReplay reads its scores through
    /// instance, so it depends on this being non-null.
    /// </summary>
    public FEGameResultDataLoader ResultDataLoader {
        get {
            if (instance != null && resultDataLoader != null) {
                return resultDataLoader;
            }
            return null;
        }
    }
    //覆写消息列表
    List<string> MessageList {
        // Builds a fresh one-entry list on every read.
        get {
            return new List<string>() {
            	//游戏结果切换场景遮罩
                "GameResultChangeSceneMask",
            };
        }
    }
    /// <summary>
    /// 覆写接收消息方法
    /// </summary>
    /// <param name="message"></param>
    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);     
		string name  = message.Name;
        object body = message.Body;
        switch (name)
        {
            //游戏结果切换场景遮罩
            case "GameResultChangeSceneMask":
                {                    
                    if (changeSceneMask != null)
                    {
                        // Unboxing to bool requires the body to be a boxed bool; any other type
                        // throws InvalidCastException, and a null body throws
                        // NullReferenceException.
                        changeSceneMask.SetActive((bool)body);                                                
                    }                  
                    
                }
                break;
        }
        
    }
    //销毁方法
    public override void OnDestroy() {
        base.OnDestroy();
        // Clearing the static makes ResultDataLoader return null once this panel is gone.
        instance = null;
    }

    void Awake() {
        // Awake runs before the panel is opened, so instance is already set when Open reads the
        // context.
        instance = this;
        Debug.Log("Game Result Awake");
    }

    public override void Open() {
        Debug.Log("Game Result Open");
        base.Open();
        // The as-cast yields null for any other context type, and the next line would then throw,
        // so this panel's context must be an FE_GameResultContext.
        wcontext = this.context as FE_GameResultContext;
        resultDataLoader = wcontext.resultDataLoader;
        // Invoked only after resultDataLoader is stored, so any call back into ResultDataLoader
        // during it sees the new loader.
        luatarget.InvokeLuaMethod("Open");
    }

    public override void Close() {
        base.Close();
		luatarget.InvokeLuaMethod("Close");
    }


    public override void Reopen() {
        base.Reopen();
        // Repeats Open's lookup, so a reopened panel uses whatever loader the current context
        // holds.
        wcontext = this.context as FE_GameResultContext;
        resultDataLoader = wcontext.resultDataLoader;
        luatarget.InvokeLuaMethod("Open");
    }

    /// <summary>
    /// 初始数据请求
    /// </summary>
    /// <returns>The data init.</returns>
    IEnumerator ResultDataInit() {
        normalResult.gameObject.SetActive(true);
        // yield return 0 waits one frame, so this polls once per frame; if the loader is never
        // ready, the coroutine never finishes and the result is never shown.
        while (!wcontext.resultDataLoader.DataIsReady) {
            yield return 0;
        }
        normalResult.ShowNormalGameResult();
    }

    void OnEnable() {
    }

   
    /// <summary>
    /// 返回游戏大厅
    /// </summary>
    public void OnClickBackLobby() {
		UIContextMgr.JustGotoRoot();
		UIContextMgr.GotoRoot ();
    }


    /// <summary>
    /// 退出游戏
    /// </summary>
    public void OnExitGame() {
        Debug.Log("--------Team ID: <color=red>" + PublicGameData.teamId + "</color>");
        //此处修改了进入游戏的恢复方式 
        if (PublicGameData.teamId > 0) {
            PublicMatchData.ResultBackToMain = true;
        }
        if (FBLobby2Game.Instance.replayFileName != null) {
            List<FE_GameReplayData> replayLists = FE_GameReplay.GetReplaysList();
            // The hash of the file name is the same key SaveReplay stores as replayID. If no saved
            // record has it, the file is deleted, and a failed delete is only logged, so the exit
            // goes on.
            int hashCode = FBLobby2Game.Instance.replayFileName.GetHashCode();
            FE_GameReplayData replayData = replayLists.Find(x => x.replayID == hashCode);
            if (replayData == null) {
                try {
                    File.Delete(FBLobby2Game.Instance.replayFileName);
                } catch (Exception e) {
                    Debug.LogWarning(e.Message);
                }
            }
        }
        // Disabled before navigation so a second click cannot run this exit path again.
        exitBtn.interactable = false;
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI4 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0) {
            if (PublicGameData.teamId != 0) {
                UIContextMgr.RemoveCurrentContxt();
                UIContextMgr.Pop();
                LoadingUI.Instance.DestroySelf();
            }
            else {
                // Ranked 3v3 with team id 0 destroys the loading UI and calls Lua with argument 4;
                // unlike the other branches, it does not pop the UI context here.
                if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0 && PublicGameData.is3v3RankMode){
                    LoadingUI.Instance.DestroySelf();
					if(LuaScriptMgr.Instance != null)
						LuaScriptMgr.Instance.CallLuaFunction("GameQualifyCtrl.GetRankGameUserInfo", 4);
                }
                else {
                    LoadingUI.Instance.DestroySelf();
                    UIContextMgr.RemoveCurrentContxt();
                    UIContextMgr.Pop();
                }
            }
        }
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2) {
            // Regular-season games are marked by a non-zero RegularEnemyId. It is reset to 0
            // before the scene loads, so a later exit takes the pop route.
            if (PublicGameData.RegularEnemyId == 0) {
                LoadingUI.Instance.DestroySelf();
                UIContextMgr.RemoveCurrentContxt();
                UIContextMgr.Pop();
                // Stores the string form of 1001020, the same value the final branch and
                // OnGotoMain store.
                SceneData.LayoutOperation = 1001020.ToString();
            }
            else {
                LoadingUI.Instance.DestroySelf();
                PublicGameData.RegularEnemyId = 0;
                UISceneMgr.instance.LoadSceneAsync("gameRegularSeason");
            }          
        }
        else {
            //屏蔽故事模式跳转
            LoadingUI.Instance.DestroySelf();
            UIContextMgr.RemoveCurrentContxt();
            UIContextMgr.Pop();
            SceneData.LayoutOperation = 1001020.ToString();
        }

        Debug.Log("--------Team ID: <color=red>" + PublicGameData.teamId + "</color>");
    }


    /// <summary>
    /// Runs the same remove-then-pop pair that most OnExitGame branches run inline.
    /// </summary>
    void GetRankInfoAfter() {
        UIContextMgr.RemoveCurrentContxt();
        UIContextMgr.Pop();
    }


    /// <summary>
    /// 游戏结算界面显示及数据填充
    /// </summary>
    private void UpdateUI() {
       // Resets only Match_Side to 0.
       PublicMatchData.Match_Side = 0;
    }

    public void GetStrongestGameEnd() {
        // Does nothing outside strongest mode; the HTTP reply goes to GetStrongestGameResult,
        // which clears the flag.
        if (PublicGameData.IsStrongestMode) {
            // Each side's score is points × 2 plus threepoints × 3, so 5 and 2 give 16. Entries 0
            // and 1 of characters and playerResults are read, so both need two entries. The
            // selected position is sent as its enum value plus one. The names are those of the
            // loader's first two hero rows (a local result builds them from the same characters).
            strongestData1 = resultDataLoader.Herolist[0];
            strongestData2 = resultDataLoader.Herolist[1];
            HttpModule.instance.SetStrongestBattleResult((FBLobby2Game.Instance.characters[0].uid.ToString()), (FBLobby2Game.Instance.characters[1].uid.ToString()), ((int)FBLobby2Game.Instance.playerResults[0].points * 2 + (int)FBLobby2Game.Instance.playerResults[0].threepoints * 3), ((int)FBLobby2Game.Instance.playerResults[1].points * 2 + (int)FBLobby2Game.Instance.playerResults[1].threepoints * 3), ((int)CommonData.gameSelectPro + 1), PublicMatchData.Match_Index_1v1, strongestData1.playerName, strongestData2.playerName, (FBLobby2Game.Instance.characters[0].model.ToString()), ((FBLobby2Game.Instance.characters[1].model.ToString())), null, GetStrongestGameResult, null, null);
        }
    }
    public void GetStrongestGameResult(string text) {

        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // reply arriving after the panel is gone returns here.
        if (this == null) {
            return;       
        }

        StrongestResultData strongestResultData = new StrongestResultData();
        Debug.Log(text);
        LitJson.JsonReader reader = new LitJson.JsonReader(text);
        // Each recognised property name is read as an int into the matching field, and other
        // tokens are skipped. The loop ends at the first array-end token or at the end of the
        // text.
        while (reader.Read()) {
            if (JsonUtil.IsArrayEndToken(reader)) {
                break;
            }
            if (JsonUtil.IsPropertyName(reader,"pos")) {
                strongestResultData.pos = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader,"uid1")) {
                strongestResultData.uid1 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "rank1")) {
                strongestResultData.rank1 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "first_win1")) {
                strongestResultData.first_win1 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "pos_coin1")) {
                strongestResultData.pos_coin1 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "get_pos_coin1")) {
                strongestResultData.get_pos_coin1 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "uid2")) {
                strongestResultData.uid2 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "rank2")) {
                strongestResultData.rank2 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "first_win2")) {
                strongestResultData.first_win2 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "pos_coin2")) {
                strongestResultData.pos_coin2 = JsonUtil.GetValueInt(reader);
                continue;
            }
            if (JsonUtil.IsPropertyName(reader, "get_pos_coin2")) {
                strongestResultData.get_pos_coin2 = JsonUtil.GetValueInt(reader);
                continue;
            }
        }
		Debug.Log ("准备更新");
        // Clearing the flag makes a later GetStrongestGameEnd call do nothing until the mode is
        // set again.
        PublicGameData.IsStrongestMode = false;
    }

    public void SuccessGetStoryResult(string text){
        if (this == null) {
            return;
        }
        LitJson.JsonReader reader = new LitJson.JsonReader(text);

		// Fields absent from the reply keep these defaults: 0 and empty lists.
		int part = 0;
		int state = 0; 
		int star = 0;
		List<RewardData> reward_list = new List<RewardData>();
		List<int> stageIndexList = new List<int>();
		int index = 0;

        while (reader.Read()) {
            // The complete_list loop below consumes its own array-end token, so only a later array
            // end stops this outer loop.
            if (JsonUtil.IsArrayEndToken(reader)) {
                break;
            }
            if (JsonUtil.IsObjectEndToken(reader)) {

            }else if (JsonUtil.IsObjectStartToken(reader)) {

            }else if (JsonUtil.IsPropertyToken(reader)) {
                if (JsonUtil.IsPropertyName(reader, "part")) {
                  	part = JsonUtil.GetValueInt(reader);
					continue;
                }
                if (JsonUtil.IsPropertyName(reader, "stage")) {
                   	// The "stage" value is kept in state.
                   	state = JsonUtil.GetValueInt(reader);
                    continue;
                }
                if (JsonUtil.IsPropertyName(reader, "star")) {
                 	star = JsonUtil.GetValueInt(reader);
                    continue;
                }
                if (JsonUtil.IsPropertyName(reader, "rewards")) {
					// The reward helper reads the reward list from the same reader, so parsing
					// resumes after it.
					RewardData.GetRewardsListToUsersData(reader,out reward_list);
                    continue;
                }
				if (JsonUtil.IsPropertyName(reader, "complete_list")) {
					// Every object end appends the last index seen. For [{index:3},{index:5}] the
					// list becomes 3, 5; an object without index repeats the previous value, or 0
					// if none was read yet.
					while (reader.Read()) {
						if (JsonUtil.IsArrayEndToken(reader)) {
							break;
						}
						if (JsonUtil.IsObjectEndToken(reader)) { 
							stageIndexList.Add(index);
						} else if (JsonUtil.IsObjectStartToken(reader)) {

						} else if (JsonUtil.IsPropertyToken(reader)) {
							if (JsonUtil.IsPropertyName(reader,"index")){
								index = JsonUtil.GetValueInt(reader);
							}
						}
					}
					continue;
				}                
            }
        }

		int home = 0;
		int away = 0;
		// With side 1 the left score is home; any other side swaps them.
		if (side == 1) {
			home = left_score;
			away = right_score;
		} else {
			home = right_score;
			away = left_score;
		}
    }

    /// <summary>
    /// 保存回放
    /// </summary>
    public void OnSaveReplay() {
        // Without a replay file name there is nothing to save, so the click does nothing.
        if (FBLobby2Game.Instance.replayFileName != null) {
            List<FE_GameReplayData> replayLists = FE_GameReplay.GetReplaysList();
            // At 20 or more stored replays, the user is asked before anything is saved; the prompt
            // names OnReplaceReplay on this object as its handler.
            if (replayLists.Count >= 20) {
                FEPOPWindowUI.instance.ShowOkCancel(I2.Loc.LocalizationManager.GetTranslation("ReplayTip1"), gameObject, "OnReplaceReplay", string.Empty);
            }
            else {
                SaveReplay(replayLists);
            }
        }
    }

    private void OnReplaceReplay() {
        List<FE_GameReplayData> replayLists = FE_GameReplay.GetReplaysList();
        if (replayLists.Count > 0) {
            // Drops entry 0 to make room, so 20 entries become 19 and then 20 again after
            // SaveReplay appends; an empty list is saved as it is.
            replayLists.RemoveAt(0);
        }
        SaveReplay(replayLists);
    }

    private void SaveReplay(List<FE_GameReplayData> replayLists) {
        // A replay already stored under this file-name hash is left alone, and the button stays
        // enabled in that case.
        int hashCode = FBLobby2Game.Instance.replayFileName.GetHashCode();
        FE_GameReplayData replayData = replayLists.Find(x => x.replayID == hashCode);
        if (replayData == null) {
            FE_GameReplayData data = new FE_GameReplayData();
            data.replayID = FBLobby2Game.Instance.replayFileName.GetHashCode();
            data.userName = UsersDataManager.instance.playUserData.userName;
            data.userIcon = UsersDataManager.instance.playUserData.headId;

            data.repalytype = 0;
            // Side 1 makes home the player's score; otherwise away is.
            if (side == 1) {
                data.mainScore = instance.ResultDataLoader.homeScore;
                data.unMainScore = instance.ResultDataLoader.awayScore;
            }
            else {
                data.mainScore = instance.ResultDataLoader.awayScore;
                data.unMainScore = instance.ResultDataLoader.homeScore;

            }

            // With side 1, home 80 and away 70 give win 0, equal scores give 1, and 70 to 80 gives
            // 2.
            if ((data.mainScore > data.unMainScore && side == 1) || (data.mainScore < data.unMainScore && side != 1)) {
                data.win = 0;
            }
            else if (data.mainScore == data.unMainScore) {
                data.win = 1;
            }
            else if ((data.mainScore < data.unMainScore && side == 1) || (data.mainScore > data.unMainScore && side != 1)) {
                data.win = 2;
            }
            // The local time in ticks is stored as the save time.
            data.dt = DateTime.Now.Ticks;
            data.replayPath = FBLobby2Game.Instance.replayFileName;
            data.relayMode = FBLobby2Game.Instance.gameMode;
            // Any positive rank index marks the replay as ranked.
            if(PublicMatchData.Match_Index_Rank > 0) {
                data.IsRank = true;
            }
            GameResultHeroSlot.GameResultHeroSlotData heroSlotData = null;
            // Stops at the row whose uid is the current user. If none matches, heroSlotData keeps
            // the last row, and only an empty list leaves it null.
            for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
                heroSlotData = resultDataLoader.Herolist[i];
                if (heroSlotData.uid == UsersDataManager.instance.playUserData.uid) {
                    break;
                }
            }

            if (heroSlotData != null) {
                data.CharID = heroSlotData.charID;
            }

          
            data.Herolist = resultDataLoader.Herolist;

            replayLists.Add(data);
            FE_GameReplay.SetReplaysList(replayLists);
            // Disabled once saved so the same match is not saved twice from this panel.
            saveReplayBtn.interactable = false;
            // The confirmation text appears only when the main UI's effect pool exists.
            if (FEGameMainUIStart.Instance.EffectPool != null) {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("ReplayTip4"), 0.5f, 1, false);
            }

        }
    }

    FE_GameReplayMode GetReplayMode() {
        // Maps the game mode, and for single 1-on-1 also the selected position, to a replay
        // category.
        switch (FBLobby2Game.Instance.gameMode) {
            case FBLobby2Game.GameMode.SINGLE_1ON1:
                switch (CommonData.gameSelectPro) {
                    case FBLobby2Game.SelectPro.None:
                        return FE_GameReplayMode.Single_1V1;
                    case FBLobby2Game.SelectPro.C:
                        return FE_GameReplayMode.Single_1V1_C;
                    case FBLobby2Game.SelectPro.PF:
                        return FE_GameReplayMode.Single_1V1_PF;
                    case FBLobby2Game.SelectPro.SF:
                        return FE_GameReplayMode.Single_1V1_SF;
                    case FBLobby2Game.SelectPro.PG:
                        return FE_GameReplayMode.Single_1V1_PG;
                    case FBLobby2Game.SelectPro.SG:
                        return FE_GameReplayMode.Single_1V1_SG;
                }
                // A position not listed falls out of the switch and ends as Mul_1V1.
                break;
            case FBLobby2Game.GameMode.SINGLE_3ON3:
                return FE_GameReplayMode.Singele_3V3;
            case FBLobby2Game.GameMode.MULTI_1ON1:
                return FE_GameReplayMode.Mul_1V1;
            case FBLobby2Game.GameMode.MULTI_2ON2:
                return FE_GameReplayMode.Mul_2V2;
            case FBLobby2Game.GameMode.MULTI_3ON3_AI0:
            case FBLobby2Game.GameMode.MULTI_3ON3_AI2:
                // Both 3v3 modes split on Match_Index_Rank: 0 gives the normal category, any other
                // value gives the ranked one.
                return PublicMatchData.Match_Index_Rank == 0 ? FE_GameReplayMode.Mul_3V3 : FE_GameReplayMode.Mul_3V3_Rank;
            case FBLobby2Game.GameMode.MULTI_3ON3_AI4:
                return FE_GameReplayMode.Mul_3V3_AI;
        }
        // Modes not listed, SINGLE_2ON2 among them, end here as Mul_1V1.
        return FE_GameReplayMode.Mul_1V1;
    }

    Transform GetScoreMax() {
        // Always returns null.
        return null;
    }

    /// <summary>
    /// 获取最大数值
    /// </summary>
    /// <param name="txt">Text</param>
    /// <param name="num">Number</param>
    /// <param name="max">Max</param>
    public void SetLableMax(Text txt, int num, int max) {
        // The label turns green (152, 225, 60) only when max is non-zero and num equals it, e.g.
        // 12 of max 12. The colour is only ever set here, so a reused label keeps its earlier
        // colour.
        if (max != 0) {
            if (num == max) {
                txt.text = num.ToString();
                txt.color = new Color(152 / 255f, 225 / 255f, 60 / 255f);
            }
            else {
                txt.text = num.ToString();
            }
        }
        else {
            txt.text = num.ToString();
        }
    }

    /// <summary>
    /// PVP TYPE
    /// </summary>
    public void GetMax() {
        // Each helper scans every Herolist row for its stat, and the results are kept for the
        // getters below.
        max_score = GetMaxScore();
        max_two_shoot = GetMaxTwoScore();//最大两分球
        max_three_shoot = GetMaxThreeScore();//最大三分球
        max_steal = GetMaxSteal();//最大抢断
        max_block = GetMaxblock();//最大盖帽
        max_backboard = GetMaxBackborad();//最大篮板
        max_assist = GetMaxAssist();
        max_loose = GetMaxLoose();
    }

    int GetMaxScore() {
        // The scan starts at 0, so an empty Herolist, or one whose values are all 0 or less, gives
        // 0.
        int max = 0;
        int max_num = 0;
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max < resultDataLoader.Herolist[i].total_score)
                max = resultDataLoader.Herolist[i].total_score;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].total_score)
                max_num++;
        }
        return max;
    }

    int GetMaxTwoScore() {
        int max = 0;
        int max_num = 0;
        // Same scan as GetMaxScore, over the score field.
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max < resultDataLoader.Herolist[i].score)
                max = resultDataLoader.Herolist[i].score;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].score)
                max_num++;
        }
        return max;
    }

    int GetMaxThreeScore() {
        int max = 0;
        int max_num = 0;
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            // Same scan over three_score.
            if (max < resultDataLoader.Herolist[i].three_score)
                max = resultDataLoader.Herolist[i].three_score;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].three_score)
                max_num++;
        }
        return max;
    }


    int GetMaxSteal() {
        int max = 0;
        int max_num = 0;
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            // Same scan over steal.
            if (max < resultDataLoader.Herolist[i].steal)
                max = resultDataLoader.Herolist[i].steal;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].steal)
                max_num++;
        }
        return max;
    }

    int GetMaxblock() {
        int max = 0;
        int max_num = 0;
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            // Same scan over block.
            if (max < resultDataLoader.Herolist[i].block)
                max = resultDataLoader.Herolist[i].block;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].block)
                max_num++;
        }
        return max;
    }

    int GetMaxBackborad() {
        int max = 0;
        int max_num = 0;
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            // Same scan over rebound.
            if (max < resultDataLoader.Herolist[i].rebound)
                max = resultDataLoader.Herolist[i].rebound;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].rebound)
                max_num++;
        }
        return max;
    }

    int GetMaxAssist() {
        int max = 0;
        int max_num = 0;
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            // Same scan over assists.
            if (max < resultDataLoader.Herolist[i].assists)
                max = resultDataLoader.Herolist[i].assists;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].assists)
                max_num++;
        }
        return max;
    }

    int GetMaxLoose() {
        int max = 0;
        int max_num = 0;
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            // Same scan over loose.
            if (max < resultDataLoader.Herolist[i].loose)
                max = resultDataLoader.Herolist[i].loose;
        }
        for (int i = 0; i < resultDataLoader.Herolist.Count; i++) {
            if (max == resultDataLoader.Herolist[i].loose)
                max_num++;
        }
        return max;
    }

    //玩家最高分
    public int GetPlayMaxScore() {
        // Returns the stored value, so it stays 0 until GetMax has run.
        return max_score;
    }

    //玩家最高两分球
    public int GetPlayMaxTwoScore() {
        return max_two_shoot;
    }

    //玩家最高三分球
    public int GetPlayMaxThreeScore() {
        return max_three_shoot;
    }

    //玩家最高盖帽
    public int GetPlayMaxBlockScore() {
        return max_block;
    }

    //玩家最高抢断
    public int GetPlayMaxStealScore() {
        return max_steal;
    }

    //玩家最高篮板
    public int GetPlayMaxReboundScore() {
        return max_backboard;
    }

    //玩家最高助攻
    public int GetPlayMaxAssist() {
        return max_assist;
    }

    //玩家最高失误
    public int GetPlayMaxLoose() {
        return max_loose;
    }

    /// <summary>
    /// 经验条长度
    /// </summary>
    /// <returns>The preexp length.</returns>
    /// <param name="LENG">Length.</param>
    /// <param name="rate">Rate.</param>
    public float GetPreExpLen(float LENG, float rate) {
        // A bar of length 300 at rate 0.25 gives 75.
        return LENG * rate;
    }
    /// <summary>
    /// 销毁本UI
    /// </summary>
    public void OnDestroySelf() {
        Destroy(gameObject);
    }
	public void AddBtnGotoMain()
	{
		// Existing listeners are removed first, so the exit button then runs only OnGotoMain.
		exitBtn.ClearBtnAllListen ();
		exitBtn.AddBtnFun (OnGotoMain);
	}

	public void GotoMain()
	{
		OnGotoMain ();
	}
    void OnGotoMain()
    {
        LoadingUI.Instance.DestroySelf();
        AssetBundleLoader.UnloadAllAsset();
		// Pops two contexts, one more than most OnExitGame branches, after unloading all asset
		// bundles.
		UIContextMgr.Pop();
		UIContextMgr.Pop();
        SceneData.LayoutOperation = 1001020.ToString();
    }
	void AddBtnGotoLobby(){
		exitBtn.ClearBtnAllListen ();
		// Replaces every earlier exit-button listener with the back-to-lobby handler.
		exitBtn.AddBtnFun (delegate {
			this.OnClickBackLobby ();
		});
	}
	public void Guide_POPScence() {
	}




}
