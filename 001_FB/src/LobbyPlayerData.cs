/// <summary>
/// 球员的战绩（胜场、总场次、胜率）
/// </summary>
public class LobbyPlayerData : PagesData
{
    public int PlayerId;
    public string PlayerName;
    public string PlayerNickName;
    public int TotalNum;
    public int WinNum;
    public int LoseNum;
    /// <summary>
    /// Rate is stored as given; nothing here derives it from WinNum and TotalNum.
    /// </summary>
    public float Rate;
    public float preRate;
}
