/*
 * Popup context for previewing a win box's rewards, keeping the given title and reward list on
 * public fields.
 */
using System.Collections.Generic;

/// <summary>
/// 首胜/胜场宝箱奖励预览
/// </summary>
public class FirstWinRewardInfoContext : WUIContext
{
    public string title;
    public List<RewardData> rewards;

    public FirstWinRewardInfoContext(string _title, List<RewardData> _rewards)
        : base("assets/fblobby/res/prefab/popwin/popwinii/FirstWinRewardInfo.prefab", new string[] { "FBGame_Main/POP" })
    {
        title = _title;
        rewards = _rewards;
    }
}
