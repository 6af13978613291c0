/*
 * Describes the training-mode panel. Both constructors pass the same UI type, prefab path and
 * one-entry string array to the base. The stage constructor also stores the story stage, while the
 * other leaves m_StoryStage at its default.
 */
using static Story;
using UnityEngine;

//游戏3.0  训练模式
public class FE_GameThreeTrainingModeContext:UIContext  {

    public Story.Story_Stage m_StoryStage;

    public FE_GameThreeTrainingModeContext( Story_Stage _stage) : base(
        UIType.UIType_GameThreTrainingModeFram,
        "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameTrainingMode.prefab", new string[] { "FBGame_Main/BP" })
    {
        m_StoryStage = _stage;
    }



    public FE_GameThreeTrainingModeContext() : base(UIType.UIType_GameThreTrainingModeFram, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameTrainingMode.prefab", new string[] { "FBGame_Main/BP" })
    {

    }
}
