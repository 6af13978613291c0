/// <summary>
/// Plain data for one matched user: the four-argument constructor sets uid, name, level and icon,
/// while playerid and player1 to player3 stay 0 unless assigned.
/// </summary>
public class MatchUser
{
    public int uid;
    public string name;
    public int level;
    public int icon;

    public int playerid;
    public int player1;
    public int player2;
    public int player3;

    public MatchUser()
    {
    }

    public MatchUser(int _uid, string _name, int _level, int _icon)
    {
        this.uid = _uid;
        this.name = _name;
        this.level = _level;
        this.icon = _icon;
    }
}
