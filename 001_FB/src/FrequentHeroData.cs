/// <summary>
/// 常用球员（场次与胜率）
/// </summary>
public class FrequentHeroData
{
    public int heroID;
    public int total;
    public int rate;
}
