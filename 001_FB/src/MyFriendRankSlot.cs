/*
 * A friend-rank cell that shows the hero's head icon by iconid and writes data.level into the rank
 * label; any click opens the rank view on FBGame_Main.instance, whichever slot was clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;
using I2.Loc;

public class MyFriendRankSlot : MonoBehaviour, IPointerClickHandler
{
    public Image headIcon;
    public Text rank;

    private RankHeroData data;

    public void OnPointerClick (PointerEventData eventData)
    {
        FBGame_Main.instance.ShowRank();
    }

    public void SetData(RankHeroData data_)
    {
        data = data_;
        UpdateUI();
    }

    private void UpdateUI()
    {
        headIcon.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + data.iconid + ".png", true);
        rank.text = data.level.ToString();
    }
}
