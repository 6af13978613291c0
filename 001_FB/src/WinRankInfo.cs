/// <summary>
/// 胜场排行的一项（UsersDataManager.lstWinRankInfos）
/// </summary>
public class WinRankInfo
{
}
