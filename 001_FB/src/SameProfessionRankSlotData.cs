using UnityEngine;
using System;


/// <summary>
/// 职业-同职排位-槽上数据
/// </summary>
[Serializable]
public class SameProfessionRankSlotData
{
    /// <summary>
    /// One row of the same-profession ranking. rank and rate give its order.
    /// </summary>
    public  int id;

    public string iconID;  //头像ID

    public  int level;  //等级

    public  string name;  //名称

    public  int worship;    //膜拜值

    public  int rank;    //排名

    public  float rate;  //混合值  rate高 则前

    public  int times; //总场次

    public  int win; //胜利场次

    /// <summary>
    /// 自己所处的位置
    /// </summary>
    public HeroDataManager.HeroType pos;
        
}
