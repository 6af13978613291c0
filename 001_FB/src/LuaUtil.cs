/*
 * Forwards skill lookups by id to same-named functions in the Lua LuaUtil table and converts the
 * first returned value. It falls back to 0 or an empty string when no script manager exists or
 * nothing comes back. ChangeRankIcon does not call Lua and instead uses the division data for the
 * given stage.
 */
using System;
using UnityEngine.UI;

/// <summary>
/// 技能分组/等级/类型等信息在 Lua 的技能表里：转调 Lua 的 LuaUtil 表同名函数；没有 Lua 时返回 0/空
/// </summary>
public static class LuaUtil
{
    /// <summary>
    /// Yields null when the script manager is missing or the call returns no values, and only the
    /// first result is used.
    /// </summary>
    static object CallLua(string funName, object arg)
    {
        if (LuaScriptMgr.Instance == null) return null;
        object[] ret = LuaScriptMgr.Instance.CallLuaFunction("LuaUtil." + funName, arg);
        return ret != null && ret.Length > 0 ? ret[0] : null;
    }

    public static uint SkillGroupById(uint id)
    {
        return Convert.ToUInt32(CallLua("SkillGroupById", id) ?? 0u);
    }

    public static uint SkillLevelById(uint id)
    {
        return Convert.ToUInt32(CallLua("SkillLevelById", id) ?? 0u);
    }

    public static uint SkillTypeById(uint id)
    {
        return Convert.ToUInt32(CallLua("SkillTypeById", id) ?? 0u);
    }

    public static int SkillFragRelativeSkill(int fragID)
    {
        return Convert.ToInt32(CallLua("SkillFragRelativeSkill", fragID) ?? 0);
    }

    public static string SkillFragRelativeSkillIcon(int fragID)
    {
        return Convert.ToString(CallLua("SkillFragRelativeSkillIcon", fragID) ?? string.Empty);
    }

    public static void ChangeRankIcon(int stage, Image rankIcon, Image rankNum)
    {
        CommonFunc.ChangeLittleRankIcon(rankIcon, rankNum, DivisionDataManager.instance.GetDivisionDataByStage(stage));
    }
}
