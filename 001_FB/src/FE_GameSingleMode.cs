/*
 * Screen for choosing single-player training. Both entry methods set the game mode (1-on-1 or
 * 3-on-3), clear the side selection and the strongest-mode flag, then push the same training
 * context. OnEnable refreshes the top bar each time the screen is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class FE_GameSingleMode : MonoBehaviour
{
    public TopMain topMain;
    void OnEnable()
    {
        topMain.UpdateUI();
    }

    public void EnterSingleTrainingMode()
    {
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        PublicGameData.IsStrongestMode=false;
        UIContextMgr.Push(new FE_GameThreeTrainingModeContext());
    }
    public void EnterThreeTrainingMode()
    {
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        PublicGameData.IsStrongestMode=false;
        UIContextMgr.Push(new FE_GameThreeTrainingModeContext());
    }

    public void ReturnMain()
    {
        // The top bar buttons are disabled before the asynchronous scene load starts, so they
        // cannot be pressed again while the battle mode scene loads.
        topMain.DisableBtton();
        UISceneMgr.instance.LoadSceneAsync("gameBattleMode", SceneLoading.LoadingType.FadeInOut);
    }
}
