/*
 * Static lobby state shared across screens, with no reset logic here; each value lasts until some
 * caller assigns it again, and the lists start empty.
 */
using System.Collections.Generic;

/// <summary>
/// 大厅公共状态：功能开关、剧情/练习赛选择、当前场景ID等
/// </summary>
public static class CommonData
{
    /// <summary>服务器下发的功能标签（funcList），包含即表示该功能关闭</summary>
    public static List<int> FunTag = new List<int>();

    /// <summary>
    /// A true result means the feature is disabled; callers must negate it to test whether the
    /// feature is available.
    /// </summary>
    public static bool FindFunTag(FunTag tag)
    {
        return FunTag.Contains((int)tag);
    }

    public static bool IsMathching;
    public static bool isAssetLoad;
    public static int scenceID;
    public static GuideFightMode guideMode = GuideFightMode.None;
    public static FBLobby2Game.SelectPro gameSelectPro = FBLobby2Game.SelectPro.None;
    /// <summary>出战时携带的徽章（符文）</summary>
    public static List<FBLobby2Game.RuneDetailInfo> c_crestlist = new List<FBLobby2Game.RuneDetailInfo>();

    #region 剧情
    public static FBLobby2Game.StoryGameMode storyGameMode = FBLobby2Game.StoryGameMode.None;
    public static Story.Story_Stage story_stage;
    public static StoryStageState StoryStageState = StoryStageState.None;
    public static StoryPartState storyPartState = StoryPartState.None;
    public static int storyID;
    public static int storySection;
    public static int storyScenceID;
    #endregion
}
