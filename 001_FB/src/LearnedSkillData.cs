/*
 * Holds one player's learned skill ids and learned fancy skill ids; both lists start empty, not
 * null.
 */
using System.Collections.Generic;

public class LearnedSkillData
{
    public int playerID;
    public List<int> skillLearnedList = new List<int>();
    public List<int> fancySkillLearnedList = new List<int>();
}
