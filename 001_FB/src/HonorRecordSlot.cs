/*
 * A honor list cell: SetData stores a HonorData and shows the icon and background, SetEmpty hides
 * both, and pointer clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;
using I2.Loc;

public class HonorRecordSlot : MonoBehaviour, IPointerClickHandler
{
    public Image honorIcon;
    public Text honorTitle;
    public Image honorTypeImage;

    public GameObject bgObj;

    private HonorData data;

    public void OnPointerClick (PointerEventData eventData)
    {

    }

    public void SetData(HonorData data_)
    { 
        data = data_;
        UpdateUI();
    }

    private void UpdateUI()
    {
        honorIcon.gameObject.SetActive(true);
        bgObj.SetActive(true);
    }

    public void SetEmpty()
    {
        honorIcon.gameObject.SetActive(false);
        bgObj.SetActive(false);
    }
}
