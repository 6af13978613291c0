/*
 * Carries the data a reward popup needs: a title, a reward list, a reward type and a story part
 * state. Both constructors bind it to the same prefab path and the "FBGame_Main/POP" parent path.
 */
using System.Collections.Generic;

/// <summary>
/// 获得奖励弹窗
/// </summary>
public class PopRewardsWindowWContext : WUIContext
{
    public const string PopPath = "assets/fblobby/res/prefab/popwin/popwinii/PopRewardsWindow.prefab";
    public string title;
    public List<RewardData> rewardList;
    public GetRewardType rewardType;
    public StoryPartState storyPartState;

    /// <summary>
    /// Leaves title and rewardList null and storyPartState at its default, so the popup gets only
    /// the reward type.
    /// </summary>
    public PopRewardsWindowWContext(GetRewardType _rewardType) : base(PopPath, new string[] { "FBGame_Main/POP" })
    {
        rewardType = _rewardType;
    }

    public PopRewardsWindowWContext(string _title, List<RewardData> _rewardList, GetRewardType _rewardType, StoryPartState _storyPartState = StoryPartState.None)
        : base(PopPath, new string[] { "FBGame_Main/POP" })
    {
        title = _title;
        rewardList = _rewardList;
        rewardType = _rewardType;
        storyPartState = _storyPartState;
    }
}
