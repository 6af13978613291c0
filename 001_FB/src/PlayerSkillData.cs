/*
 * Groups a player's learnable skills into normal and fancy lists, both starting empty.
 */
using System.Collections.Generic;

public class PlayerSkillData
{
    public int playerID;
    public List<StudySkillData> studySkillList = new List<StudySkillData>();
    public List<StudySkillData> fancyStudySkillList = new List<StudySkillData>();
}
