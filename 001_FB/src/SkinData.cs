using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 存储皮肤信息
/// </summary>
public class SkinData
{
    public int id;
    public int model;
    public string fbx;
    public string prefab;
    public string animator;
    public string standbackAnimator;
    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    public string audio = string.Empty;
    public int playerID;
    public int iconID;
    public int skinIndex;
    public string skinName;
    public string titleType;
    public string quality;
    public int skinRank;

    public int playerGetType;
    /// <summary>
    /// 价格 生活币
    /// </summary>
    public int price_gold;
    /// <summary>
    /// 价格 点券
    /// </summary>
    public int price_cash;
    /// <summary>
    /// 限时
    /// </summary>
    public float time_limited;
    /// <summary>
    /// 是否是球衣 0-球员皮肤 1-球衣
    /// </summary>
    public int isSkin;
    /// <summary>
    /// 是否有球
    /// </summary>
    public int ifHasBall;
    /// <summary>
    /// 左右手标识
    /// </summary>
    public int hand;
    /// <summary>
    /// 展示状态
    /// </summary>
    public bool showUp;
    /// <summary>
    /// 额外属性
    /// </summary>
    public List<SkinAddAttributeData> skinAddAttributeList;

    /// <summary>
    /// 货币类型
    /// </summary>
    public FEGameCurrency attr_currency;
    /// <summary>
    /// 属性数值
    /// </summary>
    public int attr_defaut = 0;
    /// <summary>
    /// 额外的属性
    /// </summary>
    public int attr = 0;

    /// <summary>
    /// These lists stay null until assigned, because the constructor creates none of them.
    /// </summary>
    public List<SkinPrice> skinPriceList;
    public List<EffectPose> effectPoseList;
    public int fragConverted; // 转化碎片数

    public SkinData()
    {

    }

    public override string ToString()
    {
        return "ID:" + id + ",PlayerID:" + playerID + ",SkinName:" + skinName;
    }

    /// <summary>
    /// 当前皮肤是否是故事模式的球员出场
    /// </summary>
    public bool IsStoryCharacter
    {
        get
        {
            // False outside a story stage. The check matches this skin's id, not playerID, against
            // the team's playerID entries.
            if (CommonData.story_stage == null) return false;
            if (CommonData.story_stage.self_team.playerID.Contains(this.id))
            {
                return true;
            }
            return false;
        }
    }
}

/// <summary>
/// 皮肤额外属性数据
/// </summary>
public class SkinAddAttributeData
{
    public int type;
    public int value;
}

public class SkinPrice
{
    public int type;
    public long time; //限时，单位分
    public int cash;
}

public class EffectPose
{
    public string effectpath;

    public string bones;
    public EffectPose(string _effectpath, string _bones)
    {
        effectpath = _effectpath;
        bones = _bones;
    }

    /// <summary>
    /// bones stays null with this constructor.
    /// </summary>
    public EffectPose(string _effectpath)
    {
        effectpath = _effectpath;
    }
}
