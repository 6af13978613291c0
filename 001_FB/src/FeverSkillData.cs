/// <summary>
/// 爆发（Fever）技能
/// </summary>
public class FeverSkillData
{
    public int id;
    public string name;
    public string des;
    /// <summary>
    /// File name that FeverSkillCompenent loads from the skillicon folder.
    /// </summary>
    public string icon;
    public int skillType;
    public int isOpen;
    public int postype;
}
