/// <summary>
/// 技能预览表一行
/// </summary>
public class SkillDataEx
{
    public int id;
    /// <summary>
    /// The icon field is spelled icondId, and code reading it must use that name.
    /// </summary>
    public int icondId;
    public string name_cn;
    public string name_en;
    public string animation;
    public string type;
}
