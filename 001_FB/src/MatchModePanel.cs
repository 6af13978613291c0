/*
 * Shows the matching panel with the localized name for "GameModel" plus the mode number, so 3
 * looks up "GameModel3". Cancelling asks MatchManager to cancel before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶栏下方的匹配中面板：显示匹配的模式，可取消匹配
/// </summary>
public class MatchModePanel : MonoBehaviour
{
    public GameObject BGObj;
    public Text modeLabel;

    public void ShowMatchMode(uint type)
    {
        modeLabel.text = I2.Loc.LocalizationManager.GetTranslation("GameModel" + type);
        BGObj.SetActive(true);
        gameObject.SetActive(true);
    }

    public void OnHideMatch()
    {
        gameObject.SetActive(false);
    }

    public void OnCancelMatch()
    {
        MatchManager.instance.CancelMatch();
        OnHideMatch();
    }
}
