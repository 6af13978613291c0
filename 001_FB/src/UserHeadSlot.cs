/*
 * One clickable avatar cell in the head picker: SetData shows the icon's sprite, and a click
 * records its id in UserHeadChange.headIcon, refreshes the picker's button state and shows the
 * selection marker.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UserHeadSlot : MonoBehaviour, IPointerClickHandler
{
    public Image img;

    public GameObject selectObj;

    HeadIconData data;


    public void SetData(HeadIconData data_)
    {
        data = data_;
        UpdateUI();
    }

    void UpdateUI()
    {
        img.sprite = data.img;
    }

    public void OnClick()
    {
        UserHeadChange.headIcon = data.icon;
        FBGame_Main.instance.myUserInfo.changeUserHead.SetSelectStatus();
        selectObj.SetActive(true);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }
}
