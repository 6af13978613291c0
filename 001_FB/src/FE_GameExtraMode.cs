/*
 * Menu handlers for extra game modes. Enabling the object refreshes the top bar, and the story and
 * same-profession entries each load their scene asynchronously from an asset bundle path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FE_GameExtraMode : MonoBehaviour
{
    public TopMain topMain;

    /// <summary>
    /// topMain must be assigned in the inspector, or this throws every time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        topMain.UpdateUI();
    }

    /// <summary>
    /// 进入技能管理
    /// </summary>
    public void EnterSkillManager()
    {
    }

    /// <summary>
    /// 进入常规赛
    /// </summary>
    public void EnterRegularSeason()
    {
    }

    /// <summary>
    /// 进入剧情副本
    /// </summary>
    public void OnEnterStory()
    {
        // LoadSceneMode.Single unloads the current scenes, so this menu is destroyed along with
        // them.
        UISceneMgr.instance.LoadSceneAsyncWithBundlePath("assets/fblobby/scene/gameStory", "gameStory", LoadSceneMode.Single);
    }

    /// <summary>
    /// 进入同职对抗
    /// </summary>
    public void OnEnterSameProChallenge()
    {
        UISceneMgr.instance.LoadSceneAsyncWithBundlePath("assets/fblobby/scene/gameSameProfessionFight", "gameSameProfessionFight", LoadSceneMode.Single);
    }

    /// <summary>
    /// 退回主场景
    /// </summary>
    public void ReturnMain()
    {

    }

}
