/// <summary>
/// 某模式的比赛场次与胜场
/// </summary>
public class MatchGameData
{
    public int mode;
    public int total;
    public int win;
}
