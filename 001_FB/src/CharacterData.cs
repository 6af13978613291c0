/*
 * Plain record of one character that holds table stats and per-player server state together, with
 * no logic of its own. Every list and dictionary starts empty rather than null, so callers can add
 * to them or loop over them without null checks. The stat fields are floats while height and the
 * price and ownership fields are ints.
 */
using System.Collections.Generic;

/// <summary>
/// 大厅球员数据：静态属性来自表格（CharacterDataManager），拥有状态、等级、技能等来自服务器（UsersDataManager）
/// </summary>
public class CharacterData
{
    /// <summary>
    /// 球员列表排序用的缓存数据（UsersDataManager.PrepareCharSortData）
    /// </summary>
    public class SortData
    {
        public bool hasThisHero;
        public int markIndex;
        public LobbyPlayerData lpd;
        public CharacterData cd;
    }

    public int characterID;
    public string characterName;
    public string englishName;
    public string chName;
    public string characterNick;
    public string feature;
    public string prefab;
    public string position;
    public string animatorPath;
    public int height;
    public float layup;
    public float dunk;
    public float layInShot;
    public float perimeterShot;
    public float threepointShot;
    public float steal;
    public float block;
    public float rebound;
    public float body;
    public float dribble;
    public float pass;
    public float jump;
    public float spirit;
    public float speed;
    public int coin;
    public int cash;
    public int owned;
    public string burstSkill;
    public int burstID;
    public int control;
    public int location;
    public int activityType;
    public int sortIndex;
    public int sex;

    public int level;
    public int exp;
    /// <summary>限时球员的到期时间，0为永久</summary>
    public long end_time;
    public int skin;
    public int montoid;
    public int rune_page;
    public int stayTrain;
    public int stayTrainNum;
    /// <summary>
    /// Equipped skills hold uint IDs while the learned lists hold int IDs, so values must be
    /// converted when moved between them.
    /// </summary>
    public List<uint> equipSkills = new List<uint>();
    public List<uint> equipFancySkills = new List<uint>();
    public List<int> skillLearnedList = new List<int>();
    public List<int> fancyLearnedList = new List<int>();
    public List<SkillSlotData> skillSlotsList = new List<SkillSlotData>();
    public List<SkillSlotData> skillFancySlotsList = new List<SkillSlotData>();
    public List<int> ornamentList = new List<int>();
    /// <summary>
    /// Keyed by int and empty until filled.
    /// </summary>
    public Dictionary<int, PlayerTrainData> trainList = new Dictionary<int, PlayerTrainData>();
    /// <summary>
    /// Each CharacterData creates its own SortData, so sort caches are never shared between
    /// characters; the cache's cd and lpd fields start null until PrepareCharSortData fills them.
    /// </summary>
    public SortData sortData = new SortData();
    /// <summary>剧情关卡中借用的球员</summary>
    public bool InStory;
}
