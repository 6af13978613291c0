/// <summary>
/// 排行榜常量：榜单类型、位置页签（与界面页签顺序一致）
/// </summary>
public static class GameConstants
{
    /// <summary>
    /// Values 0 to 3, one per ranking list.
    /// </summary>
    public enum RankType
    {
        mvp = 0,
        qualifying = 1,
        win = 2,
        winRate = 3,
    }

    /// <summary>
    /// All = 0 comes before the five position values, C through SG.
    /// </summary>
    public enum RankProfessionTable
    {
        All = 0,
        C = 1,
        PF = 2,
        SF = 3,
        PG = 4,
        SG = 5,
    }

    public enum RankingListRank
    {
        NoRank = 0,
    }
}
