/*
 * Drives the ranked ladder screen, showing the player's division, score, stars, season dates,
 * win/loss totals and most recent ranked game. ShowPanel first redraws from the static
 * UsersDataManager.rankUser, then requests recent games over HttpModule, and while the object is
 * active it polls a Lua activity check once a second. JSON responses for rank info, friends,
 * recent games and season history are parsed into GameRankUser or SeasonHistoryData and kept in
 * static UsersDataManager fields or static lists. UpdateUI compares the stored last* snapshot with
 * the current values and syncs the snapshot as it shows each popup. The reward panel opens and
 * closes behind a black fade tween.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Collections;
using LitJson;
using System;
using Holoville.HOTween;

public class FE_GameLadderTournamentMain : FEUIBehaviour
{
	/// <summary>
	/// Exclusive stage limit: UpdateUI shows the zero-star tip and the stage-increase popup only
	/// when the division's stage is below 19.
	/// </summary>
	private const int MAXBRONZEPHASE = 19;
	/// <summary>
	/// Fallback stage (21) used for the reward description and the star row when no DivisionData
	/// exists for the player's current stage.
	/// </summary>
	private const int BRONZE_PHASE = 21;
	/// <summary>
	/// Set in Reopen and cleared in OnDestroy; OnSuccessRankGame redraws the panel only while this
	/// is non-null.
	/// </summary>
	public static FE_GameLadderTournamentMain instance;
	/// <summary>
	/// Static, so it outlives the panel; OnSuceessRankFriendInfo clears and refills it on each
	/// response.
	/// </summary>
	public static List<GameRankUser> friendList = new List<GameRankUser>();
	/// <summary>
	/// Static list refilled by OnSuccessGetUserRankGames; its first entry feeds
	/// recentBattleResultLabel.
	/// </summary>
	public static List<GameRankUser> recnetBattleList = new List<GameRankUser>();
	public Image divisionIcon;
	public Image divisionNum;
	public Text myDivision;
	public Text divisionRewardDesc;
	public Text seasonTime;
	public Text winLabel;
	public Text totalLabel;
	public Text loseLabel;
	public Text maxStayWinLabel;
	public Text gameTitleText;
	public GameObject tipLabel;
	public Text recentBattleResultLabel;
	public Transform levelGroup;
	public GameObject levelObj;
	public Text myScore;
	public GameObject finalstageObj;
	public Text finalStageText;
	public GameObject placement;
	public GameObject placementObj;
	public Text curStayWinLabel;
	public GameObject winningStreak;
	public GameObject divisionSlot;
	private float startTime;
	private GameRankUser oldData = new GameRankUser();
	private RewardData rewardData;
	private int nextStayWin = 5;
	private int betweenValue = 10;
	public Button singleStartGame;
	public Button teamStartGame;
	public GameObject rewardBtnObj;
	/// <summary>
	/// Refreshed for activity 11 on every pass of the OnCheckTime polling loop.
	/// </summary>
	public ActivityTip activityTip;
	/// <summary>
	/// Full-screen overlay faded in and out around the season reward panel by DoTweenBlack and
	/// BlackToAlaph.
	/// </summary>
	public Image BlackImage;
	/// <summary>
	/// Receives the "Open" Lua call from both Open and Reopen.
	/// </summary>
	public LuaTarget luatarget;
	/// <summary>
	/// Cleared and refilled by OnSuccessSeasonHistory before SeasonBattlePanel is pushed.
	/// </summary>
	public List<SeasonBattlePanel.SeasonHistoryData> historyDataList = new List<SeasonBattlePanel.SeasonHistoryData>();
	/// <summary>
	/// Clearing the static instance stops OnSuccessRankGame from redrawing a destroyed panel.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
        instance = null;
	}
	void Awake()
	{
    }
    /// <summary>
    /// Unlike Reopen, this does not assign the static instance.
    /// </summary>
    public override void Open()
    {
        base.Open();
        luatarget.InvokeLuaMethod("Open");
    }
	public override void Reopen()
	{
		base.Reopen();
        instance = this;
        luatarget.InvokeLuaMethod("Open");
    }
	public override void Recovery()
	{
		base.Recovery();
	}

	/// <summary>
	/// Entry point that redraws the screen and starts the recent-games request and the activity
	/// polling.
	/// </summary>
	public void ShowPanel()
	{
		GetRankGameUserInfoAfter();
	}

    /// <summary>
    /// Asks Lua for the status of activity 11 and loops while it is not 1, re-querying and
    /// refreshing activityTip once per second. If the first query already returns 1, the loop is
    /// skipped and the tip is refreshed once. The Lua result's text must parse as an integer.
    /// </summary>
    private IEnumerator OnCheckTime()
    {
        object result = FEGameMainUIStart.Instance.CheckObjectLuaFunction("CheckActivityStatus", 11);
        int status = int.Parse(result.ToString());
        while (status != 1)
        {
            object res = FEGameMainUIStart.Instance.CheckObjectLuaFunction("CheckActivityStatus", 11);
            status = int.Parse(res.ToString());
            if (activityTip != null)
            {
                activityTip.SetActivity(11);
            }
            yield return new WaitForSeconds(1f);
        }

        if (activityTip != null)
        {
            activityTip.SetActivity(11);
        }
        StopCoroutine("OnCheckTime");
    }

	/// <summary>
	/// UpdateUI runs first so cached data appears at once, before the network reply arrives. The
	/// coroutine is started only when the object is active in the hierarchy, because Unity cannot
	/// start coroutines on inactive objects.
	/// </summary>
	private void GetRankGameUserInfoAfter()
	{
		UpdateUI();
		GetUserRankGames();
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(OnCheckTime());
        }
	}

	void OnEnable()
	{
	}
	void OnDisable()
	{
	}

	/// <summary>
	/// Before anything is overwritten, the current stage, stars and upgrade status are copied into
	/// the last* fields so UpdateUI can detect changes. rankUser is replaced with a new object, so
	/// keys missing from the response keep GameRankUser defaults. The response is a JSON array:
	/// every element with a "detail" object is applied in order, and later elements overwrite
	/// earlier ones.
	/// </summary>
	private void OnSuccessRankGame(string text)
	{
		Debug.Log("$$$$$$$$$$$$$$$$  OnSuccessRankGame " + text);
		UsersDataManager.laststage = UsersDataManager.stage;
		UsersDataManager.lastStageStar = UsersDataManager.stageStar;
		UsersDataManager.lastUpgradeStatus = UsersDataManager.upgradeStatus;
		UsersDataManager.rankUser = new GameRankUser();
		JsonData jdItems = JsonMapper.ToObject(text);
		for (int i = 0; i < jdItems.Count; i++)
		{
			JsonData jdItem = jdItems[i];

			if (CommonFunc.CheckJsonDataHasKey(jdItem, "detail"))
			{
				JsonData jdDetail = jdItem["detail"];
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "stage"))
				{
					// Mirrored into UsersDataManager.stage, which the last* snapshot is compared
					// against.
					UsersDataManager.rankUser.stage = CommonFunc.ParseIntFromString(jdDetail, "stage");
					UsersDataManager.stage = UsersDataManager.rankUser.stage;
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "stage_name"))
				{
					UsersDataManager.rankUser.stage_name = CommonFunc.ParseStringFromJsonData(jdDetail, "stage_name");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "score"))
				{
					UsersDataManager.rankUser.score = CommonFunc.ParseIntFromString(jdDetail, "score");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "star"))
				{
					UsersDataManager.rankUser.star = CommonFunc.ParseIntFromString(jdDetail, "star");
					// Mirrored into stageStar so the next response's lastStageStar snapshot
					// reflects it.
					UsersDataManager.stageStar = UsersDataManager.rankUser.star;
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "upgrade_status"))
				{
					UsersDataManager.rankUser.upgrade_status = CommonFunc.ParseIntFromString(jdDetail, "upgrade_status");
					// Mirrored so the next call can tell whether the upgrade status changed
					// between responses.
					UsersDataManager.upgradeStatus = UsersDataManager.rankUser.upgrade_status;
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "upgrade_win"))
				{
					UsersDataManager.rankUser.upgrade_win = CommonFunc.ParseIntFromString(jdDetail, "upgrade_win");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "upgrade_lose"))
				{
					UsersDataManager.rankUser.upgrade_lose = CommonFunc.ParseIntFromString(jdDetail, "upgrade_lose");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "upgrade_total"))
				{
					UsersDataManager.rankUser.upgrade_total = CommonFunc.ParseIntFromString(jdDetail, "upgrade_total");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "upgrade_list"))
				{
					UsersDataManager.rankUser.upgrade_list = CommonFunc.ParseStringFromJsonData(jdDetail,"upgrade_list");
				}
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "zero_lose"))
				{
					UsersDataManager.rankUser.zero_lose = CommonFunc.ParseIntFromString(jdDetail, "zero_lose");
				}
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "partid"))
				{
					UsersDataManager.rankUser.partid = CommonFunc.ParseIntFromString(jdDetail, "partid");
				}
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "total"))
				{
					UsersDataManager.rankUser.total = CommonFunc.ParseIntFromString(jdDetail, "total");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "stay_win"))
				{
					UsersDataManager.rankUser.stayWin = CommonFunc.ParseIntFromString(jdDetail, "stay_win");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "total_win"))
				{
					UsersDataManager.rankUser.totalWin = CommonFunc.ParseIntFromString(jdDetail, "total_win");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "total_lose"))
				{
					UsersDataManager.rankUser.totalLose = CommonFunc.ParseIntFromString(jdDetail, "total_lose");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "max_stay_win"))
				{
					UsersDataManager.rankUser.maxStayWin = CommonFunc.ParseIntFromString(jdDetail, "max_stay_win");
				}

				// UpdateUI divides start and end by 1000 before passing them to
				// TimeManager.GetConvertTime.
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "start_dt"))
				{
					UsersDataManager.start = CommonFunc.ParseLongFromString(jdDetail, "start_dt");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "end_dt"))
				{
					UsersDataManager.end = CommonFunc.ParseLongFromString(jdDetail, "end_dt");
				}

				// A positive last_rank makes every later UpdateUI call play a sound and open the
				// season reward panel with type 2.
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "last_rank"))
				{
					UsersDataManager.last_rank = CommonFunc.ParseIntFromString(jdDetail, "last_rank");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "stay_win_add_score"))
				{
					UsersDataManager.winAddition = CommonFunc.ParseIntFromString(jdDetail, "stay_win_add_score");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "season_id"))
				{
					UsersDataManager.seasonID = CommonFunc.ParseIntFromString(jdDetail, "season_id");
				}

				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "used_player_list"))
				{
					JsonData jdUsed = jdDetail["used_player_list"];
				}
			}
		}

		string statename = UsersDataManager.rankUser.stage_name;
		int score = UsersDataManager.rankUser.score;
		string testMes = string.Format("Stage:{0} Points:{1}", statename, score);

		if (1 == UsersDataManager.rankUser.upgrade_status)
		{
			testMes += string.Format(" 晋级win:{0} 晋级lose:{1}", UsersDataManager.rankUser.upgrade_win, UsersDataManager.rankUser.upgrade_lose);
		}
		// Shows the fixed failure message only when the previous status was 1, the new status is
		// 0, and the stage number did not fall. For example, stage 15 before and after with status
		// 1→0 shows it, naming rankData.name; a move from 15 to 14 does not.
		DivisionData rankData = DivisionDataManager.instance.GetDivisionDataByStage(UsersDataManager.rankUser.stage);
		if (rankData != null && 1 == UsersDataManager.lastUpgradeStatus && 0 == UsersDataManager.rankUser.upgrade_status && UsersDataManager.laststage <= UsersDataManager.stage)
		{
			string mes = string.Format("很遗憾，您在完成{0}晋级赛时失败了.", rankData.name);
			FEPOPWINMgr.ShowPOPWin(new PopBackpackWinWContext(PopBackpackWin.PopBackpackWinType.anounce, mes, string.Empty), null);
		}

		// base.gameObject.activeSelf stops a hidden panel from being redrawn.
		if (null != instance && base.gameObject.activeSelf)
		{
			UpdateUI();
		}
	}

	public void ShowDivisionRank()
	{

        // Opens the division rank popup; the context receives the constant 2.
        FEPOPWINMgr.ShowPOPWin(new DivisionRankContext(2), null);
    }

	/// <summary>
	/// null == this uses Unity's overloaded comparison, so a callback arriving after the component
	/// is destroyed returns here.
	/// </summary>
	public void OnSuceessRankFriendInfo(string text)
	{
		if (null == this)
		{
			return;
		}
		Debug.Log("@@@@@@@@@@@@  OnSuceessRankFriendInfo " + text);

		friendList.Clear();
		GameRankUser user = null;
		// Streams tokens instead of building a tree. The outer loop stops at the first ArrayEnd,
		// and "friend_list" starts an inner loop that builds one GameRankUser per object.
		JsonReader reader_ = new JsonReader(text);

		while (reader_.Read())
		{
			if ("ArrayEnd" == reader_.Token.ToString())
			{
				break;
			}
			if ("PropertyName" == reader_.Token.ToString())
			{
				if (JsonUtil.IsPropertyName(reader_, "friend_list"))
				{
					while (reader_.Read())
					{
						// An ArrayEnd, including one from an array nested inside a friend object,
						// ends the friend parsing.
						if ("ArrayEnd" == reader_.Token.ToString())
						{
							break;
						}
						if ("ObjectStart" == reader_.Token.ToString())
						{
							// Property tokens must come after an ObjectStart, because the fields
							// are written into this user.
							user = new GameRankUser();
						}
						else if ("ObjectEnd" == reader_.Token.ToString())
						{
							// The user is added only on ObjectEnd, so an object cut off before its
							// end is never added.
							friendList.Add(user);
						}
						else if ("PropertyName" == reader_.Token.ToString())
						{
							if ("PropertyName" == reader_.Token.ToString())
							{
								if (JsonUtil.IsPropertyName(reader_, "uid"))
								{
									user.uid = JsonUtil.GetValueInt(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "name"))
								{
									user.name = JsonUtil.GetValue(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "iconid"))
								{
									user.iconid = JsonUtil.GetValueInt(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "level"))
								{
									user.level = JsonUtil.GetValueInt(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "iconid"))
								{
									user.iconid = JsonUtil.GetValueInt(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "score"))
								{
									user.score = JsonUtil.GetValueInt(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "upgrade_status"))
								{
									user.upgrade_status = JsonUtil.GetValueInt(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "upgrade_win"))
								{
									user.upgrade_win = JsonUtil.GetValueInt(reader_);
								}
								else if (JsonUtil.IsPropertyName(reader_, "upgrade_lose"))
								{
									user.upgrade_lose = JsonUtil.GetValueInt(reader_);
								}
							}
						}
					}
				}
			}
		}
		UpdateFriendList();
	}

	/// <summary>
	/// Redraws everything from UsersDataManager and decides which one-time popups to show by
	/// comparing the last* snapshot with the current values.
	/// </summary>
	private void UpdateUI()
	{
		// last_rank is not reset here, so the reward panel reopens on each call while it stays
		// positive.
		if (UsersDataManager.last_rank > 0)
		{
			SingletonMono<AudioManager>.Instance.PlayClip("Reward2");
			OpenSeasonRewardInfo(UsersDataManager.last_rank, 2);
		}

		DivisionData rankData = DivisionDataManager.instance.GetDivisionDataByStage(UsersDataManager.rankUser.stage);
		// Called even when rankData is null, so the icon helper receives the null case too.
		CommonFunc.ChangeLargeRankIcon(divisionIcon, divisionNum, rankData);
		if (rankData != null)
		{
			if (UsersDataManager.rankUser.upgrade_status == 0)
			{
				// Zero-star tip: for example, lastStageStar 2, star now 0, stage 10 shows the
				// popup and sets lastStageStar to 0, so it is not shown again.
				if (UsersDataManager.rankUser.star == 0 && rankData.stage < MAXBRONZEPHASE && UsersDataManager.lastStageStar > 0)
				{
					UsersDataManager.lastStageStar = UsersDataManager.rankUser.star;
					string lang = LocalizationManager.GetTranslation("QualifyingTip");
					FEPOPWINMgr.ShowPOPWin(new PopRankWinWContext(lang, string.Empty,rankData.stage), null);
				}

				// Syncing laststage before showing the popup makes it appear once per stage
				// change.
				if (UsersDataManager.laststage > UsersDataManager.stage)
				{
					UsersDataManager.laststage = UsersDataManager.stage;
					string lang = string.Format(LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO3"), rankData.name);
					FEPOPWINMgr.ShowPOPWin(new PopRankWinWContext(lang, string.Empty,rankData.stage), null);

				}

				// A laststage of 0 counts as no previous stage, so no popup appears. Example:
				// laststage 8, stage 9, division stage below 19 shows the fixed message once and
				// sets laststage to 9.
				if (UsersDataManager.laststage != 0 && UsersDataManager.laststage < UsersDataManager.stage && rankData.stage < MAXBRONZEPHASE)
				{
					UsersDataManager.laststage = UsersDataManager.stage;
					string lang = string.Format("很遗憾,你在排位赛里已被降级至{0}", rankData.name);
					FEPOPWINMgr.ShowPOPWin(new PopRankWinWContext(lang, string.Empty, rankData.stage), null);
				}
			}
			else if (UsersDataManager.rankUser.upgrade_status == 1)
			{
				// Upgrade status 1 with no upgrade wins or losses yet. The popup is shown only if
				// lastUpgradeStatus was 0, and copying the current status in makes it a one-time
				// message.
				if (UsersDataManager.rankUser.upgrade_win + UsersDataManager.rankUser.upgrade_lose == 0)
				{
					if (0 == UsersDataManager.lastUpgradeStatus)
					{
						UsersDataManager.lastUpgradeStatus = UsersDataManager.upgradeStatus;
						string lang = "您已经获取了参加晋级赛的资格.您的下几场比赛将决定您是否晋级.祝你好运";
						FEPOPWINMgr.ShowPOPWin(new PopRankWinWContext(lang, string.Empty, rankData.stage), null);
					}
				}
			}
			// Rich-text label such as "<color=#FFFFFFFF>120</color>/200": current score in white
			// over the division's upGradeScore.
			myScore.text = string.Format("<color=#FFFFFFFF>{0}</color>/{1}", UsersDataManager.rankUser.score, rankData.upGradeScore);
			divisionRewardDesc.text = GetTotalDivisionRank(UsersDataManager.rankUser.stage);
			myDivision.text = rankData.name;
			// Current win streak over the division's starWin, for example "3/5".
			curStayWinLabel.text = string.Format("{0}/{1}", UsersDataManager.rankUser.stayWin, rankData.starWin);
            CommonFunc.SetGrey(rewardBtnObj.transform, false);
            winningStreak.SetActive(true);
		}
		else
		{
            // Without division data the reward button is greyed, the streak is hidden, a
            // placeholder name is shown, and the reward description comes from stage 21.
            CommonFunc.SetGrey(rewardBtnObj.transform, true);
            winningStreak.SetActive(false);
			myDivision.text = LocalizationManager.GetTranslation("USERINFO10");
			divisionRewardDesc.text = GetTotalDivisionRank(BRONZE_PHASE);
		}
		// Upgrade status 1 always hides the streak, even when the branch above showed it.
		if (UsersDataManager.rankUser.upgrade_status == 1)
		{
			if (winningStreak.activeSelf)
			{
				winningStreak.SetActive(false);
			}
		}

		// The stored start and end values are divided by 1000 before conversion.
		DateTime start = TimeManager.GetConvertTime(UsersDataManager.start / 1000);
		DateTime end = TimeManager.GetConvertTime(UsersDataManager.end / 1000);

		// Shown as year.MM.DD ~ year.MM.DD, with month and day padded to two digits.
		seasonTime.text = string.Format("{0}.{1:d2}.{2:d2} ~ {3}.{4:d2}.{5:d2}", start.Year, start.Month, start.Day, end.Year, end.Month, end.Day);
		// Start buttons are active only when now lies in the season (both ends inclusive) and
		// OpenRule passes.
		ChangeButton(IsInSeason(start, end) && OpenRule());
		winLabel.text = UsersDataManager.rankUser.totalWin.ToString();
		totalLabel.text = UsersDataManager.rankUser.total.ToString();
		loseLabel.text = UsersDataManager.rankUser.totalLose.ToString();
		maxStayWinLabel.text = UsersDataManager.rankUser.maxStayWin.ToString();
		gameTitleText.text = UsersDataManager.rankUser.upgrade_status == 1 ? LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO13") : LocalizationManager.GetTranslation("TROPHYTITLE1");
		ShowRankStar();
	}

	/// <summary>
	/// Both conditions must hold. Example: open_grade 10, level 12, open_players 5 and 4 owned
	/// players returns false.
	/// </summary>
	private bool OpenRule()
	{
		int Open_Grade = DivisionDataManager.open_grade;
		int Open_Players = DivisionDataManager.open_players;
		if (Open_Grade <= UsersDataManager.instance.playUserData.level)
		{
			if (UsersDataManager.instance.playerList.Count >= Open_Players)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Both ends are inclusive, so exactly the start or end moment counts as in season.
	/// </summary>
	private bool IsInSeason(DateTime startdt, DateTime enddt)
	{
		DateTime now = TimeManager.GetConvertTime(UsersDataManager.now_dt);
		if (now >= startdt && now <= enddt)
		{
			return true;
		}
		return false;
	}

	private void ChangeButton(bool flag)
	{
		// The buttons are greyed when flag is false.
		CommonFunc.SetGrey(singleStartGame.transform, !flag);
		CommonFunc.SetGrey(teamStartGame.transform, !flag);
	}

	/// <summary>
	/// Maps division phase n (1–6) to key LADDERTOURNAMENTINFO(13−n); for example, phase 3 gives
	/// LADDERTOURNAMENTINFO10. Other phases give an empty string, and a missing division logs a
	/// config error and also returns empty.
	/// </summary>
	private string GetTotalDivisionRank(int stage)
	{
		DivisionData rankData = DivisionDataManager.instance.GetDivisionDataByStage(stage);
		if (rankData != null)
		{
			if (rankData.phase == 1)
			{
				return LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO12");
			}
			else if (rankData.phase == 2)
			{
				return LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO11");
			}
			else if (rankData.phase == 3)
			{
				return LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO10");
			}
			else if (rankData.phase == 4)
			{
				return LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO9");
			}
			else if (rankData.phase == 5)
			{
				return LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO8");
			}
			else if (rankData.phase == 6)
			{
				return LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO7");
			}
			else
			{
				return string.Empty;
			}
		}
		else
		{
			Debug.LogError("ch_game_rank config error");
			return string.Empty;
		}
	}

	public void ShowResetStayWin()
	{
		// Starts from the score minus the win-streak bonus, so the animation covers only the
		// points that bonus added.
		StartCoroutine("OnUpdateImageFillAmount", (float)(UsersDataManager.rankUser.score - UsersDataManager.winAddition));
	}

	/// <summary>
	/// Moves now toward the score by score/400 per frame and clamps at the score. Example: score
	/// 400 and winAddition 40 start at 360 with step 1, finishing in 40 frames.
	/// </summary>
	IEnumerator OnUpdateImageFillAmount(float now)
	{
		float ratio = UsersDataManager.rankUser.score / 400.0f;
		while (now < UsersDataManager.rankUser.score)
		{
			now += ratio;
			if (now >= UsersDataManager.rankUser.score)
			{
				now = UsersDataManager.rankUser.score;
			}
			yield return 0;
		}
	}

	private void UpdateFriendList()
	{
	}

	private void GetUserRankGames()
	{
		// Uses the player's session sid; the reply goes to OnSuccessGetUserRankGames.
		HttpModule.instance.GetUserRankGames(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetUserRankGames, null);
	}

	/// <summary>
	/// Rebuilds recnetBattleList from every "detail.game_list" entry in the array response; keys
	/// missing from an entry keep GameRankUser defaults.
	/// </summary>
	void OnSuccessGetUserRankGames(string text)
	{
		if (null == this)
		{
			return;
		}
		
		Debug.Log("!!!!!!!!!!!!!!!!  OnSuccessGetUserRankGames " + text);
		if (recnetBattleList.Count > 0)
		{
			recnetBattleList.Clear();
		}
		JsonData jdItems = JsonMapper.ToObject(text);
		for (int i = 0; i < jdItems.Count; i++)
		{
			JsonData jdItem = jdItems[i];

			if (CommonFunc.CheckJsonDataHasKey(jdItem, "detail"))
			{
				JsonData jdDetail = jdItem["detail"];
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "game_list"))
				{
					JsonData jsonArrGameList = jdDetail["game_list"];
					for (int j = 0; j < jsonArrGameList.Count; j++)
					{
						JsonData jsonGameItem = jsonArrGameList[j];

						GameRankUser gameItem = new GameRankUser();
						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "win"))
						{
							gameItem.win = CommonFunc.ParseStringFromJsonData(jsonGameItem, "win");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "dt"))
						{
							gameItem.dTime = CommonFunc.ParseLongFromString(jsonGameItem, "dt");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "score"))
						{
							gameItem.score = CommonFunc.ParseIntFromString(jsonGameItem, "score");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "rebound"))
						{
							gameItem.rebound = CommonFunc.ParseIntFromString(jsonGameItem, "rebound");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "three_points"))
						{
							gameItem.threepointShot = CommonFunc.ParseIntFromString(jsonGameItem, "three_points");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "block"))
						{
							gameItem.block = CommonFunc.ParseIntFromString(jsonGameItem, "block");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "assists"))
						{
							gameItem.assists = CommonFunc.ParseIntFromString(jsonGameItem, "assists");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "steals"))
						{
							gameItem.steals = CommonFunc.ParseIntFromString(jsonGameItem, "steals");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "playerid"))
						{
							gameItem.playerid = CommonFunc.ParseIntFromString(jsonGameItem, "playerid");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "floor_ball"))
						{
							gameItem.floorball = CommonFunc.ParseIntFromString(jsonGameItem, "floor_ball");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "this_team_score"))
						{
							gameItem.thisteamscore = CommonFunc.ParseIntFromString(jsonGameItem, "this_team_score");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonGameItem, "that_team_score"))
						{
							gameItem.thatteamscore = CommonFunc.ParseIntFromString(jsonGameItem, "that_team_score");
						}
						recnetBattleList.Add(gameItem);
					}
				}
			}
		}
		GameRankUser userGameItem = new GameRankUser();
		// Cleared first so an empty game list leaves the label blank rather than stale.
		recentBattleResultLabel.text = string.Empty;
		if (recnetBattleList.Count > 0)
		{
			userGameItem = recnetBattleList[0];
			DateTime dt = TimeManager.GetConvertTime(userGameItem.dTime / 1000);
			// Only the string "1" counts as a win; any other value shows the lose text.
			string win = userGameItem.win.Equals("1") ? LocalizationManager.GetTranslation("fe_gameRegularSeason_WinState") : LocalizationManager.GetTranslation("fe_gameRegularSeason_LoseState");

			// Date without padding, then the result text and the two team scores padded to two
			// digits; for example, scores 7 and 12 show "07:12".
			recentBattleResultLabel.text = string.Format("{0}/{1}/{2}  {3}  {4:d2}:{5:d2}", dt.Year, dt.Month, dt.Day, win, userGameItem.thisteamscore, userGameItem.thatteamscore);
		}
	}

    public void ClickReturn()
    {
        UIContextMgr.Pop();
        // Records the layout operation after popping, marking a return to the main game screen.
        SceneData.LayoutOperation = ((int)LayoutType.OT_GameMain).ToString();
    }

	public void ShowSeason()
	{
		ShowSeasonInfo();
	}

	/// <summary>
	/// The season history panel is pushed only after the request succeeds, from
	/// OnSuccessSeasonHistory.
	/// </summary>
	public void ShowSeasonInfo()
	{
		HttpModule.instance.GetSeasonHistory(null, OnSuccessSeasonHistory, null);
	}

	/// <summary>
	/// Rebuilds historyDataList from "detail.history_list" entries; missing keys keep
	/// SeasonHistoryData defaults.
	/// </summary>
	public void OnSuccessSeasonHistory(string text)
	{
		if (null == this)
		{
			return;
		}
		Debug.Log("OnSuccessSeasonHistory:" + text);	
		historyDataList.Clear();
		JsonData jdItems = JsonMapper.ToObject(text);
		for (int i = 0; i < jdItems.Count; i++)
		{
			JsonData jdItem = jdItems[i];

			if (CommonFunc.CheckJsonDataHasKey(jdItem, "detail"))
			{
				JsonData jdDetail = jdItem["detail"];
				if (CommonFunc.CheckJsonDataHasKey(jdDetail, "history_list"))
				{
					JsonData jsonHistoryArr = jdDetail["history_list"];
					for (int j = 0; j < jsonHistoryArr.Count; j++)
					{
						JsonData jsonHistoryItem = jsonHistoryArr[j];
						SeasonBattlePanel.SeasonHistoryData seasonHistoryItem = new SeasonBattlePanel.SeasonHistoryData();
						if (CommonFunc.CheckJsonDataHasKey(jsonHistoryItem, "start_dt"))
						{
							seasonHistoryItem.start_dt = CommonFunc.ParseLongFromString(jsonHistoryItem, "start_dt");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonHistoryItem, "end_dt"))
						{
							seasonHistoryItem.end_dt = CommonFunc.ParseLongFromString(jsonHistoryItem, "end_dt");
						}

						if (CommonFunc.CheckJsonDataHasKey(jsonHistoryItem, "stage"))
						{
							seasonHistoryItem.stage = CommonFunc.ParseIntFromString(jsonHistoryItem, "stage");
						}
						if (CommonFunc.CheckJsonDataHasKey(jsonHistoryItem, "useful_player"))
						{
							seasonHistoryItem.useful_player = CommonFunc.ParseIntFromString(jsonHistoryItem, "useful_player");
						}
						historyDataList.Add(seasonHistoryItem);
					}
				}
			}
		}

        // Pushed after the list is filled, so the panel opens with the new history.
        UIContextMgr.Push(new SeasonBattlePanelContext(), null, null);
        SceneData.LayoutOperation = ((int)LayoutType.OT_GameRankSeasonHistory).ToString();
	}

	public void ShowRecnet()
	{
        UIContextMgr.Push(new RecentBattlePanelContext(), null, null);
        SceneData.LayoutOperation = ((int)LayoutType.OT_RecentBattleHis).ToString();
	}

	/// <summary>
	/// Checks run in order: rank-game eligibility, then Lua's CheckActivityOpen for activity 16
	/// (not the 11 polled by OnCheckTime), and only then matchmaking starts. Each failed check
	/// shows an OK popup and returns.
	/// </summary>
	public void OnSingleStartRank()
	{
		if (!UsersDataManager.instance.CanPlayRankGame())
		{
			string lang = string.Format(LocalizationManager.GetTranslation("CreditTip"), LocalizationManager.GetTranslation("CreditTip4"));
			FEPOPWindowUI.instance.ShowOk(lang);
			return;
		}
		bool openResult = FEGameMainUIStart.Instance.CheckBooleanLuaFunction("CheckActivityOpen", 16);
		if (!openResult)
		{
			string time = FEGameMainUIStart.Instance.CheckStringLuaFunction("GetActivityStart", 16);
			FEPOPWindowUI.instance.ShowOk(string.Format(LocalizationManager.GetTranslation("ActivityOpenTime"), time));
			return;
		}
        MatchManager.instance.OnStartRank();
        SceneData.LayoutOperation = ((int)LayoutType.OT_GameMatchSingle).ToString();
	}

	/// <summary>
	/// Uses the same two checks as single play, and also refuses while a match search is already
	/// running. It then sets the rank-team flag and 3v3 mode before pushing the team-ready screen.
	/// </summary>
	public void OnDoubleStartRank()
	{
		if (!UsersDataManager.instance.CanPlayRankGame())
		{
			string lang = string.Format(LocalizationManager.GetTranslation("CreditTip"), LocalizationManager.GetTranslation("CreditTip4"));
			FEPOPWindowUI.instance.ShowOk(lang);
			return;
		}
		bool openResult = FEGameMainUIStart.Instance.CheckBooleanLuaFunction("CheckActivityOpen", 16);
		if(!openResult)
		{
			string time = FEGameMainUIStart.Instance.CheckStringLuaFunction("GetActivityStart", 16);
			FEPOPWindowUI.instance.ShowOk(string.Format(LocalizationManager.GetTranslation("ActivityOpenTime"), time));
			return;
		}
		if (PublicDataManager.IsGameMatching)
		{
			if (null != FEGameMainUIStart.Instance)
			{
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("fe_PopWindows_isMatching"));
			}
			return;
		}
        PublicGameData.IsRankTeamMatch = true;
        PublicMatchData.TeamMode = PublicMatchData.TeamMatchMode.Multi_3v3;
        UIContextMgr.Push(new FE_GameTeamReadyContext(false), null, null);
	}

	public void ShowRewardInfo()
	{
		// Uses type 1 with the current stage, while UpdateUI uses type 2 with last_rank.
		OpenSeasonRewardInfo(UsersDataManager.rankUser.stage,1);
	}

	/// <summary>
	/// The popup is shown only after the fade-to-black finishes. BlackToAlaph is passed as its
	/// callback and CloseRewardInfo as the panel's close action.
	/// </summary>
	public void OpenSeasonRewardInfo(int rank,int type)
	{
		DoTweenBlack(() => {
			FEPOPWINMgr.ShowPOPWin(new SeasonRewardInfoPanelContext(rank,type,CloseRewardInfo), BlackToAlaph);
            SceneData.LayoutOperation = ((int)LayoutType.OT_SeasonRewardInfo).ToString();
        });
	}

	/// <summary>
	/// Fades the overlay's alpha to 0 over 0.5 s, then deactivates it so it no longer covers the
	/// screen.
	/// </summary>
	void BlackToAlaph()
	{
		HOTween.To(BlackImage, 0.5f, new TweenParms().Prop("color", new Color(BlackImage.color.r, BlackImage.color.g, BlackImage.color.b, 0)).Ease(EaseType.Linear).OnComplete(()=>{
			BlackImage.gameObject.SetActive(false);
		}));
	}

	/// <summary>
	/// The overlay is activated and set to opaque black, then HOTween.From animates it from alpha 0
	/// up to black over 0.5 s. call runs only when that finishes; a null call is skipped.
	/// </summary>
	public void DoTweenBlack(System.Action call)
	{
		BlackImage.gameObject.SetActive(true);
		BlackImage.color = Color.black;
		HOTween.From(BlackImage, 0.5f, new TweenParms().Prop("color", new Color(BlackImage.color.r, BlackImage.color.g, BlackImage.color.b, 0)).Ease(EaseType.Linear).OnComplete(()=>{
			if(null != call)
			{
				call();
			}
		}));
	}

	public void CloseRewardInfo()
	{
        DoTweenBlack(() => {
            // Runs inside the fade so the close is hidden behind black, then BlackToAlaph reveals
            // the screen.
            FEPOPWINMgr.ClosePOPWIN(new SeasonRewardInfoPanelContext(), BlackToAlaph);
            SceneData.LayoutOperation = ((int)LayoutType.OT_SeasonRewardInfo_Close).ToString();
        });
	}

	public void OnShowDivisonRankInfo()
	{
	}

	public void SetStayWinArr(int count)
	{
	}

	private void SetStayWin(Image img)
	{
		// RGB (0, 157, 255) written as 0–1 floats.
		img.color = new Color(0f, 157f / 255f, 1f);
	}

	private void SetStayingWin(Image img)
	{
		// RGB (254, 0, 0) written as 0–1 floats.
		img.color = new Color(254 / 255.0f, 0.0f, 0.0f);
	}

	private void SetNotWin(Image img)
	{
		// RGB (26, 25, 21) written as 0–1 floats.
		img.color = new Color(26f / 255f, 25f / 255f, 21f / 255f);
	}

	/// <summary>
	/// Chooses how many slots the star row has. Upgrade status 1 uses upGradeGame slots, a stage
	/// above 1 uses the division's star count, and stage 1 or below replaces the row with an
	/// "X{star}" counter. With no data, stage 21's row is used, so that division must exist.
	/// </summary>
	void ShowRankStar()
	{
		DivisionData rankData = DivisionDataManager.instance.GetDivisionDataByStage(UsersDataManager.rankUser.stage);
		if (rankData != null)
		{
			placement.SetActive(true);
			finalstageObj.SetActive(false);
			if (UsersDataManager.rankUser.upgrade_status == 1)
			{
				ShowPlacementStar(rankData.upGradeGame);
			}
			else
			{
				if (UsersDataManager.rankUser.stage > 1)
				{
					ShowPlacementStar(rankData.star);
				}
				else
				{
					placement.SetActive(false);
					finalstageObj.SetActive(true);
					finalStageText.text = string.Format("X{0}", UsersDataManager.rankUser.star);
				}
			}
		}
		else
		{
			rankData = DivisionDataManager.instance.GetDivisionDataByStage(BRONZE_PHASE);
			ShowPlacementStar(rankData.star);
		}
	}

	private void ShowPlacementStar(int starCount)
	{
        // The group only grows: one copy of levelObj is added for each missing slot, and extra
        // children are hidden further down instead of destroyed.
        int childCount = levelGroup.childCount;
        for (int i = 0; i < starCount; i++)
        {
			if (i >= childCount)
			{
				GameObject copyStar = (GameObject)GameObject.Instantiate(levelObj, Vector3.zero, Quaternion.identity);
				// Setting parent keeps the world transform, so localScale is reset to one to match
				// the template's size.
				copyStar.transform.parent = levelGroup;
				copyStar.transform.localScale = Vector3.one;
			}
		}
		childCount = levelGroup.childCount;
		string[] upgrade_list = new string[0];
		if (!string.IsNullOrEmpty(UsersDataManager.rankUser.upgrade_list))
		{
			// Comma-separated results, one per upgrade game played.
			upgrade_list = UsersDataManager.rankUser.upgrade_list.Split(',');
		}

		for (int i = 0; i < childCount; i++)
		{
			Transform obj = levelGroup.GetChild(i);
			if (i < starCount)
			{
				obj.gameObject.SetActive(true);
				Image img = obj.GetComponent<Image>();
				if (UsersDataManager.rankUser.upgrade_status == 1)
				{
					if (i < upgrade_list.Length)
					{
						string val = upgrade_list[i];
						// With starCount 5 and upgrade_list "1,0", the slots show win, lose, then
						// background for the last three.
						string name = val.Equals("1") ? "win" : "lose";
						img.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res2/images/gamerankstar/ball_{0}", name));
					}
					else
					{
						img.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res2/images/gamerankstar/ball_background"));
					}
				}
				else
				{
					// The first star slots show the lit sprite and the rest show the unlit one.
					if (i < UsersDataManager.rankUser.star)
					{
						ShowStarParticle(img);
					}
					else
					{
						AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/starIon_01.png", img);
					}
				}
			}
			else
			{
				obj.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only swaps in the lit star sprite; no particles are played here.
	/// </summary>
	void ShowStarParticle(Image parent)
	{
		AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/starIon_00.png", parent);
	}

	/// <summary>
	/// Plays every child particle system, waits half of the longest duration, then hides the
	/// particle object and shows the image.
	/// </summary>
	IEnumerator DoPlayStarAnimation(Transform starParticle,Image img)
	{
		ParticleSystem[] ps = starParticle.GetComponentsInChildren<ParticleSystem>();
		float maxDuration = 0.0f;
		for (int i = 0; i < ps.Length; i++)
		{
			float duration = ps[i].duration;
			if (duration > maxDuration)
			{
				maxDuration = duration;
			}
			ps[i].Play();
		}
		yield return new WaitForSeconds(maxDuration / 2.0f);
		starParticle.gameObject.SetActive(false);
		img.enabled = true;
	}

	public void OnShowRule()
	{
		// Opens the rules popup; its second argument is a fixed string.
		FEPOPWINMgr.ShowPOPWin(new GameRuleContext(LocalizationManager.GetTranslation("ActivityTab13"), "排位赛规则", LocalizationManager.GetTranslation("LADDER_RULER")), null);
	}

	/// <summary>
	/// Restarts the three tweens with these ids so the panel's left, centre and right parts slide
	/// in together.
	/// </summary>
	protected override void PlayOpenAni()
	{
		base.PlayOpenAni();
		HOTween.Restart("GameLadderLeftIn");
		HOTween.Restart("GameLadderCenterIn");
		HOTween.Restart("GameLadderRightIn");
	}
	
	/// <summary>
	/// Restarts the matching exit tweens for the same three parts.
	/// </summary>
	protected override void PlayStopAni()
	{
		base.PlayStopAni();
		HOTween.Restart("GameLadderLeftOut");
		HOTween.Restart("GameLadderCenterOut");
		HOTween.Restart("GameLadderRightOut");
	}
}
