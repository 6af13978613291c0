/*
 * Holds the level tables: exp per user level, exp per character level, a reward and unlock entry
 * per user level, and exp potions. LoadData rebuilds them from the UserExp, CharacterExp and
 * ExpPotion config groups, and GetTextAsset parses a JSON text asset into the same lists. The
 * lookups assume that each table is loaded and ascends by level and by exp. GetUserExpByLevel and
 * GetHeroExpByLevel index the last entry, so calling them on an empty table throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExpDataManager
{
    /// <summary>
    /// The constructor is private, so this eagerly created object is the only instance.
    /// </summary>
    public static ExpDataManager instance = new ExpDataManager();

    /// <summary>
    /// Each entry pairs a level with an exp value; NearestLevel reads these values as ascending
    /// thresholds.
    /// </summary>
    public List<ExpData> userExpList;
    public List<ExpData> playerExpList;
    public List<LevelUpRewardData> levelUpRewardList;
    /// <summary>
    /// The constructor does not create this list, so it stays null until LoadExpData or
    /// ParseEXPPotion runs; ExpMedicineValueByKey checks for that.
    /// </summary>
    public List<ExpPotion> expPotionList;
    public List<LevelUpUnlockData> levelUpUnlockList;

    private ExpDataManager()
    {
        userExpList = new List<ExpData>();
        playerExpList = new List<ExpData>();
        levelUpRewardList = new List<LevelUpRewardData>();
        levelUpUnlockList = new List<LevelUpUnlockData>();
    }

    /// <summary>
    /// 加载经验数据
    /// </summary>
    public void LoadData()
    {
        // LoadExpData then assigns brand-new lists, so any reference held elsewhere to the old
        // lists sees them emptied, not refilled.
        userExpList.Clear();
        playerExpList.Clear();
        levelUpRewardList.Clear();

        LoadExpData();
    }

    /// <summary>
    /// levelUpUnlockList and expPotionList are left as they are.
    /// </summary>
    public void ClearAll()
    {
        userExpList.Clear();
        playerExpList.Clear();
        levelUpRewardList.Clear();
    }

    //从本地加载
    private void LoadExpData()
    {
        // The groups are loaded before the static configs arrays below are read.
        Config.Loader.LoadGroup(Config.Loader.Group.CharacterExp);
        Config.Loader.LoadGroup(Config.Loader.Group.UserExp);
        Config.Loader.LoadGroup(Config.Loader.Group.ExpPotion);
        userExpList = new List<ExpData>();
        levelUpRewardList = new List<LevelUpRewardData>();
        levelUpUnlockList = new List<LevelUpUnlockData>();
        // Each UserExp row adds one entry to each of three lists, so they stay aligned by index;
        // the unlock entries carry no level, so their level is known only from that index.
        foreach (Config.UserExp userexpJsonData in Config.UserExp.configs)
        {
            userExpList.Add(new ExpData
            {
                level = userexpJsonData.id,
                exp = userexpJsonData.exp,
            });
            levelUpRewardList.Add(new LevelUpRewardData
            {
                level = userexpJsonData.id,
                rewardData = new RewardData((int)userexpJsonData.reward.type, userexpJsonData.reward.key, userexpJsonData.reward.param, userexpJsonData.reward.value),
            });
            levelUpUnlockList.Add(new LevelUpUnlockData
            {
                unlockedfunction = userexpJsonData.unlockedfunction,
                unlockedcrestslot = userexpJsonData.unlockedcrestslot,
                unlockedmentor = userexpJsonData.unlockedmentor,
                unlockedskillslot = userexpJsonData.unlockedskillslot,
                showSelf = userexpJsonData.showornot

            });
        }
        // Character rows give only a level and an exp value, with no reward or unlock data.
        playerExpList = new List<ExpData>();
        foreach (Config.CharacterExp playerExpJsonData in Config.CharacterExp.configs)
        {
            playerExpList.Add(new ExpData
            {
                level = playerExpJsonData.id,
                exp = playerExpJsonData.exp,
            });
        }
        expPotionList = new List<ExpPotion>();
        // Config fields map as id to key, designName to name, exp to addEXP, description to des,
        // and minLevel to needLevel.
        foreach (Config.ExpPotion expMedicineJonData in Config.ExpPotion.configs)
        {
            expPotionList.Add(new ExpPotion
            {
                key = expMedicineJonData.id,
                name = expMedicineJonData.designName,
                addEXP = expMedicineJonData.exp,
                des = expMedicineJonData.description,
                needLevel = expMedicineJonData.minLevel
            });
        }
    }

    /// <summary>
    /// 加载到数据后的回调
    /// </summary>
    /// <param name="objs"></param>
    private void GetTextAsset(UnityEngine.Object[] objs)
    {
        // Only the first object is used; an empty array or a non-TextAsset returns without
        // changes. Each section present in the JSON replaces its list, and a missing section
        // leaves that list untouched.
        if (objs.Length > 0)
        {
            TextAsset textAsset = objs[0] as TextAsset;
            if (textAsset == null)
            {
                return;
            }

            string json_str = textAsset.text;
            var jsonObject = LitJson.JsonMapper.ToObject(json_str);

            if (jsonObject != null)
            {
                if (CommonFunc.CheckJsonDataHasKey(jsonObject, "user_exp"))
                {
                    LitJson.JsonData jsonData = jsonObject["user_exp"];
                    ParseExpData(jsonData, userExpList);
                }

                if (CommonFunc.CheckJsonDataHasKey(jsonObject, "player_exp"))
                {
                    LitJson.JsonData jsonData = jsonObject["player_exp"];
                    ParseExpData(jsonData, playerExpList);
                }

                if (CommonFunc.CheckJsonDataHasKey(jsonObject, "levelup_reward"))
                {
                    LitJson.JsonData jsonData = jsonObject["levelup_reward"];
                    ParseLevelUpRewardData(jsonData);
                }

                if (CommonFunc.CheckJsonDataHasKey(jsonObject, "exp_potion"))
                {
                    LitJson.JsonData jsonData = jsonObject["exp_potion"];
                    ParseEXPPotion(jsonData);
                }
            }
        }
    }

    /// <summary>
    /// 解析用户、角色经验
    /// </summary>
    /// <param name="jsonData"></param>
    /// <param name="list"></param>
    private void ParseExpData(LitJson.JsonData jsonData, List<ExpData> list)
    {
        // The list is cleared in place, so the caller's list instance is reused; an entry without
        // "level" or "exp" keeps 0 there.
        list.Clear();
        if (jsonData != null)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                LitJson.JsonData itemJd = jsonData[i];
                ExpData data = new ExpData();

                if (CommonFunc.CheckJsonDataHasKey(itemJd, "level"))
                    data.level = CommonFunc.ParseIntFromString(itemJd, "level");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "exp"))
                    data.exp = CommonFunc.ParseIntFromString(itemJd, "exp");

                list.Add(data);
            }
        }
    }

    /// <summary>
    /// 解析升级奖励
    /// </summary>
    private void ParseLevelUpRewardData(LitJson.JsonData jsonData)
    {
        levelUpRewardList.Clear();
        if (jsonData != null)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                LitJson.JsonData itemJd = jsonData[i];
                LevelUpRewardData data = new LevelUpRewardData();
                // The reward object is created first, so missing keys leave its defaults rather
                // than a null reward.
                data.rewardData = new RewardData();

                if (CommonFunc.CheckJsonDataHasKey(itemJd, "level"))
                    data.level = CommonFunc.ParseIntFromString(itemJd, "level");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "type"))
                    data.rewardData.RewardType = (REWARDTYPE)CommonFunc.ParseIntFromString(itemJd, "type");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "key"))
                    data.rewardData.RewardKey = CommonFunc.ParseIntFromString(itemJd, "key");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "value"))
                    data.rewardData.RewardValue = CommonFunc.ParseIntFromString(itemJd, "value");

                if (CommonFunc.CheckJsonDataHasKey(itemJd, "param"))
                    data.rewardData.param = CommonFunc.ParseIntFromString(itemJd, "param");

                levelUpRewardList.Add(data);
            }
        }
    }

    /// <summary>
    /// 解析药剂的经验数据
    /// </summary>
    /// <param name="jsonData"></param>
    private void ParseEXPPotion(LitJson.JsonData jsonData)
    {
        // Unlike the other parsers, this assigns a new list instead of clearing the existing one.
        expPotionList = new List<ExpPotion>();
        if (jsonData != null)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                LitJson.JsonData itemJd = jsonData[i];
                ExpPotion data = new ExpPotion();

                if (CommonFunc.CheckJsonDataHasKey(itemJd, "id"))
                    data.key = CommonFunc.ParseIntFromString(itemJd, "id");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "name"))
                    data.name = CommonFunc.ParseStringFromJsonData(itemJd, "name");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "addexp"))
                    data.addEXP = CommonFunc.ParseIntFromString(itemJd, "addexp");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "des"))
                    data.des = CommonFunc.ParseStringFromJsonData(itemJd, "des");
                if (CommonFunc.CheckJsonDataHasKey(itemJd, "need_level"))
                    data.needLevel = CommonFunc.ParseIntFromString(itemJd, "need_level");

                expPotionList.Add(data);
            }
        }
    }

    /// <summary>
    /// 根据等级获得用户经验
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetUserExpByLevel(int level)
    {
        // With levels 1 to 50, level 51 returns 0 here, and level 0 matches nothing and also
        // returns 0; an empty list throws, because index -1 is out of range.
        if (level > userExpList[userExpList.Count - 1].level)
        {
            return 0;
        }
        for (int i = 0; i < userExpList.Count; i++)
        {

            if (userExpList[i].level == level)
                return userExpList[i].exp;
        }
        return 0;
    }

    /// <summary>
    /// 根据等级获得玩家经验
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetHeroExpByLevel(int level)
    {
        // Same rules as GetUserExpByLevel, applied to the character table.
        if (level > playerExpList[playerExpList.Count - 1].level)
        {
            return 0;
        }
        for (int i = 0; i < playerExpList.Count; i++)
        {

            if (playerExpList[i].level == level)
                return playerExpList[i].exp;
        }
        return 0;
    }

    /// <summary>
    /// 根据等级获得升级奖励奖励
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public RewardData GetLevelUpRewardByLevel(int level)
    {
        // Returns null when no entry has that level.
        for (int i = 0; i < levelUpRewardList.Count; i++)
        {
            if (levelUpRewardList[i].level == level)
                return levelUpRewardList[i].rewardData;
        }
        return null;
    }

    /// <summary>
    /// 判读经验等级
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public int NearestLevel(int exp)
    {
        // With thresholds level 1 at 0, level 2 at 100 and level 3 at 300, exp 150 matches i = 1
        // (100 ≤ 150 < 300) and gives level 2, and exp 300 or more gives the max level. If the
        // first threshold is above 0, exp between 0 and that threshold matches no pair and returns
        // -1.
        if (exp <= 0)
            return 1;
        if (exp >= userExpList[userExpList.Count - 1].exp)
        {
            return GetUserMaxLevel;
        }
        int level = -1;
        for (int i = 0; i < userExpList.Count - 1; i++)
        {
            ExpData data = userExpList[i];
            ExpData nextdata = userExpList[i + 1];
            if (exp >= data.exp && exp < nextdata.exp)
            {
                level = data.level;
                break;
            }
        }

        return level;
    }

    /// <summary>
    /// 获得用户经验表上的最大等级
    /// </summary>
    public int GetUserMaxLevel
    {
        get
        {
            // Returns 0 for a missing or empty table instead of throwing.
            if (userExpList == null || userExpList.Count <= 0)
            {
                return 0;
            }
            return userExpList[userExpList.Count - 1].level;
        }
    }

    /// <summary>
    /// 获得角色经验表上的最大等级
    /// </summary>
    public int GetPlayerMaxLevel
    {
        get
        {
            if (playerExpList == null || playerExpList.Count <= 0)
            {
                return 0;
            }
            return playerExpList[playerExpList.Count - 1].level;
        }
    }

    /// <summary>
    /// 根据key获得某药剂增加经验的数值
    /// </summary>
    /// <returns></returns>
    public int ExpMedicineValueByKey(int key)
    {
        // An unknown key makes Find return null, so reading addEXP then throws a
        // NullReferenceException.
        if (expPotionList == null || expPotionList.Count <= 0)
        {
            throw new Exception("Exp medicine data is error !");
        }
        return expPotionList.Find(one => one.key == key).addEXP;
    }

}

/// <summary>
/// 药剂
/// </summary>
public class ExpPotion
{
    /// <summary>
    /// key is the config id, and needLevel is the minimum level taken from the config.
    /// </summary>
    public int key;
    public string name;
    public int addEXP;
    public string des;
    public int needLevel;
}
