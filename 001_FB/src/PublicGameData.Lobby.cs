/*
 * The lobby half of the static PublicGameData holds the lists shared by lobby screens. It also
 * implements ClearLobby, which PublicGameData.Clear calls.
 */
using System.Collections.Generic;

/// <summary>
/// 全局公共数据：大厅各界面共用的状态
/// </summary>
public static partial class PublicGameData
{
    public static List<GameMarquee.MarqueeInfo> noticeList = new List<GameMarquee.MarqueeInfo>();
    public static List<TopMain> TopMainList = new List<TopMain>();

    // 剧情
    public static Dictionary<int, List<Story>> StoryMap = new Dictionary<int, List<Story>>();
    public static List<Story> StoryList = new List<Story>();
    public static List<SStory> StoryFinishedList = new List<SStory>();
    public static Story CurrentOpenedStory;
    public static Story.Story_Stage CurrentOpenedStoryStage;

    // 任务、引导、背包、充值
    public static List<QuestData> questDataList = new List<QuestData>();
    public static List<QuestData> DayDataList = new List<QuestData>();
    public static List<QuestData> WeekDataList = new List<QuestData>();
    public static Dictionary<int, List<RewardData>> guideReward = new Dictionary<int, List<RewardData>>();
    public static List<BackPackData> bpdataList = new List<BackPackData>();

    public static BackPackData GetBackpackDataByID(int id)
    {
        // Returns null when the list itself is null or no entry has the id; with duplicate ids,
        // the first match wins.
        return bpdataList == null ? null : bpdataList.Find(x => x.id == id);
    }

    /// <summary>某球员的一件饰品（饰品表）</summary>
    public static PlayerAccessoryData GetPlayerAccessoryDataByID(int characterID, int accessoryID)
    {
        // An accessory matches only when both its character id and its own id match; the first
        // such entry in accessoryList is returned.
        return FEGamePlayerAccessoryLocalData.accessoryList.Find(x => x.Character_id == characterID && x.id == accessoryID);
    }

    /// <summary>
    /// Only these lists are emptied; TopMainList, StoryList, guideReward and the current story
    /// fields keep their values.
    /// </summary>
    static partial void ClearLobby()
    {
        noticeList.Clear();
        StoryMap.Clear();
        StoryFinishedList.Clear();
        questDataList.Clear();
        DayDataList.Clear();
        WeekDataList.Clear();
        if (bpdataList != null) bpdataList.Clear();
    }
}
