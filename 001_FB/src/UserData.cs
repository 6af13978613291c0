/// <summary>
/// 当前登录玩家的账号数据
/// </summary>
public class UserData
{
    /// <summary>
    /// Plain fields with no logic or validation; each string starts null and each int starts at 0
    /// until something assigns it.
    /// </summary>
    public string sid;
    public int uid;
    public string userName;
    public int level;
    public int exp;
    public int headId;
    public int coin;
    public int cash;
    public int gamecoin;
    public int challengeCoin;
    public int skill_point;
    public int active_point;
    public int credit;
    public int gTitle;
    public int nameCard;
    public int guildID;
    public int max_stage;
    public int mvp;
    public int prerogative;
    public int playerFrag;
    public int skinFrag;
    public int serverid;
}
