/// <summary>
/// One rental option for a skill slot: a day count with three price fields.
/// </summary>
public class SkillSlotRentData
{
    public int day;
    public int cash;
    public int coin;
    public int gamecoin;
}
