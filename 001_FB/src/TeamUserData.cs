/*
 * Holds the detailed profile that TeamMatchSlot receives from GameUserInfoTool.GetUserDetailInfo,
 * with no methods or validation. Its totals and recent statistics are parallel sets of counters,
 * and no shown code keeps them consistent with each other.
 */
using System.Collections.Generic;

public class TeamUserData {
    public int uid;
    public string name;
    public int level;
    public int exp;
    public int icon;
    public int frame;
    public int goodNum;
    public int BadNum;
    public int friendNum;
    public int playerNum;
    public int skinNum;
    public int MVPNum;
    public int credit;
    public int pre_online_seconds;             //最近在线时间
    /// <summary>
    /// Like the other list fields, this is null until something assigns it, because reference
    /// fields default to null.
    /// </summary>
    public List<FrequentHeroData> heroList;

    public int rankStage;
    public int maxStage;
    public int regularLevel;
    public int maxRegular;
    public int max3v3StayWin;
    public int maxRankStayWin;

    public List<MatchGameData> matchGameList;
    public List<MatchGameData> recentGameList;

    /// <summary>
    /// Lifetime counters. The recent block below has the same shape, covering a recent window of
    /// games.
    /// </summary>
    public int totalGames;
    public int totalWin;
    public int totalLose;
    public int totalScore;
    public int totalThreePoints;
    public int totalBackBoard;
    public int totalBlock;
    public int totalAssists;
    public int totalSteals;
    public int totalFloors;

    public int recentGames;
    public int recentWin;
    public int recentLose;
    public int recentScore;
    public int recentThreePoints;
    public int recentBackBoard;
    public int recentBlock;
    public int recentAssists;
    public int recentSteals;
    public int recentFloors;

    public string oftenUsePosition;

    public string guildName;
    public string guildIcon;
    public int achi_num;
    public int mostMvpPlayer;
    public int gTitle;
    public int vipLevel;
}
