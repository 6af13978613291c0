/*
 * Popup description for the club rank list: a fixed prefab under FBGame_Main/POP, plus a selected
 * stage and an optional callback taking an int. The parameterless form leaves the stage 0 and the
 * callback null.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameClubRankListWinContext : WUIContext
{
    public GameClubRankListWinContext()
        : base("assets/fblobby/res/prefab/popwin/popwiniii/ClubRankListPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
    }

    public GameClubRankListWinContext(int selectStage, System.Action<int> callBack = null)
        : base("assets/fblobby/res/prefab/popwin/popwiniii/ClubRankListPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
        SelectStage = selectStage;
        CallBack = callBack;
    }
    public int SelectStage;
    public System.Action<int> CallBack;
}
