/// <summary>
/// 球员可学习的技能及学习条件
/// </summary>
public class StudySkillData
{
    /// <summary>
    /// Plain data with no checks; unset fields stay 0 or false.
    /// </summary>
    public int id;
    public bool isFeverSkill;
    public int needPlayerLevel;
    public int needCoin;
    public int needCash;
    public int needGamecoin;
    public int needskillpoint;
}
