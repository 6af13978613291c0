/*
 * Drives a rank window. The first access to instance instantiates the window prefab. ShowRankInfo
 * resets the tab view, asks the server for the coin ranking and fills in the player's own summary.
 * When the coin reply arrives, its JSON is walked token by token, each object in the ranklist
 * array becomes a RankHeroData in coinRankList, and that list is drawn as one slot per entry in
 * uiGrid. SetToggleStatus switches between rankList and allRankPanel, using isShow as a flip flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class CharacterRankWindowUI : MonoBehaviour
{
    private static CharacterRankWindowUI instance_;
    public GridLayoutGroup uiGrid;
    public GameObject rankHeroSlot;
    public Text myName;
    public Text myLevel;
    public Image myHeadIcon;
    public Text myRank;
    public Text myDivision;
    public GameObject rankList;
    public GameObject allRankPanel;
    public GameObject allRankBtn;

    /// <summary>
    /// Flip flag read by SetToggleStatus: false means the next call shows rankList, and true means
    /// it shows allRankPanel.
    /// </summary>
    private bool isShow = false;

    public static CharacterRankWindowUI instance
    {
        get
        {
            if (instance_ == null)
            {
                GameObject prefab = AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/rankwindowui/CharacterRankWindowUI.prefab");
                GameObject obj = Instantiate(prefab, Vector3.zero,  Quaternion.identity) as GameObject;
                instance_ = obj.GetComponent<CharacterRankWindowUI>();
            }
            return instance_;
        }
    }

    //展示排行榜
    public void ShowRankInfo()
    {
        // Clearing the flag first makes the window always open on rankList.
        isShow = false;
        SetToggleStatus();
        GetLevelRankData();
        GetCoinRankData();
        // UpdateUI runs right away, while the coin list is filled later in OnSuccessGetCoinRank.
        UpdateUI();
    }

    private void UpdateUI()
    {
        myName.text = UsersDataManager.instance.playUserData.userName;
        myLevel.text = "Lv." + UsersDataManager.instance.playUserData.level;
        AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + UsersDataManager.instance.headID + ".png", myHeadIcon);
        // Division and rank are fixed strings here, not values from player data.
        myDivision.text = "倔强黄铜III";
        myRank.text = "100";
    }

    //获取等级排行
    private void GetLevelRankData()
    {
    }

    //获取金币排行
    private void GetCoinRankData()
    {
        // Only the session id and the success callback are passed; the reply text goes to
        // OnSuccessGetCoinRank.
        HttpModule.instance.CoinRankInfo(UsersDataManager.instance.playUserData.sid, null, new CHSocket.CallBackData(OnSuccessGetCoinRank), null, null);
    }

    public List<RankHeroData> levelRankList = new List<RankHeroData>();
    public List<RankHeroData> coinRankList = new List<RankHeroData>();

    private void OnSuccessGetCoinRank(string text)
    {
        // Unity's overloaded equality makes this true once the window's object is destroyed, so a
        // reply that arrives after CloseWindow is dropped.
        if (this == null)
        {
            return;
        }

        // The list is rebuilt from each reply rather than merged.
        coinRankList.Clear();
        JsonReader reader = new JsonReader(text);
        while (reader.Read())
        {
            // LitJson token names are compared as strings. Reading stops at the first array end
            // seen here, and ParseRankData consumes the ranklist array itself.
            if ("ArrayEnd" == reader.Token.ToString())
            {
                break;
            }
            if ("PropertyName" == reader.Token.ToString() && JsonUtil.IsPropertyName(reader, "ranklist"))
            {
                ParseRankData(reader, coinRankList);
            }
        }
        // The coin list is what gets drawn into uiGrid.
        UpdateLevelRankList(coinRankList);
    }

    private void ParseRankData(JsonReader jsonReader, List<RankHeroData> list)
    {
        // Each ObjectStart begins a fresh record and the following ObjectEnd adds it, so fields
        // are filled between the two; properties other than the five matched below are ignored.
        RankHeroData heroData = null;
        while (jsonReader.Read())
        {
            // The first ArrayEnd ends parsing, which closes the ranklist array as long as its
            // entries contain no nested arrays.
            if ("ArrayEnd" == jsonReader.Token.ToString())
            {
                break;
            }
            if ("ObjectStart" == jsonReader.Token.ToString())
            {
                heroData = new RankHeroData();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                list.Add(heroData);
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "uid"))
                {
                    heroData.uid = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "name"))
                {
                    heroData.name = JsonUtil.GetValue(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "level"))
                {
                    heroData.level = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "coin"))
                {
                    heroData.coin = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "iconid"))
                {
                    heroData.iconid = JsonUtil.GetValueInt(jsonReader);
                }
            }
        }
       
    }

    private void UpdateLevelRankList(List<RankHeroData> list)
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
        // runs and every old slot gets removed.
        for (int i = 0; i < uiGrid.transform.childCount; i++)
        {
            Destroy(uiGrid.transform.GetChild(i).gameObject);
        }
        int length = list.Count;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = GameObject.Instantiate(rankHeroSlot, Vector3.zero, Quaternion.identity) as GameObject;
            // Local position and scale are reset after parenting so the slot sits at the grid's
            // own scale.
            go.transform.SetParent(uiGrid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<RankHeroSlot>().SetData(list[i]);
        }
        uiGrid.transform.localPosition = Vector3.zero;
        // Height fits all rows: 5 entries with cell height 100 and spacing 10 give 5*100 + 4*10 =
        // 540.
        uiGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(0, length * uiGrid.cellSize.y + (length-1) * uiGrid.spacing.y);
    }

    private void OnFailGetRank(string error)
    {

    }


    /// <summary>
    /// Both views and both toggle images are hidden first; then one view and one image are shown,
    /// and the flag flips.
    /// </summary>
    public void SetToggleStatus()
    {
        rankList.SetActive(false);
        allRankPanel.SetActive(false);
        allRankBtn.transform.FindChild("Background").gameObject.SetActive(false);
        allRankBtn.transform.FindChild("Checkmark").gameObject.SetActive(false);
        if (!isShow)
        {
            rankList.SetActive(true);
            isShow = true;
            allRankBtn.transform.FindChild("Background").gameObject.SetActive(true);
        }
        else 
        {
            allRankPanel.SetActive(true);
            isShow = false;
            allRankBtn.transform.FindChild("Checkmark").gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Both tab handlers reset the flag, so either one shows rankList.
    /// </summary>
    public void ClickLevelRank()
    {
        isShow = false;
        SetToggleStatus();
    }

    public void ClickCoinRank()
    {
        isShow = false;
        SetToggleStatus();
    }

    public void CloseWindow()
    {
        // Afterwards instance_ refers to a destroyed component, which Unity's null comparison
        // treats as null, so the next instance access builds a new window.
        Destroy(this.gameObject);
    }
}
