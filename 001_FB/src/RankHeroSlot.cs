/*
 * Fills one ranking row from a RankHeroData: SetData stores the record, then redraws the head
 * icon, name, level and rank text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankHeroSlot : MonoBehaviour {

    public Image headIcon;

    public Text userName;

    public Text userLevel;

    public GameObject coinObj;

    public Text coin;

    public Text rank;

    private RankHeroData data;

    public void SetData(RankHeroData data_)
    {
        data = data_;
        UpdateUI();
    }

    private void UpdateUI()
    {
        headIcon.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + data.iconid + ".png");
        userName.text = data.name;
        userLevel.text = "Lv." + data.level;
        // The coin display is hidden, and the rank field shows the uid.
        coinObj.SetActive(false);
        rank.text = data.uid.ToString();
    }
}
