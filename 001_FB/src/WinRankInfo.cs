/// <summary>
/// 胜场排行的一项（UsersDataManager.lstWinRankInfos）
/// </summary>
public class WinRankInfo
{
    public int uid;
    public string name;
    public int winNum;
}
