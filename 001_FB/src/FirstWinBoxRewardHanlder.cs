/*
 * Keeps the lobby win-box list from the server. GetWinRewardInfo fetches WinReward and rebuilds
 * boxList; CompleteFirstWinReward claims one box by id, marks it received locally, shows and
 * records its rewards, then runs the callback. The Nearest properties pick which box to point at
 * and fall back to a placeholder marked received, so neither returns null.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 大厅的首胜/胜场宝箱：从服务器取各档（WinReward），领取（getWinReward）
/// </summary>
public class FirstWinBoxRewardHanlder : SingletonNoMono<FirstWinBoxRewardHanlder>
{
    public class WinBox
    {
        public int Id;
        public bool IsFirstWin;
        /// <summary>需要的胜场与当前胜场</summary>
        public int Win;
        public int Cur;
        public bool IsReceived;
        public List<RewardData> Rewards = new List<RewardData>();

        public bool IsCanReceive
        {
            // Claimable when not yet taken and current wins reach the target, e.g. Win 3 with Cur
            // 3 is claimable, with Cur 2 it is not.
            get { return !IsReceived && Cur >= Win; }
        }
    }

    public List<WinBox> boxList = new List<WinBox>();

    /// <summary>第一个未领取的宝箱</summary>
    public WinBox NearestTowardsCanReceive
    {
        // When every box is received, or none are loaded, this returns a new placeholder marked
        // received instead of null.
        get { return boxList.Find(x => !x.IsReceived) ?? new WinBox { IsReceived = true }; }
    }

    /// <summary>第一个可以领取的宝箱</summary>
    public WinBox NearestCanReceive
    {
        // Falls back to the first unreceived box when none is claimable yet.
        get { return boxList.Find(x => x.IsCanReceive) ?? NearestTowardsCanReceive; }
    }

    public bool IfReceiveAll
    {
        // Also true for an empty list.
        get { return boxList.TrueForAll(x => x.IsReceived); }
    }

    public void GetWinRewardInfo(Action callBack)
    {
        HttpModule.instance.CommonAccess("WinReward", string.Empty, null, (text) =>
        {
            ParseWinRewardInfo(text);
            if (callBack != null) callBack();
        });
    }

    public void CompleteFirstWinReward(int id, Action callBack)
    {
        HttpModule.instance.CommonAccess("getWinReward", id, null, (text) =>
        {
            // The box is marked received without reading the reply; an unknown id skips the reward
            // display but still runs the callback.
            WinBox box = boxList.Find(x => x.Id == id);
            if (box != null)
            {
                box.IsReceived = true;
                Utile.ShowReward(box.Rewards, I2.Loc.LocalizationManager.GetTranslation("TipInfo36"), null);
                RewardData.GetRewardDataList(box.Rewards);
            }
            if (callBack != null) callBack();
        });
    }

    /// <summary>
    /// [{"detail":{"list":[{"id","type"(1 首胜),"win","cur","status"(1 已领),"rewards":[...]}]}}]
    /// </summary>
    void ParseWinRewardInfo(string text)
    {
        boxList.Clear();
        // Reads detail.list from the reply's first array element; the null check below stops the
        // loop when list is null, leaving boxList empty.
        JsonData list = CommonFunc.ParseJsonData(CommonFunc.ParseJsonData(JsonMapper.ToObject(text)[0], "detail"), "list");
        for (int i = 0; list != null && i < list.Count; i++)
        {
            WinBox box = new WinBox();
            box.Id = CommonFunc.ParseIntFromString(list[i], "id");
            box.IsFirstWin = CommonFunc.ParseIntFromString(list[i], "type") == 1;
            box.Win = CommonFunc.ParseIntFromString(list[i], "win");
            box.Cur = CommonFunc.ParseIntFromString(list[i], "cur");
            box.IsReceived = CommonFunc.ParseIntFromString(list[i], "status") == 1;
            if (CommonFunc.CheckJsonDataHasKey(list[i], "rewards"))
            {
                // The out argument replaces the default list; boxes without rewards keep an empty
                // one.
                RewardData.ParseRewardToList(list[i]["rewards"], out box.Rewards);
            }
            boxList.Add(box);
        }
    }
}
