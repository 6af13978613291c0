/*
 * Runs the lobby's top bar: currencies, level and experience, avatar and frame, red-dot marks, the
 * return button, the scene title, a latency indicator and the matchmaking timer. Other code drives
 * it mostly by sending the message names in MessageList, which Awake registers and OnMessage sends
 * on to small show/hide and tween helpers. The static Notify methods reach every live instance
 * through PublicGameData.TopMainList. Awake also starts the first ping, asks the server for
 * top-bar data and waits for MatchManager so it can subscribe to match cancellation. Update polls
 * the ping each frame and keeps the timer up while matching, and OnDestroy undoes the
 * registrations.
 */
using UnityEngine;
using System.Collections;
using CHSocket;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;
using LuaInterface;
using LuaFramework;
using Holoville.HOTween;

/// <summary>
/// View that owns one top bar; several can be alive at once, and each adds itself to
/// PublicGameData.TopMainList in Awake and removes itself in OnDestroy.
/// </summary>
public class TopMain : View
{
	/// <summary>
	/// The time OUT.
	/// </summary>
    public float interval = 10f;
	/// <summary>
	/// Instance 单例
	/// </summary>
	public static TopMain Instance =null; 
	/// <summary>
	/// 金钱值
	/// </summary>
	public Text CoinValueLabel = null;
	/// <summary>
	/// 红蛋值
	/// </summary>
	public Text CashValueLabel = null;
	/// <summary>
	/// 游戏金钱文本
	/// </summary>
	public Text GameCoinValueLable = null;//1
	/// <summary>
	/// 用户名称
	/// </summary>
	public Text UserNameLabel = null;
	/// <summary>
	/// 技能点
	/// </summary>
	public Text SkillPointValueLable = null;
	/// <summary>
	/// 角色头像
	/// </summary>
	public Image userHead = null;
	/// <summary>
	/// 头像框
	/// </summary>
	public Image userFrame = null;
	/// <summary>
	/// 当前用户经验文本
	/// </summary>
	public Text UseExpLabel = null;
	/// <summary>
	/// 最大等级物体
	/// </summary>
	public GameObject MaxLevelObj = null;
	/// <summary>
	/// 经验条
	/// </summary>
	public Slider sli_exp = null;
	/// <summary>
	/// 等级1
	/// </summary>
	public Text level1;
	/// <summary>
	/// 等级2
	/// </summary>
	public Text level2;
	/// <summary>
	/// 比赛计时器
	/// </summary>
	 public FE_MatchTimer matchTimer;
	/// <summary>
	/// 比赛方式面板
	/// </summary>
	 public MatchModePanel MatchModePanel;
	/// <summary>
	/// 用户信息
	/// </summary>
	public GameObject userIcon = null;
	/// <summary>
	/// 返回按钮
	/// </summary>
	public RectTransform returnBtn = null;
	/// <summary>
	/// 电池图片
	/// </summary>
	public GameObject[] BatteryImgs;
	/// <summary>
	/// 时间文本
	/// </summary>
	public Text TimeLabel = null;
	/// <summary>
	/// 充电状态图片
	/// </summary>
	public GameObject InchageImg = null;
	/// <summary>
	/// 电池obj
	/// </summary>
	public GameObject BatteryObj = null;
	/// <summary>
	/// 永恒顶端的场景名
	/// </summary>
	public Text GreenOutSceneNameLabel = null;
	/// <summary>
	/// 前端的场景名
	/// </summary>
	public Text GreenSceneNameLabel = null;
	/// <summary>
	/// 特权
	/// </summary>
    public Image prerogativeImg = null;
	/// <summary>
	/// 邮件红点
	/// </summary>
	public GameObject MailRedMarkObj = null;
	/// <summary>
	/// 朋友圈红点
	/// </summary>
	public GameObject FriendRedMarkObj = null;
	/// <summary>
	/// 新GM红点
	/// </summary>
	public GameObject NewGTitleMark = null;
	/// <summary>
	/// 是否有新的达人邀请
	/// </summary>
	public GameObject IsDarenUpdatedObj = null;
	/// <summary>
	/// 是否有新邮件、是否有新朋友
	/// </summary>
	public static bool newFriend,newMail;

	/// <summary>
	/// Tween holders whose generatedTweeners are handed to CommonFunc.HOTweenRestartById together
	/// with a tween id such as "TopSceneInfoIn"; the scene-info and user-info holders are used
	/// without a null check, the mail, setting and friend holders with one.
	/// </summary>
	public HOTweenComponent SceneInfoTween = null;

	public HOTweenComponent UserInfoTween = null;

	public HOTweenComponent MailTween = null;

	public HOTweenComponent SettingTween = null;

	public HOTweenComponent FriendTween = null;

	public GameObject RightBGObj = null;

	public GameObject obj_uiBody = null;

	/// <summary>
	/// Currency roots toggled as a group by SetMetalActive and SetMetalInactive; skillpointObj is
	/// not part of that group.
	/// </summary>
	public GameObject coinObj = null;
	public GameObject cashObj = null;
	public GameObject gamecoinObj = null;
	public GameObject skillpointObj = null;


	/// <summary>
	/// Recharge button root, toggled by the TopMain_AddBtnActive message.
	/// </summary>
	public GameObject obj_rechargeBtn = null;



	/// <summary>
	/// Latency bars indexed by ShowImgByIndex: index 2 for a good ping, 1 for a medium one and 0
	/// for a poor one, so the array needs at least three entries.
	/// </summary>
	public RectTransform[] PingImgs;
	public Text PingLabel=null;
	/// <summary>
	/// Ping in flight; null between the end of one ping and the delayed OnSendPing that starts the
	/// next.
	/// </summary>
	private Ping NetPing;

    /*好友按鈕*/ 
	public GameObject FriendBtnObj;
	/*邮件按钮*/
	public GameObject MailBtnObj;
	/*设置按钮*/
	public GameObject SettingBtnObj;


	/// <summary>
	/// Mirrors the return button's clickable state, but only ReturnBtnActive and ReturnBtnInactive
	/// keep it current; HideReturnButton, ShowReturnButton, DisableBtton and AbleReButton change
	/// the button without touching it.
	/// </summary>
	public bool ReturnBtnStatus=true;

	public CreditUI creditUI;
	public DoubleProperty doubleInfo;


	/// <summary>
	/// 消息列表
	/// </summary>
	private List<string> MessageList
	{
		get
		{
			// Builds a new list on every get, so the lists passed to RemoveMessage and
			// RegisterMessage in Awake and OnDestroy are separate objects with the same names; a
			// name handled in OnMessage must also appear here or it is never delivered.
			return new List<string> { "TopMain_MailNewShow",
									"TopMain_MailNewHide",
									"TopMain_FriendNewShow",
									"TopMain_FriendNewHide",
									"TopMain_HideButton",
									"TopMain_SetScenceName",
									"TopMain_ShowReturnButton",
									"TopMain_UserInfoOut",
									"TopMain_UserInfoIn",
									"TopMain_AllBtnIn",
									"TopMain_AllBtnOut",
									"TopMain_ReturnBtnActive",
									"TopMain_ReturnBtnInactive",
									"TopMain_SceneInfoIn",
									"TopMain_SceneInfoOut",
									"TopMain_TitleName",
									"TopMain_MetalActive",
									"TopMain_MetalInactive",
									"TopMain_UIBodyHide",
									"TopMain_UIBodyShow" ,
		                            "UserHeadChange" ,
									"UserFrameChange",
		                            "TopMainNewUserNewMark",
									"TopMain_AddBtnActive",
									"MonthCard_UpdateUI",
									"TopMain_UpdateMetal",
									"Topmain_UpdateAllUI",
									"TopMain_CancleMatchInfo",
									"TopMain_NewGTitle",
									"TopMain_PrerogativeUI"
									};

		}
	}

	/// <summary>
	/// Upper bound on the ticks counted by SetTopMainSecond; that loop counts one per second, so
	/// this caps the displayed match time in seconds.
	/// </summary>
	public int maxTime = 3600000;

	#region 对监听到的事件进行分类处理
	void Awake()
	{
		// Removes the names before registering them, and OnDestroy removes the same list again.
		RemoveMessage(this, MessageList);
		RegisterMessage(this, MessageList);
		Instance = this;
		// Joins the shared list that NotifyTopMainUpdate, NotifyTopMainUpdateCoinAndCash and
		// NotifyTopMainSetInMatching loop over.
		PublicGameData.TopMainList.Add(this);
			
		// Only starts the subscription coroutine if the object is active in the hierarchy;
		// otherwise this instance never subscribes to CancelMatchEvent.
		YieldGetMatchManagerInstance ();
		GetTopMainInfo();

		// Starts the first ping here; from then on ShowPing() in Update schedules each next one
		// with Invoke.
		OnSendPing ();
	}

	public override void OnMessage(IMessage message)
	{
		base.OnMessage(message);
		string name = message.Name;
		object body = message.Body;

		switch (name)
		{
			case "TopMain_MailNewShow":
				if (MailRedMarkObj != null)
				{
					MailRedMarkObj.SetActive(true);
				}
				break;
		    case "TopMain_MailNewHide":
				if (MailRedMarkObj != null)
				{
					// Hiding really means re-checking: the mark stays on while newMailCount is
					// still above zero.
					MailRedMarkObj.SetActive(UsersDataManager.newMailCount > 0);
				}
				break;
			case "TopMain_FriendNewShow":
				if (FriendRedMarkObj != null)
				{
					FriendRedMarkObj.SetActive(true);
				}
				break;
		    case "TopMain_FriendNewHide":
			    if (FriendRedMarkObj != null)
			    {
				    var IsOpenFriendNotice = false;
				    if (LuaScriptMgr.Instance != null)
				    {
					    // The cast needs GameData.IsOpenFriendNotice to hold a boolean; if the Lua
					    // manager is missing the flag simply counts as false.
					    IsOpenFriendNotice = (bool) LuaScriptMgr.Instance.GetLuaTable("GameData")["IsOpenFriendNotice"];
				    }
				    // The friend mark stays lit while any of three sources is pending: new
				    // friends, a new invite or the Lua friend notice flag.
				    FriendRedMarkObj.SetActive(UsersDataManager.newFriendCount > 0 || UsersDataManager.IsInviteFriendNewMark||IsOpenFriendNotice);
			    }
			    break;
			case "TopMain_HideButton":
				HideReturnButton();
				break;
			case "TopMain_ShowReturnButton":
				ShowReturnButton();
				break;
			case "TopMain_SetScenceName":
				{
					// Both scene-name labels get the body's text, so the two titles always match.
					GreenSceneNameLabel.text = body.ToString();
					GreenOutSceneNameLabel.text = body.ToString();
				}
				break;
			case "TopMain_UserInfoOut":
				UserInfoOut();
				break;
			case "TopMain_UserInfoIn":
				UserInfoIn();
				break;
			case "TopMain_AllBtnIn":
				TopBtnIn();
				break;
			case "TopMain_AllBtnOut":
				TopBtnOut();
				break;
			case "TopMain_SceneInfoIn":
				SceneInfoIn();
				break;
			case "TopMain_SceneInfoOut":
				SceneInfoOut();
				break;
			case "TopMain_ReturnBtnActive":
				ReturnBtnActive();
				break;
			case "TopMain_ReturnBtnInactive":
				ReturnBtnInactive();
				break;
			case "TopMain_TitleName":
				SetSceneTitle();
				break;
			case "TopMain_MetalActive":
				SetMetalActive();
				break;
			case "TopMain_MetalInactive":
				SetMetalInactive();
				break;
			case "TopMain_UIBodyHide":
				if (obj_uiBody.activeSelf)
				{
					obj_uiBody.SetActive(false);
				}
				break;
			case "TopMain_UIBodyShow":
				if (!obj_uiBody.activeSelf)
				{
					obj_uiBody.SetActive(true);
				}
				SkillPointActive();
				break;
			case "UserHeadChange":
				// A direct cast unboxes, so this message's body must be a boxed int;
				// UserFrameChange below uses Convert.ToInt32 and accepts other numeric types too.
				UpdateUserHead((int)body);
				break;
            case "UserFrameChange":
                UpdateUserFrame(Convert.ToInt32(body));
                break;
            case "TopMainNewUserNewMark":
				IsShowDarenUpdate();
                break;
			//隐藏 加减号  parameter
			case "TopMain_AddBtnActive":
				SetAddBtnActive((bool)body);
				break;
			case "MonthCard_UpdateUI":
				// Only head frames 4 and 5 make the call into the Lua Game.CheckMonthCard
				// function.
				if (UsersDataManager.instance.headFrame == 4 
					||UsersDataManager.instance.headFrame == 5)
                {
					Util.CallMethod("Game", "CheckMonthCard");
                }
				break;
			case "TopMain_UpdateMetal":
				UpdateMetal();
				break;
			case "Topmain_UpdateAllUI":
				UpdateUI();
				break;
			case "TopMain_CancleMatchInfo":
				CancleMatchInfo();
				break;
			case "TopMain_NewGTitle":
				SetNewGTitleMark((bool)body);
				break;
			case "TopMain_PrerogativeUI":
                SetPrerogativeActive();
                break;

		}

	}
	#endregion

	/// <summary>
    /// 功能开关
    /// </summary>
    public void FunSwitch()
    {
        // Each button is shown only when CommonData.FindFunTag returns false for its function tag.
        FriendBtnObj.SetActive(CommonData.FindFunTag(FunTag.Function_Friends) == false);
		MailBtnObj.SetActive(CommonData.FindFunTag(FunTag.Function_Mail) == false);
		SettingBtnObj.gameObject.SetActive(CommonData.FindFunTag(FunTag.Function_Setting) == false);
    }

	private void OnSendPing ()
	{
		// Pings the address of the current server in PublicGameData.current; the result is read
		// later by ShowPing(), not here.
		NetPing = new  Ping (PublicGameData.current.ip);
	}

	private void ShowPing()
	{
        // Polled every frame from Update; it does nothing until the ping finishes.
        if (NetPing != null && NetPing.isDone)
        {
        	// Clamps the time into 10..500 ms before showing it, so a 3 ms reply shows as 10 and
        	// an 800 ms reply as 500; a failed ping is clamped the same way.
        	ShowPing (Mathf.Clamp(NetPing.time, 10, 500));
        	// Releases the finished ping and clears the field, so later frames skip this branch
        	// until OnSendPing makes a new one.
        	NetPing.DestroyPing();
        	NetPing = null;

        	// check again once per interval
        	Invoke("OnSendPing", interval);
        }
	}

	void Update()
	{
		ShowPing ();

		// Runs every frame while matching, but SetMatchInfo returns at once when the timer or mode
		// panel is already showing, so this only matters when both are hidden.
		if (MatchManager.instance != null && MatchManager.IsMatching)
		{
			SetMatchInfo ((PublicMatchData.MatchGameMode)MatchManager.instance.matchGameMode);
		}
	}

    /// <summary>
    /// 添加匹配取消事件
    /// </summary>
    private void YieldGetMatchManagerInstance()
    {
        // StartCoroutine cannot run on an inactive object, hence the check.
        if (this.gameObject.activeInHierarchy)
            StartCoroutine(AddEvent());
    }

    /// <summary>
    /// Checks once per frame until MatchManager.instance exists, subscribes CancleMatchInfo once,
    /// then ends; OnDestroy removes the handler.
    /// </summary>
    IEnumerator AddEvent()
    {
        while (true)
        {
            yield return Yielders.EndOfFrame;

            if (MatchManager.instance != null)
            {
                MatchManager.instance.CancelMatchEvent += CancleMatchInfo;
                break;
            }
        }
    }

	public void OnEnable()
	{
		// If a match wait was in progress when this bar was disabled, it is resumed when the bar
		// comes back.
		if (MatchManager.instance != null && MatchManager.instance.IsOnWaitingMatch())
		{
			MatchManager.instance.OnContinueWaitingMatch();
		}
        // Restarts the clock loop each time the bar is enabled.
        StopCoroutine("OnCheckTime");
        StartCoroutine(OnCheckTime());
	}

	IEnumerator OnPingRun()
	{
		while (true) 
		{
			int latency = 0;

			float elapsed = 0.0f;
			NetPing = new Ping(PublicGameData.current.ip);
			
			while(!NetPing.isDone && elapsed < interval)
			{
				yield return null;
				elapsed += Time.deltaTime;
			}
			
			latency = Mathf.Clamp(NetPing.time, 1, Mathf.RoundToInt(interval * 1000));
            ShowPing(latency);
			NetPing.DestroyPing();
			NetPing = null;
			yield return new WaitForSeconds(interval);
		}
	}

    /// <summary>
    /// 显示延时
    /// </summary>
    /// <param name="latency"></param>
	private void ShowPing(int latency)
	{
        if (PingLabel != null)
        {
            // PingValueColor(latency) returns the format string, and the "NNms" text is put into
            // it as argument 0, so the colour follows the latency.
            PingLabel.text = string.Format(CommonFunc.PingValueColor(latency), string.Format("{0}ms", latency));
        }
        // Passes the raw latency on to anyone listening for UpdateTopMainPing, then logs it in the
        // weak-network history.
        facade.SendMessageCommand("UpdateTopMainPing", latency);
        AddWeakNet(latency);
        for (int i = 0; i < PingImgs.Length; i++)
		{
            if (PingImgs[i] != null)
            {
            	Utile.SetActiveFalse(PingImgs[i]);
            }
		}

		// Thresholds in milliseconds: up to 100 shows index 2, 101..200 shows index 1 and above
		// 200 shows index 0; for example 150 ms lights only PingImgs[1], since all bars were
		// hidden just above.
		int interval = 100;
		int interval1 = interval * 2;
		if (latency <= interval)
		{		
                ShowImgByIndex(2);
        } 
		else if (latency > interval && latency <= interval1)
		{
                ShowImgByIndex(1);

		} 
        else if (latency > interval1)
		{
                ShowImgByIndex(0);
        }

	}

	/// <summary>
	/// Indexes PingImgs directly, so an index past the array's end throws; a null slot is skipped.
	/// </summary>
	void ShowImgByIndex(int index)
	{
		if (PingImgs[index] != null)
		{
			Utile.SetActiveTrue(PingImgs[index]);
		}

	}

    /// <summary>
    /// 添加弱网记录
    /// </summary>
    /// <param name="ping"></param>
    void AddWeakNet(float ping)
    {
        // Keeps a rolling list of the last 10 latencies: once 10 are held the oldest is dropped
        // before the new one is added, so the count never goes above 10.
        if (PublicDataManager.instance.WeakNetList == null)
        {
            PublicDataManager.instance.WeakNetList = new List<float>();
        }
        if (PublicDataManager.instance.WeakNetList.Count >= 10)
        {
            PublicDataManager.instance.WeakNetList.RemoveAt(0);
        }
        PublicDataManager.instance.WeakNetList.Add(ping);
    }

	/// <summary>
    /// 匹配取消
    /// </summary>
    public void CancleMatchInfo()
    {
        // Fully tears the match display down: hides and cancels the timer, hides the mode panel
        // and stops the elapsed-seconds loop, which was started by name so it can be stopped by
        // name.
        matchTimer.HideObj();
		matchTimer.CancelMatchTimer ();
        if (MatchModePanel != null && MatchModePanel.gameObject.activeSelf)
        {
            MatchModePanel.OnHideMatch();
        }
		StopCoroutine("SetTopMainSecond");

		// Only on the team-ready and ladder screens does the return button follow the matching
		// state again; other screens keep their current button.
		if (UIContextMgr.GetCurrentUIContext() is FE_GameTeamReadyContext || 
			UIContextMgr.GetCurrentUIContext() is FE_GameLadderTournamentMainContext
		)
			SetInMatching();
    }

    public void SetMatchInfo(PublicMatchData.MatchGameMode modeInfo)
	{
		// Returns if either widget is missing or already showing; otherwise it starts the
		// elapsed-time display for the given mode.
		if (matchTimer == null || matchTimer.gameObject.activeSelf || MatchModePanel == null || MatchModePanel.gameObject.activeSelf)
		{
			return;
		}
	    ShowMatchTimer((uint) modeInfo);

		// On the team-ready screen the return button is also locked or unlocked to match
		// MatchManager.IsMatching.
		if (UIContextMgr.GetCurrentUIContext() is FE_GameTeamReadyContext)
		{
			SetInMatching();
		}
	}
	/// <summary>
    /// 获取topMain数据
    /// </summary>
    public void GetTopMainInfo()
    {
        // Asynchronous; SuccessGetTopMainInfo gets the response text later, possibly after this
        // object is gone.
        HttpModule.instance.GetTopMainInfo(null, new CallBackData(SuccessGetTopMainInfo));
    }

    private void SuccessGetTopMainInfo(string text)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a late
        // response for a torn-down bar stops here.
        if (this == null)
        {
            return;
        }
        long long_now = 0;
        long long_dou = 0;
        JsonReader jr = new JsonReader(text);
        // Walks the JSON as a token stream and stops at the first array-end token, so only
        // properties before that point are read; keys it does not know are passed over.
        while (jr.Read())
        {
            if (JsonUtil.IsArrayEndToken(jr))
            {
                break;
            }
            if(JsonUtil.IsPropertyToken (jr))
			{
				if (JsonUtil.IsPropertyName(jr,"mail_new"))
				{
					UsersDataManager.newMailCount = JsonUtil.GetValueInt(jr);
				}
				else if (JsonUtil.IsPropertyName(jr, "friend_new"))
				{
					UsersDataManager.newFriendCount = JsonUtil.GetValueInt (jr);
				}
				else if (JsonUtil.IsPropertyName(jr,"nowdt"))
				{
					UsersDataManager.now_dt = JsonUtil.GetValueLong(jr);
				}
				else if(JsonUtil.IsPropertyName(jr,"double_coin_count"))
				{
					UsersDataManager.double_coint_count = JsonUtil.GetValueInt(jr);
				}
				else if(JsonUtil.IsPropertyName(jr,"double_coin_dt"))
				{
					// The expiry times are stored as read; the local copies are not used after the
					// loop.
					long_dou = JsonUtil.GetValueLong(jr);
					UsersDataManager.double_coint_dt = long_dou;
				}
				else if(JsonUtil.IsPropertyName(jr,"double_exp_count"))
				{
					UsersDataManager.double_exp_count = JsonUtil.GetValueInt(jr);
				}
				else if(JsonUtil.IsPropertyName(jr,"double_exp_dt"))
				{
					long_now = JsonUtil.GetValueLong(jr);
					UsersDataManager.double_exp_dt = long_now;
				}
				else if(JsonUtil.IsPropertyName(jr,"coin"))
				{
					// Writes straight into the shared player data; the labels do not change until
					// UpdateUI, UpdateMetal or UpdateCoinAndCash runs.
					UsersDataManager.instance.playUserData.coin = JsonUtil.GetValueInt(jr);
				}
				else if(JsonUtil.IsPropertyName(jr,"token_money"))
				{
					UsersDataManager.instance.playUserData.gamecoin = JsonUtil.GetValueInt(jr);
				}
			}
        }
		// The marks are only switched on here; counts of zero do not hide a mark that is already
		// lit.
		if (UsersDataManager.newFriendCount > 0)
		{
			AppFacade.Instance.SendMessageCommand("TopMain_FriendNewShow");
		}
		if (UsersDataManager.newMailCount > 0)
		{
			AppFacade.Instance.SendMessageCommand("TopMain_MailNewShow");
		}

		if (LuaScriptMgr.Instance != null)
		{
			// Passes the raw response to Lua as well, so Lua code can read fields this parser
			// skips.
			LuaScriptMgr.Instance.CallLuaFunction("FBLuaFuncUtil.SuccessGetTopMainInfo", new object[] { text });
		}
    }

	/// <summary>
	/// 场景标题
	/// </summary>
	private string SetTitle()
	{
	    UIContext e = UIContextMgr.GetCurrentUIContext();
        Debug.Log(e.ID + "   " + e.LoadPath);
		// Lets Lua map the current UI context to a title; the first returned value is used as the
		// text.
		object []ui = LuaScriptMgr.Instance.CallLuaFunction ("TopMainAniPlay.TopMainTitle",new object[]{e});
		return ui [0].ToString();
	}

	/// <summary>
	/// 技能点控制
	/// </summary>
	private void SkillPointActive()
	{
		
	}

	/// <summary>
	/// 显示用户信息动画
	/// </summary>
	private void UserInfoIn()
	{
		// Replays the slide-in tween with id TopUserInfoIn from the user-info tween holder.
		CommonFunc.HOTweenRestartById (this,UserInfoTween.generatedTweeners, "TopUserInfoIn");
	}

	/// <summary>
	/// 显示隐藏信息动画
	/// </summary>
	private void UserInfoOut()
	{
		// Stops any running slide-in first, so it cannot fight the slide-out that starts next.
		CommonFunc.HOTweenPauseByID ("TopUserInfoIn");
		CommonFunc.HOTweenStopByID ("TopUserInfoIn");
		CommonFunc.HOTweenRestartById (this,UserInfoTween.generatedTweeners, "TopUserInfoOut");
	}

	/// <summary>
	/// 显示按钮组动画
	/// </summary>
	private void TopBtnIn()
	{
		// Each of the three button groups is optional; a missing tween holder just skips that
		// group.
		if (MailTween != null)
		{
			CommonFunc.HOTweenRestartById (this,MailTween.generatedTweeners, "TopMailBtnIn");
		}

		if (SettingTween != null)
		{
			CommonFunc.HOTweenRestartById (this,SettingTween.generatedTweeners, "TopSettingBtnIn");
		}
		
		if(FriendTween !=null)
		{
            CommonFunc.HOTweenRestartById(this, FriendTween.generatedTweeners, "TopFriendBtnIn");
		}
	}
	/// <summary>
	/// 隐藏按钮组动画
	/// </summary>
	private void TopBtnOut()
	{
		if (MailTween != null)
		{
            CommonFunc.HOTweenRestartById(this, MailTween.generatedTweeners, "TopMailBtnOut");
		}
		
		if (SettingTween != null)
		{
            CommonFunc.HOTweenRestartById(this, SettingTween.generatedTweeners, "TopSettingBtnOut");
		}
		
		if(FriendTween !=null)
		{
            CommonFunc.HOTweenRestartById(this, FriendTween.generatedTweeners, "TopFriendBtnOut");
		}

	}

	/// <summary>
	/// 场景信息显示动画
	/// </summary>
	private void SceneInfoIn()
	{
        CommonFunc.HOTweenRestartById(this, SceneInfoTween.generatedTweeners, "TopSceneInfoIn");
	}
	/// <summary>
	/// 隐藏动画
	/// </summary>
	private void SceneInfoOut()
	{
        // Same order as UserInfoOut: the In tween is paused and stopped before the Out tween
        // restarts.
        CommonFunc.HOTweenPauseByID("TopSceneInfoIn");
        CommonFunc.HOTweenStopByID("TopSceneInfoIn");
        CommonFunc.HOTweenRestartById(this, SceneInfoTween.generatedTweeners, "TopSceneInfoOut");
	}


	/// <summary>
    /// 返回按键为无效状态
    /// </summary>
    private void ReturnBtnInactive()
    {
        if (returnBtn != null)
        {
            // The inactive state swaps in the stop-button sprite as well as turning off clicks;
            // ReturnBtnActive reverses both.
            returnBtn.GetComponent<Image>().sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/subTopLeftStopButton_00.png");
            returnBtn.GetComponent<Button>().interactable = false;

			ReturnBtnStatus = false;
        }

    }
    /// <summary>
    /// 返回按键为可点击状态
    /// </summary>
    private void ReturnBtnActive()
    {
        if (returnBtn != null)
        {
            returnBtn.GetComponent<Image>().sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/subTopLeftBackButton_00.png");
            returnBtn.GetComponent<Button>().interactable = true;

			ReturnBtnStatus = true;
        }
    }

	/// <summary>
	/// 设置场景标题
	/// </summary>
	private void SetSceneTitle()
	{
		if (GreenSceneNameLabel != null && GreenOutSceneNameLabel != null)
		{
			// Both labels receive the one string returned by SetTitle, which calls Lua and needs a
			// current UI context.
			GreenSceneNameLabel.text = GreenOutSceneNameLabel.text = SetTitle ();
		}
	}

	/// <summary>
	/// TopMainTitle标题动画隐藏
	/// </summary>
	private void SetMetalActive()
	{
		// Turns on the coin, cash and game-coin roots; each is skipped if unassigned or already
		// active.
		if (coinObj != null && !coinObj.activeSelf)
		{
			coinObj.SetActive(true);
		}

		if (cashObj != null  && !cashObj.activeSelf)
		{
			cashObj.SetActive(true);
		}
		
		if (gamecoinObj != null  && !gamecoinObj.activeSelf)
		{
			gamecoinObj.SetActive(true);
		}

	
	}
	/// <summary>
	/// TopMainTitle标题动画显示
	/// </summary>
	private void SetMetalInactive()
	{
		// Mirror of SetMetalActive: turns the same three roots off and leaves the skill-point root
		// alone.
		if (coinObj != null && coinObj.activeSelf)
		{
			coinObj.SetActive(false);
		}
		
		if (cashObj != null && cashObj.activeSelf)
		{
			cashObj.SetActive(false);
		}
		
		if (gamecoinObj != null && gamecoinObj.activeSelf)
		{
			gamecoinObj.SetActive(false);
		}

	}
    /// <summary>
    /// 用户信息
    /// </summary>
    public void UpdateUI()
    {        
        // "N0" adds group separators and no decimals, e.g. 1234567 becomes "1,234,567" in a
        // culture that uses commas.
        CoinValueLabel.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.coin);
        CashValueLabel.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.cash);
        GameCoinValueLable.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.gamecoin);
		SkillPointValueLable.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.skill_point);
		UserNameLabel.text = UsersDataManager.instance.playUserData.userName;
		// Switching the name label's object off and on again makes Unity run its disable and
		// enable callbacks.
		UserNameLabel.gameObject.SetActive(false);
		UserNameLabel.gameObject.SetActive(true);

		// Head, frame and badge changes go out as messages rather than direct calls; this instance
		// gets them back through OnMessage, since the names are in MessageList.
		facade.SendMessageCommand ("UserHeadChange", UsersDataManager.instance.GetHeadIconID(UsersDataManager.instance.headID));
		facade.SendMessageCommand ("UserFrameChange", UsersDataManager.instance.headFrame);

        facade.SendMessageCommand("TopMain_PrerogativeUI");

		// Hides the max-level marker first; the else branch turns it back on only when the player
		// is at the top level.
		if (MaxLevelObj != null && MaxLevelObj.activeSelf)
		{
			MaxLevelObj.SetActive(false);
		}
		float expSliderValue;
		if (UsersDataManager.instance.playUserData.level < ExpDataManager.instance.GetUserMaxLevel)
		{
			// Shows progress inside the current level: with 400 exp needed for level 5, 600 for
			// level 6 and 450 exp at level 5, the label reads "50/200".
			UseExpLabel.text = (UsersDataManager.instance.playUserData.exp - ExpDataManager.instance.GetUserExpByLevel(UsersDataManager.instance.playUserData.level)) + "/" + (ExpDataManager.instance.GetUserExpByLevel(UsersDataManager.instance.playUserData.level + 1) - ExpDataManager.instance.GetUserExpByLevel(UsersDataManager.instance.playUserData.level));
			// Same difference and span as the label, as a fraction; the example above gives 50/200
			// = 0.25 on the slider.
			expSliderValue = (float)(UsersDataManager.instance.playUserData.exp - ExpDataManager.instance.GetUserExpByLevel(UsersDataManager.instance.playUserData.level)) / (float)(ExpDataManager.instance.GetUserExpByLevel(UsersDataManager.instance.playUserData.level + 1) - ExpDataManager.instance.GetUserExpByLevel(UsersDataManager.instance.playUserData.level));
		}
		else
		{
			UseExpLabel.text = string.Empty;
			if (MaxLevelObj != null)
			{
				MaxLevelObj.SetActive(true);
			}
			// At the highest level the bar is shown full and the experience text is empty.
			expSliderValue = 1.0f;
		}
		sli_exp.value = expSliderValue;

		level2.text =  level1.text = UsersDataManager.instance.playUserData.level.ToString();

    }


	/// <summary>
	/// 显示头像
	/// </summary>
	/// <param name="icon">头像的icon</param>
	private void UpdateUserHead(int icon)
	{
		// Builds the sprite path from the icon number and loads it straight into userHead.
		AssetBundleLoader.LoadSprite("assets/fblobby/res/images/usericon/"+icon+".png", userHead);
	}

	/// <summary>
	/// 加载用户头像
	/// </summary>
	/// <param name="frame">头像索引</param>
	private void UpdateUserFrame(int frame)
	{
		//显示月卡头像后关闭月卡框
        Util.CallMethod("Game", "EventSendMessage", "MonthCard_SmallBuySuccessUI");
        // Sends MonthCard_SmallBuySuccessUI through the Lua Game.EventSendMessage function before
        // the frame sprite is loaded.
        CommonFunc.LoadHeadFrame(userFrame, frame);
	}

    /// <summary>
    /// 用户信息
    /// </summary>
    public void UpdateCoinAndCash()
	{
		// Refreshes only the three currency labels, using the same "N0" format as UpdateUI;
		// UpdateMetal does the same.
		CoinValueLabel.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.coin);
		CashValueLabel.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.cash);
		GameCoinValueLable.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.gamecoin);
	}

	/// <summary>
	/// 更新玩家的货币信息
	/// </summary>
	public void UpdateMetal()
	{
		CoinValueLabel.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.coin);
		CashValueLabel.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.cash);
		GameCoinValueLable.text = string.Format("{0:N0}", UsersDataManager.instance.playUserData.gamecoin);
	}

	/// <summary>
	///显示电池
	/// </summary>
	private void OnShowBatteryInfo()
	{
		for (int i = 0; i < BatteryImgs.Length; i++)
		{
			if (BatteryImgs[i] != null)
			{
				BatteryImgs[i].SetActive(false);
			}
		}
		InchageImg.SetActive(false);
        if (SingletonNoMono<SystemInfoMgr>.instance.GetInchargeState() == 1)
        {
			InchageImg.SetActive(true);
        }
        else if (SingletonNoMono<SystemInfoMgr>.instance.GetInchargeState() == 0)
        {
			int level = 0;
			level = SingletonNoMono<SystemInfoMgr>.instance.GetBattery();

			if (level > 0 && level <= 34)
			{
				if (BatteryImgs[0] != null && !BatteryImgs[0].activeSelf)
				{
					BatteryImgs[0].SetActive(true);
				}
			}
			else if (level > 34 && level <= 68)
			{
				if (BatteryImgs[1] != null && !BatteryImgs[1].activeSelf)
				{
					BatteryImgs[1].SetActive(true);
				}
			}
			else if (level > 68 && level <= 100)
			{
                if (BatteryImgs[2] != null && !BatteryImgs[2].activeSelf)
                {
                    BatteryImgs[2].SetActive(true);
                }
			}
		}

		
		
	}
	/// <summary>
	/// 检查时间
	/// </summary>
	/// <returns>The check time.</returns>
	private IEnumerator OnCheckTime()
	{
         // Refreshes the clock label once a second with the converted now_dt in "HH:mm tt" form;
         // the loop does not change now_dt itself, and if now_dt is zero or less it ends at once
         // without touching the label.
         while (UsersDataManager.now_dt > 0)
        {
			TimeLabel.text = string.Format("{0:HH:mm tt}",TimeManager.GetConvertTime(UsersDataManager.now_dt));
			yield return new WaitForSeconds(1f);
		}
        StopCoroutine("OnCheckTime");
	}
	/// <summary>
	/// 点击邮件，进入mail
	/// </summary>
	public void OnEnterMail()
	{
		LuaScriptMgr.Instance.CallLuaFunction("MailGlobal.LoadAndOpen");
	}
	/// <summary>
	/// 点击好友，进入friend
	/// </summary>
	public void OnEnterFriend()
	{
        // Ignores the tap while more than one finger is down, as the other click handlers here
        // also do.
        if (Input.touchCount > 1)
        {
            return;
        }
		LuaScriptMgr.Instance.CallLuaFunction("FriendGlobal.LoadAndOpen");
		// Records a layout-operation code in SceneData after opening the friend screen.
		SceneData.LayoutOperation = 2012001.ToString();//呈现界面
	}
	/// <summary>
	/// 点开设置界面
	/// </summary>
	public void OnShowSetting()
	{
		if (LuaScriptMgr.Instance != null)
		{
			LuaScriptMgr.Instance.CallLuaFunction("CommonUlities.ShowSetting");
		}

		// Clears the SDK-message flag first, so the TopMainNewUserNewMark message sent next
		// recomputes the settings mark without it.
		PublicDataManager.IsSDKUserHasNewMessage = false;
		facade.SendMessageCommand("TopMainNewUserNewMark");
	}
    /// <summary>
    /// 查看用户信息
    /// </summary>
    public void OnOpenUserInfo()
    {
        OnClickShowUserInfo();
    }
	/// <summary>
	/// 显示时间
	/// </summary>
	/// <param name="type"></param>
	public void ShowMatchTimer(uint type)
	{
        // Stops any earlier elapsed-time loop before starting a new one, so two loops never count
        // into the same text; both calls use the string name so the stop matches the start.
        StopCoroutine("SetTopMainSecond");
        StartCoroutine("SetTopMainSecond");
		MatchModePanel.ShowMatchMode(type);
	}
	/// <summary>
	/// 设置时间
	/// </summary>
	/// <returns>The top main second.</returns>
	public IEnumerator SetTopMainSecond()
	{
		int _seconds = 0;
		while (_seconds < maxTime )
		{
			// Counts up from 0 and broadcasts the text once per second; the displayed time starts
			// again at 00:00 every time ShowMatchTimer runs.
			AppFacade.Instance.SendMessageCommand("Update_topmain_SecondTEXT",ShowTimer (_seconds));
			_seconds++;
			yield return new WaitForSeconds(1f);
		}
	}
	/// <summary>
	/// 时间显示
	/// </summary>
	/// <returns>The timer.</returns>
	/// <param name="seconds">Seconds.</param>
	private string ShowTimer(int seconds)
	{
		string formatTime = string.Empty;
		int time = seconds;
		// For 3725 seconds: hour = 1, minute = (3725 - 3600) / 60 = 2, second = 5.
		int hour = time/3600;
		int minute = (time-3600*(time/3600))/60;
		int second = time%60;
		// The hour field appears only from one hour on: 3725 gives "01:02:05", while 125 gives
		// "02:05".
		if (time >= 3600)
		{
			formatTime = string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);
		}
		else {
			formatTime = string.Format("{0:00}:{1:00}", minute, second);
		}
		return formatTime;
		
	}
	/// <summary>
	/// 隐藏计时器
	/// </summary>
	public void HideMatchTimer()
	{
		// Unlike CancleMatchInfo, this only hides the widgets; the timer is not cancelled and the
		// seconds loop keeps running.
		matchTimer.HideObj();

		if (MatchModePanel.gameObject.activeSelf)
		{
			MatchModePanel.OnHideMatch();
		}
	} 

    //战网断开连接，隐藏匹配计时器不发送匹配取消
    public void HideMatchTimerWhenDisconnect()
    {
        // Only the panel's OnCancelMatch runs here; the timer, the seconds loop and the return
        // button are left as they are.
        if (MatchModePanel != null && MatchModePanel.gameObject.activeSelf)
        {
            MatchModePanel.OnCancelMatch();
        }
    }

	public void DisableBtton()
	{
		// Touches only clickability, without a null check and without changing the sprite or
		// ReturnBtnStatus.
		returnBtn.GetComponent<Button>().interactable = false;
	}
	public void AbleReButton()
	{
		returnBtn.GetComponent<Button>().interactable = true;
	}
	
	public void HideReturnButton()
	{
        if (returnBtn != null)
        {
            // Same sprite and clickability change as ReturnBtnInactive, but ReturnBtnStatus is
            // left unchanged.
            returnBtn.GetComponent<Image>().sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/subTopLeftStopButton_00.png");
            returnBtn.GetComponent<Button>().interactable = false;
        }
	}

	public void ShowReturnButton()
	{
        if (returnBtn != null)
        {
            returnBtn.GetComponent<Image>().sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/subTopLeftBackButton_00.png");
            returnBtn.GetComponent<Button>().interactable = true;
        }
	}


	public void OnReturnMain()
	{
	}

	/// <summary>
	/// 返回按钮位移动画
	/// </summary>
	public void AddHotweenPosition()
	{
		// Each call adds another HoTweenPosition component to the return button and runs it at
		// once: a relative local move of 18 units down over 0.3 seconds.
		HoTweenPosition tweenPosition = returnBtn.gameObject.AddComponent<HoTweenPosition>();
		tweenPosition.isFrom = false;
		tweenPosition.isEffect = true;
		tweenPosition.isRelative = true;
		tweenPosition.isStart = false;
		tweenPosition.isOnEnable = false;
		tweenPosition.isLocalPosition = true;
		tweenPosition.time = 0.3f;
		tweenPosition.target_v = new Vector3(0f, -18f, 0f);
		tweenPosition.Init();
		tweenPosition.Excute();
	}

	public void IsShowDarenUpdate ()
	{
		bool IsBindYourPhone = false;
		bool IsCustomServiceMark = false;
        if (LuaScriptMgr.Instance!=null)
        {
            LuaTable m_lua = LuaScriptMgr.Instance.GetLuaTable("GameData");
            if (m_lua != null)
            {
                // Both casts need the GameData entries to hold booleans; without the Lua manager
                // or table, both flags stay false.
                IsBindYourPhone = (bool)m_lua["IsBindYourPhone"];
                IsCustomServiceMark = (bool)m_lua["IsCustomServiceMark"];
			}
		}
		if (IsDarenUpdatedObj != null)
		{
            // The mark is lit if the phone-binding flag is set while the mobile setting's tag is
            // not found, or if there is an SDK message, or if the customer-service flag is set.
            IsDarenUpdatedObj.SetActive((IsBindYourPhone == true && CommonData.FindFunTag(FunTag.Setting_Mobile) == false) || PublicDataManager.IsSDKUserHasNewMessage || IsCustomServiceMark);
        }
	}
	
	//加减号  显示
	public  void SetAddBtnActive(bool isShow)
	{
		if (obj_rechargeBtn != null)
		{
			obj_rechargeBtn.SetActive(isShow);
		}
	}

	public void SetNewGTitleMark(bool show)
	{
		if (NewGTitleMark != null)
		{
			NewGTitleMark.SetActive (show);
		}
	}
	private void SetPrerogativeActive()
	{
		if (prerogativeImg != null)
		{
			bool isShowPrerogative = false;
			if (LuaScriptMgr.Instance != null)
			{
				LuaTable m_lua = LuaScriptMgr.Instance.GetLuaTable("GameData");
				if (m_lua != null)
				{
					isShowPrerogative = (bool)m_lua["IsShowPrerogative"];
				}
			}
			
			// The badge needs both a positive prerogative level and the Lua IsShowPrerogative
			// flag.
			bool isShow = UsersDataManager.instance.playUserData.prerogative > 0 && isShowPrerogative;
			prerogativeImg.gameObject.SetActive(isShow);
			// activeSelf reflects the flag just set, so the sprite is loaded only when the badge
			// is shown; a level of 3 loads the prerogative_3 image.
			if (prerogativeImg.gameObject.activeSelf)
			{
				prerogativeImg.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/prerogative/prerogative_{0}.png", UsersDataManager.instance.playUserData.prerogative));
			}
		}
	}
	//设置是否在匹配中
	public void SetInMatching()
	{
		// Goes through messages rather than direct calls, so the handlers in OnMessage both set
		// the sprite and update ReturnBtnStatus.
		if (MatchManager.IsMatching)
		{
			if (returnBtn != null)
			{
				facade.SendMessageCommand("TopMain_ReturnBtnInactive");
			}
		}
		else
		{

			if (returnBtn != null)
			{
				facade.SendMessageCommand("TopMain_ReturnBtnActive");
			}
		}
	}

	public void SetButtonClickAfterInActive(Button btn)
	{
		btn.interactable = false;
	}

	public void Pay()
	{
		Utile.OpenShop(FE_GameShop.ShopTab.Recharge,1);

	}

    public void OnSuccessPayOrder(string text)
    {
        
    }

	public static void NotifyTopMainSetInMatching()
	{
		// Entries that are null, or destroyed and so equal to null under Unity's equality, are
		// skipped.
		for (int i = 0; i < PublicGameData.TopMainList.Count; i++)
		{
			if (PublicGameData.TopMainList[i] != null)
			{
				PublicGameData.TopMainList[i].SetInMatching();
			}
		}
		
	}

    /// <summary>
    /// 内容更新
    /// </summary>
    public static void NotifyTopMainUpdate()
    {
        for (int i = 0; i < PublicGameData.TopMainList.Count; i++)
        {
            if (PublicGameData.TopMainList[i] != null)
            {
                PublicGameData.TopMainList[i].UpdateUI();
            }
        }		
    }

    /// <summary>
    /// 更新用户的信息
    /// </summary>
    public static void NotifyTopMainUpdateCoinAndCash()
	{
		for (int i = 0; i < PublicGameData.TopMainList.Count; i++)
		{
			if (PublicGameData.TopMainList[i] != null)
			{
				PublicGameData.TopMainList[i].UpdateCoinAndCash();
			}
		}
	}

    /// <summary>
    /// 点击返回
    /// </summary>
	public void OnClickPOP()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// Pops the current UI context off the UI stack.
		UIContextMgr.Pop();
	}

    /// <summary>
    /// 点击查看玩家信息
    /// </summary>
    public void OnClickShowUserInfo()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        if (LuaScriptMgr.Instance != null)
        {
            // Hands the current player's uid to Lua to fetch account info; nothing happens if the
            // Lua manager is missing.
            LuaScriptMgr.Instance.CallLuaFunction("GameHttpMgr.GetAccountInfo", UsersDataManager.instance.playUserData.uid);
        } 
    }

    /// <summary>
    /// 充值
    /// </summary>
    public void OnClickRecharge()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
		// While matching, the shop stays closed and a localized floating tip is shown instead, if
		// the effect pool exists.
		if (CommonData.IsMathching)
		{
			if (FEGameMainUIStart.Instance.EffectPool)
			{
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("fe_PopWindows_isMatching"));
			}
			return;
		}

        Utile.OpenShop(FE_GameShop.ShopTab.Recharge,1);
        // Hides every open popup after opening the shop.
        FEPOPWINMgr.HideAllWin();
    }


	/// <summary>
	/// 通过数据库获取用户数据
	/// </summary>
	public void GetUserDetail()
	{
		// Asynchronous; UserDataGetFinished runs when the details arrive and opens the user-info
		// popup with them.
		GameUserInfoTool.Instance.GetUserDetailInfo(UsersDataManager.instance.playUserData.uid,UserDataGetFinished);
	}

	/// <summary>
	/// 玩家信息的回调函数
	/// </summary>
	/// <param name="userData">User data.</param>
	private void UserDataGetFinished(TeamUserData userData)
	{
		FEPOPWINMgr.ShowPOPWin(new MyUserInfoContext(userData));
		SceneData.LayoutOperation = 2014001.ToString();
	}
	public void OnClickRechargeTest()
    {
        Debug.Log("Rechager test");
        HttpModule.instance.RequestPaymentOrder("com.miveto.basket.pack1", null, OnSuccessRquestPayOrder, null);
    }

    public void OnSuccessRquestPayOrder(string content)
    {
        Debug.Log(content);
        // Expects a top-level array whose first element has a "detail" object; a different layout
        // throws here.
        JsonData jd = JsonMapper.ToObject(content);
        JsonData detil_jd = jd[0]["detail"];
        int ServerID = 0;
        Goood good = new Goood();
        // An on_pay value of 1 ends the request early: the pay button is allowed again and a
        // waiting tip is shown, with no purchase started.
        if (CommonFunc.CheckJsonDataHasKey(detil_jd, "on_pay") && CommonFunc.ParseIntFromString(detil_jd, "on_pay") == 1)
        {
            PublicGameData.canClickPayButton = true;
			if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
			{
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("PAY_ORDER_WAITING"));
			}
            return;
        }
        // Shows the loading overlay for 15 seconds before the order is read and the purchase is
        // started.
        LoadingUI.Instance.Show(15f);
        if (CommonFunc.CheckJsonDataHasKey(detil_jd, "server_id"))
        {
            // The server id is read only for the log line below; the purchase uses
            // PublicGameData.currentServer instead.
            ServerID = CommonFunc.ParseIntFromString(detil_jd, "server_id");
        }
        if (CommonFunc.CheckJsonDataHasKey(detil_jd, "order"))
        {

            // Every order field is optional; a missing key leaves that member of the Goood at its
            // default value.
            JsonData JOrder = CommonFunc.ParseJsonData(detil_jd, "order");
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "order_serial"))
            {
                good.order_serial = CommonFunc.ParseStringFromJsonData(JOrder, "order_serial");
				// Keeps the order serial in PublicGameData as well as on the Goood object.
				PublicGameData.payOrderSerialInfo = good.order_serial;
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "goods_id"))
            {
                good.id = CommonFunc.ParseStringFromJsonData(JOrder, "goods_id");
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "goods"))
            {
                good.info = new Goood.Info();
                JsonData jdInfo = CommonFunc.ParseJsonData(JOrder, "goods");
                if (CommonFunc.CheckJsonDataHasKey(jdInfo, "id"))
                {
                    good.info.id = CommonFunc.ParseStringFromJsonData(jdInfo, "id");
                }
                if (CommonFunc.CheckJsonDataHasKey(jdInfo, "price"))
                {
                    good.info.price = CommonFunc.ParseFloatFromString(jdInfo, "price");
                }
                if (CommonFunc.CheckJsonDataHasKey(jdInfo, "diamonds"))
                {
                    good.info.fever_value = CommonFunc.ParseFloatFromString(jdInfo, "diamonds");
                }
                if (CommonFunc.CheckJsonDataHasKey(jdInfo, "name"))
                {
                    good.info.name = CommonFunc.ParseStringFromJsonData(jdInfo, "name");
                }
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "mac_addr"))
            {
                good.mac_address = CommonFunc.ParseStringFromJsonData(JOrder, "mac_addr");
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "udid"))
            {
                good.udid = CommonFunc.ParseStringFromJsonData(JOrder, "udid");
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "os_name"))
            {
                good.os_name = CommonFunc.ParseStringFromJsonData(JOrder, "os_name");
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "old_accountid"))
            {
                good.old_accountid = CommonFunc.ParseStringFromJsonData(JOrder, "old_accountid");
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "params"))
            {
                good.param = CommonFunc.ParseStringFromJsonData(JOrder, "params");
            }
            if (CommonFunc.CheckJsonDataHasKey(JOrder, "born"))
            {
                good.born = CommonFunc.ParseStringFromJsonData(JOrder, "born");
            }

        }
        Debug.Log("ServerID: " + ServerID + " " + good);

		Debug.Log (good.order_serial);
		Dictionary<string,string> extradict=new Dictionary<string, string>();
		extradict.Add("orderId",good.order_serial);
		extradict.Add("roleId", UsersDataManager.instance.playUserData.uid.ToString());
		// Serialises the two entries into a JSON object of the form {"orderId":..., "roleId":...}
		// that is passed to the purchase call.
		string extrastr=JsonMapper.ToJson((extradict));

        // Starts the purchase with the goods id, the current server id and the JSON extras.
        SdkU3dExternal.PurchaseProduct (good.id, PublicGameData.currentServer.id.ToString (), extrastr);

    }


    /// <summary>
    /// 显示积分框
    /// </summary>
    public void ShowCreditUI()
    { 

    }

    /// <summary>
    /// 关闭倍领获得信息
    /// </summary>
    public void CloseDoubleInfo()
    {
        // Closes the double-reward info panel directly, with no timing check.
        doubleInfo.OnCloseInfo();
    }

    /// <summary>
    /// 检查倍领数据
    /// </summary>
    public void CheckDoubleCoinExp (bool reachPrerogative)
    {
	}

    /// <summary>
    /// 协程计算倍领时间
    /// </summary>
    Coroutine doubleCoinCoroutine = null;
    private IEnumerator DoubleCoinCoroutine()
    {
        WaitForSeconds wait = new WaitForSeconds(1f);
        while (UsersDataManager.double_coint_dt > UsersDataManager.now_dt)
        {
            yield return wait;
        }
        doubleInfo.OnCloseInfo();
    }

    /// <summary>
    /// 协程计算倍领经验时间
    /// </summary>
    Coroutine doubleExpCoroutine = null;
    private IEnumerator DoubleExpCoroutine()
    {
        WaitForSeconds wait = new WaitForSeconds(1f);
        while (UsersDataManager.double_exp_dt > UsersDataManager.now_dt)
        {
            yield return wait;
        }
        doubleInfo.OnCloseInfo();
    }


	public GameObject GetMailRedMark
	{
		get
		{
			if (MailRedMarkObj != null)
			{
				return MailRedMarkObj;
			}
			else
				return null;
		}
		
		set
		{
			
		}
	}
	
	public GameObject GetFriendRedMark
	{
		get
		{
			if (FriendRedMarkObj != null)
			{
				return FriendRedMarkObj;
			}
			else
				return null;
		}
		
		set
		{
			
		}
	}

    /// <summary>
    /// 显示计时器
    /// </summary>
    public void OnShowMatchTimer()
    {
        if (matchTimer != null && !matchTimer.gameObject.activeSelf)
        {
            matchTimer.gameObject.SetActive(true);
            // When the timer is hidden it is activated and its display coroutine runs on this
            // component, reading the mode from MatchManager.instance, which must exist then.
            StartCoroutine(matchTimer.ShowMatchTimer(MatchManager.instance.matchGameMode));
        }

        // Restarts the named timer, cancel and mode-in tweens and hides the mode panel's
        // background.
        HOTween.Restart("MatchTimer");
        HOTween.Restart("MatchTimerCancel");

        if (MatchModePanel != null && MatchModePanel.BGObj != null)
        {
            MatchModePanel.BGObj.SetActive(false);           
        }

        HOTween.Restart("MatchModeIn");        
    }

	void OnDestroy()
	{
		// Undoes Awake in the same order: message names, the shared instance list, the
		// cancel-event handler and Instance.
		RemoveMessage(this, MessageList);
		if (PublicGameData.TopMainList != null && this != null)
		{
			PublicGameData.TopMainList.Remove(this);
		}
		// The handler is removed only if MatchManager still exists, since AddEvent added it there.
		if (!MatchManager.IsEmpty())
		{
			MatchManager.instance.CancelMatchEvent -= CancleMatchInfo;
		}
		Instance = null;
	}
}
