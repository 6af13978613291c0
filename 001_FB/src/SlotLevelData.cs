/*
 * Pairs a skill slot position and opening level with its rental options in rendList.
 */
using System.Collections.Generic;

/// <summary>
/// 技能槽开放等级及租用价格
/// </summary>
public class SlotLevelData
{
    public int pos;
    public int openLevel;
    public List<SkillSlotRentData> rendList = new List<SkillSlotRentData>();
}
