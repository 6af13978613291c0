/*
 * Runs the main lobby screen. It passes lifecycle events and a fixed set of facade messages on to
 * an attached Lua script, and it shows, hides or greys lobby buttons according to the function
 * switches. Server replies (lobby flags, guide rewards, timed login, skills, players, AI data)
 * become red marks, one-shot pop-ups and cached data. Requests are chained through success
 * callbacks, several of which return early once the component is destroyed. Most buttons first
 * reject multi-touch taps, switched-off functions or an active match, then push a context, load a
 * scene or show a pop-up. Coroutines animate win rates, poll the activity mark, count down the
 * timed-login wait and show the lobby model after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using LitJson;
using I2.Loc;
using LuaInterface;

/// <summary>
/// Lobby component whose lifecycle hooks (Open, Reopen, Recovery, Stop and the open/close
/// animations) each call the base class first and then the Lua method of the same role, when a
/// LuaTarget is assigned.
/// </summary>
public class FBGame_Main :FEUIBehaviour {

	private string currentMatching = "OnSuccessMatching";
	public UnityEngine.UI.Text chatText;
	public MyUserInfo myUserInfo;
	public WinRank RankOfWinTime;
	public GameObject divisionSlot;
	public DivisionRank divisionRank;
	public GameObject playerNewMark;
	public GameObject obj_questMark;
	public GameObject activityNewMark;
	public GameObject profitLoginNewMark;
	public GameObject firstChargeNewMark;
	public GameObject puzzleDrawNewMark;


	public GameObject aiObj;
	/// <summary>
	/// Toggled by OnEnterAIMode; aiObj is active while this is false, so starting at true makes the
	/// first click show the panel.
	/// </summary>
	private bool isShow = true;

	public Text ModelNameLabel;
	public Text ModelWinRateLabel;
	public Text ModelLoseRateLabel;
	public Slider ModelWinRateSlider;

	public GameObject obj_FirstGo;
	public GameObject obj_GuideTip;
	public CharacterView characterView ;
	public GameObject obj_ForScale ;

	/// <summary>
	/// Written from outside; nothing in this component reads it.
	/// </summary>
	[HideInInspector] public bool IsShowActivityWhenCloseRank ;
	public GameObject TimedLoginBtn;
	public GameObject PanelMaskObj;

	[HideInInspector] public GameObject NewFriendObj;
	[HideInInspector] public GameObject NewMailObj;
	[HideInInspector] public bool IsShowFriendChat = false;

	public FBGameMail GameMail;
	public DoubleProperty DoubleInfo;

	public CreditUI creditUI;


	//FirstWinRewardBtn
	public GameObject firstWinBtn;
	public Text firstStatusLabel;
	public Text firstWinLabel;
	public GameObject normalEffect;
	public GameObject matchEffect;
	[HideInInspector] public TopMain topMain;
	public GameObject firstChargeBtn;
	#region DayLogin Module
	/// <summary>
	/// The timed-login values below are reset and refilled by OnSuccessGetTimedLogin. Result
	/// selects the button state in ShowUpdateStatus (1 claimable, 2 or 3 waiting), and RemainTime
	/// is counted down once per second by OnUpdateActivityStatus.
	/// </summary>
	[HideInInspector]
	public long RemainTime;
	[HideInInspector]
	public int CurrentDay;
	[HideInInspector]
	public int Result;
	[HideInInspector]
	public long ServerTime;
	[HideInInspector]
	public string TimeTo;
	public GameObject CanReceiveImg;
	public GameObject ReceiveImg;
	#endregion

	/// <summary>
	/// Indexes 0, 1 and 2 are rebound by Change1v1Listener, Change2v2Listener and
	/// Change3v3Listener, so the array needs at least three buttons before those are called.
	/// </summary>
	public Button[] AIbtns;
	private bool isUpdateNext;
	public GameObject gametoolbtn;
	public GameObject characterTrainPanel;
	public GameObject trainbtn;
	public Button rankgameBtn;
	public GameObject newMessageMark;
	public GameObject newGuildMessageMark;
	public GameObject guildRedMark;
	public Text txt_HeroName;
	public Image img_HeroPosition;
	public Text txt_description;
	public LuaTarget luaTarget;
	/// <summary>
	/// Static and shared by every instance; it is not assigned anywhere in this class.
	/// </summary>
	public static UnityEngine.Object g_UIGameAsset;
	private float f_start_time;
	private bool isLastFriend;
	private bool IsSendTiwce = true;
	private int space_friendMessage_time = 2;
	private float f_space_time = 2f;

	public override void UIAwake()
	{
		base.UIAwake();
		// Set here and again in Awake, so the static reference exists whichever of the two hooks
		// runs first.
		instance = this;
		if (luaTarget)
		{
			// The Lua side is initialised before its UIAwake is invoked; calling InvokeLuaMethod
			// first would reach a script that is not yet set up.
			luaTarget.ManualInitLua();
			luaTarget.InvokeLuaMethod("UIAwake");
		}
	}

	#region Register Message
	/// <summary>
	/// Message List
	/// </summary>
	private List<string> MessageList
	{
		get
		{
			// A new list is built on each access. Awake and OnDestroy pass it to RemoveMessage and
			// RegisterMessage, so the registered names and OnMessage's cases stay in step only if
			// they are edited together.
			return new List<string>() { "UpdateGameMainShowModel", "HideGameMainShowModel","UpdateFirstChargeNewMark", "FirstChargeActive", "GameClub_ApplyRedMark", "GameClub_Notice"};
		}
	}

	/// <summary>
	/// Lua调用SendMessage(name)
	/// </summary>
	/// <param name="message"></param>
	/// <returns></returns>
	public override void OnMessage(IMessage message)
	{
		base.OnMessage(message);
		string name = message.Name;
		object data = message.Body;
		// Unknown names fall through to default and are ignored. The Lua calls are skipped when no
		// LuaTarget is assigned.
		switch (name)
		{
		case "UpdateGameMainShowModel":
			if(luaTarget)
			{
				luaTarget.InvokeLuaMethod("OnUpdateGameMainModel");
			}
			break;
		case "HideGameMainShowModel":
			if(luaTarget)
			{
				luaTarget.InvokeLuaMethod("OnHideGameMainModel");
			}
			break;
		case "UpdateFirstChargeNewMark":
			if(luaTarget)
			{
				luaTarget.InvokeLuaMethod("OnUpdateFirstChargeMark");
			}
			break;
		case "FirstChargeActive":
			// A true FindFunTag means the function is switched off, so the button is always hidden
			// then. Otherwise it shows unless the player has both paid and received the
			// first-charge reward: ifFirstPay true and ifReceivedFirstReward false still shows it.
			if (firstChargeBtn != null)
			{
				if (!CommonData.FindFunTag(FunTag.Function_FirstPay))
				{
					firstChargeBtn.SetActive(!FEGameMainUIStart.Instance.ifFirstPay || !FEGameMainUIStart.Instance.ifReceivedFirstReward);
				}
				else
				{
					firstChargeBtn.SetActive(false);
				}
			}
			break;
		case "GameClub_ApplyRedMark":
		// Both club messages share one Lua handler.
		case "GameClub_Notice":
			if (luaTarget)
			{
				luaTarget.InvokeLuaMethod("OnGameClubApplyMark");
			}
			break;
		default:
			break;
		}
	}
	#endregion

	#region luaApi

	private void Awake() {
		// Removing before registering keeps a second Awake on the same object from registering the
		// same names twice.
		RemoveMessage(this, MessageList);
		RegisterMessage(this, MessageList);
		instance = this;
	}

	protected override void PlayOpenAni()
	{
		base.PlayOpenAni();
		if (luaTarget)
		{
			luaTarget.InvokeLuaMethod("PlayEnterAnimation");
		}
	}

	protected override void PlayStopAni()
	{
		base.PlayStopAni();
		if (luaTarget)
		{
			luaTarget.InvokeLuaMethod("PlayExitAnimation");
		}
	}

	protected override void AnimationCloseFinish ()
	{
		base.AnimationCloseFinish ();
		if (luaTarget) {
			luaTarget.InvokeLuaMethod("OnExitAnimationFinish");
		}
	}

	public override void Close ()
	{
		base.Close ();
	}

	public override void Stop ()
	{
		base.Stop ();
		if (luaTarget)
		{
			luaTarget.InvokeLuaMethod("Stop");
		}
		DoubleInfo.OnCloseInfo ();
	}

	public override void Open ()
	{
		base.Open ();
		if (luaTarget)
		{
			luaTarget.InvokeLuaMethod("Open");
		}
	}

	public override void Reopen ()
	{
		base.Reopen ();
		if (luaTarget)
		{
			luaTarget.InvokeLuaMethod("Reopen");
		}
	}

	public override void Recovery ()
	{
		base.Recovery ();
		if (luaTarget)
		{
			luaTarget.InvokeLuaMethod("Recovery");
		}
	}

	//根据功能开关，隐藏部分功能
	public void FunSwitch()
	{
		// Throughout this method a true FindFunTag hides a button, greys its icon and shows its
		// "forbidden" overlay. The paths up to JoyBtn are looked up without a null check, so they
		// must exist in the prefab; only the three left-group buttons at the end are checked.
		Find("BottomUIPanel/MoveUI/DailyMissionBtn").gameObject.SetActive(!CommonData.FindFunTag(FunTag.Function_Task));
		Find("LeftUIGroup/LeftUIGroup/ActivityBtn").gameObject.SetActive(!CommonData.FindFunTag(FunTag.Function_Activity));
		Find("BottomUIPanel/MoveUI/RankBtn").gameObject.SetActive(!CommonData.FindFunTag(FunTag.Function_Ranking));
		Find("BottomUIPanel/MoveUI/ChatInfo").gameObject.SetActive(!CommonData.FindFunTag(FunTag.Function_Talk));
		if (gametoolbtn != null) {
			gametoolbtn.SetActive (!CommonData.FindFunTag(FunTag.Activity_GameTool));	
		}
		Transform firstTransform = Find("BottomUIPanel/MoveUI/GameObject/first");

		CommonFunc.SetGrey(Find(firstTransform, "MyPlayerBtn/icon"), CommonData.FindFunTag(FunTag.Function_Players));
		CommonFunc.SetGrey(Find(firstTransform, "Trainning/icon"), CommonData.FindFunTag(FunTag.Function_Train));
		CommonFunc.SetGrey(Find(firstTransform, "bag/icon"), CommonData.FindFunTag(FunTag.Function_Bag));
		CommonFunc.SetGrey(Find(firstTransform, "Shop/icon"), CommonData.FindFunTag(FunTag.Function_Shop));
		CommonFunc.SetGrey(Find("RightUIGroup/RightUIGroup/BattleBtn/icon"), CommonData.FindFunTag(FunTag.Function_MultiPlayer));
		CommonFunc.SetGrey(Find("RightUIGroup/RightUIGroup/GuideBtn/icon"), CommonData.FindFunTag(FunTag.Function_Single));
		CommonFunc.SetGrey(Find("RightUIGroup/RightUIGroup/JoyBtn/icon"), CommonData.FindFunTag(FunTag.Function_Joy));

		Find(firstTransform, "MyPlayerBtn/forbidden").gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_Players));
		Find(firstTransform, "Trainning/forbidden").gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_Train));
		Find(firstTransform, "bag/forbidden").gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_Bag));
		Find(firstTransform, "Shop/forbidden").gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_Shop));
		Find("RightUIGroup/RightUIGroup/BattleBtn/forbidden").gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_MultiPlayer));
		Find("RightUIGroup/RightUIGroup/GuideBtn/forbidden").gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_Single));
		Find("RightUIGroup/RightUIGroup/JoyBtn/forbidden").gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_Joy));

		if (Find("LeftUIGroup/LeftUIGroup/ProfigLoginBtn") != null)
		{
			Find("LeftUIGroup/LeftUIGroup/ProfigLoginBtn").gameObject.SetActive(!CommonData.FindFunTag(FunTag.Function_ProfitLogin));
		}
		if (Find("LeftUIGroup/LeftUIGroup/FirstPayBtn") != null)
		{
			Find("LeftUIGroup/LeftUIGroup/FirstPayBtn").gameObject.SetActive(!CommonData.FindFunTag(FunTag.Function_FirstPay));
		}
		if (Find("LeftUIGroup/LeftUIGroup/PuzzleDrawButton") != null)
		{
			Find("LeftUIGroup/LeftUIGroup/PuzzleDrawButton").gameObject.SetActive(!CommonData.FindFunTag(FunTag.Function_Fortune));
		}
	}

	#region 发包请求好友列表
	public void GetFriendList()
	{
		// Parsing happens in OnSuccessGetFriendList; the trailing callback is empty.
		HttpModule.instance.GetFriendList (UsersDataManager.instance.playUserData.sid, null, OnSuccessGetFriendList, GetFriendListAfter);
	}

	private void OnSuccessGetFriendList(string content)
	{
		UsersDataManager.instance.ParseFriendList(content);
	}

	void GetFriendListAfter()
	{
	}
	#endregion

	private IEnumerator Start()
	{
		// Waits one frame before merging the return-to-activity flag. The OR only ever sets
		// IsShowActivity and never clears it.
		yield return Yielders.EndOfFrame;
		PublicDataManager.IsShowActivity |= PublicDataManager.IsRetrunEnterActivity;
	}

	void OnEnable()
	{
	}
	void OnDisable()
	{
	}

	private void CheckDoubleCoinExp()
	{
		// Double coin and double exp each count as active if a count is non-zero or the end time
		// is still later than now_dt. The panel appears if either is active, and a watcher
		// coroutine starts only for an effect that has a time limit.
		if (UsersDataManager.double_coint_count != 0 || UsersDataManager.double_coint_dt - UsersDataManager.now_dt > 0 ||
			UsersDataManager.double_exp_count != 0 || UsersDataManager.double_exp_dt - UsersDataManager.now_dt > 0)
		{
			DoubleInfo.ShowDouble(false);
			if (UsersDataManager.double_coint_dt - UsersDataManager.now_dt > 0)
			{
				StopCoroutine ("OnUpdateDoubleCoinTime");
				StartCoroutine (OnUpdateDoubleCoinTime());
			}

			if (UsersDataManager.double_exp_dt - UsersDataManager.now_dt > 0)
			{
				StopCoroutine ("OnUpdateDoubleExpTime");
				StartCoroutine (OnUpdateDoubleExpTime());
			}
		}
	}

	IEnumerator OnUpdateDoubleCoinTime()
	{
		// Polls once a second until now_dt reaches the coin end time. The loop relies on now_dt
		// being advanced elsewhere.
		while (UsersDataManager.double_coint_dt - UsersDataManager.now_dt > 0)
		{
			yield return new WaitForSeconds (1);
		}

		if (DoubleInfo != null)
		{
			DoubleInfo.OnCloseInfo ();
		}
	}

	IEnumerator OnUpdateDoubleExpTime()
	{
		// Same polling as the coin watcher, but for the exp end time; on finish it calls
		// ShowDouble(false) instead of OnCloseInfo.
		while (UsersDataManager.double_exp_dt - UsersDataManager.now_dt > 0)
		{
			yield return new WaitForSeconds (1);
		}

		if (DoubleInfo != null)
		{
			DoubleInfo.ShowDouble(false);
		}
	}

	void UpdateUI()
	{
		if(UsersDataManager.instance.ShowLobbyCharDic == null)
		{
			// LoadCharacterData and the stats callbacks read this dictionary, so it must exist
			// before they run.
			UsersDataManager.instance.ShowLobbyCharDic = new  Dictionary<int, LobbyPlayerData>();
		}

		LoadCharacterData();
		ClosePanelMask();
		// Unity cannot start a coroutine on an inactive object. The red-mark loop is restarted
		// only while active, and because it is started by name, the string StopCoroutine ends any
		// earlier loop first.
		if (this.gameObject != null && this.gameObject.activeSelf)
			{
				StopCoroutine ("OnCheckRedMask");
				StartCoroutine ("OnCheckRedMask");
			}

		UpdateNewInfo();

		if (creditUI != null)
		{
			creditUI.ShowCredit (false);
		}
		ShowClubRedMark ();
	}

	public void OnSuccessGetSkillData(string text)
	{
		// Unity's overloaded == makes a destroyed component compare equal to null, so a reply that
		// arrives after the lobby is destroyed is dropped here.
		if (this == null)
		{
			return;
		}
		SkillDataManager.instance.LoadSkillData (text);
		// First step of a chain: skill data, then learned skills in OnSuccessGetSkillInfo, then
		// guide rewards in OnSuccessGetInGameGuideInfo.
		HttpModule.instance.GetAllSkillInfo (UsersDataManager.instance.playUserData.sid, OnSuccessGetSkillInfo, null);
	}
	
	private void OnSuccessGetSkillInfo(string content)
	{
		UsersDataManager.instance.ParseAllLearnedSkillInfo(content);
		HttpModule.instance.GetInGameGuideInfo(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetInGameGuideInfo);
	}

	private void OnSuccessGetInGameGuideInfo(string content)
	{
		// The JSON is parsed outside the try, so malformed text throws to the caller; only errors
		// while reading fields are logged.
		JsonData data = JsonMapper.ToObject(content);
		try{

			JsonData detailData = data[0]["detail"];
			JsonData GuideList = detailData["guide_rewards"];
			// The dictionary is cleared before the loop. An exception partway through leaves only
			// the steps read so far.
			UsersDataManager.instance.GuideRewardDic.Clear();
			GuideRewardData infoData = null;
			for(int i = 0; i < GuideList.Count;i++)
			{
				infoData = new GuideRewardData();
				// Each reward field is read with ToString and int.Parse, so a missing key or
				// non-numeric value throws and stops the remaining entries.
				infoData.step = int.Parse(GuideList[i]["step"].ToString());
				infoData.Rewards = new List<RewardData>();
				RewardData rewardData = null;

				JsonData rewards = GuideList[i]["rewards"];
				for (int j = 0; j < rewards.Count; j++)
				{
					rewardData = new RewardData();
					rewardData.RewardType = (REWARDTYPE)int.Parse(rewards[j]["type"].ToString());
					rewardData.RewardKey = int.Parse(rewards[j]["key"].ToString());
					rewardData.RewardValue = int.Parse(rewards[j]["value"].ToString());
					rewardData.param = int.Parse(rewards[j]["param"].ToString());
					infoData.Rewards.Add(rewardData);
				}
				infoData.status = int.Parse(GuideList[i]["status"].ToString());
				// If the reply repeats a step, the first entry is kept and later ones are dropped.
				if(! UsersDataManager.instance.GuideRewardDic.ContainsKey(infoData.step))
				{
					UsersDataManager.instance.GuideRewardDic.Add(infoData.step,infoData);
				}
			}
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("guide reward error : " + ex.ToString());
        }
	}

	void GetAllPlayers()
	{
		HttpModule.instance.GetPlayers (UsersDataManager.instance.playUserData.sid,null, OnSuccessGetPlayers);
	}

	void OnSuccessGetPlayers(string text)
	{
		if (this == null)
		{
			return;
		}
		UnityEngine.Debug.Log("++++++++++++++++++   OnSuccessGetPlayers  "+text);
		UsersDataManager.instance.GetCharacterInfo (text);
		// Loads characters first, then requests AI attribute data, which OnSuccessGetAI parses.
		HttpModule.instance.GetAIAttributeData (UsersDataManager.instance.playUserData.sid,null, OnSuccessGetAI,null);
	}

	private void OnSuccessGetAI(string content)
	{
		if (this == null)
		{
			return;
		}
		string detailsText = string.Empty;
		JsonData data = JsonMapper.ToObject(content);
		// If several entries carry "detail", the last one wins. An empty result skips
		// ReadAIAttributeData.
		for(int i = 0; i < data.Count; i++)
		{
			JsonData detailData = data[i];
			if (CommonFunc.CheckJsonDataHasKey (detailData, "detail"))
			{
				detailsText = CommonFunc.ParseStringFromJsonData(detailData, "detail");
			}
		}
		if (!string.IsNullOrEmpty(detailsText))
		{
			AIAttributeCSVReader.instance.ReadAIAttributeData(detailsText);
		}
	}

	public void GetGameMainInfo( Action call = null)
	{
		// Only one completion callback is held; a second call before the reply arrives replaces
		// the first.
		Call = call;
		HttpModule.instance.GameMainInfo(UsersDataManager.instance.playUserData.sid,null, OnSuccessGetMainInfo);
	}

	private void OnSuccessGetMainInfo(string content)
	{
		if (this == null)
		{
			return;
		}
		JsonData data = JsonMapper.ToObject(content);
		// Each flag is written only when its key is present, so a key missing from the reply
		// leaves the value from the previous refresh.
		for(int i = 0; i < data.Count; i++)
		{
			JsonData detailData = data[i];
			if (CommonFunc.CheckJsonDataHasKey (detailData, "detail"))
			{
				JsonData details = detailData["detail"];
				if (CommonFunc.CheckJsonDataHasKey (details, "player_new"))
				{
					UsersDataManager.IsShowPlayerNew = CommonFunc.ParseIntFromString(details, "player_new");
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "active_new"))
				{
					UsersDataManager.IsShowActivityNew = CommonFunc.ParseIntFromString(details, "active_new");
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "login_new"))
				{
					UsersDataManager.IsShowActivityLoginNew = CommonFunc.ParseIntFromString(details, "login_new");
				}
				if (CommonFunc.CheckJsonDataHasKey (details, "level_new"))
				{
					UsersDataManager.IsShowActivityLevelNew = CommonFunc.ParseIntFromString(details, "level_new");
				}
				if (CommonFunc.CheckJsonDataHasKey (details, "win_new"))
				{
					UsersDataManager.IsShowActivityWinNew = CommonFunc.ParseIntFromString(details, "win_new");
				}
				if (CommonFunc.CheckJsonDataHasKey (details, "timelimited_new"))
				{
					UsersDataManager.IsShowActivityTimeLimitedNew= CommonFunc.ParseIntFromString(details, "timelimited_new");
				}
				if (CommonFunc.CheckJsonDataHasKey (details, "question_new"))
				{
					UsersDataManager.IsShowActivityQuestionnaireNew =CommonFunc.ParseIntFromString(details, "question_new");
				}
				if (CommonFunc.CheckJsonDataHasKey (details, "feedback_new"))
				{
					UsersDataManager.IsShowActivityFeedbackNew =CommonFunc.ParseIntFromString(details, "feedback_new");
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "ach_red_point"))
				{
					int achi = CommonFunc.ParseIntFromString(details, "ach_red_point");
                    // Achievement and daily-task counts are not stored here; they are forwarded to
                    // Lua as event messages with the parsed integer.
                    LuaFramework.Util.CallMethod("Game", "EventSendMessage", new object[] { "Achievement_Mark", achi });
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "quest_complete"))
				{
					int quest = CommonFunc.ParseIntFromString(details, "quest_complete");
                    UnityEngine.Debug.Log("----------->>>>>>>> " + quest);
                    LuaFramework.Util.CallMethod("Game", "EventSendMessage", new object[] { "DailyTask_Mark", quest});
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "friend_invitation"))
				{
					UsersDataManager.IsShowActivityInviteFriend =CommonFunc.ParseIntFromString(details, "friend_invitation");
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "isResearchRed"))
				{
					UsersDataManager.IsShowActivityWebViewNew = CommonFunc.ParseIntFromString(details, "isResearchRed");
				}

				//幸运福利 luck_red_point
				if (CommonFunc.CheckJsonDataHasKey (details, "luck_red_point"))
				{
					UsersDataManager.IsShowActivityPuzzleDrawNew = CommonFunc.ParseIntFromString(details, "luck_red_point");
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "_loginRed"))
				{
					UsersDataManager.IsShowActivityProfitLoginNew = CommonFunc.ParseIntFromString(details, "_loginRed");
				}

				//累充
				if (CommonFunc.CheckJsonDataHasKey (details, "total_pay"))
				{
					UsersDataManager.IsShowActivityTotalChargeNew = CommonFunc.ParseIntFromString(details, "total_pay");
				}

				//累计消费
				if (CommonFunc.CheckJsonDataHasKey (details, "total_cost"))
				{
					UsersDataManager.IsShowActivityTotalComsumptionNew = CommonFunc.ParseIntFromString(details, "total_cost");
				}

				if (CommonFunc.CheckJsonDataHasKey (details, "maxStage"))
				{
					UsersDataManager.instance.playUserData.max_stage = CommonFunc.ParseIntFromString(details, "maxStage");
				}
			}
		}
		// Because && binds tighter than ||, this passes in three cases. One: level is neither 10
		// nor 12 and guides 1000, 10, 30, 50, 60 and 70 are all completed. Two: level 10 with
		// guide 100. Three: level 12 with guide 120. For example, level 10 with only guide 100
		// passes through the second case.
		if(UsersDataManager.instance.playUserData.level != 10 && UsersDataManager.instance.playUserData.level != 12 
			&& UsersDataManager.GuideIDList.Contains(1000) && UsersDataManager.GuideIDList.Contains(10) && UsersDataManager.GuideIDList.Contains(30) && 
			UsersDataManager.GuideIDList.Contains(50) && UsersDataManager.GuideIDList.Contains(60) && UsersDataManager.GuideIDList.Contains(70) 
			|| (UsersDataManager.instance.playUserData.level == 10 && UsersDataManager.GuideIDList.Contains(100) 
				|| UsersDataManager.instance.playUserData.level == 12 && UsersDataManager.GuideIDList.Contains(120)))
		{
			// At most one pop-up opens per reply, tried in order: promotion, then puzzle draw,
			// then profit login. The flag of the chosen pop-up is cleared so it shows only once.
			if (GamePromotionCtrl.IfShowPromotionTwice && !FEGameMainUIStart.Instance.CheckIfAllNotShow && !CommonData.FindFunTag(FunTag.Function_Promotion))
			{
				GamePromotionCtrl.IfShowPromotionTwice = false;
				FEPOPWINMgr.ShowPOPWin(new GamePromotionContext());
			}
			else if (GameProfitLoginCtrl.IfShowPuzzleDrawTwice 
				&& !CommonData.FindFunTag(FunTag.Function_Fortune) && UsersDataManager.IsShowActivityPuzzleDrawNew == 1)
			{
				GameProfitLoginCtrl.IfShowPuzzleDrawTwice = false;
				FEPOPWINMgr.ShowPOPWin(new PuzzleDrawContext());
			}
			else if (GameProfitLoginCtrl.IfShowProfitLoginTwice 
				&& !CommonData.FindFunTag(FunTag.Function_ProfitLogin) && UsersDataManager.IsShowActivityProfitLoginNew == 1)
			{
				GameProfitLoginCtrl.IfShowProfitLoginTwice = false;
				FEPOPWINMgr.ShowPOPWin(new GameProfitLoginContext());
			}
		}
		else
		{
			// When the guide condition fails, the promotion chance is given up for good, while the
			// other two one-shot flags stay set.
			GamePromotionCtrl.IfShowPromotionTwice = false;
		}
		UpdateNewMarkStatus();
		// The first-win button is refreshed only after the handler has fetched its data, through
		// the callback.
		SingletonNoMono<FirstWinBoxRewardHanlder>.instance.GetWinRewardInfo(()=>
		{
			UpdateFirstWinRewardsInfo();
		});
		UsersDataManager.instance.GetAllPlayersBattleInfo();
		// These names are the ones OnMessage handles, so the first-charge button and its mark are
		// refreshed by sending them rather than by calling the logic directly.
		facade.SendMessageCommand("FirstChargeActive");
		facade.SendMessageCommand("UpdateFirstChargeNewMark");
		// The caller's callback runs last, after the marks and pop-ups above are done.
		if (Call != null)
		{
			Call ();
		}
	}

	private Action Call;

	private bool quest_complete;

    IEnumerator OnCheckRedMask()
    {
        // Re-evaluates the activity mark once per second for as long as now_dt is positive.
        while (UsersDataManager.now_dt > 0)
        {
            activityNewMark.SetActive(CheckActivityMask());
            yield return Yielders.Get(1f);
        }
        StopCoroutine("OnCheckRedMask");
    }

	private bool CheckActivityMask()
	{
		// Returns true at the first activity that is both live and not switched off; later checks
		// are skipped. The numbers passed to CheckActivityGoing are activity ids handed to Lua as
		// they are.
		bool result = FEGameMainUIStart.Instance.CheckBooleanLuaFunction("CheckActivityGoing", 9) && !CommonData.FindFunTag(FunTag.Activity_Multi2v2);
		if (result)
		{
			return true;
		}
		result = FEGameMainUIStart.Instance.CheckBooleanLuaFunction("CheckActivityGoing", 10) && !CommonData.FindFunTag(FunTag.Activity_Single3v3ai);
		if (result)
		{
			return true;
		}
		
		result = FEGameMainUIStart.Instance.CheckBooleanLuaFunction("CheckActivityGoing", 11) && !CommonData.FindFunTag(FunTag.Activity_Double);
		if (result)
		{
			return true;
		}
		
		// From here on, the flags come from the lobby reply (a value of 1 means new) rather than
		// from Lua.
		result = UsersDataManager.IsShowActivityTimeLimitedNew == 1 && !CommonData.FindFunTag(FunTag.Activity_TimeLimited);
		if (result)
		{
			return true;
		}
		
		result = UsersDataManager.IsShowActivityLoginNew == 1 && !CommonData.FindFunTag(FunTag.Activity_LoginGift);
		if (result)
		{
			return true;
		}
		
		result = UsersDataManager.IsShowActivityLevelNew == 1 && !CommonData.FindFunTag(FunTag.Activity_LevelUpGift);
		if (result)
		{
			return true;
		}
		result = UsersDataManager.IsShowActivityWebViewNew == 1 && !CommonData.FindFunTag(FunTag.Activity_Qustionnaire);
		if (result)
		{
			return true;
		}
		result = UsersDataManager.IsShowActivityInviteFriend == 1 && !CommonData.FindFunTag(FunTag.Activity_InviteFriend);
		if (result)
		{
			return true;
		}
		
		result = FEGameMainUIStart.Instance.CheckBooleanLuaFunction("CheckActivityGoing", 16) && !CommonData.FindFunTag(FunTag.Activity_Qualifying);
		if (result)
		{
			return true;
		}
		
		result = FEGameMainUIStart.Instance.CheckBooleanLuaFunction("CheckActivityGoing", 15) && !CommonData.FindFunTag(FunTag.Activity_Multi3v3);
		if (result)
		{
			return true;
		}
		
		//累计充值
		result = UsersDataManager.IsShowActivityTotalChargeNew == 1 && !CommonData.FindFunTag(FunTag.Activity_TotalCharge);
		if (result)
		{
			return true;
		}
		//累计消费
		result = UsersDataManager.IsShowActivityTotalComsumptionNew == 1 && !CommonData.FindFunTag(FunTag.Activity_TotalConsumption);
		if (result)
		{
			return true;
		}
		
		return false;
	}

	public void UpdateNewMarkStatus()
	{
		// Marks show only when the server flag is exactly 1; any other value hides them.
		playerNewMark.SetActive (UsersDataManager.IsShowPlayerNew == 1);
		if (profitLoginNewMark != null)
		{
			profitLoginNewMark.SetActive (UsersDataManager.IsShowActivityProfitLoginNew == 1);
		}
		UpdatePuzzleDrawNewMark();
	}

	public void UpdatePuzzleDrawNewMark()
	{
		if(puzzleDrawNewMark) {
			puzzleDrawNewMark.SetActive(UsersDataManager.IsShowActivityPuzzleDrawNew == 1);
		}
	}
	
	#region Timed Login
	void GetTimedLogin()
	{
		HttpModule.instance.GetLimitLoginRewardsInfo(UsersDataManager.instance.playUserData.sid,null, OnSuccessGetTimedLogin);
	}

	private void OnSuccessGetTimedLogin(string content)
	{
		if (this == null)
		{
			return;
		}
		try
		{
			// The fields are reset before parsing. If parsing throws, Result stays 0 and
			// ShowUpdateStatus below shows neither image.
			RemainTime    = 0;
			CurrentDay    = 0;
			Result        = 0;
			ServerTime    = 0;
			JsonData data = JsonMapper.ToObject(content);
			JsonData detailData = CommonFunc.ParseJsonData(data[0], "detail");
			ServerTime = CommonFunc.ParseLongFromString(detailData, "serverTime");
			
			JsonData config = CommonFunc.ParseJsonData(detailData, "config");
			string DateFrom  = CommonFunc.ParseStringFromJsonData(config, "date_from");
			string DateTo    = CommonFunc.ParseStringFromJsonData(config, "date_to");
			string TimeFrom  = CommonFunc.ParseStringFromJsonData(config, "time_from");
			TimeTo           = CommonFunc.ParseStringFromJsonData(config, "time_to");
			
			Dictionary<int, List<RewardData> > RewardDict = new Dictionary<int, List<RewardData>>();
			List<RewardData> RewardList = null;
			RewardData RewardInfo       = null;
			JsonData limitList          = CommonFunc.ParseJsonData(config, "limit_rewards");
			// Rewards are grouped per day, and a repeated day keeps its first list. The dictionary
			// is local to this method.
			for(int i = 0; i < limitList.Count; i++)
			{
				int day  = CommonFunc.ParseIntFromString(limitList[i], "day");
				JsonData rewards = CommonFunc.ParseJsonData(limitList[i], "rewards");
				RewardList = new List<RewardData>();
				for(int j = 0; j < rewards.Count; j++)
				{
					RewardInfo        = new RewardData();
					RewardInfo.RewardType   = (REWARDTYPE)CommonFunc.ParseIntFromString(rewards[j], "type");
					RewardInfo.RewardKey    = CommonFunc.ParseIntFromString(rewards[j], "key");
					RewardInfo.RewardValue  = CommonFunc.ParseIntFromString(rewards[j], "value");
					RewardInfo.param        = CommonFunc.ParseIntFromString(rewards[j], "param");
					RewardList.Add(RewardInfo);
				}
				if (!RewardDict.ContainsKey(day))
				{
					RewardDict.Add(day, RewardList);
				}
			}
			
			RemainTime    = CommonFunc.ParseLongFromString(detailData, "remain");
			CurrentDay    = CommonFunc.ParseIntFromString(detailData, "day");
			Result        = CommonFunc.ParseIntFromString(detailData, "result");
		}
		catch(Exception e)
		{
			UnityEngine.Debug.Log("data error is " + e.ToString());
		}
		// Runs whether or not parsing succeeded.
		ShowUpdateStatus();
	}

	void UpdateStatus()
	{
		ReceiveImg.SetActive(true);
		CanReceiveImg.SetActive(false);
	}

	public void ShowUpdateStatus()
	{
		// Both images are hidden first, so any Result other than 1, 2 or 3, or a wait with no time
		// left, ends with neither shown.
		if (TimedLoginBtn != null && !TimedLoginBtn.activeSelf)
		{
			TimedLoginBtn.SetActive(true);
		}
		
		if (ReceiveImg != null && ReceiveImg.activeSelf)
		{
			ReceiveImg.SetActive(false);
		}
		
		if (CanReceiveImg != null && CanReceiveImg.activeSelf)
		{
			CanReceiveImg.SetActive(false);
		}
		
		if (!CommonData.FindFunTag(FunTag.Activity_TimeLimited))
		{
			switch (Result)
			{
			case 1:
				CanReceiveImg.SetActive(true);
				break;
			case 2:
				// While waiting, the received image shows and a countdown starts. With RemainTime
				// 3 the claimable image appears after about three seconds.
				if (RemainTime > 0)
				{
					UpdateStatus();
					StartCoroutine(OnUpdateActivityStatus());
				}
				break;
			case 3:
				if (RemainTime > 0)
				{
					UpdateStatus();
					StartCoroutine(OnUpdateActivityStatus());
				}
				break;
			}
		}
	}

	private IEnumerator OnUpdateActivityStatus()
	{
		// RemainTime is decremented in place, so the field holds the live remaining seconds while
		// this runs.
		while (RemainTime > 0)
		{
			RemainTime--;
			yield return new WaitForSeconds(1);
		}
		ReceiveImg.SetActive(false);
		CanReceiveImg.SetActive(true);
	}
	#endregion

	public void ShowSettingPanel()
	{
		UIContextMgr.Push(new SettingWindowUIContext());
    }

    /// <summary>
    /// The contexts and the loaded-window lists are cleared before the launch scene loads, as the
    /// SDK's logout does, so no screen is treated as still open or loaded after the return.
    /// </summary>
    public void ReturnToTitle()
    {
		UIContextMgr.Clear();
		FENoScenceWinMgr.LoadedList.Clear ();
		FEPOPWINMgr.winLoadedList.Clear ();
        UISceneMgr.instance.LoadSceneAsync("launch", SceneLoading.LoadingType.FadeInOut, null);
    }

	public void EnterBuyPlayer()
	{
		// Taps made with more than one finger down are ignored. The same guard opens many of the
		// handlers below.
		if (Input.touchCount > 1) {
			return;
		}
		UISceneMgr.instance.LoadSceneAsync("gameCharacterSelect", SceneLoading.LoadingType.FadeInOut, null);
	}

	public void EnterQuest()
	{
		if (Input.touchCount > 1) {
			return;
		}
		UISceneMgr.instance.LoadSceneAsync("gameQuest", SceneLoading.LoadingType.FadeInOut, null);
	}

	public void EnterAchievment()
	{
		if (Input.touchCount > 1) {
			return;
		}
		if(FEGameMainUIStart.Instance != null &&  FEGameMainUIStart.Instance.EffectPool != null)
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect( LocalizationManager.GetTranslation("HERODETAILINFO1"), 0.5f,1, false);
		}
	}

	public void EnterMyPlayer()
	{
		if (Input.touchCount > 1) {
			return;
		}

		// A switched-off function shows the localised floating tip and does not open the screen.
		if (CommonData.FindFunTag (FunTag.Function_Players)) 
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect (I2.Loc.LocalizationManager.GetTranslation ("TipInfo44"), 0.5f, 1, false);
			return;
		}

		UIContextMgr.Push (new FEGameMyCharacterContext());
		SceneData.LayoutOperation = "2001001";
	}

	public void EnterFriend()
	{
		if (Input.touchCount > 1) {
			return;
		}
		UIContextMgr.Push(new FBGameFriendContext());
	}

	public void ShowRank()
	{
		if (Input.touchCount > 1) {
			return;
		}
		FEPOPWINMgr.ShowPOPWin (new DivisionRankContext(1));
	}

	public void ShowSignUp()
	{
		if(FEGameMainUIStart.Instance != null &&  FEGameMainUIStart.Instance.EffectPool != null)
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect( LocalizationManager.GetTranslation("HERODETAILINFO1"), 0.5f,1, false);
		}
	}

	public void ShowWinRank()
	{
		FEPOPWINMgr.ShowPOPWin(new WinRankContext());
		SceneData.LayoutOperation = "2016001";
	}
	
	public void ShowRanking()
	{
		UIContextMgr.Push(new RankPanelContext());
    }

	public void OnEnterCoach()
	{
        UIContextMgr.Push(new FE_GameCoachContext());
	}

    public void EnterGameReady()
    {
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
		UIContextMgr.Push(new FE_GameThreeTrainingModeContext());
    }

	public void EnterThreeTrainingMode(){
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
		UIContextMgr.Push(new FE_GameThreeTrainingModeContext());
	}

	public void EnterHeroManager()
	{
	}

	public void EnterGameClub()
	{
		if (Input.touchCount > 1) {
			return;
		}

		Utile.OpenClub ();
	}

	public void EnterGameClubLua()
	{
		if (Input.touchCount > 1) {
			return;
		}
		
		Utile.OpenGameClub ();
	}

	public void EnterGameReplay()
	{
		if (Input.touchCount > 1) {
			return;
		}

		// Replays cannot open during matchmaking; the floating tip is shown instead.
		if (PublicDataManager.IsGameMatching)
		{
			if (FEGameMainUIStart.Instance != null)
			{
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("fe_PopWindows_isMatching"));
			}
			return;
		}
		
		UIContextMgr.Push(new FE_GameReplayContext());
		SceneData.LayoutOperation = "2006001";

	}

	public void EnterShop()
	{
		if (Input.touchCount > 1) {
			return;
		}

		if (CommonData.FindFunTag (FunTag.Function_Shop)) 
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect (I2.Loc.LocalizationManager.GetTranslation ("TipInfo44"), 0.5f, 1, false);
			return;
		}

		Utile.OpenShop (FE_GameShop.ShopTab.Recommend, 1);

		
	}
	

	public void EnterCustomMode()
	{
        if(CommonData.IsMathching)
        {
            if (FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("fe_PopWindows_isMatching"));
            }
            return;
        }
        UIContextMgr.Push(new FE_GameTeamReadyContext(true));
	}

	public void EnterJoyMode()
	{
		if (CommonData.FindFunTag(FunTag.Function_Joy)) 
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect (I2.Loc.LocalizationManager.GetTranslation ("TipInfo44"), 0.5f, 1, false);
			return;
		}
		UIContextMgr.Push(new FBGameJoyModeContext());
	}

	public void OnEnterBackpack()
	{

		if(Input.touchCount > 1){
			return;
		}

		if (CommonData.FindFunTag (FunTag.Function_Bag)) 
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect (I2.Loc.LocalizationManager.GetTranslation ("TipInfo44"), 0.5f, 1, false);
			return;
		}

		// Checked after the function switch, so a switched-off bag shows the switch tip even
		// during a match.
		if (MatchManager.IsMatching) 
		{
			if(FEGameMainUIStart.Instance != null &&  FEGameMainUIStart.Instance.EffectPool != null)
			{
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect( LocalizationManager.GetTranslation("fe_PopWindows_isMatching") , 0.5f,1, false);
			}
			return;
		}

		Utile.OpenBackpack();
		SceneData.LayoutOperation = "2007001";
	}

	public void GetBackpackData()
	{
        // The backpack screen is pushed only in the after-callback, once the data request has
        // finished.
        HttpModule.instance.GetBackpackData(UsersDataManager.instance.playUserData.sid, null, FEBackpackContxt.ParseBackpack, GetBackpackAfter);
	}

	private void GetBackpackAfter()
	{
		UIContextMgr.Push(new FEBackpackContxt());
	}

	public void ClickActivity()
	{
		if(FEGameMainUIStart.Instance != null &&  FEGameMainUIStart.Instance.EffectPool != null)
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect( LocalizationManager.GetTranslation("HERODETAILINFO1"), 0.5f,1, false);
		}
	}
	
	public void OnEnterGameLadderTournament()
	{
		EnterGameLadderTournament(null);
	}
	
	public void EnterGameLadderTournament(System.Action callback)
	{
		if (Input.touchCount > 1) {
			return;
		}
		Utile.OpenLadder (callback);

	}

	void GetRankGameUserInfoAfter()
	{
        UIContextMgr.Push(new FE_GameLadderTournamentMainContext());
		SceneData.LayoutOperation = "2009001";
	}
	
	public void OnEnterActivity()
	{

		if(Input.touchCount > 1){
			return;
		}
	}
	
	public void EnterActivityAfter()
	{
	}
	public void OnOpenProfigLogin(){
		FEPOPWINMgr.ShowPOPWin (new GameProfitLoginContext());
	}

	public void OnOpenFirstCharge()
	{
		FEPOPWINMgr.ShowPOPWin(new FirstChargeContext());
	}

	public void OnOpenPuzzleDraw()
	{
		FEPOPWINMgr.ShowPOPWin(new PuzzleDrawContext());
	}

	public void EnterRegulorSeason()
	{
		UISceneMgr.instance.LoadSceneAsync("gameRegularSeason", SceneLoading.LoadingType.FadeInOut, null);
	}

	public void EnterSkillManager()
	{
		UISceneMgr.instance.LoadSceneAsync("gamePlayerSkillManager", SceneLoading.LoadingType.FadeInOut, null);
	}

	//休闲
	public void EntergameExtraMode()
	{
		// Despite its name, this and the next handler only show the same localised floating tip.
		if (instance != null && FEGameMainUIStart.Instance.EffectPool != null)
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("HERODETAILINFO1"), 
				                                                                0.5f, 1, false);
		}
	}
	//练习
	public void EntergameSingleMode()
	{
		if (instance != null && FEGameMainUIStart.Instance.EffectPool != null)
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("HERODETAILINFO1"), 
				                                                                0.5f, 1, false);
		}
	}
	//快速匹配
	public void EntergameRookieMode()
	{
		if (Input.touchCount > 1) {
			return;
		}

		if (CommonData.FindFunTag (FunTag.Function_MultiPlayer)) 
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect (I2.Loc.LocalizationManager.GetTranslation ("TipInfo44"), 0.5f, 1, false);
			return;
		}
		// The mode is recorded before the weak-network check, so it is already set if that check
		// shows its window and returns.
		PublicDataManager.instance.GameMode = PublicDataManager.GameModeBeforeWeakNet.BattleMode;
		if (!PublicDataManager.instance.IsShowWeakNetTip())
		{
			UIWindowManager.instance.ShowUI(EUIID.WeakNetWindow, I2.Loc.LocalizationManager.GetTranslation("TipInfo26"));
			return;
		}
		
		if (MatchManager.IsMatching) 
		{
			if(FEGameMainUIStart.Instance != null &&  FEGameMainUIStart.Instance.EffectPool != null)
			{
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect( LocalizationManager.GetTranslation("fe_PopWindows_isMatching") , 0.5f,1, false);
			}
			return;
		}
		UIContextMgr.Push(new FE_GameRookieModeContext());
		SceneData.LayoutOperation = "2008001";
	}

	public void OnShowUserInfo(){

		FEPOPWINMgr.ShowPOPWin (new MyUserInfoContext());
		SceneData.LayoutOperation = "2014001";
	}
    
	private void GetUserInfo()
	{
	}

	public void OnOpenMail()
	{
		if(Input.touchCount > 1){
			return;
		}

        UIContextMgr.Push(new FBGameMailContext());
		SceneData.LayoutOperation = "2013001";
	}

	public void OnOpenStory()
	{
		Utile.OpenStory ();
	}

	public void OnClickOpenCard()
	{
		Utile.OpenCard ();
	}

	public void OnClickOpenGuideTip(){

        FEPOPWINMgr.ShowPOPWin(new GuideTipTransformContext());
		SceneData.LayoutOperation = "2010001";
	}

	public void OnClickCloseGuideTip(){

		FEPOPWINMgr.ClosePOPWIN(new GuideTipTransformContext());
	}
	private bool isNewGuideClick = false;
	/// <summary>
	/// A one-time latch: no method shown here resets it, so the tutorial can start only once per
	/// instance.
	/// </summary>
	public void OnGoToNewGuide()
	{
		if (isNewGuideClick)
		{
			return;
		}
		isNewGuideClick = true;
		FirstGoGuideActiveFalse();
		// Hides the first-go prompt now and starts the tutorial on the next end of frame through
		// StartGuideGame.
		StartCoroutine(StartGuideGame());
	}

	private IEnumerator StartGuideGame()
	{
		yield return Yielders.EndOfFrame;
		OnEnterGuideGame();
	}
	public void FirstGoGuideActiveTrue()
	{
        obj_FirstGo.SetActive(true);
	}
	public void FirstGoGuideActiveFalse()
	{
        obj_FirstGo.SetActive(false);
	}

	//新手引导游戏
	public void OnClickEnterGuideGame()
	{
		if (CommonData.FindFunTag (FunTag.Function_Single)) 
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect (I2.Loc.LocalizationManager.GetTranslation ("TipInfo44"), 0.5f, 1, false);
			return;
		}

		UIContextMgr.Push(new GameModeWindowContext());
	}

	private void OnEnterGuideGame()
	{
		OnSaveGameXml();
	}

	private void OnSaveGameXml()
	{
		// Sets tutorial mode, then saves the lobby-to-game data in this order: prepare, add the
		// chosen skin as the player's own entry, then save.
		FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.TUTORIAL;

		List<SkinData> heroList = new List<SkinData>(); 
		
		
		// The hero list holds exactly one entry, looked up by fixed skin and player ids; if no
		// skin matches, the list holds null.
		SkinData playerData = CharacterDataManager.skinList.Find(x => x.skinIndex == 2 && x.playerID == 2);
		heroList.Add(playerData);
		
		Utile.LobbyGameComputerDataSaveReady ();
		Utile.LobbyGameDataAddComputerMyself (heroList,0);
		Utile.LobbyGameDataSave (5);
	}
	
	public void GetRadomCharacterID()
	{
		// A non-zero stored id is kept; a new one is picked only while it is still 0.
		if (PublicGameData.random_chraracterModule != 0)
		{
			return;
		}
		
		int target = 0, length = UsersDataManager.instance.playerList.Count;
		// Range with int bounds excludes the upper one, so the index is between 0 and Count - 1;
		// the player list must not be empty.
		target = UnityEngine.Random.Range(0, length);
		PublicGameData.random_chraracterModule = UsersDataManager.instance.playerList[target].characterID;
	}

	private void LoadCharacterData()
	{
		WillShowLobbyCharID = UsersDataManager.ShowLobbyCharacterID;
		// The displayed skin must exist in skinList, because its playerID is read without a null
		// check.
		SkinData meSelectedSkinData = CharacterDataManager.skinList.Find (x => x.id == WillShowLobbyCharID);
		int playID = meSelectedSkinData.playerID;
		// Finds the index of the first owned character for that skin's player. If none matches,
		// MyShowPlayerIndex keeps its previous value.
		for(int i = 0; i < UsersDataManager.instance.playerList.Count;i++)
		{
			CharacterData char_item = UsersDataManager.instance.playerList[i];
			if (char_item != null)
			{
				if (char_item.characterID == playID)
				{
					MyShowPlayerIndex = i;
					break;
				}
			}
		}
		ShowLobbyPlayer (WillShowLobbyCharID);
		SetLobbyHeroInfo2(playID);

	}

	private void SetLobbyHeroInfo(int ID)
	{

		LobbyPlayerData playerInfo = null;
		// Runs only when stats for this skin id are cached and the skin is known; otherwise the
		// labels are left as they are.
		if(UsersDataManager.instance.ShowLobbyCharDic.TryGetValue(ID, out playerInfo)){
			SkinData skinData = CharacterDataManager.skinList.Find (x => x.id == ID);
			if (skinData != null) {
				txt_HeroName.text = playerInfo.PlayerName;
				txt_description.text = GetRandomHeroChat(skinData.playerID);
				// The position icon path is built from the character's position value, so each
				// position needs a matching sprite.
				AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/MetalUI/Position_{0}.png", CharacterDataManager.characterList.Find(one => one.characterID == skinData.playerID).position), img_HeroPosition);
			}
		}
	}

	private void SetLobbyHeroInfo2(int ID)
	{

		CharacterData charData = CharacterDataManager.characterList.Find (x => x.characterID == ID);
		
		// The name and chat text come from localisation keys built from the character id, not from
		// cached lobby stats.
		txt_HeroName.text = LocalizationManager.GetTranslation ("playername_" + ID,true,0,true,false,null,null);
		txt_description.text = GetRandomHeroChat(ID);
		AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/MetalUI/Position_{0}.png", CharacterDataManager.characterList.Find(one => one.characterID == ID).position), img_HeroPosition);
		
	}

	private string GetRandomHeroChat(int playID)
	{
		string chatContent = LocalizationManager.GetTranslation ("PLAYCHAT_" + playID);
		// The localised text holds up to three lines separated by '*'. Missing parts give an empty
		// string.
		string[] heroChat = chatContent.Split ('*');
		int target = 0;
		// A roll of 0–99 gives 45% for the first line (0–44), 40% for the second (45–84) and 15%
		// for the third (85–99). A roll of 60 picks the second line.
		target = UnityEngine.Random.Range (0, 100);
		if (target < 45)
		{
			return heroChat.Length > 0 ? heroChat[0] : String.Empty;
		}
		else if (target < 85)
		{
			return heroChat.Length > 1 ? heroChat[1] : String.Empty;
		}
		return heroChat.Length > 2 ? heroChat[2] : String.Empty;
	}
	
	private void OnSuccessGetInfo(string content)
	{
		if (this == null)
		{
			return;
		}

		LobbyPlayerData charLobbyInfo = null;
		JsonData data = JsonMapper.ToObject(content);
		JsonData detailData = data[0]["detail"];
		charLobbyInfo = new LobbyPlayerData();

		charLobbyInfo.TotalNum = int.Parse(detailData["game_total_num"].ToString());
		charLobbyInfo.WinNum = int.Parse(detailData["game_win_num"].ToString());
		charLobbyInfo.PlayerName = LocalizationManager.GetTranslation ("playername_" + CharacterDataManager.skinList.Find(x => x.id == WillShowLobbyCharID).playerID);
		// Losses are derived rather than read. Rate is set only when games were played, which
		// avoids dividing by zero: 3 wins of 4 gives 0.75, while 0 games leaves the default.
		charLobbyInfo.LoseNum = charLobbyInfo.TotalNum - charLobbyInfo.WinNum;
		if (charLobbyInfo.TotalNum > 0) {
			charLobbyInfo.Rate = (float)charLobbyInfo.WinNum / charLobbyInfo.TotalNum;
		}
		// The stats are stored before ShowModelInfo, which reads the dictionary with an indexer
		// and would throw on a missing key.
		UsersDataManager.instance.ShowLobbyCharDic.LobbyPlayerDataAddOrReplace (WillShowLobbyCharID, charLobbyInfo);

		ShowModelInfo(WillShowLobbyCharID);
	}

	public void OnEnterAIMode()
	{
        if (CommonData.IsMathching)
        {
            if (FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("fe_PopWindows_isMatching"));
            }
            return;
        }

        // Flips the flag and shows the AI panel when the flag is false, so clicks alternate
        // between showing and hiding it.
        if (isShow){
			isShow = false;
		}else{
			isShow = true;
		}

        aiObj.SetActive(!isShow);

	}

	public void OnSingleThreeGame()
	{
		if (Input.touchCount > 1) {
			return;
		}
		FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
		// Each single-player entry resets the selection and strongest-mode state before choosing
		// its mode.
		CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
		PublicGameData.IsStrongestMode = false;
		UIContextMgr.Push(new FE_GameThreeTrainingModeContext());
		SceneData.LayoutOperation = "2005001";
	}

	public void OnSingleOneGame()
	{
		if (Input.touchCount > 1) {
			return;
		}
		
		FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
		CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
		PublicGameData.IsStrongestMode = false;
		// The 1v1 and 3v3 entries push the same context; gameMode, set above, decides which mode
		// it runs.
		UIContextMgr.Push(new FE_GameThreeTrainingModeContext());
		SceneData.LayoutOperation = "2003001";
	}

	public void OnSingleTwoGame()
	{
		if (Input.touchCount > 1) {
			return;
		}
		FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_2ON2;
		CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
		PublicGameData.IsStrongestMode = false;
		SceneData.LayoutOperation = "2004001";
	}

	private void ShowModelInfo(int charID)
	{
		LobbyPlayerData charInfo = UsersDataManager.instance.ShowLobbyCharDic [charID];
		SetLobbyHeroInfo(charID);
		if(ModelNameLabel != null)
		{
			ModelNameLabel.text = charInfo.PlayerName;
		}
		// No games shows zeros. Otherwise both labels animate from the previous rate to the new
		// one, or are set directly when the rate has not changed. A rate of 0.7 gives a win label
		// of 70 and a lose label of 30.
		if (charInfo.TotalNum <= 0)
		{
			ModelLoseRateLabel.text = "0";
			ModelWinRateLabel.text = "0";
			ModelWinRateSlider.value = 0;
		}
		else
		{
			if (charInfo.preRate != charInfo.Rate)
			{
				StartCoroutine(OnStartRateAni(ModelWinRateLabel, Mathf.RoundToInt(charInfo.preRate * 100), Mathf.RoundToInt(charInfo.Rate * 100)));

				StartCoroutine(OnStartRateAni(ModelLoseRateLabel, 100-Mathf.RoundToInt(charInfo.preRate * 100), 100-Mathf.RoundToInt(charInfo.Rate * 100)));
			}
			else
			{
				ModelWinRateLabel.text = Mathf.RoundToInt(charInfo.Rate * 100).ToString();
				ModelLoseRateLabel.text = (100-Mathf.RoundToInt(charInfo.Rate * 100)).ToString();
				ModelWinRateSlider.value = charInfo.Rate;
			}
		}
	}
	
	private IEnumerator OnStartRateAni(Text text, int start, int end)
	{
		yield return 0;
		// Range(2, 4) with ints gives 2 or 3. The labels show random numbers every frame until
		// now_dt passes that many units, so now_dt must keep advancing.
		int limitedTime = UnityEngine.Random.Range(2, 4);
		long endtime = UsersDataManager.now_dt + limitedTime;
		text.text = start.ToString();
		int ramdomNum = 0;
		Debug.Log(UsersDataManager.now_dt + "   " + endtime);
		while (endtime > UsersDataManager.now_dt)
		{
			yield return Yielders.EndOfFrame;
			ramdomNum = UnityEngine.Random.Range(0, 99);
			text.text = ramdomNum.ToString();
		}
		
		if (start > end)
		{
			// The label then settles on the target from 5 above, capped at 100, stepping down by
			// one with waits of 0.1, 0.2, 0.2, 0.3 and 0.3 seconds. Going from 60 to 40 shows 45,
			// 44, 43, 42, 41, 40; with a target of 98 the cap gives 100, 99, 98.
			int endx = end + 5 > 100 ? 100 : end + 5;
			while (true)
			{
				text.text = endx.ToString();
				yield return new WaitForSeconds(0.1f);
				endx -= 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.2f);
				endx -= 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.2f);
				endx -= 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.3f);
				endx -= 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.3f);
				endx -= 1;
				text.text = endx.ToString();
				if (endx == end)break;
				break;
			}
		}
		else if (start < end)
		{
			// The mirror case starts 5 below, floored at 0: a target of 3 starts at 0 and shows 1,
			// 2, 3.
			int endx = end - 5 < 0 ? 0 : end- 5;
			while (true)
			{
				text.text = endx.ToString();
				yield return new WaitForSeconds(0.1f);
				endx += 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.2f);
				endx += 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.2f);
				endx += 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.3f);
				endx += 1;
				text.text = endx.ToString();
				if (endx == end)break;
				
				yield return new WaitForSeconds(0.3f);
				endx += 1;
				text.text = endx.ToString();
				if (endx == end)break;
				break;
			}
		}
		else 
		{
			text.text = end.ToString();
		}
		Debug.Log(UsersDataManager.now_dt);
		// The final value is written again so the label ends on the target whichever branch ran.
		text.text = end.ToString();
	}
	
	public void RefreshLobbyPlayer()
	{
		// Goes through the facade so that OnMessage hands the refresh to Lua.
		facade.SendMessageCommand ("UpdateGameMainShowModel");
	}

	public void HideLobbyPlayer()
	{
		facade.SendMessageCommand ("HideGameMainShowModel");
	}

	private void ShowLobbyPlayer(int charId)
	{
		StartCoroutine (YieldLoadCharacter (charId));
	}

	private IEnumerator YieldLoadCharacter (int charID)
	{
		// Waits half a second, then loads the model only if neither the user-info pop-up nor the
		// first-charge pop-up is open. Each is matched by the LoadPath of a fresh context.
		yield return Yielders.Get (0.5f);
		Debug.Log ("Start....显示模型---" + charID + "  ---- " + FEPOPWINMgr.popWinList.Count);
		if (!FEPOPWINMgr.popWinList.Contains (new MyUserInfoContext ().LoadPath) &&
            !FEPOPWINMgr.popWinList.Contains(new FirstChargeContext().LoadPath))
		{
			Debug.Log ("显示模型---");
			characterView.gameObject.SetActive (true);
			characterView.LoadCharacterSkin (charID, false, false,2.14f,3.4f,0); 
		}
	}
	#endregion

	public void OnShowTimedLogin()
	{
		PublicDataManager.ActivityTabIndex = 3;
		PublicDataManager.IsShowActivity = true;
	}

	public void OnShowFirstWinReward()
	{
		// Claims the reward when the nearest box can be received, then refreshes the button
		// through the callback. Otherwise it only shows that box's reward preview, titled by
		// whether it is a first-win box.
		if (SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestTowardsCanReceive.IsCanReceive)
		{
			SingletonNoMono<FirstWinBoxRewardHanlder>.instance.CompleteFirstWinReward(SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestCanReceive.Id, UpdateFirstWinRewardsInfo);
		}
		else
		{
			string title = SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestTowardsCanReceive.IsFirstWin ? I2.Loc.LocalizationManager.GetTranslation("FirstWinReward"):I2.Loc.LocalizationManager.GetTranslation("BattleWinReward");
			FEPOPWINMgr.ShowPOPWin(new FirstWinRewardInfoContext(title, SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestTowardsCanReceive.Rewards));
		}
	}

	private void UpdateFirstWinRewardsInfo()
	{
		// Both effects are hidden first; at most one is turned back on below.
		if (normalEffect != null && normalEffect.activeSelf)
		{
			normalEffect.SetActive(false);
		}
		if (matchEffect != null && matchEffect.activeSelf)
		{
			matchEffect.SetActive(false);
		}
		Animator animator = firstWinBtn.GetComponentInChildren<Animator>();
		// The button has three states. When every reward is received, the collider stops taking
		// clicks and the animation stops. When the next box is not yet claimable, it shows
		// "Cur/Win" progress (for example 1/3) with the normal effect. When a box is claimable, it
		// shows the receive text with the match effect and animation.
		if (SingletonNoMono<FirstWinBoxRewardHanlder>.instance.IfReceiveAll)
		{
			if (firstWinBtn != null)
			{
				GameObject buttonObject = firstWinBtn.transform.Find("Collider").gameObject;
				if (buttonObject != null && buttonObject.GetComponent<Image>() != null)
				{
					buttonObject.GetComponent<Image>().raycastTarget = false;
				}
				if (animator != null)
				{
					animator.enabled = false;
				}
			}
			if (firstStatusLabel != null)
			{
				firstStatusLabel.text = I2.Loc.LocalizationManager.GetTranslation("storyinfo17");
			}
			if (firstWinLabel != null)
			{
				firstWinLabel.text = string.Empty;
			}
		}
		else
		{
			if (firstWinBtn != null)
			{
				GameObject buttonObject = firstWinBtn.transform.Find("Collider").gameObject;
				if (buttonObject != null && buttonObject.GetComponent<Image>() != null)
				{
					buttonObject.GetComponent<Image>().raycastTarget = true;
				}
			}
			if (!SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestTowardsCanReceive.IsCanReceive)
			{
				if (SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestTowardsCanReceive.IsFirstWin)
				{
					if (firstStatusLabel != null)
					{
						firstStatusLabel.text = I2.Loc.LocalizationManager.GetTranslation("FirstWinReward");
					}
				}
				else
				{
					if (firstStatusLabel != null)
					{
						firstStatusLabel.text = I2.Loc.LocalizationManager.GetTranslation("BattleWinReward");
					}
				}
				if (firstWinLabel != null)
				{
					firstWinLabel.text = string.Format("{0}/{1}", SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestTowardsCanReceive.Cur, SingletonNoMono<FirstWinBoxRewardHanlder>.instance.NearestTowardsCanReceive.Win);
				}
				if (normalEffect != null && !normalEffect.activeSelf)
				{
					normalEffect.SetActive(true);
				}
				if (animator != null)
				{
					animator.enabled = false;
				}
			}
			else
			{
				if (firstStatusLabel != null)
				{
					firstStatusLabel.text = I2.Loc.LocalizationManager.GetTranslation("ReceiveReward");
				}
				if (firstWinLabel != null)
				{
					firstWinLabel.text = string.Empty;
				}
				if (matchEffect != null && !matchEffect.activeSelf)
				{
					matchEffect.SetActive(true);
				}
				if (animator != null)
				{
					animator.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// The skin id chosen by LoadCharacterData; OnSuccessGetInfo uses it as the key for the stats
	/// it caches.
	/// </summary>
	private int WillShowLobbyCharID;
    private int MyShowPlayerIndex;

	#region 战术
    public void Guide_setActive1v1()
	{
		aiObj.SetActive(true);
	}
	public void AddBtnListener(Button btn,Action action)
	{
		btn.onClick.AddListener(()=>{
			// Wraps the action in a lambda, so RemoveListener with the same action would not
			// detach it; the Change*Listener methods use RemoveAllListeners instead.
			action();
		});
	}
	public void Guide_1v1(){
		// The guide mode is set before OnSingleOneGame so that the pushed screen starts in guide
		// mode.
		CommonData.guideMode = GuideFightMode.GuideNotMoni1V1;
		OnSingleOneGame();
	}
	public void Change1v1Listener(){
		// Replaces every listener on the button with the guide handler and then shows the AI
		// panel. The 2v2 and 3v3 versions do the same on indexes 1 and 2.
		AIbtns[0].onClick.RemoveAllListeners();
		AddBtnListener(AIbtns[0],Guide_1v1);
		Guide_setActive1v1();
	}
	
	public void Guide_2v2(){
		CommonData.guideMode = GuideFightMode.GuideNotMoni2V2;
		OnSingleTwoGame();
	}
	
	public void Change2v2Listener(){
		AIbtns[1].onClick.RemoveAllListeners();
		AddBtnListener(AIbtns[1],Guide_2v2);
		Guide_setActive1v1();
	}
	
	public void Guide_3v3(){
		CommonData.guideMode = GuideFightMode.GuideNotMoni3V3;
		OnSingleThreeGame();
	}
	
	public void Change3v3Listener(){
		AIbtns[2].onClick.RemoveAllListeners();
		AddBtnListener(AIbtns[2],Guide_3v3);
		Guide_setActive1v1();
	}
	
	public void Guide_PreLoadTrainMode()
	{
		// The preload methods below only warm up contexts or pop-ups so that guide steps can open
		// them without waiting.
		UIContextMgr.PreLoad(new GameModeWindowContext());
	}
	public void Guide_PreloadMyCharacter()
	{
		UIContextMgr.PreLoad(new FEGameMyCharacterContext());
		
	}
	
	public void Guide_GameRookieMode()
	{
		UIContextMgr.PreLoad(new FE_GameRookieModeContext());
	}
	
	public void Guide_PreLoadMyLadder()
	{
		UIContextMgr.PreLoad(new FE_GameLadderTournamentMainContext());
	}
	
	public void Gudie_PreLoadDaiyQuest()
	{
		UIContextMgr.PreLoad(new FBGameQuestContext());
	}
	
	public void Gudie_PreLoadRewardwin()
	{
		FEPOPWINMgr.PreLoad(new PopRewardsWindowWContext(GetRewardType.Activity));
	}
	
	public void Guide_GotoGameMain()
	{
		UIContextMgr.GotoRoot();
	}
	
	public void Guide_GotoRookie()
	{
		UIContextMgr.Push(new FE_GameRookieModeContext());
	}
	
	public void Guide_PreLoadTrainning()
	{
		
	}
	#endregion

	public void OnEnterMail()
	{
		if (Input.touchCount > 1) {
			return;
		}
		UISceneMgr.instance.LoadSceneAsync("gameMail", SceneLoading.LoadingType.FadeInOut, null);
	}

	public void OnEnterFriend()
	{
		if (Input.touchCount > 1) {
			return;
		}
		UIContextMgr.Push(new FBGameFriendContext());
		SceneData.LayoutOperation = "2012001";
	}

	public void OnShowSetting()
	{

		if (Input.touchCount > 1) {
			return;
		}
		UIContextMgr.Push(new SettingWindowUIContext());
		SceneData.LayoutOperation = "2011001";
	}

	public void OpenPanelMask()
	{
		// Toggles only when the state differs; UpdateUI closes the mask after loading the
		// character.
		if (PanelMaskObj != null && !PanelMaskObj.activeSelf)
		{
			PanelMaskObj.SetActive(true);
		}
	}

	public void ClosePanelMask()
	{
		if (PanelMaskObj != null && PanelMaskObj.activeSelf)
		{
			PanelMaskObj.SetActive(false);
		}
	}

	public void OnClickGameTool()
	{
		UISceneMgr.instance.LoadSceneAsync("gameTool", SceneLoading.LoadingType.FadeInOut, null);
	}

	public void OnEnterCharacterTrain()
	{

		if (Input.touchCount > 1) {
			return;
		}

		if (CommonData.FindFunTag (FunTag.Function_Train)) 
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect (I2.Loc.LocalizationManager.GetTranslation ("TipInfo44"), 0.5f, 1, false);
			return;
		}
	}
	
	public void OnEnterDailyTasks()
	{
		if (Input.touchCount > 1) {
			return;
		}

		Utile.OpenAcivity ();

	}
	
	public void OnEnterNotice()
	{
		return; 
	}

	public void UpdateNewInfo()
	{
		// Sent through AppFacade.Instance rather than this component's facade.
		AppFacade.Instance.SendMessageCommand("TopMain_MailNewHide");
		AppFacade.Instance.SendMessageCommand("TopMain_FriendNewHide");
	}

	public void UpdateFirstChargeNewMark()
	{
		facade.SendMessageCommand("UpdateFirstChargeNewMark");
	}

	public void SetFirstPayActive()
	{
		facade.SendMessageCommand("FirstChargeActive");
	}

	public void OnEnterGameCrest()
	{
		if (LuaScriptMgr.Instance != null)
		{
			LuaScriptMgr.Instance.CallLuaFunction("HandleDataCommonCtrl.GetCrestInfo",1);
		}
	}

	void ShowCreditTip()
	{
		float creditScore = UsersDataManager.creditRewardRatio;
		// Shown at most once: only when the stored flag is 0 and the ratio is below 0.5 (for
		// example 0.4). The flag is then set to 1, so later calls do nothing.
		if (FE.LocalUserData.FirstShowCredit == 0 && creditScore < 0.5f)
		{
			FEPOPWindowUI.instance.ShowOk(LocalizationManager.GetTranslation("CreditPunishmentRule"), this.gameObject);
			FE.LocalUserData.FirstShowCredit = 1;
		}
	}

	public void ShowClubRedMark()
	{
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Unregisters the same names Awake registered, drops any pending GetGameMainInfo callback
		// and clears the static instance.
		RemoveMessage(this, MessageList);
		Call = null;
        instance = null;
    }

	public static FBGame_Main instance = null;
}
