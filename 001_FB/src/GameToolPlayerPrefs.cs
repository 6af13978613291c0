/*
 * Static wrappers over Unity PlayerPrefs for the game tool's test data. Ability strings are keyed
 * by "TestPlayerAbility" plus an id_level string, equipped-skill strings by "TestPlayerSkill" plus
 * a character ID, and per-slot entries by "TestPlayer" plus an index.
 */
using UnityEngine;

public class GameToolPlayerPrefs
{
    /// <summary>
    /// 测试角色能力数据保存
    /// </summary>
    /// <param name="idAndlevel"></param>
    /// <returns></returns>
    public static bool TestPlayerAbilityHasSave(string idAndlevel)
    {
        // A save counts only if the key exists and its stored string is not empty, so a key
        // holding an empty string reads as no save.
        if (PlayerPrefs.HasKey("TestPlayerAbility"+idAndlevel))
        {
            string json = GetTestPlayerAbilityData(idAndlevel);
            return !string.IsNullOrEmpty(json);
        }
        return false;
    }

    public static void SetTestPlayerAbilityData(string idAndlevel, string value)
    {
        PlayerPrefs.SetString("TestPlayerAbility" + idAndlevel, value);
    }

    public static string GetTestPlayerAbilityData(string idAndlevel)
    {
        // null is the default for a missing key, and callers test the result with IsNullOrEmpty.
        return PlayerPrefs.GetString("TestPlayerAbility" + idAndlevel,null);
    }


    /// <summary>
    /// 测试角色技能数据保存
    /// </summary>
    /// <param name="characterID"></param>
    /// <returns></returns>

    public static bool TestPlayerSkillHasSave(int characterID)
    {
        if (PlayerPrefs.HasKey("TestPlayerSkill" + characterID))
        {
            string json = GetTestPlayerSkillData(characterID);
            return !string.IsNullOrEmpty(json);
        }
        return false;
    }

    public static void SetTestPlayerSkillData(int characterID, string skills)
    {
        PlayerPrefs.SetString("TestPlayerSkill" + characterID, skills);
    }

    public static string GetTestPlayerSkillData(int characterID)
    {
        return PlayerPrefs.GetString("TestPlayerSkill" + characterID,null);
    }

    /// <summary>
    /// 模式一保存记录角色数据
    /// </summary>
    public static void SetTestPlayerData(int index, string idandlevel)
    {
        PlayerPrefs.SetString("TestPlayer" + index, idandlevel);
    }

    public static string GetTestPlayerData(int index)
    {
        return PlayerPrefs.GetString("TestPlayer" + index, null);
    }
   
}
