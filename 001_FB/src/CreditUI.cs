/*
 * ShowCredit writes the play user's credit into the label and sets whether the tip shows; after
 * that, each pointer press on this object toggles the tip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 信用分显示；按下时弹出信用分说明
/// </summary>
public class CreditUI : MonoBehaviour, IPointerDownHandler
{
    public Text creditLabel;
    public GameObject tipObj;

    public void ShowCredit(bool showTip)
    {
        creditLabel.text = UsersDataManager.instance.playUserData.credit.ToString();
        tipObj.SetActive(showTip);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        tipObj.SetActive(!tipObj.activeSelf);
    }
}
