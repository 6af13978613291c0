/// <summary>
/// 玩家资料卡的基本信息
/// </summary>
public class BaseInfoData
{
    /// <summary>
    /// Plain fields with no logic; the two strings stay null until assigned.
    /// </summary>
    public int exp;
    public int player_num;
    public int creditScore;
    public int userPraise;
    public int userTread;
    public string clubName;
    public string clubIcon;
}
