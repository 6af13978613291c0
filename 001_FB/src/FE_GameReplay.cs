/*
 * Lists the replays saved on this device, which are stored as a JSON array in PlayerPrefs under
 * "ReplaysList". The first tab reloads that list, sorts it newest first, hands it to the scroll
 * controller and shows the tip object when it is empty. The other two tabs show the tip and set
 * SceneData.LayoutOperation. The static instance is set in Awake and cleared on destroy; replay
 * slots call through it to delete an entry, which rewrites the stored list and reloads it, or to
 * open the result detail screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using LitJson;
using UnityEngine.SceneManagement;
using LuaFramework;

public class FE_GameReplay : FEUIBehaviour
{
	/// <summary>
	/// Set to the most recent awakened panel and used by FE_GameReplaySlot; it is null after
	/// OnDestroy.
	/// </summary>
	public static FE_GameReplay instance;
	public const int LIMIT_GAMEREPLAY = 20;
	public FE_GameReplaySlot ReplaySlot;
	/// <summary>
	/// Entry i matches tabIndex i; SetTab switches their check marks, backgrounds and content
	/// objects.
	/// </summary>
	public TabData[] tabDatas;
	public GameObject TipObj;
	public ScrollableAreaController scrollController;

	/// <summary>
	/// 0 is the replay list and 1 and 2 are the tabs set by OnClickTab2 and OnClickTab3.
	/// </summary>
	[HideInInspector]
	public int tabIndex		= 0;
	
	private List<FE_GameReplayData> replayDataList;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// OnEnable, Open and Reopen all go back to the first tab, so the list is read from PlayerPrefs
	/// again each time.
	/// </summary>
	public void OnEnable()
	{
		OnClickTab1();
	}
	public override void Open()
	{
		base.Open();
		OnClickTab1();
	}
	public override void Reopen()
	{
		base.Reopen();
		OnClickTab1();
	}
    public override void OnDestroy()
    {
        base.OnDestroy();
	    instance = null;
    }
	
	/// <summary>
	/// For the selected index the check mark and contents are switched on and the background off;
	/// every other tab gets the reverse. Null references are skipped. Example: with index 1 and
	/// three tabs, only tab 1 shows its check mark.
	/// </summary>
	private void SetTab(int index)
	{
		for(int i = 0; i < tabDatas.Length; i++)
		{
			bool isSelected = index == i;
			if(tabDatas[i].CheckMark != null)
			{
				tabDatas[i].CheckMark.SetActive(isSelected);
			}
			if(tabDatas[i].BackGround != null)
			{
				tabDatas[i].BackGround.SetActive(!isSelected);
			}
			for(int j = 0; j < tabDatas[i].Contents.Length; j++)
			{
				if(tabDatas[i].Contents[j] != null)
				{
					tabDatas[i].Contents[j].SetActive(isSelected);
				}
			}
		}
	}

	public void OnClickTab1()
	{
		tabIndex = 0;
		SetTab(tabIndex);
		UpdateReplayContents();
	}
	/// <summary>
	/// The tip is shown here whatever is stored, and LayoutOperation is set to the digits of the
	/// given number as a string.
	/// </summary>
	public void OnClickTab2()
	{
		tabIndex = 1;
		SetTab(tabIndex);
		OnHideAll();
		TipObj.SetActive(true);
		SceneData.LayoutOperation = 2006003.ToString();
	}
	public void OnClickTab3()
	{
		tabIndex = 2;
		SetTab(tabIndex);
		OnHideAll();
		TipObj.SetActive(true);
		SceneData.LayoutOperation = 2006005.ToString();
	}
	/// <summary>
	/// The list is parsed again from PlayerPrefs on every call, so external changes to the stored
	/// string show up here.
	/// </summary>
	private void UpdateReplayContents()
	{
        replayDataList = new List<FE_GameReplayData>();
        replayDataList = GetReplaysList();
        // SortFun puts larger dt values first.
        replayDataList.Sort(SortFun);
        scrollController.InitializeWithData(replayDataList, null, null, null);
		// The tip is shown only for an empty list and hidden otherwise.
		if(replayDataList.Count <= 0)
		{
			TipObj.SetActive(true);
		}
		else
		{
			TipObj.SetActive(false);
		}
	}
	/// <summary>
	/// With no stored key the default "[]" yields an empty list. A top-level field is assigned only
	/// when its key exists, otherwise it keeps its default. Hero fields are parsed without a key
	/// check.
	/// </summary>
	public static List<FE_GameReplayData> GetReplaysList()
	{
		List<FE_GameReplayData> replayLauList = new List<FE_GameReplayData>();
		string replayInfo = PlayerPrefs.GetString("ReplaysList", "[]");

		// Parsing happens before the try, and the catch only handles UnassignedReferenceException,
		// so any other exception reaches the caller.
		JsonData jsonSeriesData = JsonMapper.ToObject(replayInfo);
		
		try {
			if (jsonSeriesData != null && jsonSeriesData.IsArray)
			{
				int count = jsonSeriesData.Count;
				for (int i = 0; i < count; i++)
				{
					FE_GameReplayData replayData = new FE_GameReplayData();
                    // Every entry gets its own hero list, so Herolist is empty but not null when
                    // the key is missing.
                    replayData.Herolist = new List<GameResultHeroSlot.GameResultHeroSlotData>();
                    JsonData repalyInfo = jsonSeriesData[i];
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "replayID"))
                    {
                        replayData.replayID = CommonFunc.ParseIntFromString(repalyInfo, "replayID");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "userName"))
                    {
                        replayData.userName = CommonFunc.ParseStringFromJsonData(repalyInfo, "userName");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "userIcon"))
                    {
                        replayData.userIcon = CommonFunc.ParseIntFromString(repalyInfo, "userIcon");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "repalytype"))
                    {
                        replayData.repalytype = CommonFunc.ParseIntFromString(repalyInfo, "repalytype");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "win"))
                    {
                        replayData.win = CommonFunc.ParseIntFromString(repalyInfo, "win");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "dt"))
                    {
                        replayData.dt = CommonFunc.ParseLongFromString(repalyInfo, "dt");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "replayPath"))
                    {
                        replayData.replayPath = CommonFunc.ParseStringFromJsonData(repalyInfo, "replayPath");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "mainScore"))
                    {
                        replayData.mainScore = CommonFunc.ParseIntFromString(repalyInfo, "mainScore");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "unMainScore"))
                    {
                        replayData.unMainScore = CommonFunc.ParseIntFromString(repalyInfo, "unMainScore");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "relayMode"))
                    {
                        // The stored integer is cast straight to GameMode.
                        replayData.relayMode = (FBLobby2Game.GameMode)CommonFunc.ParseIntFromString(repalyInfo, "relayMode");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "CharID"))
                    {
                        replayData.CharID = CommonFunc.ParseIntFromString(repalyInfo, "CharID");
                    }

                    if (CommonFunc.CheckJsonDataHasKey(repalyInfo, "Herolist"))
                    {
                        JsonData repalyHerolistInfo = repalyInfo["Herolist"];
                        if (repalyHerolistInfo != null && repalyHerolistInfo.IsArray)
                        {
                            for (int j = 0; j < repalyHerolistInfo.Count; j++)
                            {
                                GameResultHeroSlot.GameResultHeroSlotData data = null;
                                data = new GameResultHeroSlot.GameResultHeroSlotData();

                                data.uid = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "uid");
                                data.charID = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "charID");
                                data.headIcon = CommonFunc.ParseStringFromJsonData(repalyHerolistInfo[j], "headIcon");
                                data.playerName = CommonFunc.ParseStringFromJsonData(repalyHerolistInfo[j], "playerName");
                                data.model = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "model");
                                data.score = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "score");
                                data.three_score = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "three_score");
                                data.total_score = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "total_score");
                                data.assists = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "assists");
                                data.block = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "block");
                                data.rebound = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "rebound");
                                data.steal = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "steal");
                                data.loose = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "loose");
                                data.dribble = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "dribble");
                                data.level = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "level");
                                data.team = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "team");
                                data.grade = CommonFunc.ParseFloatFromString(repalyHerolistInfo[j], "grade");
                                data.addexp = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "addexp");
                                data.isMVP = CommonFunc.ParseIntFromString(repalyHerolistInfo[j], "isMVP");
                                data.isMechine = CommonFunc.ParseBoolFromString(repalyHerolistInfo[j], "isMechine");
                                data.isControl = CommonFunc.ParseBoolFromString(repalyHerolistInfo[j], "isControl");
                                replayData.Herolist.Add(data);
                            }
                        }
                    }

					replayLauList.Add(replayData);
				}
			}
		} catch (UnassignedReferenceException e){
			Debug.LogWarning(e);
		}
		
		return replayLauList;
	}
	/// <summary>
	/// Overwrites the whole stored list. GetReplaysList reads back only the keys it checks, so
	/// IsRank and networkKey return as their defaults.
	/// </summary>
	public static void SetReplaysList(List<FE_GameReplayData> replayLists)
	{
		string replayInfo = JsonMapper.ToJson(replayLists);
		PlayerPrefs.SetString("ReplaysList", replayInfo);
	}
	/// <summary>
	/// Keeps every replay whose id differs, so all entries that share the id are removed. Example:
	/// stored ids 3, 5 and 3 with replay 3 leave only 5. GetReplaysList reparses PlayerPrefs on
	/// each use inside the loop.
	/// </summary>
	public void OnDeleteReplay(int replay)
	{
		List<FE_GameReplayData> tempReplayList = new List<FE_GameReplayData>();
		for(int i = 0; i < GetReplaysList().Count; i++)
		{
			if(GetReplaysList()[i].replayID != replay)
			{
				tempReplayList.Add(GetReplaysList()[i]);
			}
		}
		SetReplaysList(tempReplayList);
		UpdateReplayContents();
		tempReplayList.Clear();
		tempReplayList = null;
	}

	private void OnHideAll()
	{
	}

	/// <summary>
	/// Descending order by dt: dt 200 against 100 returns -1, so 200 comes first; equal values
	/// return 0.
	/// </summary>
	private int SortFun(FE_GameReplayData data1, FE_GameReplayData data2)
	{
		if(data1.dt < data2.dt)
		{
			return 1;
		}
		if(data1.dt > data2.dt)
		{
			return -1;
		}
		return 0;
	}

    /// <summary>
    /// Loads the main scene with a fade, passing no callbacks.
    /// </summary>
    public void OnReturnMain()
    {
        UISceneMgr.instance.LoadSceneAsync("gameMain"
                , SceneLoading.LoadingType.FadeInOut, null, null, null);
    }

    public void OnEnterTempReplay()
    {
        UISceneMgr.instance.LoadSceneAsync("tempreplay"
                , SceneLoading.LoadingType.FadeInOut, null, null, null);
    }

    /// <summary>
    /// A new result loader is made for each call. SaveHeroDataBeforGetResultData runs before
    /// Herolist is replaced by the replay's saved list. DataIsReady is set last, just before the
    /// context is pushed with this same loader.
    /// </summary>
    public void OnEnterGameDetail(FE_GameReplayData data)
    {
        facade.GetManager<GameManager>("GameManager").resultDataLoader = new FEGameResultDataLoader();
        facade.GetManager<GameManager>("GameManager").resultDataLoader.SaveHeroDataBeforGetResultData();
        facade.GetManager<GameManager>("GameManager").resultDataLoader.Herolist = data.Herolist;
        facade.GetManager<GameManager>("GameManager").resultDataLoader.canBack = true;
        facade.GetManager<GameManager>("GameManager").resultDataLoader.homeScore = data.mainScore;
        facade.GetManager<GameManager>("GameManager").resultDataLoader.awayScore = data.unMainScore;
        facade.GetManager<GameManager>("GameManager").resultDataLoader.DataIsReady = true;
        UIContextMgr.Push(new FE_GameResultContext(facade.GetManager<GameManager>("GameManager").resultDataLoader));
    }
}
