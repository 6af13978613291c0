/// <summary>
/// 玩家在某个游戏服上的角色（GetUserInfo）
/// </summary>
public class GameServerAccountInfo
{
    /// <summary>
    /// hasRequest is a plain flag; nothing in this type sets it.
    /// </summary>
    public bool hasRequest;
    public int uid;
    public string userName;
    public int userLevel;
    public string userIcon;
}
