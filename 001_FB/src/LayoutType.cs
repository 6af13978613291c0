/// <summary>
/// 天梯界面的操作记录编码（与 LastOperationType 同一编码体系）
/// </summary>
public enum LayoutType
{
    OT_GameMain = 1001,
    OT_GameMatchSingle = 2009002,
    OT_RecentBattleHis = 2009003,
    OT_GameRankSeasonHistory = 2009004,
    OT_SeasonRewardInfo = 2009005,
    /// <summary>
    /// The close action has its own code, 2009008, apart from the code 2009005 for opening the same
    /// info.
    /// </summary>
    OT_SeasonRewardInfo_Close = 2009008,
}
