/*
 * Drives the rune screen, which has tabs, a left column of typed rune slots and a right grid of
 * unequipped runes. A server reply is parsed into runeList, and the left slots get their open slot
 * data from RuneDataManager. ShowRuneList then splits runeList by pos: runes with pos 0 go to the
 * right grid when their type equals curRuneType, and the rest go to tempList, from which EquipRune
 * places them into the left slots. The slots must have their slot data before ShowRuneList runs,
 * because EquipRune matches runes to slots by the pos each slot reports.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

public class FBGameRune : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one; it is not cleared in
    /// this class.
    /// </summary>
    public static FBGameRune instance;

    public TopMain topMain;

    /// <summary>
    /// SetTab toggles each tab's CheckMark, BackGround and Contents, and skips any that are null.
    /// </summary>
    public TabData[] tabDatas;
    /// <summary>
    /// The right grid lists only unequipped runes whose type equals this value. Types 1, 2 and 3
    /// map to the atk, def and hp slot arrays.
    /// </summary>
    public int curRuneType = 0;
    public int curRunePosition = 0;

    /// <summary>
    /// Each array is indexed in the same order as the matching RuneDataManager open list, so it
    /// must be at least as long as that list.
    /// </summary>
    public RuneSlot[] atkRuneSlots;
    public RuneSlot[] defRuneSlots;
    public RuneSlot[] hpRuneSlots;

	public GameObject rightRuneSlot;
	public GridLayoutGroup uiGrid;
    public RuneInfo runeInfo;
    
    //服务器下发的符文列表
    public List<RuneData> runeList = new List<RuneData>();
    /// <summary>
    /// Holds the runes with a non-zero pos from the last ShowRuneList; EquipRune and
    /// GetDataByTypeAndPos search only this list.
    /// </summary>
    private List<RuneData> tempList = new List<RuneData>();
    /// <summary>
    /// Holds the type of each tempList entry, in the same order. A type appears once per equipped
    /// rune of that type, so EquipRune may run for it several times.
    /// </summary>
    private List<int> typeList = new List<int>();

    public GameObject runeListObj;

    private int tabIndex = 0;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each time the panel is enabled, rune info is cleared, the top bar is told to refresh and the
    /// first tab is selected.
    /// </summary>
    void OnEnable()
    {
        runeInfo.SetDatEmpty();
        TopMain.NotifyTopMainUpdate();

        ClickTab1();
    }

    void SetTab(int index)
    {
        // Only the tab at index gets its check mark and contents shown and its background hidden;
        // every other tab gets the reverse. An index with no tab, such as 3 when there are three
        // tabs, leaves all tabs unselected.
        for (int i = 0; i < tabDatas.Length; i++)
        {
            bool isShow = index == i ? true : false;
            if (tabDatas[i].CheckMark != null)
            {
                tabDatas[i].CheckMark.SetActive(isShow);
            }
            if (tabDatas[i].BackGround != null)
            {
                tabDatas[i].BackGround.SetActive(!isShow);
            }
            for (int j = 0; j < tabDatas[i].Contents.Length; j++)
            {
                if (tabDatas[i].Contents[j] != null)
                {
                    tabDatas[i].Contents[j].SetActive(isShow);
                }
            }
        }
    }

    public void ClickTab1()
    {
        tabIndex = 0;
        SetTab(tabIndex);
    }
    public void ClickTab2()
    {
        tabIndex = 1;
        SetTab(tabIndex);
    }
    public void ClickTab3()
    {
        tabIndex = 2;
        SetTab(tabIndex);
    }
    public void ClickTab4()
    {
        tabIndex =3;
        SetTab(tabIndex);
    }

    #region 获取服务器信息单个符文总数
    /// <summary>
    /// Requests rune data for the current user's sid; OnSuccessGetRuneInfo handles the reply.
    /// </summary>
    private void GetRuneInfo()
    {
        HttpModule.instance.GetRuneInfo(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetRuneInfo);
    }

    void OnSuccessGetRuneInfo(string text)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // reply that arrives after this panel is destroyed is ignored.
        if (this == null)
        {
            return;
        }

        JsonReader reader = new JsonReader(text);
        // Scans tokens until the first ArrayEnd. When the rune_list property is met, ParseRuneData
        // consumes that array, including its closing ArrayEnd, and the scan then goes on.
        while (reader.Read())
        {
            if ("ArrayEnd" == reader.Token.ToString())
            {
                break;
            }

            if ("PropertyName" == reader.Token.ToString() && JsonUtil.IsPropertyName(reader, "rune_list"))
            {
                ParseRuneData(reader);
            }
        }

        // Slot data has to be set before ShowRuneList, because EquipRune matches runes to slots by
        // the pos each slot returns.
        UpdateRuneSlotList();

        ShowRuneList();
    }

    /// <summary>
    /// Rebuilds runeList from a reader positioned at the rune_list property. Each ObjectStart makes
    /// a new RuneData, the properties insid, dataid, level, type and pos are written into it, and
    /// each ObjectEnd adds it to the list; other properties are ignored. The first ArrayEnd token
    /// stops the loop.
    /// </summary>
    public void ParseRuneData(JsonReader jsonReader)
    {
        runeList.Clear();
        RuneData rData=null;
        while (jsonReader.Read())
        {
            if ("ArrayEnd" == jsonReader.Token.ToString())
            {
                break;
            }
            if ("ObjectStart" == jsonReader.Token.ToString())
            {
                rData = new RuneData();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                runeList.Add(rData);
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "insid"))
                {
                    rData.insid = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "dataid"))
                {
                    rData.dataid = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "level"))
                {
                    rData.level = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "type"))
                {
                    rData.type = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "pos"))
                {
                    rData.pos = JsonUtil.GetValueInt(jsonReader);
                }
            }
        }
    }
    #endregion

    #region 左边符文栏
    void UpdateRuneSlotList()
    {
        // Runs for types 1, 2 and 3; the loop stops before 4.
        for (int i = 1; i < 4; i++)
        {
            UpdateRuneSlotByType(i);
        }
    }

    void UpdateRuneSlotByType(int type)
    {
        switch (type)
        {
            case 1:
                // Slot j gets the j-th open entry together with its type; slots past the end of
                // the open list keep their previous data.
                for (int j = 0; j < RuneDataManager.atkOpenList.Count; j++)
                {
                    atkRuneSlots[j].SetData(RuneDataManager.atkOpenList[j], type);
                }
                break;
            case 2:
                for (int j = 0; j < RuneDataManager.defOpenList.Count; j++)
                {
                    defRuneSlots[j].SetData(RuneDataManager.defOpenList[j], type);
                }
                break;
            case 3:
                for (int j = 0; j < RuneDataManager.hpOpenList.Count; j++)
                {
                    hpRuneSlots[j].SetData(RuneDataManager.hpOpenList[j], type);
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region 右边符文栏

    /// <summary>
    /// Example: runeList holds A (type 1, pos 0), B (type 1, pos 2) and C (type 2, pos 0), and
    /// curRuneType is 1. A is shown in the grid and C is skipped. B goes to tempList with typeList
    /// [1], and EquipRune(1) gives B to the atk slot whose pos is 2.
    /// </summary>
    public void ShowRuneList()
    {
        tempList.Clear();
        typeList.Clear();
        for (int i = 0; i < uiGrid.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink while
            // this loop runs and every old entry is visited.
            Destroy(uiGrid.transform.GetChild(i).gameObject);
        }

        List<RuneData> nonList = new List<RuneData>();
        for (int i = 0; i < runeList.Count; i++)
        {
            if (runeList[i].pos == 0)
            {
                nonList.Add(runeList[i]);
            }
            else
            {
                tempList.Add(runeList[i]);
                typeList.Add(runeList[i].type);
            }
        }

        List<RuneData> curList = new List<RuneData>();
        for (int i = 0; i < nonList.Count; i++)
        {
            if (nonList[i].type == curRuneType)
            {
                curList.Add(nonList[i]);
            }
        }

        for (int i = 0; i < curList.Count; i++)
        {
            // Each grid entry is a copy of rightRuneSlot, parented to the grid at its local origin
            // with unit scale.
            GameObject obj = GameObject.Instantiate(rightRuneSlot, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.SetParent(uiGrid.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<RightRuneSlot>().SetData(curList[i]);
        }

        // Moves the grid back to its local origin after it has been refilled.
        uiGrid.transform.localPosition = Vector3.zero;

        for (int j = 0; j < typeList.Count; j++)
        {
            EquipRune(typeList[j]);
        }
    }

    /// <summary>
    /// First resets every slot of the given type. Then, for each equipped rune in tempList, it
    /// finds the slots of this type whose pos matches and hands them the rune of this type at that
    /// pos. If only a rune of another type has that pos, GetDataByTypeAndPos returns null and
    /// SetRuneData receives null.
    /// </summary>
    public void EquipRune(int type)
    {
        SetDefultData(type);
        for (int i = 0; i < tempList.Count; i++)
        {
            RuneData runeData = tempList[i];
            switch (type)
            {
                case 1:
                    for (int j = 0; j < atkRuneSlots.Length; j++)
                    {
                        RuneSlotData data = atkRuneSlots[j].GetData();
                        if (data.pos == runeData.pos)
                        {
                            atkRuneSlots[j].SetRuneData(GetDataByTypeAndPos(type, data.pos));
                        }
                    }
                    break;
                case 2:
                    for (int j = 0; j < defRuneSlots.Length; j++)
                    {
                        RuneSlotData data = defRuneSlots[j].GetData();
                        if (data.pos == runeData.pos)
                        {
                            defRuneSlots[j].SetRuneData(GetDataByTypeAndPos(type, data.pos));
                        }
                    }
                    break;
                case 3:
                    for (int j = 0; j < hpRuneSlots.Length; j++)
                    {
                        RuneSlotData data = hpRuneSlots[j].GetData();
                        if (data.pos == runeData.pos)
                        {
                            hpRuneSlots[j].SetRuneData(GetDataByTypeAndPos(type, data.pos));
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Picks the slot array for type 1, 2 or 3 and calls UpdateUI on each of its slots before
    /// EquipRune assigns runes.
    /// </summary>
    void SetDefultData(int type)
    {
        RuneSlot[] curTypeRuneSlots = new RuneSlot[9];

        switch (type)
        {
            case 1:
                curTypeRuneSlots = atkRuneSlots;
                break;
            case 2:
                curTypeRuneSlots = defRuneSlots;
                break;
            case 3:
                curTypeRuneSlots = hpRuneSlots;
                break;
            default:
                break;
        }

        for (int i = 0; i < curTypeRuneSlots.Length; i++)
        {
            curTypeRuneSlots[i].UpdateUI();
        }
    }

    /// <summary>
    /// Returns the first tempList entry that has both the given type and the given pos, or null
    /// when none matches.
    /// </summary>
    public RuneData GetDataByTypeAndPos(int type, int pos)
    {
        for (int i = 0; i < tempList.Count; i++)
        {
            RuneData rData = tempList[i];
            if (rData.type == type && rData.pos == pos)
            {
                return rData;
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Disables the top bar's buttons, then starts an asynchronous fade load of the gameMain scene.
    /// </summary>
    public void ReturnMain()
    {
        topMain.DisableBtton();
        UISceneMgr.instance.LoadSceneAsync("gameMain", SceneLoading.LoadingType.FadeInOut);
    }
}
