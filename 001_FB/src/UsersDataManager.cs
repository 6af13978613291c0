/*
 * Holds the logged-in player's client-side state and turns server JSON replies into that state,
 * through one shared instance plus many static fields. The parse methods rebuild playerList (owned
 * heroes), skinList and skinDateDictionary (skin end times, where 0 means no end), oftenUseList,
 * friendList and the rank data. Query methods such as IfHasThisHero, IsSkinOutDate and
 * GetSkinListNearEndTime then read those collections and compare end times against the static
 * now_dt. Hero queries look up each hero's base skin (skinIndex 1) in
 * CharacterDataManager.skinList, so hero and skin data must be parsed before they are queried.
 * Network helpers send requests through HttpModule or CHFuncSocket and hand the replies to the
 * parsers, and Clear and ClearPublicData empty the collections on reset.
 */
using System;
using System.Collections.Generic;
using LitJson;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

public class UsersDataManager : IDataClear
{
	/// <summary>
	/// The only instance, since the constructor is private; every caller and every static method in
	/// the class reads its state through this field.
	/// </summary>
	public static UsersDataManager instance = new UsersDataManager();

	public List<int> userHeadFrameList;

	/// <summary>
	/// The local player's record: its sid is sent with requests, its uid forms the lobby-show
	/// preference key, and its credit gates rank and 3v3 games.
	/// </summary>
	public UserData playUserData = new UserData();

	public UserData enemyData = new UserData();

	public static string pushDevId;

	public static string oldSdkUID;

	public static string sdkUID;

	public static string sdkOriginUID;

	public static string sessionID;

	public static string sdk_ver;

	public static string deviceid;

	public static int friendMaxCount = 50;

	public int mainTabIndex;

	/// <summary>
	/// Read from PlayerPrefs on every access; Unity returns an empty string when the key has never
	/// been stored.
	/// </summary>
	public static string LoginAccount
	{
		get
		{
			return PlayerPrefs.GetString("UserInputAccount");
		}
	}

	public List<BackPackData> backpackList = new List<BackPackData>();

	public int heroMaxAttribute = 100;

	public int headID = 1;

	/// <summary>
	/// Divisor in GetHeadIconID, so head ids wrap around modulo this count.
	/// </summary>
	public int AllUserHead = 27;

	public int needNameCard = 1;

	public int characterCount = 1000;

	public static ShopData shopData = null;

	public static int goodType = 0;

	public static int ShopVersion = -1;

	public static int shopTabIndex = 0;

	public int assistMaxCount = 100;

	public int headFrame;

	public static int battleKey;

	public static int regularLevel = 0;

	public static int Friend_regularLevel = 0;

	public static int isInit = 0;

	public static int story_init_role_id = 0;

	public static int strongestRank__C = 0;

	public static int strongestRank__PF = 0;

	public static int strongestRank__SF = 0;

	public static int strongestRank__PG = 0;

	public static int strongestRank__SG = 0;

	/// <summary>
	/// Replaced with a new object by each OnSuccessGetRankUser call, so it stays null until the
	/// first rank reply arrives.
	/// </summary>
	public static GameRankUser rankUser;

	/// <summary>
	/// stage, upgradeStatus and stageStar hold the latest rank values. Their last* partners receive
	/// the previous value only when a reply changes it.
	/// </summary>
	public static int stage = 0;

	public static int laststage = 0;

	public static int upgradeStatus = 0;

	public static int lastUpgradeStatus = 0;

	public static int stageStar = 0;

	public static int lastStageStar = 0;

	public static int winAddition = 0;

	/// <summary>
	/// start and end hold the season window read from start_dt and end_dt in rank replies;
	/// SetQualifyEnd and GetQualifyEnd write and read the same end.
	/// </summary>
	public static long start = 0L;

	public static long end = 0L;

	public static int last_rank = 0;

	public static int seasonID = 0;

	public static int lastTrainItemLevel = 0;

	public static int skillTypeCount1 = 8;

	public static int skillTypeCount2 = 4;

	public static int skillBaseValue = 40;

	public static int skillMinBaseValue = -20;

	public static int skillAttack = 10;

	public static int skillDefence = 10;

	public static int skillPoint = 20;

	public static string clientVersion = string.Empty;

	public static int enemyId1;

	public static int enemyId2;

	public static int enemyId3;

	/// <summary>
	/// Set from nowdt in character replies; the expiry checks in this class compare against now_dt,
	/// not this value.
	/// </summary>
	public static long SkinNowDt = 0L;

	/// <summary>
	/// Owned heroes, rebuilt from scratch by each hero parse; GetPlayerById and the hero queries
	/// scan it linearly.
	/// </summary>
	public List<CharacterData> playerList = new List<CharacterData>();

	public List<int> skinList = new List<int>();

	/// <summary>
	/// Maps skin id to end time. A value of 0 means the skin has no end; any other value is
	/// compared with now_dt to decide expiry.
	/// </summary>
	public Dictionary<int, long> skinDateDictionary = new Dictionary<int, long>();

	public int stayTrain = 0;

	public int stayTrainNum = default(int);

	public static List<RewardData> EXPBOOK = new List<RewardData>();

	/// <summary>
	/// Marked hero ids in server order; MarkedPlayerIndex returns positions in this list, and the
	/// mark methods never add an id twice.
	/// </summary>
	public List<int> oftenUseList = new List<int>();

	public int trainPlayerID;

	public List<LobbyPlayerData> playerBattleInfoList = new List<LobbyPlayerData>();

	/// <summary>
	/// Scratch list refilled by ParseSkillSlots for every hero entry, so after ParsePlayersData it
	/// holds only the last parsed hero's skill_slots.
	/// </summary>
	public List<SkillSlotData> myPlayerSkillSlotsList = new List<SkillSlotData>();

	public List<SkillSlotData> myPlayerFancySkillSlotsList = new List<SkillSlotData>();

	public List<AchieveServerInfo> finishAchieveID = new List<AchieveServerInfo>();

	public Dictionary<int, PlayerTrainData> playerTrainList = new Dictionary<int, PlayerTrainData>();

	public List<FriendData> friendList = new List<FriendData>();

	public List<WinRankInfo> lstWinRankInfos = new List<WinRankInfo>();

	public List<RankInfo> lstRankInfos = new List<RankInfo>();

	public Dictionary<int, LobbyPlayerData> ShowLobbyCharDic = new Dictionary<int, LobbyPlayerData>();

	/// <summary>
	/// Keyed by hero id and rebuilt by ParseAllLearnedSkillInfo.
	/// </summary>
	public Dictionary<int, LearnedSkillData> LearnedSkillDic = new Dictionary<int, LearnedSkillData>();

	/// <summary>
	/// Keyed by guide step; OnSuccessFinishGuide sets status 1 on the matching entry.
	/// </summary>
	public Dictionary<int, GuideRewardData> GuideRewardDic = new Dictionary<int, GuideRewardData>();

	/// <summary>
	/// Parsing adds each new skin id with true and never overwrites an existing entry, so a value
	/// changed elsewhere survives later skin refreshes.
	/// </summary>
	public Dictionary<int, bool> IsShownSkinOutDateTipDic = new Dictionary<int, bool>();

	public static int quest_get_box = 0;

	public static List<int> GuideIDList = new List<int>();

	public static List<int> GuideIDListServer = new List<int>();

	public static long now_dt = 0L;

	public static long login_dt = 0L;

	public static int double_coint_count = 0;

	public static long double_coint_dt = 0L;

	public static int double_exp_count = 0;

	public static long double_exp_dt = 0L;

	public static int newMailCount = 0;

	public static int newFriendCount = 0;

	public static bool IsInviteFriendNewMark = false;

	public static long create_dt = 0L;

	public static long levelChange_dt = 0L;

	public CharacterData curSelectHeroData;

	public static List<AdvanceTrainingData> advancelist = new List<AdvanceTrainingData>();

	public static int UserWeekActiveNum = 0;

	public static int UserDailyActiveNum = 0;

	public static List<int> ReceivedWeekBox = new List<int>();

	public static List<int> ReceivedDayBox = new List<int>();

	public static bool IsLogoShowFirst = true;

	public static List<QuestData> questList = new List<QuestData>();

	public static List<ShopPlayerInfo> playerInfoList = new List<ShopPlayerInfo>();

	public static List<ShopSkinInfo> skinInfoList = new List<ShopSkinInfo>();

	public static List<ShopRecommendingInfo> recommendInfoList = new List<ShopRecommendingInfo>();

	public static List<ShopToolInfo> toolInfoList = new List<ShopToolInfo>();

	public static List<ShopGooodInfo> gooodInfoList = new List<ShopGooodInfo>();

	public static float creditRewardRatio = 1f;

	/// <summary>
	/// Minimum credit for CanPlayRankGame; with the default 0, any non-negative credit passes.
	/// </summary>
	public static int rankGameRatioScore = 0;

	public static int pvp3v3RatioScore = 0;

	public static bool openShare = false;

	public static bool openFriend = false;

	public static bool isGetAnnouncementInfo = false;

	public static int IsShowPlayerNew;

	public static int IsShowActivityNew = 0;

	public static int IsShowActivityLoginNew = 0;

	public static int IsShowActivityLevelNew = 0;

	public static int IsShowActivityWinNew = 0;

	public static int IsShowActivityTimeLimitedNew = 0;

	public static int IsShowActivityQuestionnaireNew = 0;

	public static int IsShowActivityFeedbackNew = 0;

	public static int IsShowActivityGiftCode = 0;

	public static int IsShowActivityInviteFriend = 0;

	public static int IsShowActivityRechargeRefund = 0;

	public static int IsShowActivityWebViewNew = 0;

	public static int IsShowActivityTotalChargeNew = 0;

	public static int IsShowActivityTotalComsumptionNew = 0;

	public static int IsShowAchievementNew = 0;

	public static int IsShowActivityProfitLoginNew = 0;

	public static int IsShowActivityPuzzleDrawNew = 0;

	public static bool IsShowClubApply;

	public static bool IsShowClubLog;

	public static int ShowUserInfoCharacterID = 1044;

	private Material GrayMat = null;

	private Material NormalMat = null;

	private Material WhiteBlackMat = null;

	private static CHSocket.CallBackData bkp;

	private UsersDataManager()
	{
	}

	/// <summary>
	/// Stored per server and per user in PlayerPrefs. With server id 3 and uid 77 the key is
	/// "LobbyShow_3_77"; without a current server it is "LobbyShow_77". A missing key reads as
	/// 1044.
	/// </summary>
	public static int ShowLobbyCharacterID
	{
		get
		{
			string text = "LobbyShow";
			if (PublicGameData.currentServer != null)
			{
				text = text + $"_{PublicGameData.currentServer.id}";
			}
			text = text + "_" + instance.playUserData.uid;
			return PlayerPrefs.GetInt(text, 1044);
		}
		// Writes only when the value differs from what the getter would return, so assigning 1044
		// to an unset key leaves the key absent.
		set
		{
			string text = "LobbyShow";
			if (PublicGameData.currentServer != null)
			{
				text = text + $"_{PublicGameData.currentServer.id}";
			}
			text = text + "_" + instance.playUserData.uid;
			if (value != PlayerPrefs.GetInt(text, 1044))
			{
				PlayerPrefs.SetInt(text, value);
			}
		}
	}

	public Material GrayMaterial
	{
		get
		{
			return null;
		}
	}

	public Material NormalMaterial
	{
		get
		{
			return null;
		}
	}

	public Material WhiteBlackMaterial
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// Parses a full character reply whose first array element holds detail. Fields read with
	/// int.Parse or long.Parse must be present and numeric: a missing one throws, the outer catch
	/// logs it, and playerList keeps only the heroes parsed before the failure. Only end_time has
	/// its own catch, so a hero without it is still added, with the default end time.
	/// </summary>
	public void GetCharacterInfo(string content)
	{
		JsonData jsonData = JsonMapper.ToObject(content);
		try
		{
			JsonData detail = jsonData[0]["detail"];
			SkinNowDt = long.Parse(detail["nowdt"].ToString());
			JsonData players = detail["player_list"];
			// Cleared before the loop, so the reply replaces the owned-hero list instead of
			// merging into it.
			playerList.Clear();
			CharacterData characterData = null;
			for (int i = 0; i < players.Count; i++)
			{
				characterData = new CharacterData();
				characterData.characterID = int.Parse(players[i]["id"].ToString());
				characterData.level = int.Parse(players[i]["level"].ToString());
				characterData.exp = int.Parse(players[i]["exp"].ToString());
				try
				{
					characterData.end_time = long.Parse(players[i]["end_time"].ToString());
				}
				catch (Exception ex)
				{
					Debug.Log(ex.Message);
				}
				characterData.skin = int.Parse(players[i]["skin"].ToString());
				characterData.equipSkills.Clear();
				JsonData skillSlots = players[i]["skill_slots"];
				myPlayerSkillSlotsList.Clear();
				for (int j = 0; j < skillSlots.Count; j++)
				{
					// Slot id 0 is skipped, so empty slots never reach equipSkills; the fancy loop
					// below applies the same rule.
					int skillID = CommonFunc.ParseIntFromString(skillSlots[j], "id");
					if (skillID != 0)
					{
						characterData.equipSkills.Add((uint)skillID);
					}
				}
				characterData.equipFancySkills.Clear();
				JsonData fancySlots = players[i]["fancy_slots"];
				myPlayerFancySkillSlotsList.Clear();
				for (int k = 0; k < fancySlots.Count; k++)
				{
					int fancySkillID = CommonFunc.ParseIntFromString(fancySlots[k], "id");
					if (fancySkillID != 0)
					{
						characterData.equipFancySkills.Add((uint)fancySkillID);
					}
				}
				// montoid and rune_page are optional and are also copied onto the matching
				// CharacterDataManager record, which must exist for that id.
				if (CommonFunc.CheckJsonDataHasKey(players[i], "montoid"))
				{
					int montoid = int.Parse(players[i]["montoid"].ToString());
					characterData.montoid = montoid;
					CharacterData characterDataByID = CharacterDataManager.instance.GetCharacterDataByID(characterData.characterID);
					characterDataByID.montoid = montoid;
				}
				if (CommonFunc.CheckJsonDataHasKey(players[i], "rune_page"))
				{
					int runePage = int.Parse(players[i]["rune_page"].ToString());
					characterData.rune_page = runePage;
					CharacterData characterDataByID = CharacterDataManager.instance.GetCharacterDataByID(characterData.characterID);
					characterDataByID.rune_page = runePage;
				}
				characterData.ornamentList.Clear();
				if (CommonFunc.CheckJsonDataHasKey(players[i], "ornament_list"))
				{
					JsonData ornaments = players[i]["ornament_list"];
					for (int l = 0; l < ornaments.Count; l++)
					{
						characterData.ornamentList.Add(CommonFunc.ParseIntFromString(ornaments[l], "id"));
					}
				}
				playerList.Add(characterData);
			}
			JsonData skins = detail["skin_list"];
			skinList.Clear();
			int id = -1;
			long endDt = 0L;
			int attribute = 0;
			for (int m = 0; m < skins.Count; m++)
			{
				id = int.Parse(skins[m]["id"].ToString());
				endDt = long.Parse(skins[m]["end_dt"].ToString());
				if (CommonFunc.CheckJsonDataHasKey(skins[m], "attribute"))
				{
					attribute = int.Parse(skins[m]["attribute"].ToString());
				}
				// Ids of 0 or below are left out of skinList but still get a tip flag and an
				// end-time entry below.
				if (id > 0)
				{
					skinList.Add(id);
				}
				if (!IsShownSkinOutDateTipDic.ContainsKey(id))
				{
					IsShownSkinOutDateTipDic.Add(id, value: true);
				}
				// AddOrReplace means a repeated id keeps only its last end_dt.
				DictionaryExtension.AddOrReplace(skinDateDictionary, id, endDt);
				SkinData skinData = CharacterDataManager.skinList.Find((SkinData x) => x.id == id);
				if (skinData != null)
				{
					skinData.attr = attribute;
				}
			}
			// Second pass: each owned hero's base skin (skinIndex 1) is added to skinList if
			// missing and given the hero's end_time, overwriting any date from skin_list for that
			// id.
			for (int i = 0; i < playerList.Count; i++)
			{
				SkinData baseSkinData = CharacterDataManager.skinList.Find((SkinData x) => x.playerID == playerList[i].characterID && x.skinIndex == 1);
				if (baseSkinData != null)
				{
					if (!skinList.Contains(baseSkinData.id))
					{
						skinList.Add(baseSkinData.id);
					}
					DictionaryExtension.AddOrReplace(skinDateDictionary, baseSkinData.id, playerList[i].end_time);
				}
			}
			// Marked heroes are read from the same detail object.
			ParseMarkPlayersData(detail, "mark_list");
		}
		catch (Exception ex)
		{
			Debug.Log("player data error content " + ex.ToString());
		}
	}

	/// <summary>
	/// Hands the first element's detail to the JsonData overload. Unlike the string overload above,
	/// no catch surrounds this, so parse errors reach the caller.
	/// </summary>
	public void GetCharacterInfoByString(string jsonString)
	{
		GetCharacterInfo(JsonMapper.ToObject(jsonString)[0]["detail"]);
	}

	/// <summary>
	/// Each section is optional and has its own parser. Order matters: ParseSkinData clears
	/// skinDateDictionary before filling it. When both player_list and skin_list are present, the
	/// base-skin end times written by ParsePlayersData are therefore replaced by the skin_list
	/// contents.
	/// </summary>
	public void GetCharacterInfo(JsonData data)
	{
		if (data == null)
		{
			return;
		}
		if (CommonFunc.CheckJsonDataHasKey(data, "nowdt"))
		{
			SkinNowDt = CommonFunc.ParseLongFromString(data, "nowdt");
		}
		if (CommonFunc.CheckJsonDataHasKey(data, "player_list"))
		{
			ParsePlayersData(data["player_list"]);
		}
		if (CommonFunc.CheckJsonDataHasKey(data, "skin_list"))
		{
			ParseSkinData(data["skin_list"]);
		}
		if (CommonFunc.CheckJsonDataHasKey(data, "mark_list"))
		{
			ParseMarkPlayersData(data, "mark_list");
		}
	}

	public void ParsePlayersDataByString(string jsonString)
	{
		ParsePlayersData(JsonMapper.ToObject(jsonString));
	}

	/// <summary>
	/// Rebuilds playerList from an array of hero objects; every field is optional, and missing ones
	/// keep the CharacterData defaults. Skills in skill_slots are sorted by SkillData.type: type 1
	/// goes to skillSlotsList and equipSkills, any other type to skillFancySlotsList and
	/// equipFancySkills. Skill ids unknown to SkillDataManager are dropped.
	/// </summary>
	public void ParsePlayersData(JsonData jsonData)
	{
		// Cleared before the null check, so a null argument leaves playerList empty.
		playerList.Clear();
		CharacterData characterData = null;
		long now = 0L;
		if (jsonData == null)
		{
			return;
		}
		for (int i = 0; i < jsonData.Count; i++)
		{
			JsonData entry = jsonData[i];
			characterData = new CharacterData();
			characterData.trainList = new Dictionary<int, PlayerTrainData>();
			if (CommonFunc.CheckJsonDataHasKey(entry, "id"))
			{
				characterData.characterID = CommonFunc.ParseIntFromString(entry, "id");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "level"))
			{
				characterData.level = CommonFunc.ParseIntFromString(entry, "level");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "exp"))
			{
				characterData.exp = CommonFunc.ParseIntFromString(entry, "exp");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "skin"))
			{
				characterData.skin = CommonFunc.ParseIntFromString(entry, "skin");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "stay_train"))
			{
				characterData.stayTrain = CommonFunc.ParseIntFromString(entry, "stay_train");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "stay_train_num"))
			{
				characterData.stayTrainNum = CommonFunc.ParseIntFromString(entry, "stay_train_num");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "train_list"))
			{
				GetPlayerTrain(entry["train_list"], characterData.trainList);
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "end_time"))
			{
				characterData.end_time = CommonFunc.ParseLongFromString(entry, "end_time");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "skill_slots"))
			{
				ParseSkillSlots(entry["skill_slots"], myPlayerSkillSlotsList);
				foreach (SkillSlotData mySkillSlotData in myPlayerSkillSlotsList)
				{
					if (mySkillSlotData.id == 0)
					{
						continue;
					}
					SkillData skillDataByID = SkillDataManager.instance.GetSkillDataByID(mySkillSlotData.id);
					if (skillDataByID != null)
					{
						if (skillDataByID.type == 1)
						{
							characterData.skillSlotsList.Add(mySkillSlotData);
							characterData.equipSkills.Add((uint)mySkillSlotData.id);
						}
						else
						{
							characterData.skillFancySlotsList.Add(mySkillSlotData);
							characterData.equipFancySkills.Add((uint)mySkillSlotData.id);
						}
					}
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "fancy_slots"))
			{
				ParseSkillSlots(entry["fancy_slots"], myPlayerFancySkillSlotsList);
				foreach (SkillSlotData myPlayerFancySkillSlots in myPlayerFancySkillSlotsList)
				{
					if (myPlayerFancySkillSlots.id == 0)
					{
						continue;
					}
					SkillData skillDataByID = SkillDataManager.instance.GetSkillDataByID(myPlayerFancySkillSlots.id);
					if (skillDataByID != null)
					{
						// fancy_slots entries are routed by type into the equip id lists only, not
						// into the slot-data lists.
						if (skillDataByID.type == 1)
						{
							characterData.equipSkills.Add((uint)myPlayerFancySkillSlots.id);
						}
						else
						{
							characterData.equipFancySkills.Add((uint)myPlayerFancySkillSlots.id);
						}
					}
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "now"))
			{
				now = CommonFunc.ParseLongFromString(entry, "now");
			}
			// The CharacterDataManager record for this id must exist, because it is written before
			// the ownership filter below.
			if (CommonFunc.CheckJsonDataHasKey(entry, "montoid"))
			{
				int montoid = int.Parse(entry["montoid"].ToString());
				characterData.montoid = montoid;
				CharacterData characterDataByID = CharacterDataManager.instance.GetCharacterDataByID(characterData.characterID);
				characterDataByID.montoid = montoid;
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "rune_page"))
			{
				int runePage = int.Parse(entry["rune_page"].ToString());
				characterData.rune_page = runePage;
				CharacterData characterDataByID = CharacterDataManager.instance.GetCharacterDataByID(characterData.characterID);
				characterDataByID.rune_page = runePage;
			}
			// Heroes unknown to CharacterDataManager are dropped. For each kept hero the base skin
			// (skinIndex 1) must exist in CharacterDataManager.skinList, and its end-time entry is
			// replaced with the hero's end_time, where 0 means no end.
			if (CharacterDataManager.instance.GetCharacterDataByID(characterData.characterID) != null)
			{
				playerList.Add(characterData);
				SkinData skinData = CharacterDataManager.skinList.Find((SkinData x) => x.playerID == characterData.characterID && x.skinIndex == 1);
				DictionaryExtension.AddOrReplace(instance.skinDateDictionary, skinData.id, characterData.end_time);
			}
		}
	}

	/// <summary>
	/// Same hero parsing as ParsePlayersData, including clearing playerList and updating the
	/// base-skin end time, but it ignores montoid and rune_page.
	/// </summary>
	public void GetResultPlayData(JsonData jsonData)
	{
		playerList.Clear();
		CharacterData characterData = null;
		long now = 0L;
		if (jsonData == null)
		{
			return;
		}
		for (int i = 0; i < jsonData.Count; i++)
		{
			JsonData entry = jsonData[i];
			characterData = new CharacterData();
			characterData.trainList = new Dictionary<int, PlayerTrainData>();
			if (CommonFunc.CheckJsonDataHasKey(entry, "id"))
			{
				characterData.characterID = CommonFunc.ParseIntFromString(entry, "id");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "level"))
			{
				characterData.level = CommonFunc.ParseIntFromString(entry, "level");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "exp"))
			{
				characterData.exp = CommonFunc.ParseIntFromString(entry, "exp");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "skin"))
			{
				characterData.skin = CommonFunc.ParseIntFromString(entry, "skin");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "stay_train"))
			{
				characterData.stayTrain = CommonFunc.ParseIntFromString(entry, "stay_train");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "stay_train_num"))
			{
				characterData.stayTrainNum = CommonFunc.ParseIntFromString(entry, "stay_train_num");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "train_list"))
			{
				GetPlayerTrain(entry["train_list"], characterData.trainList);
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "end_time"))
			{
				characterData.end_time = CommonFunc.ParseLongFromString(entry, "end_time");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "skill_slots"))
			{
				ParseSkillSlots(entry["skill_slots"], myPlayerSkillSlotsList);
				foreach (SkillSlotData mySkillSlotData in myPlayerSkillSlotsList)
				{
					if (mySkillSlotData.id == 0)
					{
						continue;
					}
					SkillData skillDataByID = SkillDataManager.instance.GetSkillDataByID(mySkillSlotData.id);
					if (skillDataByID != null)
					{
						if (skillDataByID.type == 1)
						{
							characterData.skillSlotsList.Add(mySkillSlotData);
							characterData.equipSkills.Add((uint)mySkillSlotData.id);
						}
						else
						{
							characterData.skillFancySlotsList.Add(mySkillSlotData);
							characterData.equipFancySkills.Add((uint)mySkillSlotData.id);
						}
					}
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "fancy_slots"))
			{
				ParseSkillSlots(entry["fancy_slots"], myPlayerFancySkillSlotsList);
				foreach (SkillSlotData myPlayerFancySkillSlots in myPlayerFancySkillSlotsList)
				{
					if (myPlayerFancySkillSlots.id == 0)
					{
						continue;
					}
					SkillData skillDataByID = SkillDataManager.instance.GetSkillDataByID(myPlayerFancySkillSlots.id);
					if (skillDataByID != null)
					{
						if (skillDataByID.type == 1)
						{
							characterData.equipSkills.Add((uint)myPlayerFancySkillSlots.id);
						}
						else
						{
							characterData.equipFancySkills.Add((uint)myPlayerFancySkillSlots.id);
						}
					}
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "now"))
			{
				now = CommonFunc.ParseLongFromString(entry, "now");
			}
			if (CharacterDataManager.instance.GetCharacterDataByID(characterData.characterID) != null)
			{
				playerList.Add(characterData);
				SkinData skinData = CharacterDataManager.skinList.Find((SkinData x) => x.playerID == characterData.characterID && x.skinIndex == 1);
				DictionaryExtension.AddOrReplace(instance.skinDateDictionary, skinData.id, characterData.end_time);
			}
		}
	}

	/// <summary>
	/// Adds one PlayerTrainData per entry, keyed by projectid, into the caller's dictionary without
	/// clearing it first; Dictionary.Add throws on a repeated projectid.
	/// </summary>
	public void GetPlayerTrain(JsonData jsonData, Dictionary<int, PlayerTrainData> list)
	{
		if (jsonData == null)
		{
			return;
		}
		PlayerTrainData playerTrainData = null;
		for (int i = 0; i < jsonData.Count; i++)
		{
			JsonData entry = jsonData[i];
			playerTrainData = new PlayerTrainData();
			if (CommonFunc.CheckJsonDataHasKey(entry, "projectid"))
			{
				playerTrainData.projectID = CommonFunc.ParseIntFromString(entry, "projectid");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "level"))
			{
				playerTrainData.level = CommonFunc.ParseIntFromString(entry, "level");
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "progress"))
			{
				playerTrainData.progress = CommonFunc.ParseIntFromString(entry, "progress");
			}
			list.Add(playerTrainData.projectID, playerTrainData);
		}
	}

	/// <summary>
	/// JSON form: clears the list, then adds one slot per element with id, end_dt and pos, in array
	/// order.
	/// </summary>
	public void ParseSkillSlots(JsonData jsondata, List<SkillSlotData> list)
	{
		list.Clear();
		SkillSlotData skillSlotData = null;
		for (int i = 0; i < jsondata.Count; i++)
		{
			skillSlotData = new SkillSlotData();
			skillSlotData.id = CommonFunc.ParseIntFromString(jsondata[i], "id");
			skillSlotData.endTime = CommonFunc.ParseLongFromString(jsondata[i], "end_dt");
			skillSlotData.pos = CommonFunc.ParseIntFromString(jsondata[i], "pos");
			list.Add(skillSlotData);
		}
	}

	/// <summary>
	/// Lua form: Lua tables are 1-based, hence table[i + 1]. Fields are id, endDt and pos, read
	/// through ToString and parsed, so a missing field throws.
	/// </summary>
	public void ParseSkillSlots(LuaTable table, List<SkillSlotData> list)
	{
		list.Clear();
		SkillSlotData skillSlotData = null;
		for (int i = 0; i < table.Count; i++)
		{
			skillSlotData = new SkillSlotData();
			LuaTable entry = (LuaTable)table[i + 1];
			skillSlotData.id = int.Parse(entry["id"].ToString());
			skillSlotData.endTime = long.Parse(entry["endDt"].ToString());
			skillSlotData.pos = int.Parse(entry["pos"].ToString());
			list.Add(skillSlotData);
		}
	}

	/// <summary>
	/// Streaming form: reads tokens until the first ArrayEnd. ObjectStart starts a new slot,
	/// ObjectEnd adds it, and the id, end_dt and pos property names fill its fields; other
	/// properties are passed over. The reader is left just past that ArrayEnd.
	/// </summary>
	public void ParseSkillSlots(JsonReader jsonReader, List<SkillSlotData> list)
	{
		list.Clear();
		SkillSlotData skillSlotData = null;
		while (jsonReader.Read())
		{
			if ("ArrayEnd" == jsonReader.Token.ToString())
			{
				break;
			}
			if ("ObjectStart" == jsonReader.Token.ToString())
			{
				skillSlotData = new SkillSlotData();
				continue;
			}
			if ("ObjectEnd" == jsonReader.Token.ToString())
			{
				list.Add(skillSlotData);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "id"))
			{
				skillSlotData.id = JsonUtil.GetValueInt(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "end_dt"))
			{
				skillSlotData.endTime = JsonUtil.GetValueLong(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "pos"))
			{
				skillSlotData.pos = JsonUtil.GetValueInt(jsonReader);
			}
		}
	}

	/// <summary>
	/// Replaces skinList and skinDateDictionary with the reply's skins. Unlike the string parser,
	/// every entry is added to skinList, even with an id of 0 or below. A repeated id appears twice
	/// in skinList but keeps one end time, the last one.
	/// </summary>
	private void ParseSkinData(JsonData jsonData)
	{
		skinList.Clear();
		skinDateDictionary.Clear();
		int id = -1;
		long endDt = 0L;
		// Both collections are cleared before the null check, so null input leaves them empty.
		if (jsonData == null)
		{
			return;
		}
		for (int i = 0; i < jsonData.Count; i++)
		{
			JsonData entry = jsonData[i];
			if (CommonFunc.CheckJsonDataHasKey(entry, "id"))
			{
				id = CommonFunc.ParseIntFromString(entry, "id");
				if (!IsShownSkinOutDateTipDic.ContainsKey(id))
				{
					IsShownSkinOutDateTipDic.Add(id, value: true);
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(entry, "end_dt"))
			{
				endDt = CommonFunc.ParseLongFromString(entry, "end_dt");
			}
			skinList.Add(id);
			if (skinDateDictionary.ContainsKey(id))
			{
				skinDateDictionary[id] = endDt;
			}
			else
			{
				skinDateDictionary.Add(id, endDt);
			}
		}
	}

	/// <summary>
	/// Replaces oftenUseList with the distinct positive playerid values in the array, keeping
	/// first-seen order. If the key is absent or the array is null, the list is left as it was.
	/// </summary>
	public void ParseMarkPlayersData(JsonData json, string key)
	{
		if (CommonFunc.CheckJsonDataHasKey(json, key))
		{
			JsonData jsonData = CommonFunc.ParseJsonData(json, key);
			if (jsonData == null)
			{
				return;
			}
			int playerId = -1;
			oftenUseList.Clear();
			for (int i = 0; i < jsonData.Count; i++)
			{
				JsonData entry = jsonData[i];
				if (CommonFunc.CheckJsonDataHasKey(entry, "playerid"))
				{
					playerId = CommonFunc.ParseIntFromString(entry, "playerid");
				}
				if (!oftenUseList.Contains(playerId) && playerId > 0)
				{
					oftenUseList.Add(playerId);
				}
			}
		}
	}

	/// <summary>
	/// Applies a single mark or unmark reply. The playerid from detail is added when set is true
	/// and the id is absent, and removed when set is false and the id is present; negative ids
	/// change nothing. Id 0 can be added here, though MarkedPlayerIndex never reports it.
	/// </summary>
	public void ParseMarkPlayerInfo(string content, bool set)
	{
		JsonData jsonData = JsonMapper.ToObject(content);
		int playerId = CommonFunc.ParseIntFromString(CommonFunc.ParseJsonData(jsonData[0], "detail"), "playerid");
		if (playerId >= 0)
		{
			if (!oftenUseList.Contains(playerId) && set)
			{
				oftenUseList.Add(playerId);
			}
			else if (oftenUseList.Contains(playerId) && !set)
			{
				oftenUseList.Remove(playerId);
			}
		}
	}

	/// <summary>
	/// Same rule as ParseMarkPlayerInfo but with the id passed in directly; repeating a call with
	/// the same arguments leaves the list unchanged.
	/// </summary>
	public void SetMarkPlayerInfo(int playerId, bool set)
	{
		if (playerId >= 0)
		{
			if (!oftenUseList.Contains(playerId) && set)
			{
				oftenUseList.Add(playerId);
			}
			else if (oftenUseList.Contains(playerId) && !set)
			{
				oftenUseList.Remove(playerId);
			}
		}
	}

	/// <summary>
	/// Rebuilds playerBattleInfoList from detail.game_total_win. Loss count and rate are derived:
	/// total 10 and win 4 give LoseNum 6 and Rate 0.4. A total of 0 or less yields 0 for both, so
	/// the division never runs on zero.
	/// </summary>
	public void ParsePlayerBattleInfo(string content)
	{
		// Cleared first, so an empty or missing array leaves the list empty.
		playerBattleInfoList.Clear();
		JsonData jsonData = JsonMapper.ToObject(content);
		JsonData winTotals = CommonFunc.ParseJsonData(CommonFunc.ParseJsonData(jsonData[0], "detail"), "game_total_win");
		if (winTotals == null || winTotals.Count <= 0)
		{
			return;
		}
		LobbyPlayerData lobbyPlayerData = null;
		for (int i = 0; i < winTotals.Count; i++)
		{
			lobbyPlayerData = new LobbyPlayerData();
			lobbyPlayerData.PlayerId = CommonFunc.ParseIntFromString(winTotals[i], "playerid");
			lobbyPlayerData.TotalNum = CommonFunc.ParseIntFromString(winTotals[i], "total");
			lobbyPlayerData.WinNum = CommonFunc.ParseIntFromString(winTotals[i], "win");
			if (lobbyPlayerData.TotalNum <= 0)
			{
				lobbyPlayerData.LoseNum = 0;
				lobbyPlayerData.Rate = 0f;
			}
			else
			{
				lobbyPlayerData.LoseNum = lobbyPlayerData.TotalNum - lobbyPlayerData.WinNum;
				lobbyPlayerData.Rate = (float)lobbyPlayerData.WinNum / lobbyPlayerData.TotalNum;
			}
			playerBattleInfoList.Add(lobbyPlayerData);
		}
	}

	/// <summary>
	/// Rebuilds LearnedSkillDic with one LearnedSkillData per playerid. Each list and each id parse
	/// sits in its own try, so a bad or missing skill_list or fancy_list only cuts that list short.
	/// A missing playerid aborts the rest of the parse, and the outer catch logs it. Only ids above
	/// 0 are kept.
	/// </summary>
	public void ParseAllLearnedSkillInfo(string content)
	{
		JsonData jsonData = JsonMapper.ToObject(content);
		try
		{
			JsonData allList = jsonData[0]["detail"]["all_list"];
			LearnedSkillDic.Clear();
			LearnedSkillData learnedSkillData = null;
			for (int i = 0; i < allList.Count; i++)
			{
				learnedSkillData = new LearnedSkillData();
				learnedSkillData.skillLearnedList = new List<int>();
				learnedSkillData.fancySkillLearnedList = new List<int>();
				learnedSkillData.playerID = int.Parse(allList[i]["playerid"].ToString());
				int skillID = -1;
				try
				{
					JsonData skillList = allList[i]["skill_list"];
					for (int j = 0; j < skillList.Count; j++)
					{
						try
						{
							skillID = int.Parse(skillList[j]["id"].ToString());
						}
						catch
						{
						}
						if (skillID > 0)
						{
							learnedSkillData.skillLearnedList.Add(skillID);
						}
					}
				}
				catch
				{
				}
				int fancySkillID = -1;
				try
				{
					JsonData fancyList = allList[i]["fancy_list"];
					for (int k = 0; k < fancyList.Count; k++)
					{
						try
						{
							fancySkillID = int.Parse(fancyList[k]["id"].ToString());
						}
						catch
						{
						}
						if (fancySkillID > 0)
						{
							learnedSkillData.fancySkillLearnedList.Add(fancySkillID);
						}
					}
				}
				catch
				{
				}
				// A repeated playerid keeps its first entry.
				if (!LearnedSkillDic.ContainsKey(learnedSkillData.playerID))
				{
					LearnedSkillDic.Add(learnedSkillData.playerID, learnedSkillData);
				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log("all learned skills error :" + ex.ToString());
		}
	}

	/// <summary>
	/// Linear search that returns null when the hero is not owned.
	/// </summary>
	public CharacterData GetPlayerById(int playerid)
	{
		for (int i = 0; i < playerList.Count; i++)
		{
			if (playerList[i].characterID == playerid)
			{
				return playerList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Throws when playerList is empty, so it must run after hero data is loaded. A hero counts as
	/// owned when its base skin's end time is 0 or has not yet been reached according to
	/// IsSkinOutDate. The base skin must exist in CharacterDataManager.skinList and have a
	/// skinDateDictionary entry, or the lookup throws; ParsePlayersData adds that entry for each
	/// hero it keeps.
	/// </summary>
	public bool IfHasThisHero(int id)
	{
		if (playerList == null || playerList.Count <= 0)
		{
			throw new Exception("playerList is null or count is 0. please check!");
		}
		bool result = false;
		for (int i = 0; i < playerList.Count; i++)
		{
			if (playerList[i].characterID == id && (instance.skinDateDictionary[CharacterDataManager.skinList.Find((SkinData one) => one.playerID == id && one.skinIndex == 1).id] == 0 || !IsSkinOutDate(CharacterDataManager.skinList.Find((SkinData one) => one.playerID == id && one.skinIndex == 1).id)))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Stricter than IfHasThisHero: true only when the base skin's end time is exactly 0, so a hero
	/// with any end time, expired or not, is not counted.
	/// </summary>
	public bool IfHasThisHeroCompletely(int id)
	{
		if (playerList == null || playerList.Count <= 0)
		{
			throw new Exception("playerList is null or count is 0. please check!");
		}
		for (int i = 0; i < playerList.Count; i++)
		{
			if (playerList[i].characterID == id && instance.skinDateDictionary[CharacterDataManager.skinList.Find((SkinData one) => one.playerID == id && one.skinIndex == 1).id] == 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true only while the hero's base skin has a non-zero end time still after now_dt: end
	/// 1000 and now_dt 900 give 100 &gt; 0, so true. An end of 0, a missing entry or an empty
	/// dictionary give false. The hero must have a base skin in CharacterDataManager.skinList.
	/// </summary>
	public bool IfExperiencePlayerIsTimeOut(int playerId)
	{
		if (skinDateDictionary == null || skinDateDictionary.Count <= 0)
		{
			return false;
		}
		int id = CharacterDataManager.skinList.Find((SkinData one) => one.playerID == playerId && one.skinIndex == 1).id;
		if (skinDateDictionary.ContainsKey(id))
		{
			if (skinDateDictionary[id] != 0L)
			{
				return skinDateDictionary[id] - now_dt > 0;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Linear membership test on skinList.
	/// </summary>
	public bool IsHasSkin(int id)
	{
		bool result = false;
		for (int i = 0; i < skinList.Count; i++)
		{
			if (skinList[i] == id)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Finds the hero that owns the skin, then compares the skin with that hero's equipped skin. A
	/// skin value of 0, which is also the result when the hero is not owned, means the base skin is
	/// in use, so only the skinIndex 1 skin then reports true.
	/// </summary>
	public bool IsCurrentUseSkin(int id)
	{
		SkinData skinDataByID = CharacterDataManager.instance.GetSkinDataByID(id);
		if (skinDataByID == null)
		{
			return false;
		}
		int heroSkin = 0;
		for (int i = 0; i < instance.playerList.Count; i++)
		{
			if (instance.playerList[i].characterID == skinDataByID.playerID)
			{
				heroSkin = instance.playerList[i].skin;
				break;
			}
		}
		if (heroSkin == 0)
		{
			return skinDataByID.skinIndex == 1;
		}
		return heroSkin == id;
	}

	/// <summary>
	/// Returns the position in oftenUseList, or -1; stored ids of 0 or below never match. With
	/// oftenUseList [12, 7], id 7 gives 1.
	/// </summary>
	public int MarkedPlayerIndex(int playerId)
	{
		if (oftenUseList == null || oftenUseList.Count <= 0)
		{
			return -1;
		}
		for (int i = 0; i < oftenUseList.Count; i++)
		{
			int markedId = oftenUseList[i];
			if (markedId > 0 && markedId == playerId)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Falls back to level 1 for heroes that are not owned.
	/// </summary>
	public int GetPlayerLevelById(int playerid)
	{
		CharacterData playerById = GetPlayerById(playerid);
		if (playerById != null)
		{
			return playerById.level;
		}
		return 1;
	}

	/// <summary>
	/// Requests the friend list with the player's sid; ParseFriendList is passed as the reply
	/// handler and callAfter is passed through.
	/// </summary>
	public static void GetFriendList(CHSocket.CallAfterFun callAfter = null)
	{
		HttpModule.instance.GetFriendList(instance.playUserData.sid, null, instance.ParseFriendList, callAfter);
	}

	/// <summary>
	/// Caches sort keys on the hero: ownership, mark position, battle stats and the static
	/// character record; lpd and cd are null when nothing matches. IfHasThisHero throws on an empty
	/// playerList, so this must run after hero data loads.
	/// </summary>
	public void PrepareCharSortData(CharacterData charData)
	{
		charData.sortData.hasThisHero = IfHasThisHero(charData.characterID);
		charData.sortData.markIndex = MarkedPlayerIndex(charData.characterID);
		charData.sortData.lpd = playerBattleInfoList.Find((LobbyPlayerData one) => one.PlayerId == charData.characterID);
		charData.sortData.cd = CharacterDataManager.characterList.Find((CharacterData one) => one.characterID == charData.characterID);
	}

	/// <summary>
	/// Streams the reply's friend objects until the first ArrayEnd. Each object becomes a
	/// GameFriend and is merged when it closes: new uids are appended to friendList and known ones
	/// are updated in place. Afterwards any friend whose uid is not in the reply is removed, so
	/// existing FriendData objects are reused rather than replaced.
	/// </summary>
	public void ParseFriendList(string text)
	{
		List<FriendData> list = new List<FriendData>();
		JsonReader jsonReader = new JsonReader(text);
		FriendData fd = null;
		while (jsonReader.Read())
		{
			if ("ArrayEnd" == jsonReader.Token.ToString())
			{
				break;
			}
			if ("ObjectStart" == jsonReader.Token.ToString())
			{
				fd = new FriendData();
				fd.friendType = EnumFriendType.GameFriend;
				continue;
			}
			if ("ObjectEnd" == jsonReader.Token.ToString())
			{
				list.Add(fd);
				UpdateFriendState(fd);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "uid"))
			{
				fd.uid = JsonUtil.GetValueInt(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "name"))
			{
				fd.name = JsonUtil.GetValue(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "level"))
			{
				fd.level = JsonUtil.GetValueInt(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "iconid"))
			{
				fd.iconid = JsonUtil.GetValueInt(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "frame"))
			{
				fd.frame = JsonUtil.GetValueInt(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "rank_stage"))
			{
				fd.rank_stage = JsonUtil.GetValueInt(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "pre_online_seconds"))
			{
				fd.pre_online_seconds = JsonUtil.GetValueLong(jsonReader);
				continue;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "region"))
			{
				fd.region = JsonUtil.GetValueInt(jsonReader);
			}
			else if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "vipLevel"))
			{
				fd.vipLevel = JsonUtil.GetValueInt(jsonReader);
			}
		}
		// Removals are collected first and done afterwards, because removing from friendList
		// inside its foreach would throw.
		List<FriendData> toRemove = new List<FriendData>();
		foreach (FriendData friend in friendList)
		{
			if (list.Find((FriendData x) => x.uid == friend.uid) == null)
			{
				toRemove.Add(friend);
			}
		}
		for (int i = 0; i < toRemove.Count; i++)
		{
			for (int j = 0; j < friendList.Count; j++)
			{
				if (friendList[j].uid == toRemove[i].uid)
				{
					friendList.RemoveAt(j);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Matches on uid; an unknown uid adds the parsed object itself to friendList.
	/// </summary>
	private void UpdateFriendState(FriendData data)
	{
		FriendData friendData = friendList.Find((FriendData x) => x.uid == data.uid);
		if (friendData == null)
		{
			friendList.Add(data);
		}
		else
		{
			friendData.UpdateServerData(data);
		}
	}

	public bool IsFriend(int fuid)
	{
		for (int i = 0; i < friendList.Count; i++)
		{
			if (friendList[i].uid == fuid)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Takes channel values on the 0–255 scale and converts them to Unity's 0–1 range with full
	/// alpha, so 255 becomes 1.
	/// </summary>
	public void ChangeImageColor(Image image, float rValue, float gValue, float bValue)
	{
		image.color = new Color(rValue / 255f, gValue / 255f, bValue / 255f, 1f);
	}

	/// <summary>
	/// Sets a background tint for each position code; an unknown code leaves the image color
	/// unchanged. The RGB values here differ from GetColorByPos for SG, SF and PF.
	/// </summary>
	public void UpdatePositonBG(string position, Image image)
	{
		if (position == "SG")
		{
			ChangeImageColor(image, 36f, 71f, 187f);
		}
		else if (position == "PG")
		{
			ChangeImageColor(image, 0f, 126f, 255f);
		}
		else if (position == "SF")
		{
			ChangeImageColor(image, 53f, 203f, 0f);
		}
		else if (position == "PF")
		{
			ChangeImageColor(image, 0f, 165f, 89f);
		}
		else if (position == "C")
		{
			ChangeImageColor(image, 207f, 0f, 0f);
		}
	}

	/// <summary>
	/// Returns a localized color name by band: 30 or less is grey, above 30 up to 55 is green, and
	/// above 55 is red, so 42 gives green.
	/// </summary>
	public string GetColorByValue(float value)
	{
		float greyMax = 30f;
		float greenMax = 55f;
		if (value <= greyMax)
		{
			return I2.Loc.LocalizationManager.GetTranslation("GAMECOLOR_GREY");
		}
		if (value > greyMax && value <= greenMax)
		{
			return I2.Loc.LocalizationManager.GetTranslation("GAMECOLOR_GREEN");
		}
		return I2.Loc.LocalizationManager.GetTranslation("GAMECOLOR_RED");
	}

	public bool IsSettedOftenUse(int id)
	{
		if (oftenUseList == null || oftenUseList.Count <= 0)
		{
			return false;
		}
		if (oftenUseList.Contains(id))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unknown position codes, including null, return Color.clear, which is fully transparent.
	/// </summary>
	private static Color GetColorByPos(string pos)
	{
		Color result = Color.clear;
		switch (pos)
		{
		case "PG":
			result = new Color(0f, 126f / 255f, 1f, 1f);
			break;
		case "SG":
			result = new Color(140f / 255f, 61f / 255f, 196f / 255f, 1f);
			break;
		case "C":
			result = new Color(207f / 255f, 0f, 0f, 1f);
			break;
		case "SF":
			result = new Color(1f, 126f / 255f, 0f, 1f);
			break;
		case "PF":
			result = new Color(0f, 156f / 255f, 40f / 255f, 1f);
			break;
		}
		return result;
	}

	/// <summary>
	/// Null images are ignored; the color is applied through CommonFunc.ChangeImgColor.
	/// </summary>
	public static void ChangeImgColor(Image img, string position)
	{
		if (img != null)
		{
			CommonFunc.ChangeImgColor(img, GetColorByPos(position));
		}
	}

	/// <summary>
	/// Unlike ChangeImgColor there is no null check here, so label must not be null.
	/// </summary>
	public static void ChangeTextColor(Text label, string position)
	{
		label.color = GetColorByPos(position);
	}

	/// <summary>
	/// Division values 0 to 5 each set a fixed color; any other value leaves the label as it was.
	/// </summary>
	public void ChangeDivisionNameColor(Text label, int division)
	{
		switch (division)
		{
		case 0:
			label.color = new Color(185f / 255f, 126f / 255f, 94f / 255f, 1f);
			break;
		case 1:
			label.color = new Color(210f / 255f, 210f / 255f, 210f / 255f, 1f);
			break;
		case 2:
			label.color = new Color(1f, 179f / 255f, 0f, 1f);
			break;
		case 3:
			label.color = new Color(0f, 216f / 255f, 1f, 1f);
			break;
		case 4:
			label.color = new Color(1f, 1f, 1f, 1f);
			break;
		case 5:
			label.color = new Color(198f / 255f, 1f, 0f, 1f);
			break;
		}
	}

	public int GetTrainDatByID(int charaID, int id)
	{
		return 0;
	}

	/// <summary>
	/// True only for a known skin whose non-zero end time is at or before now_dt; an end of 0 or an
	/// unknown skin is never out of date. When end equals now_dt this returns true, while
	/// CheckSkinIsOutTime, which uses a strict comparison, returns false.
	/// </summary>
	public static bool IsSkinOutDate(int skinid)
	{
		if (instance.skinDateDictionary.ContainsKey(skinid))
		{
			if (instance.skinDateDictionary[skinid] != 0L)
			{
				return instance.skinDateDictionary[skinid] - now_dt <= 0;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Reports a finished in-game guide step with the player's sid; the reply goes to
	/// OnSuccessFinishGuide.
	/// </summary>
	public void FinishGuideInGame(int step)
	{
		HttpModule.instance.ReceiveInGameGuideReward(instance.playUserData.sid, step, null, OnSuccessFinishGuide);
	}

	/// <summary>
	/// The reward content goes to the Lua side first, then the step from detail sets its
	/// GuideRewardDic entry to status 1. Steps not in the dictionary are ignored, and parse errors
	/// are only logged.
	/// </summary>
	private void OnSuccessFinishGuide(string content)
	{
		LuaFramework.Util.CallMethod("FBLuaFuncUtil", "GetRewards", content);
		int step = -1;
		JsonData jsonData = JsonMapper.ToObject(content);
		try
		{
			step = int.Parse(jsonData[0]["detail"]["step"].ToString());
			if (GuideRewardDic.ContainsKey(step))
			{
				GuideRewardDic[step].status = 1;
			}
		}
		catch (Exception ex)
		{
			Debug.Log("guide reward error : " + ex.ToString());
		}
	}

	/// <summary>
	/// Empties the collections, deletes the stored settings keys and activity mask keys, sets the
	/// two show-twice flags back to true, and asks the Lua side to clear its own data.
	/// </summary>
	public void ClearPublicData()
	{
		GuideIDListServer.Clear();
		GuideIDList.Clear();
		playerList.Clear();
		skinList.Clear();
		ShowLobbyCharDic.Clear();
		skinDateDictionary.Clear();
		backpackList.Clear();
		finishAchieveID.Clear();
		playerTrainList.Clear();
		friendList.Clear();
		EXPBOOK.Clear();
		PlayerPrefs.DeleteKey("SetBackgroundAudio");
		PlayerPrefs.DeleteKey("SetEnvironmentAudio");
		PlayerPrefs.DeleteKey("SetChatShield");
		PlayerPrefs.DeleteKey("SetIdentification");
		PlayerPrefs.DeleteKey("SetVibrate");
		PlayerPrefs.DeleteKey("SetPlayHelper");
		PlayerPrefs.DeleteKey("SetIfFriendBarrage");
		PlayerPrefs.DeleteKey("CurrentCameraMode");
		PlayerPrefs.DeleteKey("SetBurstSkillArea");
		PlayerPrefs.DeleteKey("IsShowWeakNetTipToday");
		PlayerPrefs.DeleteKey("SetWeakNetTime");
		PlayerPrefs.DeleteKey("SetEnvironmentAudioVolume");
		PlayerPrefs.DeleteKey("SetBackgroundAudioVolume");
		PlayerPrefs.DeleteKey("GUIDE_FIRST_FAILE");
		PlayerPrefs.DeleteKey("SetJoyStick");
		PlayerPrefs.DeleteKey("SetPrerogative");
		// Covers ActivityMaskDate_0 through ActivityMaskDate_20 inclusive, 21 keys; higher
		// suffixes stay in PlayerPrefs.
		for (int i = 0; i <= 20; i++)
		{
			if (PlayerPrefs.HasKey("ActivityMaskDate_" + i))
			{
				PlayerPrefs.DeleteKey("ActivityMaskDate_" + i);
			}
		}
		GameProfitLoginCtrl.IfShowProfitLoginTwice = true;
		GamePromotionCtrl.IfShowPromotionTwice = true;
		LuaFramework.Util.CallMethod("CommonUlities", "ClearPublicData");
	}

	/// <summary>
	/// Returns null for null data or a negative id. Otherwise each attribute is added to
	/// GetTrainDatByID for that character with a fixed per-attribute id, stored as a string, and
	/// serialized into one JSON object with fixed keys.
	/// </summary>
	public string CharacterPropertyToString(PlayerAttributeData data, int characterID)
	{
		if (data == null || characterID < 0)
		{
			return null;
		}
		JsonData jsonData = new JsonData();
		jsonData["dunk"] = (data.dunk + instance.GetTrainDatByID(characterID, 12)).ToString();
		jsonData["layInShot"] = (data.layInShot + instance.GetTrainDatByID(characterID, 3)).ToString();
		jsonData["perimeterShot"] = (data.perimeterShot + instance.GetTrainDatByID(characterID, 6)).ToString();
		jsonData["threepointShot"] = (data.threepointShot + instance.GetTrainDatByID(characterID, 7)).ToString();
		jsonData["steal"] = (data.steal + instance.GetTrainDatByID(characterID, 14)).ToString();
		jsonData["block"] = (data.block + instance.GetTrainDatByID(characterID, 4)).ToString();
		jsonData["dribble"] = (data.dribble + instance.GetTrainDatByID(characterID, 2)).ToString();
		jsonData["rebound"] = (data.rebound + instance.GetTrainDatByID(characterID, 8)).ToString();
		jsonData["body"] = (data.body + instance.GetTrainDatByID(characterID, 1)).ToString();
		jsonData["pass"] = (data.pass + instance.GetTrainDatByID(characterID, 13)).ToString();
		jsonData["jump"] = (data.jump + instance.GetTrainDatByID(characterID, 10)).ToString();
		jsonData["spirit"] = (data.spirit + instance.GetTrainDatByID(characterID, 9)).ToString();
		jsonData["speed"] = (data.speed + instance.GetTrainDatByID(characterID, 11)).ToString();
		jsonData["consume"] = (data.consume + instance.GetTrainDatByID(characterID, 5)).ToString();
		return jsonData.ToJson();
	}

	/// <summary>
	/// Empties the same collections as ClearPublicData but leaves PlayerPrefs, the controller flags
	/// and the Lua side untouched.
	/// </summary>
	public void Clear()
	{
		playerList.Clear();
		skinList.Clear();
		ShowLobbyCharDic.Clear();
		skinDateDictionary.Clear();
		backpackList.Clear();
		finishAchieveID.Clear();
		playerTrainList.Clear();
		friendList.Clear();
		EXPBOOK.Clear();
		GuideIDListServer.Clear();
		GuideIDList.Clear();
	}

	/// <summary>
	/// Streams the reply for name and card and copies them onto playUserData; other properties are
	/// ignored, and reading stops at the first ArrayEnd.
	/// </summary>
	public static void OnSuccessChangeUserName(string info)
	{
		JsonReader jsonReader = new JsonReader(info);
		while (jsonReader.Read())
		{
			if ("ArrayEnd" == jsonReader.Token.ToString())
			{
				break;
			}
			if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "name"))
			{
				instance.playUserData.userName = JsonUtil.GetValue(jsonReader);
			}
			else if ("PropertyName" == jsonReader.Token.ToString() && JsonUtil.IsPropertyName(jsonReader, "card"))
			{
				instance.playUserData.nameCard = JsonUtil.GetValueInt(jsonReader);
			}
		}
	}

	/// <summary>
	/// Requests rank data with the player's sid; OnSuccessGetRankUser parses the reply.
	/// </summary>
	public static void OnEnterGameLadderTournament()
	{
		HttpModule.instance.GetRankGameUserInfo(instance.playUserData.sid, null, OnSuccessGetRankUser);
	}

	/// <summary>
	/// Builds a new rankUser from every array element that has detail, so a later element
	/// overwrites fields set by an earlier one. start_dt, end_dt, last_rank, stay_win_add_score and
	/// season_id go straight into statics.
	/// </summary>
	public static void OnSuccessGetRankUser(string text)
	{
		Debug.Log("$$$$$$$$$$$$$$$$  OnSuccessGetRankUser " + text);
		rankUser = new GameRankUser();
		JsonData jsonData = JsonMapper.ToObject(text);
		for (int i = 0; i < jsonData.Count; i++)
		{
			JsonData entry = jsonData[i];
			if (!CommonFunc.CheckJsonDataHasKey(entry, "detail"))
			{
				continue;
			}
			JsonData detail = entry["detail"];
			if (CommonFunc.CheckJsonDataHasKey(detail, "stage"))
			{
				rankUser.stage = CommonFunc.ParseIntFromString(detail, "stage");
				// Only a change shifts the old value. Starting from 0, replies with stage 3, 3 and
				// 4 set laststage to 0, leave it there, then set it to 3; the same rule applies to
				// stars and upgrade status below.
				if (stage != rankUser.stage)
				{
					laststage = stage;
					stage = rankUser.stage;
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "stage_name"))
			{
				rankUser.stage_name = CommonFunc.ParseStringFromJsonData(detail, "stage_name");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "score"))
			{
				rankUser.score = CommonFunc.ParseIntFromString(detail, "score");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "star"))
			{
				rankUser.star = CommonFunc.ParseIntFromString(detail, "star");
				if (stageStar != rankUser.star)
				{
					lastStageStar = stageStar;
					stageStar = rankUser.star;
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "upgrade_status"))
			{
				rankUser.upgrade_status = CommonFunc.ParseIntFromString(detail, "upgrade_status");
				if (upgradeStatus != rankUser.upgrade_status)
				{
					lastUpgradeStatus = upgradeStatus;
					upgradeStatus = rankUser.upgrade_status;
				}
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "upgrade_win"))
			{
				rankUser.upgrade_win = CommonFunc.ParseIntFromString(detail, "upgrade_win");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "upgrade_lose"))
			{
				rankUser.upgrade_lose = CommonFunc.ParseIntFromString(detail, "upgrade_lose");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "upgrade_total"))
			{
				rankUser.upgrade_total = CommonFunc.ParseIntFromString(detail, "upgrade_total");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "upgrade_list"))
			{
				rankUser.upgrade_list = CommonFunc.ParseStringFromJsonData(detail, "upgrade_list");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "zero_lose"))
			{
				rankUser.zero_lose = CommonFunc.ParseIntFromString(detail, "zero_lose");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "partid"))
			{
				rankUser.partid = CommonFunc.ParseIntFromString(detail, "partid");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "total"))
			{
				rankUser.total = CommonFunc.ParseIntFromString(detail, "total");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "stay_win"))
			{
				rankUser.stayWin = CommonFunc.ParseIntFromString(detail, "stay_win");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "total_win"))
			{
				rankUser.totalWin = CommonFunc.ParseIntFromString(detail, "total_win");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "total_lose"))
			{
				rankUser.totalLose = CommonFunc.ParseIntFromString(detail, "total_lose");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "max_stay_win"))
			{
				rankUser.maxStayWin = CommonFunc.ParseIntFromString(detail, "max_stay_win");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "start_dt"))
			{
				start = CommonFunc.ParseLongFromString(detail, "start_dt");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "end_dt"))
			{
				end = CommonFunc.ParseLongFromString(detail, "end_dt");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "last_rank"))
			{
				last_rank = CommonFunc.ParseIntFromString(detail, "last_rank");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "stay_win_add_score"))
			{
				winAddition = CommonFunc.ParseIntFromString(detail, "stay_win_add_score");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "season_id"))
			{
				seasonID = CommonFunc.ParseIntFromString(detail, "season_id");
			}
			if (CommonFunc.CheckJsonDataHasKey(detail, "used_player_list"))
			{
				JsonData usedPlayers = detail["used_player_list"];
			}
		}
		string summary = "Stage:" + rankUser.stage_name + " Points:" + rankUser.score;
		if (rankUser.upgrade_status == 1)
		{
			summary = summary + " 晋级win:" + rankUser.upgrade_win + " 晋级lose:" + rankUser.upgrade_lose;
		}
	}

	/// <summary>
	/// A skin value of 0 means the base skin, so the hero's skinIndex 1 entry is returned;
	/// otherwise the skin with that id is returned. The result is null when no entry matches.
	/// </summary>
	public SkinData GetSkinData(CharacterData _userData)
	{
		int skin = _userData.skin;
		if (skin == 0)
		{
			return CharacterDataManager.skinList.Find((SkinData x) => x.skinIndex == 1 && x.playerID == _userData.characterID);
		}
		return CharacterDataManager.skinList.Find((SkinData x) => x.id == skin);
	}

	/// <summary>
	/// Resets the offline-count flag and every friend's isGetNearly flag.
	/// </summary>
	public void ClearFriendRecentlyMsg()
	{
		PublicGameData.isGetOffLineNum = false;
		for (int i = 0; i < friendList.Count; i++)
		{
			friendList[i].isGetNearly = false;
		}
	}

	/// <summary>
	/// True when the hero is owned and has no learned skills of either kind; a hero not in
	/// playerList gives false.
	/// </summary>
	public bool skillIsNull(int id)
	{
		CharacterData characterData = playerList.Find((CharacterData x) => x.characterID == id);
		if (characterData != null)
		{
			return characterData.skillLearnedList.Count + characterData.fancyLearnedList.Count == 0;
		}
		return false;
	}

	/// <summary>
	/// Level 1–10 gives 40, 11–20 gives 50 and 21–30 gives 60, so level 15 yields 50. Levels of 0
	/// or below and above 30 fall back to 40.
	/// </summary>
	public int AttributeMaxValue(int level)
	{
		int result = 40;
		if (level > 0 && level <= 10)
		{
			result = 40;
		}
		else if (level > 10 && level <= 20)
		{
			result = 50;
		}
		else if (level > 20 && level <= 30)
		{
			result = 60;
		}
		return result;
	}

	/// <summary>
	/// Wraps a head id into the AllUserHead range: with 27 heads, 30 gives 3 and 27 gives 0. A
	/// negative id gives a negative result, because the C# remainder keeps the sign.
	/// </summary>
	public int GetHeadIconID(int head)
	{
		return head % AllUserHead;
	}

	/// <summary>
	/// Compares the player's credit with the rank threshold; credit equal to the threshold is
	/// enough. CanPlayPvp3v3Game below applies the same test with its own threshold.
	/// </summary>
	public bool CanPlayRankGame()
	{
		return playUserData.credit >= rankGameRatioScore;
	}

	public bool CanPlayPvp3v3Game()
	{
		return playUserData.credit >= pvp3v3RatioScore;
	}

	/// <summary>
	/// Collects owned skins whose non-zero end time is strictly before now_dt, in skinList order;
	/// skins with end 0 or no entry are skipped.
	/// </summary>
	public List<int> GetSkinListOutTime()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < skinList.Count; i++)
		{
			long value = 0L;
			if (skinDateDictionary.TryGetValue(skinList[i], out value) && value != 0L && value - now_dt < 0)
			{
				list.Add(skinList[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the first expired skin id, or 0 when there is none; the order follows skinList.
	/// </summary>
	public int CheckSkinOutTime()
	{
		List<int> skinListOutTime = instance.GetSkinListOutTime();
		if (skinListOutTime.Count > 0)
		{
			return skinListOutTime[0];
		}
		return 0;
	}

	public bool CheckSkinIsOutTime(int id)
	{
		long value = 0L;
		if (skinDateDictionary.TryGetValue(id, out value) && value != 0L && value - now_dt < 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for a skin with a non-zero end time still after now_dt, the same test
	/// IfExperiencePlayerIsTimeOut applies to a hero's base skin.
	/// </summary>
	public bool IsTestSkin(int id)
	{
		long value = 0L;
		if (skinDateDictionary.TryGetValue(id, out value) && value != 0L && value - now_dt > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first near-end skin id, or 0 when there is none.
	/// </summary>
	public int CheckSkinNearTime()
	{
		List<int> skinListNearEndTime = instance.GetSkinListNearEndTime();
		if (skinListNearEndTime.Count > 0)
		{
			return skinListNearEndTime[0];
		}
		return 0;
	}

	/// <summary>
	/// Collects skins with a positive end time less than 43200 after now_dt; skins that have
	/// already expired also pass, because their difference is negative. With now_dt 10000, an end
	/// of 50000 gives 40000 and is listed, while 60000 gives 50000 and is not.
	/// </summary>
	public List<int> GetSkinListNearEndTime()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < skinList.Count; i++)
		{
			long value = 0L;
			if (skinDateDictionary.TryGetValue(skinList[i], out value) && value != 0L && value > 0 && value - now_dt < 43200)
			{
				list.Add(skinList[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Registers a socket message whose reply becomes a uid-to-status map handed to callBack. The
	/// same dictionary object is cleared and refilled on each reply, so a caller that keeps it sees
	/// the contents of later replies. A repeated uid keeps its first status, and an entry without
	/// uid or status uses 0.
	/// </summary>
	public void FriendOnlineStatusChange(Action<Dictionary<int, int>> callBack = null, CHSocket.CallAfterFun afterCall = null)
	{
		Dictionary<int, int> friendStatusDic = new Dictionary<int, int>();
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GetFriendOnlineStatus, null, delegate(string content)
		{
			friendStatusDic.Clear();
			JsonData jsonData = JsonMapper.ToObject(content);
			for (int num = 0; num < jsonData.Count; num++)
			{
				JsonData entry = jsonData[num];
				if (CommonFunc.CheckJsonDataHasKey(entry, "detail"))
				{
					JsonData detail = entry["detail"];
					if (CommonFunc.CheckJsonDataHasKey(detail, "friend_status"))
					{
						JsonData friendStatus = detail["friend_status"];
						for (int i = 0; i < friendStatus.Count; i++)
						{
							JsonData friend = friendStatus[i];
							int uid = 0;
							int status = 0;
							if (CommonFunc.CheckJsonDataHasKey(friend, "uid"))
							{
								uid = CommonFunc.ParseIntFromString(friend, "uid");
							}
							if (CommonFunc.CheckJsonDataHasKey(friend, "status"))
							{
								status = CommonFunc.ParseIntFromString(friend, "status");
							}
							if (!friendStatusDic.ContainsKey(uid))
							{
								friendStatusDic.Add(uid, status);
							}
						}
					}
				}
			}
			if (callBack != null)
			{
				callBack(friendStatusDic);
			}
		}, afterCall);
	}

	/// <summary>
	/// Registers a handler for friend status pushes; callBack runs once for each array element that
	/// has detail, with that element's uid and status.
	/// </summary>
	public void FriendStatusChange(Action<int, int> callBack = null)
	{
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.FriendStatusChange, null, delegate(string content)
		{
			int uid = 0;
			int status = 0;
			JsonData jsonData = JsonMapper.ToObject(content);
			for (int i = 0; i < jsonData.Count; i++)
			{
				JsonData entry = jsonData[i];
				if (CommonFunc.CheckJsonDataHasKey(entry, "detail"))
				{
					JsonData detail = entry["detail"];
					if (CommonFunc.CheckJsonDataHasKey(detail, "uid"))
					{
						uid = CommonFunc.ParseIntFromString(detail, "uid");
					}
					if (CommonFunc.CheckJsonDataHasKey(detail, "status"))
					{
						status = CommonFunc.ParseIntFromString(detail, "status");
					}
					if (callBack != null)
					{
						callBack(uid, status);
					}
				}
			}
		});
	}

	/// <summary>
	/// Fetches every hero's win totals, parses them into playerBattleInfoList and then runs
	/// callBack, so callBack sees the new list.
	/// </summary>
	public void GetAllPlayersBattleInfo(Action callBack = null)
	{
		HttpModule.instance.CommonAccess("GetAllPlayerGameInfo", string.Empty, null, delegate(string content)
		{
			Debug.Log("===========  GetAllPlayerGameInfo  " + content);
			ParsePlayerBattleInfo(content);
			if (callBack != null)
			{
				callBack();
			}
		});
	}

	/// <summary>
	/// Writes the same static end that rank replies fill from end_dt; GetQualifyEnd reads it back.
	/// </summary>
	public void SetQualifyEnd(long enddt)
	{
		end = enddt;
	}

	public long GetQualifyEnd()
	{
		return end;
	}

	/// <summary>
	/// Only sdkUID is reset; the other SDK fields keep their values.
	/// </summary>
	public static void ClearSdk()
	{
		sdkUID = string.Empty;
	}
}
