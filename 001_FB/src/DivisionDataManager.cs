/*
 * Loads the ladder configuration from a JSON text asset into static fields and lists, and answers
 * queries about it. LoadDivisionData passes GetTextAsset as the loader callback. That callback
 * reads the global settings, then ParseDivisionData fills divisionList from the "ranks" array and
 * ParsePhaseList regroups it by phase into DivisionPhaseList. Both lists are static and are
 * created only when the instance property is first read, so the instance must be touched before
 * anything reads them. GetDivisionPhaseList and GetDivisionDataByStage read the parsed lists,
 * while OpenRule and IsInSearson check player level, player count and season time held by
 * UsersDataManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// One entry of the "ranks" array; any field whose key is missing in the JSON keeps its default of
/// 0 or null.
/// </summary>
public class DivisionData
{
    public int stage;
    public int phase;
    public string name;
    public string desc;
    public int icon;
    public int frame_icon;
    public int star;
    public int upGradeScore;
    public int upGradeGame;
    public int upGradeWin;
    public int downGradeLose;
    /// <summary>
    /// Filled from the entry's "stay_win" key, not from a key named after this field.
    /// </summary>
    public int starWin;
    public int rank_list;
    /// <summary>
    /// ParseDivisionData always creates this list, possibly empty, before "season_rewards" is read.
    /// </summary>
    public List<RewardData> rewardList;

    /// <summary>
    /// Read from the entry's "title" key; ParsePhaseList copies the value of the first entry of
    /// each phase onto the group.
    /// </summary>
    public string phaseTitle;

}

/// <summary>
/// Entries of divisionList that share one phase value, kept in the order they appear in the file.
/// </summary>
public class DivisionPhase
{
    public string phaseTitle;
    public int phase;
    public List<DivisionData> DivisionList;
}

public class DivisionDataManager
{
    private static DivisionDataManager instance_;
    public static DivisionDataManager instance
    {
        get
        {
            // Creating the instance also replaces both static lists with empty ones, so they stay
            // null until this getter first runs.
            if (instance_ == null)
            {
                instance_ = new DivisionDataManager();
                divisionList = new List<DivisionData>();
                DivisionPhaseList = new SortedList<int, DivisionPhase>();
            }
            return instance_;
        }
    }

    /// <summary>
    /// Global settings from the top level of the file; each keeps its previous value (0 at start)
    /// when its key is missing.
    /// </summary>
    public static int initStage;
    public static int winScore;
    public static int loseScore;
    public static int open_grade;
    public static int open_players;
    public static int stay_win; 
    public static List<DivisionData> divisionList;
    /// <summary>
    /// Keyed by phase, so SortedList keeps the groups in ascending phase order.
    /// </summary>
    public static SortedList<int, DivisionPhase> DivisionPhaseList;



    public void LoadDivisionData()
    {
        // GetTextAsset receives the loaded objects; nothing is parsed until that callback runs.
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_game_rank.txt", GetTextAsset);
    }

    public void ClearAll()
    {
        // Only the flat list is emptied; DivisionPhaseList keeps its groups until the next parse
        // rebuilds it.
        divisionList.Clear();
    }

    /// <summary>
    /// Only the first loaded object is used; an empty array or a result that is not a TextAsset
    /// leaves all data unchanged.
    /// </summary>
    void GetTextAsset(Object[] objs)
    {
        //在这里读取回调数据
        if (objs.Length > 0)
        {
            //将返回值转换为TextAsset资源
            TextAsset info = objs[0] as TextAsset;

            //如果该资源不存在，则直接返回
            if (info == null)
                return;

            //调用转为列表的函数，将txt的内容保存到list
            JsonData data = JsonMapper.ToObject(info.text);
            if (data != null)
            {
                if (CommonFunc.CheckJsonDataHasKey(data, "init_stage"))
                {
                    initStage = CommonFunc.ParseIntFromString(data, "init_stage");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "win_score"))
                {
                    winScore = CommonFunc.ParseIntFromString(data, "win_score");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "lose_score"))
                {
                    loseScore = CommonFunc.ParseIntFromString(data, "lose_score");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "open_grade"))
                {
                    open_grade = CommonFunc.ParseIntFromString(data, "open_grade");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "open_players"))
                {
                    open_players = CommonFunc.ParseIntFromString(data, "open_players");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "stay_win"))
                {
                    stay_win = CommonFunc.ParseIntFromString(data, "stay_win");
                }
                // Without a "ranks" key both lists keep their previous content.
                if (CommonFunc.CheckJsonDataHasKey(data, "ranks"))
                {
                    JsonData jsonData = data["ranks"];
                    ParseDivisionData(jsonData);
                }
            }
        }
    }

    /// <summary>
    /// Clearing first makes a reload replace the entries instead of appending duplicates. The phase
    /// list is rebuilt at the end even when jsonData is null, which leaves it empty.
    /// </summary>
    private void ParseDivisionData(JsonData jsonData)
    {
        divisionList.Clear();
        if (jsonData != null)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData jsonChild = jsonData[i];
                DivisionData divi = new DivisionData();
                divi.rewardList = new List<RewardData>();
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "stage"))
                {
                    divi.stage = CommonFunc.ParseIntFromString(jsonChild, "stage");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "phase"))
                {
                    divi.phase = CommonFunc.ParseIntFromString(jsonChild, "phase");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "name"))
                {
                    divi.name = CommonFunc.ParseStringFromJsonData(jsonChild, "name");

                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "desc"))
                {
                    divi.desc = CommonFunc.ParseStringFromJsonData(jsonChild, "desc");
                }
                if(CommonFunc.CheckJsonDataHasKey(jsonChild,"icon"))
				{
					divi.icon = CommonFunc.ParseIntFromString(jsonChild, "icon");
				}
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "frame_icon"))
                {
                    divi.frame_icon = CommonFunc.ParseIntFromString(jsonChild, "frame_icon");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "star"))
                {
                    divi.star = CommonFunc.ParseIntFromString(jsonChild, "star");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "upgrade_score"))
                {
                    divi.upGradeScore = CommonFunc.ParseIntFromString(jsonChild, "upgrade_score");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "upgrade_game"))
                {
                    divi.upGradeGame = CommonFunc.ParseIntFromString(jsonChild, "upgrade_game");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "upgrade_win"))
                {
                    divi.upGradeWin = CommonFunc.ParseIntFromString(jsonChild, "upgrade_win");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "downgrade_lose"))
                {
                    divi.downGradeLose = CommonFunc.ParseIntFromString(jsonChild, "downgrade_lose");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "stay_win"))
                {
                    divi.starWin = CommonFunc.ParseIntFromString(jsonChild, "stay_win");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "rank_list"))
                {
                    divi.rank_list = CommonFunc.ParseIntFromString(jsonChild, "rank_list");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "title"))
                {
                    divi.phaseTitle = CommonFunc.ParseStringFromJsonData(jsonChild, "title");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "season_rewards"))
                {
                    JsonData rewardJsonList = jsonChild["season_rewards"];
                    // Rewards are appended straight into this entry's own list.
                    ParseRewardData(rewardJsonList, divi.rewardList);
                }
                divisionList.Add(divi);
            }
        }
        ParsePhaseList();
    }

    /// <summary>
    /// Groups divisionList by phase. Example: entries a (phase 2), b (phase 1) and c (phase 2) give
    /// {1: [b], 2: [a, c]}, and phase 2 takes its title from a.
    /// </summary>
    private void ParsePhaseList()
    {
        DivisionPhaseList.Clear();
        int count = divisionList.Count;
        for (int i = 0; i < count; i++)
        {
            DivisionData data = divisionList[i];
            DivisionPhase dPhase = null;
            if (DivisionPhaseList.TryGetValue(data.phase, out dPhase))
            {
                dPhase.DivisionList.Add(data);
            }
            else
            {
                dPhase = new DivisionPhase();
                dPhase.DivisionList = new List<DivisionData>();
                dPhase.phase = data.phase;
                dPhase.phaseTitle = data.phaseTitle;
                dPhase.DivisionList.Add(data);
                DivisionPhaseList.Add(dPhase.phase, dPhase);
            }
        }
    }

    /// <summary>
    /// Copies the groups in ascending phase order, appends a placeholder phase, then reverses the
    /// list. Example: phases 1 and 2 yield [2, 1, -1], so the highest phase comes first and the
    /// placeholder last. Each call builds a new placeholder.
    /// </summary>
    public List<DivisionPhase> GetDivisionPhaseList()
    {
        List<DivisionPhase> list = new List<DivisionPhase>();
        foreach (var item in DivisionPhaseList)
        {
            list.Add(item.Value);
        }
        list.Add(GetEmptyPhase());
        list.Reverse();
        return list;
    }

    /// <summary>
    /// Placeholder group with phase -1 holding one placeholder division; its title is the
    /// USERINFO10 translation.
    /// </summary>
    private DivisionPhase GetEmptyPhase()
    {
        DivisionPhase dPhase = new DivisionPhase();
        dPhase.DivisionList = new List<DivisionData>();
        dPhase.phaseTitle = I2.Loc.LocalizationManager.GetTranslation("USERINFO10", true, 0, true, false);
        dPhase.phase = -1;
        dPhase.DivisionList.Add(GetEmptyDivisionData());
        return dPhase;
    }

    /// <summary>
    /// Marked with stage -1; title and name share the USERINFO10 translation, all other numeric
    /// fields stay 0 and rewardList stays null.
    /// </summary>
    private DivisionData GetEmptyDivisionData()
    {
        DivisionData division = new DivisionData()
        {
            phaseTitle = I2.Loc.LocalizationManager.GetTranslation("USERINFO10", true, 0, true, false),
            stage = -1,
            name = I2.Loc.LocalizationManager.GetTranslation("USERINFO10", true, 0, true, false)
        };
        return division;
    }



    /// <summary>
    /// Appends one RewardData per array element into the caller's list. The "type" integer is cast
    /// directly to REWARDTYPE, and missing keys leave fields at their defaults.
    /// </summary>
    private void ParseRewardData(JsonData jsonData, List<RewardData> list)
    {
        if (jsonData != null)
        {
            for (int i = 0; i < jsonData.Count; i++)// 数组
            {
                JsonData jsonChild = jsonData[i];
                RewardData data = new RewardData();
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "type"))
                {
                    data.RewardType = (REWARDTYPE)CommonFunc.ParseIntFromString(
                        jsonChild, "type");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "key"))
                {
                    data.RewardKey = CommonFunc.ParseIntFromString(jsonChild,
                        "key");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "param"))
                {
                    data.param = CommonFunc.ParseIntFromString(jsonChild,
                        "param");
                }
                if (CommonFunc.CheckJsonDataHasKey(jsonChild, "value"))
                {
                    data.RewardValue = CommonFunc.ParseIntFromString(
                        jsonChild, "value");
                }
                list.Add(data);
            }
        }
    }

    /// <summary>
    /// Linear scan that returns the first entry with a matching stage, or null when none matches,
    /// including before the data has loaded.
    /// </summary>
    public DivisionData GetDivisionDataByStage(int stage)
    {
        for (int i = 0; i < divisionList.Count; ++i)
        {
            if (divisionList[i].stage == stage)
            {
                return divisionList[i];
            }
        }
        return null;
    }


    /// <summary>
    /// 梯位赛是否满足开启条件
    /// </summary>
    /// <returns></returns>
    public bool OpenRule()
    {
        // Open when the player's level is at least open_grade and playerList has at least
        // open_players entries. Example: with open_grade 5 and open_players 0, level 5 passes and
        // level 4 fails.
        int grade = open_grade;
        int players = open_players;
        if (grade <= UsersDataManager.instance.playUserData.level
            && UsersDataManager.instance.playerList.Count >= players)
            return true;
        return false;
    }

    /// <summary>
    /// 是否处在梯位赛赛季
    /// </summary>
    /// <returns></returns>
    public bool IsInSearson()
    {
        // start and end are divided by 1000 before conversion, while now_dt is converted
        // unchanged; both bounds are inclusive.
        System.DateTime startTime = TimeManager.GetConvertTime(UsersDataManager.start / 1000);
        System.DateTime endTime = TimeManager.GetConvertTime(UsersDataManager.end / 1000);
        System.DateTime nowTime = TimeManager.GetConvertTime(UsersDataManager.now_dt);
        if (nowTime >= startTime && nowTime <= endTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the same value as IsInSearson.
    /// </summary>
    public bool CheckLadderTournament()
    {
        bool b = IsInSearson();
        if (!b)
        {
            return false;
        }
        return true;
    }


}
