/// <summary>
/// 技能表一行（SkillDataManager.ParseSkillData）
/// </summary>
public class SkillData
{
    /// <summary>
    /// Fields are filled one per table column by SkillDataManager.ParseSkillData; TYPE and type
    /// differ only in letter case and are separate fields.
    /// </summary>
    public int id;
    public string name;
    public string name_ch;
    public string name_ko;
    public string desc;
    public string desc_ch;
    public string desc_ko;
    public int icon;
    public int skillType;
    public int postype;
    public int ifopen;
    /// <summary>表格的 type 列</summary>
    public int TYPE;
    /// <summary>1 普通技能，2 花式技能</summary>
    public int type;
    public string preSkillIDs;
}
