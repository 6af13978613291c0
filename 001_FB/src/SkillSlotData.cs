/// <summary>
/// Plain data for one skill slot: id, pos and a long endTime, all left at defaults.
/// </summary>
public class SkillSlotData
{
    public int id;
    public int pos;
    public long endTime;
    public SkillSlotData()
    {
    }
}
