/// <summary>
/// 当前匹配/房间的公共数据（由匹配流程写入，进入比赛与结算时读取）
/// </summary>
public static class PublicMatchData
{
    /// <summary>
    /// Only None is declared; being uint-backed, a field of this type can still hold any other uint
    /// cast to it.
    /// </summary>
    public enum MatchGameMode : uint
    {
        None = 0,
    }

    public enum TeamMatchMode
    {
        None,
        Multi_2v2,
        Multi_3v3,
    }

    /// <summary>服务器分配的比赛房间guid</summary>
    public static string Match_Room_Guid = string.Empty;
    /// <summary>匹配房间的matchKey，登录比赛服时发送</summary>
    public static string My_Match_Room_Key = string.Empty;
    public static bool CreateGameRoomSuccess;
    public static int deepAI;
    /// <summary>
    /// Starts as None, the member with value 0, until the match flow assigns it.
    /// </summary>
    public static TeamMatchMode TeamMode;
    public static bool InviteStranger;
    public static bool IsCustomMode;
    public static bool ResultBackToMain;
    public static int Match_Side;
    public static int Match_Index_1v1;
    public static int Match_Index_3v3_ai;
    public static int Match_Index_Rank;

    /// <summary>观战</summary>
    public static bool Watch_Mode;
    public static string Watch_Param = string.Empty;
    public static long watch_uid;
}
