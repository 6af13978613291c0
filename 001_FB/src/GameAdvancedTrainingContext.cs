/*
 * Wraps the three advanced-training HTTP calls and writes their results into
 * UsersDataManager.advancelist. GetAdvancedTrainingInfo rebuilds the whole list;
 * SetAdvanceTrainingInfo replaces one section's progress, then announces at most one finished,
 * unrewarded section with AdvanceTrain_GetReward and always sends AdvanceTrain_ReUpdateUI;
 * GetAdvanceTrainingInfo(int) claims a reward whose response marks the section and shows a popup.
 * The progress and reward parsers look sections up in the list, so the list fetch must have filled
 * it first. GlobalConfigureManager.MAX_VALUE_GAMETRAIN is set to a 1-based list position of a
 * finished section.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;


public class GameAdvancedTrainingContext:UIContext
{
    private static CHSocket.CallBackData onGetATSucceedBack;
    private static CHSocket.CallBackData onSetATSucceedBack;
    private static CHSocket.CallBackData onGetReward;

    #region override Method
    /// <summary>
    /// Hands the base class the number 63, the panel prefab's asset path and a one-entry string
    /// array.
    /// </summary>
    public GameAdvancedTrainingContext()
        : base(63, "assets/fblobby/res/prefab/functionpanel/gamesecondui/GameAdvancedTraining.prefab", new string[] { "FBGame_Main/BP" })
    {
        
    }
    #endregion


    #region 实际数据处理
    public static void GetAdvancedTrainingInfo()
    {
        HttpModule.instance.GetAdvanceTrainningInfo(null,
            ParseAdvancedTrainningInfo, null, null);
    }
    private static void ParseAdvancedTrainningInfo(string info)
    {
        Debug.Log("------------  AdvanceTrainningInfo:" + info);
        JsonData _jsonData = JsonMapper.ToObject(info);
        // Responses are JSON arrays whose first element carries the detail object.
        JsonData _dataJd = _jsonData[0];
        JsonData _detailJd = CommonFunc.ParseJsonData(_dataJd, "detail");
        JsonData _listJd = CommonFunc.ParseJsonData(_detailJd, "list");

        // Cleared first so the list holds only this response, in server order; the panel reads
        // positions 0 to 2 of it.
        UsersDataManager.advancelist.Clear();
        AdvanceTrainingData _advanceData = null;
        for (int i = 0; i < _listJd.Count; i++)
        {
            _advanceData = new AdvanceTrainingData();
            _advanceData.ID = CommonFunc.ParseIntFromString(_listJd[i], "id");
            _advanceData.toralNum = CommonFunc.ParseIntFromString(_listJd[i], "totalNum");
            _advanceData.isGetReward = CommonFunc.ParseIntFromString(_listJd[i], "tag") == 1;
            string _stageStr = CommonFunc.ParseStringFromJsonData(_listJd[i], "curNum");
            // curNum is a semicolon-separated list of stage counts, e.g. "3;0;5" becomes [3, 0,
            // 5]; int.Parse throws on any non-numeric piece, including the single empty piece an
            // empty string splits into.
            string[] _curnumStr = _stageStr.Split(';');
            //对curNum单拆开
            for (int j = 0; j < _curnumStr.Length;j++)
            {
                _advanceData.curNum.Add(int.Parse(_curnumStr[j]));
            }

            JsonData rewardJd = CommonFunc.ParseJsonData(_listJd[i], "rewards");
            RewardData.ParseRewardJsonList(rewardJd, out _advanceData.rewardList);
            UsersDataManager.advancelist.Add(_advanceData);
        }
 
        // The checks run in order and later ones overwrite earlier ones, so the result is the
        // highest finished position: with entries 0 and 1 finished and 2 not, the value ends at 2;
        // with none finished it keeps its old value.
        if (UsersDataManager.advancelist.Count > 0 && UsersDataManager.advancelist[0].IsFinished)
        {
            GlobalConfigureManager.MAX_VALUE_GAMETRAIN = 1;
        }
        if (UsersDataManager.advancelist.Count > 1 && UsersDataManager.advancelist[1].IsFinished)
        {
            GlobalConfigureManager.MAX_VALUE_GAMETRAIN = 2;
        }
        if (UsersDataManager.advancelist.Count > 2 && UsersDataManager.advancelist[2].IsFinished)
        {
            GlobalConfigureManager.MAX_VALUE_GAMETRAIN = 3;
        }
    }

    /// <summary>
    /// 完成部分
    /// </summary>
    /// <param name="section">进阶赛段</param> 
    /// <param name="stage1">第一阶段进度</param>
    /// <param name="stage2">第二阶段进度</param>
    ///  <param name="stage3">第三阶段进度</param>    
    public static void SetAdvanceTrainingInfo(int section, int stage1, int stage2, int stage3)
    {
        HttpModule.instance.SetAdvanceTrainningInfo(section, stage1, stage2, stage3, null, ParseSetAdvanceTrainingInfo, null, null);
    }
    private static void ParseSetAdvanceTrainingInfo(string info)
    {
        List<AdvanceTrainingData> _tempTrainList = new List<AdvanceTrainingData>();
        _tempTrainList.AddRange(UsersDataManager.advancelist);
        JsonData _jsonData = JsonMapper.ToObject(info);
        JsonData _dataJd = _jsonData[0];
        JsonData detailJd = CommonFunc.ParseJsonData(_dataJd, "detail");
        int _section = CommonFunc.ParseIntFromString(detailJd, "section");
        string _stage = CommonFunc.ParseStringFromJsonData(detailJd, "stage");

        // Matches by ID, not by position; with no match Find returns null and the Clear call
        // throws.
        AdvanceTrainingData _advanceData = UsersDataManager.advancelist.Find(x => x.ID == _section);
        _advanceData.curNum.Clear();
        string[] _curnumStr = _stage.Split(';');
        //对curNum单拆开
        for (int j = 0; j < _curnumStr.Length; j++)
        {
            _advanceData.curNum.Add(int.Parse(_curnumStr[j]));
        }

        // Because of else-if only the first finished section that has not paid out is announced:
        // if positions 0 and 1 both qualify, only 1 is sent. The body is the 1-based position,
        // which the panel later passes back as the section to claim. Positions are indexed
        // directly, so the list needs three entries unless an earlier branch matches.
        if (UsersDataManager.advancelist[0].IsFinished && UsersDataManager.advancelist[0].isGetReward == false)
        {
            GlobalConfigureManager.MAX_VALUE_GAMETRAIN = 1;
            AppFacade.Instance.SendMessageCommand("AdvanceTrain_GetReward", 1);
        }
        else if (UsersDataManager.advancelist[1].IsFinished && UsersDataManager.advancelist[1].isGetReward == false)
        {
            GlobalConfigureManager.MAX_VALUE_GAMETRAIN = 2;
            AppFacade.Instance.SendMessageCommand("AdvanceTrain_GetReward", 2);
        }
        else if (UsersDataManager.advancelist[2].IsFinished && UsersDataManager.advancelist[2].isGetReward == false)
        {
            GlobalConfigureManager.MAX_VALUE_GAMETRAIN = 3;
            AppFacade.Instance.SendMessageCommand("AdvanceTrain_GetReward", 3);
        }
 
        
        // Sent on every response, whether or not a reward was announced, so the slots pick up the
        // new curNum.
        AppFacade.Instance.SendMessageCommand("AdvanceTrain_ReUpdateUI", null);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="section"></param>
    public static void GetAdvanceTrainingInfo(int section)
    {
        HttpModule.instance.GetAdvanceTrainningRewardInfo(section, 
            null,
            ParseAdvanceReward,
            null,null);
    }
    private static void ParseAdvanceReward(string info)
    {
        JsonData _jsonData = JsonMapper.ToObject(info);
        JsonData _dataJd = _jsonData[0];
        JsonData _detailJd = CommonFunc.ParseJsonData(_dataJd, "detail");
        int _section = CommonFunc.ParseIntFromString(_detailJd, "section");
        AdvanceTrainingData _advanceData = UsersDataManager.advancelist.Find(x => x.ID == _section);
        // Setting the flag stops the progress parser from announcing this section again.
        _advanceData.isGetReward = true;

        JsonData rewardJd = CommonFunc.ParseJsonData(_detailJd, "rewards");
        List<RewardData> rewardList = new List<RewardData>();
        RewardData.ParseRewardJsonList(rewardJd, out rewardList);
        // The popup shows the rewardList stored when the list was fetched, found again by section
        // ID.
        FEPOPWINMgr.ShowPOPWin(new PopRewardsWindowWContext(
           string.Empty, UsersDataManager.advancelist.Find(x => x.ID == _section).rewardList, GetRewardType.TrainReward, StoryPartState.None));
        RewardData.GetRewardDataList(UsersDataManager.advancelist.Find(x => x.ID == _section).rewardList);
    }
    #endregion
}
