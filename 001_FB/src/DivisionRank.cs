/*
 * Runs a slide-in popup that lists players in three rankings, the friend list and the lists
 * returned for request stages 0 and 1, and shows the player's own position in each. Open reads the
 * scene from the context and calls ShowRank, which slides the panel in and requests the friend
 * list. The friend callback fills the first tab and then requests stage 0. The stage-info callback
 * uses the stage and isUpdate fields to decide which list a response fills and whether to chain
 * one more request for stage 1. Tab clicks rebuild a pooled grid of DivisionRankSlot objects from
 * the stored lists, and OnCloseObj slides the panel out before closing the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Holoville.HOTween;

/// <summary>
/// Carries the scene value into the panel; the base receives the panel prefab path and a
/// one-element string array.
/// </summary>
public class DivisionRankContext : WUIContext
{	public int scene;

	public DivisionRankContext(int _scene)
		: base("assets/fblobby/res/prefab/popwin/popwinii/DivisionRankPanel.prefab",
			   new string[] { "FBGame_Main/POP" })
	{
		scene = _scene;
	}
}

public class DivisionRank : FEWINUIBehaviour
{
	DivisionRankContext wcontext;
	public DivisionRankSlot divisionSlot;
	public GridLayoutGroup uiGrid;
	public GameObject obj_hotween;
	public Text myRank;
	public Image playerIcon;
	public Text friendRankLabel;
	public Text totalRankLevel;

	public TabData[] tabDatas;
	/// <summary>
	/// Request counter, not a division stage: 0 asks for the list kept in ranklist and 1 for
	/// wholeRankList; it never goes above 1.
	/// </summary>
	int stage;
	/// <summary>
	/// False while the stage 0 request is pending, so its callback chains the stage 1 request. It
	/// is set true again before that request, so the chain stops there.
	/// </summary>
	bool isUpdate;
	int tabIndex;
	int curScene;

	List<GameRankUser> friendList;
	List<GameRankUser> ranklist;
	List<GameRankUser> wholeRankList;
	/// <summary>
	/// These ranks are 1-based positions of the player in each list; 0 means not found or not
	/// loaded yet.
	/// </summary>
	int friendRank;
	int divisionRank;
	int totalRank;

	bool close;
    public static int curDropDownIndex = 0;
    public Text divisionLabel;
    public Image img_division_frame;

    /// <summary>
    /// Does the same as ShowRank but takes the scene from the caller. The tween offset is relative
    /// and moves obj_hotween 770 units along x over 0.2 seconds; OnCloseObj moves it back by the
    /// same amount.
    /// </summary>
    public void ShowDivisionRank(int scene)
	{
		// The slot template is hidden; only its clones under uiGrid show rows.
		divisionSlot.gameObject.SetActive(false);
		TweenParms tp = new TweenParms();
		tp.Prop("localPosition", new Vector3(770f, 0f, 0f), true);
		tp.Ease(EaseType.Linear);
		HOTween.To(obj_hotween.transform, 0.2f, tp);
		this.gameObject.SetActive(true);
		curScene = scene;
		stage = 0;
		isUpdate = true;
		GetMyFriendList();
	}

	void ShowRank() {
		divisionSlot.gameObject.SetActive(false);
		TweenParms tp = new TweenParms();
		tp.Prop("localPosition", new Vector3(770f, 0f, 0f), true);
		tp.Ease(EaseType.Linear);
		HOTween.To(obj_hotween.transform, 0.2f, tp);
		this.gameObject.SetActive(true);
		stage = 0;
		isUpdate = true;
		GetMyFriendList();
	}

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Open()
	{
		base.Open();
		// The context is cast to read the scene passed when the popup was created.
		this.wcontext = (DivisionRankContext)((WUIContext)((object)this.context));
		curScene = wcontext.scene;
		ShowRank();
	}

	void GetMyFriendList()
	{
        // The response goes to OnSuceessRankFriendInfo, which starts the rest of the request
        // chain.
        HttpModule.instance.RankGameFriendList(UsersDataManager.instance.playUserData.sid, null, OnSuceessRankFriendInfo, null, null);
	}

	void OnSuceessRankFriendInfo(string text)
	{
		// Unity's overloaded equality makes a destroyed component compare equal to null, so a
		// response that arrives after the panel is gone is dropped.
		if (this == null)
			return;
		// Each response replaces the old list with a new one. The reader walks tokens: the outer
		// loop stops at the first array end outside friend_list, and the inner loop builds one
		// GameRankUser per object inside it, ignoring unknown property names.
		friendList = new List<GameRankUser>();
		GameRankUser model = null;
		JsonReader reader = new JsonReader(text);
		while (reader.Read())
		{
			if ("ArrayEnd" == reader.Token.ToString())
			{
				break;
			}

			if ("PropertyName" == reader.Token.ToString() &&
				JsonUtil.IsPropertyName(reader, "friend_list"))
			{
				while (reader.Read())
				{
					if ("ArrayEnd" == reader.Token.ToString())
					{
						break;
					}
					if ("ObjectStart" == reader.Token.ToString())
					{
						model = new GameRankUser();
					}
					else if ("ObjectEnd" == reader.Token.ToString())
					{
						friendList.Add(model);
					}
					else if ("PropertyName" == reader.Token.ToString())
					{
						if ("PropertyName" == reader.Token.ToString())
						{
							if (JsonUtil.IsPropertyName(reader, "uid"))
							{
								model.uid = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "name"))
							{
								model.name = JsonUtil.GetValue(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "iconid"))
							{
								model.iconid = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "stage"))
							{
								model.stage = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "level"))
							{
								model.level = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "score"))
							{
								model.score = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "upgrade_status"))
							{
								model.upgrade_status = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "upgrade_win"))
							{
								model.upgrade_win = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "upgrade_lose"))
							{
								model.upgrade_lose = JsonUtil.GetValueInt(reader);
							}
						}
					}
				}
			}
		}
		// The friend tab is shown before the stage 0 list is requested, so it appears without
		// waiting for the other responses.
		friendRank = GetMyRankInAnyRanks(friendList);
		ClickTanb1();
		GetMyRankList();
	}

	/// <summary>
	/// Reuses the slot objects under uiGrid and counts inactive ones too. Missing slots are cloned
	/// from the template and surplus ones are hidden, then the first list.Count slots are shown and
	/// filled together with their index.
	/// </summary>
	void UpdateRankList(List<GameRankUser> list)
	{
		int count = uiGrid.GetComponentsInChildren<DivisionRankSlot>(true).Length;
		int roleCount = list.Count;
		if (count < roleCount)
		{
			int initCount = roleCount - count;
			for (var i = 0; i < initCount; ++i)
			{
				GameObject roleSlot = Instantiate(divisionSlot.gameObject) as GameObject;
				roleSlot.transform.SetParent(uiGrid.transform);
				roleSlot.transform.localPosition = Vector3.zero;
				roleSlot.transform.localScale = Vector3.one;
			}
		}
		else
		{
			DivisionRankSlot[] slots = uiGrid.GetComponentsInChildren<DivisionRankSlot>(true);
			for (var i = roleCount; i < count; ++i)
			{
				slots[i].gameObject.SetActive(false);
			}
		}
		DivisionRankSlot[] slots2 = uiGrid.GetComponentsInChildren<DivisionRankSlot>(true);
		for (var i = 0; i < roleCount; ++i)
		{
			slots2[i].gameObject.SetActive(true);
			slots2[i].SetData(list[i], i);
		}
		// Resizes the grid to fit whole rows. Example: 7 entries with 2 per row give rows = (7 +
		// 1) / 2 = 4 and a height of 4 * cellSize.y + 3 * spacing.y; an empty list gives 0.
		var line = uiGrid.constraintCount;
		var rows = (roleCount + line - 1) / line;
		uiGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(0, uiGrid.cellSize.y * rows + uiGrid.spacing.y * Mathf.Max(rows - 1, 0));

	}

	void GetMyRankList()
	{
		// Clearing isUpdate makes the stage 0 callback request stage 1 next.
		isUpdate = false;
		HttpModule.instance.GetRankGameStageInfo(UsersDataManager.instance.playUserData.sid, stage, null, OnSuceessRankGameStageInfo, null, null);
	}
	void GetWholeRankList()
	{
		// Setting isUpdate stops the callback for this request from chaining again.
		isUpdate = true;
		HttpModule.instance.GetRankGameStageInfo(UsersDataManager.instance.playUserData.sid, stage, null, OnSuceessRankGameStageInfo, null, null);
	}

	public void OnSuceessRankGameStageInfo(string text)
	{
		if (this == null)
			return;
		// stage still holds the value used for the request, so it selects which list this response
		// fills.
		if (stage == 0)
		{
			ranklist = new List<GameRankUser>();
		}
		if (stage == 1)
		{
			wholeRankList = new List<GameRankUser>();
		}
		GameRankUser model = null;
		JsonReader reader = new JsonReader(text);
		while (reader.Read())
		{
			if ("ArrayEnd" == reader.Token.ToString())
			{
				break;
			}

			if ("PropertyName" == reader.Token.ToString() &&
				JsonUtil.IsPropertyName(reader, "part_list"))
			{
				while (reader.Read())
				{
					if ("ArrayEnd" == reader.Token.ToString())
					{
						break;
					}
					if ("ObjectStart" == reader.Token.ToString())
					{
						model = new GameRankUser();
					}
					else if ("ObjectEnd" == reader.Token.ToString())
					{
						if (stage == 0)
						{
							ranklist.Add(model);
						}
						else if (stage == 1)
						{
							wholeRankList.Add(model);
						}
					}
					else if ("PropertyName" == reader.Token.ToString())
					{
						if ("PropertyName" == reader.Token.ToString())
						{
							if (JsonUtil.IsPropertyName(reader, "uid"))
							{
								model.uid = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "name"))
							{
								model.name = JsonUtil.GetValue(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "stage"))
							{
								model.stage = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "iconid"))
							{
								model.iconid = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "level"))
							{
								model.level = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "score"))
							{
								model.score = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "upgrade_status"))
							{
								model.upgrade_status = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "upgrade_win"))
							{
								model.upgrade_win = JsonUtil.GetValueInt(reader);
							}
							else if (JsonUtil.IsPropertyName(reader, "upgrade_lose"))
							{
								model.upgrade_lose = JsonUtil.GetValueInt(reader);
							}
						}
					}
				}
			}
		}
		if (stage == 0)
		{
			divisionRank = GetMyRankInAnyRanks(ranklist);
		}
		if (stage == 1)
		{
			totalRank = GetMyRankInAnyRanks(wholeRankList);
		}
		// Trace: the stage 0 response fills ranklist, stage becomes 1, and because isUpdate is
		// false the stage 1 request goes out. Its response fills wholeRankList, stage stays 1 and
		// isUpdate is true, so nothing more is requested.
		if (stage < 1)
		{
			++stage;
		}
		if (stage == 1 && !isUpdate)
		{
			GetWholeRankList();
		}
		// UpdateUI runs after each response, so totalRank shows as unranked until the stage 1
		// response arrives.
		UpdateUI();
	}


    void UpdateUI() {


		AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res2/images/headicon/{0}.png", UsersDataManager.instance.headID), playerIcon);
        // The frame icon comes from the configured entry for the player's current stage; border 0
        // is used when no entry matches.
        DivisionData data = DivisionDataManager.instance.GetDivisionDataByStage(UsersDataManager.stage);
        if (data != null)
        {
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/Rank_Border_{0}.png", data.frame_icon), img_division_frame);
        }
        else
        {
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/Rank_Border_{0}.png", 0), img_division_frame);

        }

        // A zero from GetMyRankInAnyRanks means the player is not in that list, so the NoRank text
        // is shown.
        if (friendRank != 0)
        {
            friendRankLabel.text = I2.Loc.LocalizationManager.GetTranslation("FBGAMECHAT05", true, 0, true, false) + I2.Loc.LocalizationManager.GetTranslation("fe_mainmenu_ranking", true, 0, true, false) + ":" + friendRank;
        }
        else {
            friendRankLabel.text = I2.Loc.LocalizationManager.GetTranslation("NoRank", true, 0, true, false);
        }
        if (divisionRank != 0)
        {
            // The division name key is DIVISIONNAME plus the stage, so stage 3 gives
            // DIVISIONNAME3; stage 0 uses the suffix 16 instead.
            if (UsersDataManager.stage != 0)
            {
                divisionLabel.text = I2.Loc.LocalizationManager.GetTranslation("fe_gameLadder_BattleLog_Rank", true, 0, true, false) + ":" + I2.Loc.LocalizationManager.GetTranslation("DIVISIONNAME" + UsersDataManager.stage, true, 0, true, false);
            }
            else
            {
                divisionLabel.text = I2.Loc.LocalizationManager.GetTranslation("fe_gameLadder_BattleLog_Rank", true, 0, true, false) + ":" + I2.Loc.LocalizationManager.GetTranslation("DIVISIONNAME" + 16, true, 0, true, false);

            }
        }
        else
        {
            divisionLabel.text = I2.Loc.LocalizationManager.GetTranslation("fe_gameRegularSeason_Tip", true, 0, true, false); 

        }
        if (totalRank != 0)
        {
            totalRankLevel.text = I2.Loc.LocalizationManager.GetTranslation("fe_CharacterManager_Position_all", true, 0, true, false) + I2.Loc.LocalizationManager.GetTranslation("fe_mainmenu_ranking", true, 0, true, false) + ":" + totalRank;
        }
        else {
            totalRankLevel.text = I2.Loc.LocalizationManager.GetTranslation("NoRank", true, 0, true, false);
        }
    } 

	public void OnCloseObj()
	{
		// Marks that the tween finishing next is the closing one, so OnComplete closes the popup
		// once and resets the flag.
		close = true;
		TweenParms tp = new TweenParms();
		tp.Prop("localPosition", new Vector3(-770f, 0f, 0f), true);
		tp.OnComplete(OnComplete);
		tp.Ease(EaseType.Linear);
		HOTween.To(obj_hotween.transform, 0.2f, tp);
	}

	void OnComplete()
	{
		if (close)
		{
			FEPOPWINMgr.ClosePOPWIN(context, null);
			close = false;
		}
	}

	void SetTab(int index)
	{
		for (int i = 0; i < tabDatas.Length; i++)
		{
			// The selected tab shows its check mark and contents and hides its background;
			// unselected tabs do the reverse, and null references are skipped.
			bool selected = index == i ? true : false;
			if (tabDatas[i].CheckMark != null)
				tabDatas[i].CheckMark.SetActive(selected);
			if (tabDatas[i].BackGround != null)
				tabDatas[i].BackGround.SetActive(!selected);
			for (int j = 0; j < tabDatas[i].Contents.Length; j++)
			{
				if (tabDatas[i].Contents[j] != null)
					tabDatas[i].Contents[j].SetActive(selected);
			}
		}
	}

	public void ClickTanb1()
	{
		tabIndex = 0;
		SetTab(tabIndex);
		UpdateRankList(friendList);
	}

	public void ClickTanb2()
	{
		tabIndex = 1;
		SetTab(tabIndex);
		// Falls back to an empty list when the stage 0 response has not arrived, which hides every
		// slot.
		UpdateRankList(ranklist ?? new List<GameRankUser>());
	}

	public void ClickTanb3()
	{
		tabIndex = 2;
		SetTab(tabIndex);
		// Falls back to an empty list when the stage 1 response has not arrived.
		UpdateRankList(wholeRankList ?? new List<GameRankUser>());
	}

	/// <summary>
	/// Returns the 1-based index of the first entry with the player's uid, or 0 when the list is
	/// empty or the player is absent. Example: the player at index 2 gives 3.
	/// </summary>
	int GetMyRankInAnyRanks(List<GameRankUser> list)
	{
		int rank = 0;
		if (list.Count <= 0)
			return rank;
		for (int i = 0; i < list.Count; i++)
		{
			GameRankUser user = list[i];
			if (user.uid == UsersDataManager.instance.playUserData.uid)
			{
				rank = i + 1;
				break;
			}
		}
		return rank;
	}
}
