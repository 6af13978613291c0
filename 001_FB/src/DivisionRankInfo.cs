/*
 * Shows a two-tab ranking panel. Opening it stores the player's own row, selects the first tab and
 * requests that tab's list from the server unless the list is already held. The reply is parsed
 * token by token into one of two lists, chosen by the stage field. The grid of slot objects is
 * then grown or trimmed to match, and the player's index in that list is found and shown in a
 * separate slot. Tab 0 asks for stage 1 and tab 1 asks for stage 0. The stage field must be set
 * before each request, because the reply handler reads it to pick the target list.
 */
using System;
using I2.Loc;
using CHSocket;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DivisionRankInfo : MonoBehaviour
{
    /// <summary>
    /// One entry per tab. SetTab treats the array index as the tab index, so the order must match
    /// ClickTanb1 (tab 0) and ClickTanb2 (tab 1).
    /// </summary>
    public TabData[] tabDatas;

    public GridLayoutGroup uiGrid;
    /// <summary>
    /// Template cloned to add rows to the grid; Awake hides the template itself.
    /// </summary>
    public LadderTournamentDivisionRankSlot rankSlot;
    public LadderTournamentDivisionRankSlot myRankSlot;
    private GameRankUser myData;
    /// <summary>
    /// Player's index in the list last received, as passed to myRankSlot. It starts at 0 and is -1
    /// when the player is not in that list.
    /// </summary>
    private int rank;
    private int tabIndex = 0;
    /// <summary>
    /// Stage of the pending request. The reply handler reads it to choose the target list, so a tab
    /// change made before the reply arrives sends the rows to the new tab's list.
    /// </summary>
    private int stage;

    /// <summary>
    /// Rows for stage 0 (second tab) and stage 1 (first tab). Every reply clears both lists, so
    /// only the stage just fetched stays cached.
    /// </summary>
    private List<GameRankUser> myRanklist = new List<GameRankUser>();
    private List<GameRankUser> strongestRankList = new List<GameRankUser>();



    void Awake()
    {
        rankSlot.gameObject.SetActive(false);
    }


    /// <summary>
    /// UpdateUI runs right after the request starts, so the own-row slot first shows the rank from
    /// the previous reply (0 before any reply). It is updated again when a reply arrives.
    /// </summary>
    public void ShowRankInfo(GameRankUser data)
    {
        gameObject.SetActive(true);
        myData = data;
        ClickTanb1();

        UpdateUI();
    }

    /// <summary>
    /// Fills a zero icon id or an empty name from the logged-in player's data. The values are
    /// written into myData itself, so the stored object keeps them afterwards.
    /// </summary>
    void UpdateUI()
    {
        if (myData.iconid == 0)
        {
            myData.iconid = UsersDataManager.instance.headID;
        }

        if (string.IsNullOrEmpty(myData.name))
        {
            myData.name = UsersDataManager.instance.playUserData.userName;
        }
        myRankSlot.SetData(myData, rank);
    }

    void GetMyRankList(int stage_)
    {
        stage = stage_;                
        // The reply goes to OnSuceessRankGameStageInfo; the other callback slots are passed null.
        HttpModule.instance.GetRankGameStageInfo(UsersDataManager.instance.playUserData.sid, stage_, null, new CHSocket.CallBackData(OnSuceessRankGameStageInfo), null, null);
    }

    public void OnSuceessRankGameStageInfo(string text)
    {
        // Unity's overloaded == reports a destroyed component as null, so a reply that arrives
        // after the panel is destroyed is dropped.
        if (this == null)
        {
            return;
        }
        myRanklist.Clear();
        strongestRankList.Clear();

        GameRankUser gameRankUser = null;
        LitJson.JsonReader reader = new LitJson.JsonReader(text);
        // The outer loop scans for the part_list property and stops at the first array end it
        // reads itself. The inner loop builds one GameRankUser per object in that array.
        while (reader.Read())
        {
            if ("ArrayEnd" == reader.Token.ToString())
                break;

            if ("PropertyName" == reader.Token.ToString() && JsonUtil.IsPropertyName(reader, "part_list"))
            {
                while (reader.Read())
                {
                    if ("ArrayEnd" == reader.Token.ToString())
                        break;

                    // An object start begins a fresh row, and an object end appends it to the list
                    // for the current stage field; stages other than 0 and 1 drop the row.
                    if ("ObjectStart" == reader.Token.ToString())
                    {
                        gameRankUser = new GameRankUser();
                    }
                    else if ("ObjectEnd" == reader.Token.ToString())
                    {
                        if (stage == 0)
                        {
                            myRanklist.Add(gameRankUser);
                        }
                        else if (stage == 1)
                        {
                            strongestRankList.Add(gameRankUser);
                        }
                    }
                    else if ("PropertyName" == reader.Token.ToString())
                    {
                        // Property names other than those checked here are ignored.
                        if (JsonUtil.IsPropertyName(reader, "uid"))
                        {
                            gameRankUser.uid = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "name"))
                        {
                            gameRankUser.name = JsonUtil.GetValue(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "stage"))
                        {
                            gameRankUser.stage = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "iconid"))
                        {
                            gameRankUser.iconid = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "level"))
                        {
                            gameRankUser.level = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "iconid"))
                        {
                            gameRankUser.iconid = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "score"))
                        {
                            gameRankUser.score = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "upgrade_status"))
                        {
                            gameRankUser.upgrade_status = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "upgrade_win"))
                        {
                            gameRankUser.upgrade_win = JsonUtil.GetValueInt(reader);
                        }
                        else if (JsonUtil.IsPropertyName(reader, "upgrade_lose"))
                        {
                            gameRankUser.upgrade_lose = JsonUtil.GetValueInt(reader);
                        }
                    }
                }
            }
        }

        UpdateDivisionListByStage(stage);
        // The player's own row takes its index in the list shown, as the rows do; -1 when absent.
        rank = (stage == 0 ? myRanklist : strongestRankList).FindIndex(user => user.uid == UsersDataManager.instance.playUserData.uid);
        UpdateUI();
    }

    /// <summary>
    /// Reuses slot objects under uiGrid, counting inactive ones too. It clones rankSlot until there
    /// are enough slots, hides any slots beyond the list length, then fills the first totalCount
    /// slots, giving row i the rank i.
    /// </summary>
    void UpdateDivisionListByStage(int stage_)
    {
        List<GameRankUser> tempUserList = new List<GameRankUser>();
        // A stage other than 0 or 1 leaves the list empty, which hides every slot.
        if (stage_ == 0)
        {
            tempUserList = myRanklist;
        }
        else if (stage_ == 1)
        {
            tempUserList = strongestRankList;
        }
            
        
        LadderTournamentDivisionRankSlot[] divisionRankSlots = uiGrid.GetComponentsInChildren<LadderTournamentDivisionRankSlot>(true);
        int currCount = divisionRankSlots.Length;
        int totalCount = tempUserList.Count;

        if (currCount < totalCount)
        {
            int overCount = totalCount - currCount;
            for (int i = 0; i < overCount; i++)
            {
                GameObject go = GameObject.Instantiate(rankSlot.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(uiGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
        }
        else
        {
            LadderTournamentDivisionRankSlot[] tempdivisionRankSlots = uiGrid.GetComponentsInChildren<LadderTournamentDivisionRankSlot>(true);
            for (int i = totalCount; i < currCount; i++)
            {
                tempdivisionRankSlots[i].gameObject.SetActive(false);
            }
        }

        // Queried again so that clones created above are included.
        LadderTournamentDivisionRankSlot[] tempDivisionRankSlots_ = uiGrid.GetComponentsInChildren<LadderTournamentDivisionRankSlot>(true);
        for (int i = 0; i < totalCount; i++)
        {
            tempDivisionRankSlots_[i].gameObject.SetActive(true);
            tempDivisionRankSlots_[i].SetData(tempUserList[i], i);            
        }

        uiGrid.transform.localPosition = Vector3.zero;
        // The height fits the rows: 3 rows with cell height 100 and spacing 10 give 3*100 + 2*10 =
        // 320. With no rows it comes to -spacing.y, and the width is set to 0.
        uiGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(0, totalCount * uiGrid.cellSize.y + (totalCount - 1) * uiGrid.spacing.y);
    }

    /// <summary>
    /// First tab, backed by stage 1. If its list is already filled, the request is skipped.
    /// </summary>
    public void ClickTanb1()
    {
        tabIndex = 0;
        SetTab(tabIndex);
        Debug.Log("AAAAAAAAAAAA  " + strongestRankList.Count);
        if (strongestRankList.Count > 0)
        {
           
            return;
        }
        stage = 1;
        GetMyRankList(stage);
    }

    /// <summary>
    /// Second tab, backed by stage 0, with the same cache check as ClickTanb1.
    /// </summary>
    public void ClickTanb2()
    {
        tabIndex = 1;
        SetTab(tabIndex);
        Debug.Log("BBBBBBBBBBBBB  "+ myRanklist.Count);
        if (myRanklist.Count > 0)
        {          
            return;
        }
        stage = 0;
        GetMyRankList(stage);
    }

    /// <summary>
    /// For the selected tab, the check mark and contents are shown and the background is hidden;
    /// every other tab gets the opposite. Null check marks, backgrounds and content entries are
    /// skipped.
    /// </summary>
    private void SetTab(int index)
    {
        for (int i = 0; i < tabDatas.Length; i++)
        {
            bool active = index == i ? true : false;

            if (tabDatas[i].CheckMark != null)
            {
                tabDatas[i].CheckMark.SetActive(active);
            }

            if (tabDatas[i].BackGround != null)
            {
                tabDatas[i].BackGround.SetActive(!active);
            }

            for (int j = 0; j < tabDatas[i].Contents.Length; j++)
            {
                if (tabDatas[i].Contents[j] != null)
                {
                    tabDatas[i].Contents[j].SetActive(active);
                }
            }
        }
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }



}
