/*
 * Holds a player id and level with separate uint id lists for equipped normal and fancy skills.
 */
using System.Collections.Generic;

/// <summary>
/// 对手球员装备的技能（剧情/练习赛）
/// </summary>
public class PlayerEquipSkill
{
    public int playerid;
    public int level;
    public List<uint> equipSkills = new List<uint>();
    public List<uint> equipFancySkills = new List<uint>();
}
