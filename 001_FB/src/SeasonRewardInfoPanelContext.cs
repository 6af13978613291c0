/*
 * Context for a season-reward popup that carries a rank, a type and a close callback. The
 * parameterless constructor leaves rank and type at 0 and closeCall null.
 */
using System;

/// <summary>
/// 赛季奖励说明弹窗
/// </summary>
public class SeasonRewardInfoPanelContext : WUIContext
{
    public const string PopPath = "assets/fblobby/res/prefab/popwin/popwinii/SeasonRewardInfoPanel.prefab";
    public int rank;
    public int type;
    public Action closeCall;

    public SeasonRewardInfoPanelContext() : base(PopPath, new string[] { "FBGame_Main/POP" }) { }

    public SeasonRewardInfoPanelContext(int _rank, int _type, Action _closeCall) : base(PopPath, new string[] { "FBGame_Main/POP" })
    {
        rank = _rank;
        type = _type;
        closeCall = _closeCall;
    }
}
