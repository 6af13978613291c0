/*
 * Career totals as plain public fields plus a list that starts empty; BattleRecordSlot reads these
 * fields by name through reflection, so renaming one breaks that lookup.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家资料卡的生涯数据
/// </summary>
public class BattleInfoData
{
    public int totalGames;
    public int totalWin;
    public int totalLose;
    public int mvpNum;
    public int maxDivision;
    public int maxRegular;
    public int totalScore;
    public int total3Points;
    public int totalAssists;
    public int totalBlock;
    public int totalSteal;
    public int totalRebound;
    public int totalFloorball;
    public List<MatchGameData> matchGameList = new List<MatchGameData>();
}
