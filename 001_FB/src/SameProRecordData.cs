using UnityEngine;
using System;


/// <summary>
/// 同职排位.战绩列表
/// </summary>
[Serializable]
public class SameProRecordData
{
    /// <summary>
    /// One match record. The left side keeps only score and icon, while the right side keeps the
    /// user's details.
    /// </summary>
    public int pos;

    //其中是否胜利	
    public int win;

    //左侧得分
    public int left_score;

    //左侧图标放置ID
    public int left_icon;

    //右侧用户ID
    public int right_ID;

    //右侧用户膜拜
    public int right_worship;

    //右侧等级
    public int right_level;

    //右侧角色昵称
    public string right_name;

    //右侧头像id
    public int right_headIconID;

    //右侧得分
    public int right_score;

    //时间点	long值
    public long time;
}
