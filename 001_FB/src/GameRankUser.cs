/// <summary>
/// 天梯（排位）玩家信息及单场记录
/// </summary>
public class GameRankUser
{
    /// <summary>
    /// LadderTournamentDivisionRankSlot reads name, level and score from this type.
    /// </summary>
    public int uid;
    public string name;
    public int iconid;
    public int level;
    public int stage;
    public string stage_name;
    public int score;
    public int star;
    public int partid;
    public int total;
    public int totalWin;
    public int totalLose;
    public int stayWin;
    public int maxStayWin;
    public int zero_lose;
    public int upgrade_status;
    public int upgrade_win;
    public int upgrade_lose;
    public int upgrade_total;
    /// <summary>
    /// upgrade_list is a string, beside the int upgrade counters.
    /// </summary>
    public string upgrade_list;

    /// <summary>
    /// Per-match fields start here. dTime is the only long; the rest are ints or strings.
    /// </summary>
    public long dTime;
    public int playerid;
    /// <summary>
    /// win is text, not a bool.
    /// </summary>
    public string win;
    public int thisteamscore;
    public int thatteamscore;
    public int assists;
    public int block;
    public int steals;
    public int rebound;
    public int floorball;
    public int threepointShot;
}
