/*
 * Renders one leaderboard row inside the scroll view. ConfigureCellData caches the row's RankInfo
 * and hands it to a Lua script's "Show" function. SetInfo then shows the row's widgets by board
 * type and its placement. Clicking another player's row fetches that player's details, which open
 * in the panel's detail popup.
 */
using I2.Loc;
using LitJson;
using UnityEngine;
using UnityEngine.UI;


public class RankPanelSlot : ScrollableCell
{
	public Image head;
    public Image frame;
	public Text userName;

    public Text winName;

    public Text winNum; 

    public Text backLevel;

    public Text level;

    public Text Rank;

    public Text RankTip;

    // MVP
    public GameObject MvpObj;

    public Text MvpTxt;
    // 排位赛
    public GameObject QualifyObj;

    public Image QualifyImage;
    public Image qualifyNum;

    public Text QualifyStage;

    public Image former_1;
    public Image former_2;
    public Image former_3;

    public Text rankStarNum;
	RankInfo info;

    public LuaTarget luatarget;

    public override void ConfigureCellData()
    {
        if (dataObject == null)
            return;
        // The cached info is what SetInfo and the click handlers read, so they act on the last row
        // given to this cell.
        info = this.dataObject as RankInfo;
        luatarget.InvokeLuaMethod("Show",new object[]{info});
    }

    /// <summary>
    /// Returns at once if no row has been set. Widget visibility follows the row's rankingType, the
    /// way RankPanel.ShowObj does for the player's own row.
    /// </summary>
    public void SetInfo()
    {
        if (info == null)
            return;
        winName.gameObject.SetActive(info.rankingType != (int)GameConstants.RankType.qualifying && info.rankingType!=(int)GameConstants.RankType.mvp);
        winNum.gameObject.SetActive(info.rankingType != (int)GameConstants.RankType.qualifying && info.rankingType!=(int)GameConstants.RankType.mvp);

        MvpObj.SetActive(info.rankingType == (int)GameConstants.RankType.mvp);

        QualifyObj.SetActive(info.rankingType == (int)GameConstants.RankType.qualifying);

        if (info.rankingType == (int)GameConstants.RankType.mvp)
        {
            MvpTxt.text = info.num.ToString();
        }
        else if(info.rankingType==(int)GameConstants.RankType.qualifying)
        {
            var divisionData = DivisionDataManager.instance.GetDivisionDataByStage((int)info.num);
            // 匹配不到时，数据有问题
            CommonFunc.ChangeLittleRankIcon(QualifyImage,qualifyNum, divisionData);
            // With no matching division, the stage and star texts are left as they were.
            if (divisionData != null)
            {
                QualifyStage.text = divisionData.name;
                rankStarNum.text = info.star.ToString();
            }
        }
        else if (info.rankingType == (int)GameConstants.RankType.winRate)
        {
            winName.text = GetLocalizedTitle(info.rankingType);
            winNum.text = string.Format("{0}%", info.num);
        }
        else
        {
            winName.text = GetLocalizedTitle(info.rankingType);
            winNum.text = ((int)info.num).ToString();
        }

        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", UsersDataManager.instance.GetHeadIconID(info.icon)), head);
        CommonFunc.LoadHeadFrame(frame,info.frame);
        userName.text = info.userName;
        backLevel.text = level.text = info.level.ToString();
        // Medals are cleared before the one for this row is set; a reused cell could still show a
        // medal from an earlier row.
        if (former_1.gameObject.activeSelf || former_2.gameObject.activeSelf || former_3.gameObject.activeSelf)
        {
            former_1.gameObject.SetActive(false);
            former_2.gameObject.SetActive(false);
            former_3.gameObject.SetActive(false);
        }
        // Places 1 to 3 show a medal and hide the number; other places show the number text and
        // its tip.
        switch (info.rank)
        {
            case 1:
                former_1.gameObject.SetActive(true);
                Rank.gameObject.SetActive(false);
                RankTip.gameObject.SetActive(false);
                break;
            case 2:
                former_2.gameObject.SetActive(true);
                Rank.gameObject.SetActive(false);
                RankTip.gameObject.SetActive(false);
                break;
            case 3:
                former_3.gameObject.SetActive(true);
                Rank.gameObject.SetActive(false);
                RankTip.gameObject.SetActive(false);

                break;
            default:
                Rank.text = info.rank.ToString();
                Rank.gameObject.SetActive(true);
                RankTip.gameObject.SetActive(true);

                break;
        }
    }

    /// <summary>
    /// Only the MVP title is a localization lookup; the win and win-rate titles are literal
    /// strings.
    /// </summary>
    string GetLocalizedTitle(int index)
    {
        if (index == (int)GameConstants.RankType.mvp)
        {
            return LocalizationManager.GetTranslation("LadderTournamentTip_MVP");
        }
        else if (index == (int)GameConstants.RankType.win)
        {
            return "胜场数";
        }
        else if (index == (int)GameConstants.RankType.winRate)
        {
            return "胜率";
        }
        return null;
    }

    /// <summary>
    /// Clicking the player's own row does nothing.
    /// </summary>
    public void OnClickShowInfo()
    {
        if (info.uid != UsersDataManager.instance.playUserData.uid)
            OnClickGetInfo();
    }

    public void OnClickGetInfo()
    {
        Debug.Log("Get info");
        GameUserInfoTool.Instance.GetUserDetailInfo(info.uid, GetInfoCallBack);
    }

    public void GetInfoCallBack(TeamUserData userData)
    {
        // Uses the static panel instance, which is set only while a RankPanel is open.
        RankPanel.instance.fbGameChatUiInfo.gameObject.SetActive(true);
        RankPanel.instance.fbGameChatUiInfo.GetuserData(userData);
    }
}
