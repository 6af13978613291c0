/*
 * Fills one ranking row from a GameRankUser and a zero-based rank. The head icon comes from the
 * icon id. The division icon, frame and name come from the division data for the row's stage. The
 * highlight frame and the own-row flag come from the rank and the uid.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DivisionRankSlot : MonoBehaviour {

	public Image playerIcon;
    public Text playerName;
    public Text playerLv;
    public Image divisionIcon;
    public Image img_icon_frame;
    public Text divisionName;
    public Text txt_rank;
    public GameObject[] rankFrameObjs;
    public Text rankLabel;

    GameRankUser data;
    int rank;
    public GameObject obj_MyRankFlag;
    /// <summary>
    /// Callers pass the list index as rank_, and the row shows rank_ + 1.
    /// </summary>
    public void SetData(GameRankUser data_ , int rank_)
    {
        data = data_;
        rank = rank_;

        UpdateUI();
    }

    void UpdateUI()
    {
        playerIcon.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + data.iconid + ".png", true);

        DivisionData divisionData = DivisionDataManager.instance.GetDivisionDataByStage(data.stage);
        // When no division data exists for the stage, fixed fallback sprites and the
        // DIVISIONNAME16 label are used instead.
        if (divisionData != null)
        {
            divisionIcon.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/gamerank/Rankmatch_Step_" + divisionData.icon + ".png", true);

            img_icon_frame.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/unpackedimages/rank/Rank_Border_" + divisionData.frame_icon + ".png", true);

            divisionName.text = LocalizationManager.GetTranslation(string.Format("DIVISIONNAME{0}", data.stage));
        }
        else
        {
            img_icon_frame.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/unpackedimages/rank/Rank_Border_0.png", true);
            divisionIcon.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/gamerank/Rankmatch_Step_0.png", true);
            divisionName.text = LocalizationManager.GetTranslation("DIVISIONNAME16");
        }


        // Needs at least four entries: one frame each for ranks 0 to 2 and a shared one for rank 3
        // and up. A rank of -1 turns all four off and shows 0.
        rankFrameObjs[0].SetActive(rank == 0);
        rankFrameObjs[1].SetActive(rank == 1);
        rankFrameObjs[2].SetActive(rank == 2);
        rankFrameObjs[3].SetActive(rank >= 3);

        txt_rank.text = (rank+1).ToString();
        
        // The default name is written back into the data object the caller passed in.
        if (string.IsNullOrEmpty(data.name)) { data.name = "Nick"; }
        playerName.text = data.name;
        playerLv.text = "Lv." + data.level;
        obj_MyRankFlag.SetActive(data.uid == UsersDataManager.instance.playUserData.uid);
        rankLabel.text = (rank + 1).ToString();
    }

    /// <summary>
    /// Wraps str in a rich-text color tag, orange when isMe is true and grey otherwise.
    /// </summary>
    public string SetColor(string str, bool isMe)
    {
        if (isMe)
        {
            return string.Format("<color=#FF7D00>{0}</color>", str);
        }
        else{
            return string.Format("<color=#A0A0A0>{0}</color>", str);
        }        
    }
}
