using UnityEngine;
using System;
/// <summary>
/// 同职排位同车赛  平时及赛季结算时界面数据
/// </summary>
[Serializable]
public class SameProData {

    /// <summary>
    /// 当前排位所处位置 东南西北
    /// </summary>
    public int Pos;
    /// <summary>
    /// 是否开启挑战，1-开启，0-不开启
    /// </summary>
    public int openState;

    /// <summary>
    /// 挑战剩余时间，openState为1时使用，单位为秒。
    /// </summary>
    public int left_seconds;

    /// <summary>
    /// 同职排位+挑战剩余次数，openState为1时使用
    /// </summary>
    public int left_times;

    /// <summary>
    /// 十二点前剩余的首胜倍数机会,0表示本日已经无机会，颜色变红
    /// </summary>
    public int left_first_win_second;

    /// <summary>
    /// 自己当前的排位名次，-1表示不在排位中，如果玩家挑战大于1000，则该字段为0时表示不在排位中,其他情况表示在排位中 openState为1时使用
    /// </summary>
    public int myRank;

}
