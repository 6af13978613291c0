/*
 * Runs the pre-match hero selection panel. Awake registers socket handlers that route match
 * messages to static methods. Each static method checks whether the current UI behaviour is this
 * panel and, if so, forwards the payload to an instance method. Most of that work is handed to a
 * Lua script through luaTarget.InvokeLuaMethod. The C# side keeps the parts that are done here:
 * parsing the online player count and the game-room details, working out the team from the seat
 * index, and playing the open, close and reopen tweens. Selection state is reset in OnDisable and
 * again, more fully, in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class FBGameThreeMatchReadyContext : UIContext 
{
	/// <summary>
	/// Passes the panel prefab path and two further path strings to the UIContext base; the numeric
	/// and null arguments are interpreted by the base constructor.
	/// </summary>
	public FBGameThreeMatchReadyContext () : base (50, "assets/fblobby/res/prefab/functionpanel/threematch/GameThreeMatchReady.prefab",
		new string[]{"FBGameThreeMatchReady/BP","FBGame_Main/BP"},0f,null)
	{}	
}

public class FBGameThreeMatchReady : FEUIBehaviour
{
	/// <summary>
	/// Set in UIAwake and cleared in OnDestroy. The static socket handlers don't read it: they look
	/// up the current behaviour through UIContextMgr instead.
	/// </summary>
	public static FBGameThreeMatchReady instance;

	public Text timeTipLabel;
	public GameObject readyObj;
	private Image readyObjBg;
	public Image[] imgsReady;
	public GameObject heroListObj;
	public ThreeMatchReadyChat three_match_readychat;
	public GameObject skinListObj;
    public CenterView centerView;	//皮肤滑动组件
	public GridLayoutGroup SkinGrid;    // 更多皮肤的父节点
	public GameObject SkillObj;
	public GridLayoutGroup SkillGrid;
	public Text TitleLabel;
	public FeverSkillCompenent feverskillUI;

	/// <summary>
	/// Reads straight through to feverskillUI, so it throws if that reference is not assigned in
	/// the inspector.
	/// </summary>
	public GameObject FeverSkillEffectObj
	{
		get{ return feverskillUI.effect_root; }
	}

	public GameObject EmptySkillObj;
	public Image PositionImg;

	private int ready_num = 0;

	/// <summary>
	/// Per-seat state for one player in the match, stored in playerLists where seats 0-2 form one
	/// side and seats 3-5 the other.
	/// </summary>
	public class SixUserStatus
	{
		public int index;  //位置 第几
		public MatchUser user = new MatchUser();
		public int playerid;
		public int playerlv = 1;
		public int game_ready;
		public int stage;
		public int mvp;
		public int skin = -1;
		public int hard;
		public int mentorid;
		public int player_rank;
		public int team_trophy;
		public int ai_type;
		public bool isUpdateHotween = false;  //为了开启训练，需要等到英雄头像动画播放完成后才开启
		public bool isUpdateReady = false;  //为了开启训练，需要等到头像准备动画播放完成后才开启
		/// <summary>
		/// True when this seat's user uid equals the logged-in user's uid.
		/// </summary>
		public bool IsMe
		{
			get {
				return user.uid == UsersDataManager.instance.playUserData.uid;
			}
		}
	}
	public List<SixUserStatus> myTeamPlayers = new List<SixUserStatus> ();
	private List<CharacterData> tempPlayerList = new List<CharacterData> ();
	private List<SixUserStatus> playerLists = new List<SixUserStatus>(); 
	//0-2是left, 3-5是right || [0,2] [3,5]
	[HideInInspector]
	public bool ifready = false;
	[HideInInspector]
	public int SelectedPlayer = -1;  //选中的角色 - >已被隔壁选中的hero就不能点了
	[HideInInspector]
	public int currentPlayerId = -1; //已选 如果点不同的hero会把currentID变成currentSelectHeroID
	[HideInInspector]
	public bool setMainControl = false;

	[HideInInspector]
	public int selfSkin = -1;  //自己选中的皮肤

	private readonly int MATCHSELECTPLAYER_COUNTDOWN = 30;
	private int currentSecond = 30;
	//--------------------------------------
	//ready图片
	public GameReadyGo[] GameNums;
	public GameReadyGo GameGo;

	public SkillDetailWin skillDetailWin;
	[HideInInspector]
	public int currentSelectPlayerId = -1; //当前玩家选中的hero

	//绿方、蓝方国王安全区
	public GameObject NormalBG;
	public GameObject OppositeBG;
	private List<string> receiveList = new List<string> ();
    private bool isProcessing = false;
    private bool changeSceneProtect = false;
	private bool readyProtect = false;

	private int online_players_num = 0;
	private bool isMark = false;

	private int CharacterID = 0;
	private int CurrentCharID = 0;
	private List<int> LearnedSkillList;
	private List<int> LearnedFancySkillList;
	private Dictionary<int,LobbyPlayerData> LobbyShowDataDic;
	private int side = 1;
	private bool IsFirst = true;
	private bool IsGetTiwce = true;
	private bool StartGameNow = false;
	/// <summary>
	/// Static, so the value is shared by every panel instance and outlives any one of them until
	/// OnDestroy sets it back to -1.
	/// </summary>
	public static int skinID = -1;

	private int tabIndex = 0;


    /// <summary>
    /// Socket handlers are registered once for each instance created. The FindChild lookup requires
    /// a child named ReadyImg under readyObj, otherwise GetComponent is called on null.
    /// </summary>
    void Awake()
	{
		readyObjBg = readyObj.transform.FindChild ("ReadyImg").GetComponent<Image> ();
		RigestSocketEvent ();
	}

	void OnEnable()
	{
	}

	public override void Stop ()
	{
		base.Stop ();
	}

	public override void Close()
	{
		base.Close ();
	}

	public override void UIAwake()
	{
		base.UIAwake ();
		instance = this;
	}

	public override void UIStart ()
	{
		base.UIStart ();
	}

	public LuaTarget luaTarget;
	public Transform trsf_heroList;
	public FBGameSkinAttributeTip gameskinAttributeTip;
	/// <summary>
	/// The base Open runs first, then the Lua script's Open builds the panel contents.
	/// </summary>
	public override void Open()
	{
		base.Open ();
		this.luaTarget.InvokeLuaMethod ("Open");
	}

	#region 事件处理	
	/// <summary>
	/// Nine keys, covering select and ready for 3v3, 3v3 AI, rank and 1v1 plus select timeout, all
	/// go to the same OnSuccessSelectPlayer handler, so the Lua side must tell them apart from the
	/// payload.
	/// </summary>
	private void RigestSocketEvent()
	{
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.SelectPlayer3v3, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GameReady3v3, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.SelectPlayer3v3ai, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GameReady3v3ai, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.SelectPlayerRank, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GameReadyRank, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.SelectPlayer1v1, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GameReady1v1, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.SelectPlayerTimeOut, null, OnSuccessSelectPlayer);
		CHFuncSocket.instance.AddMatchSocketMsg (CHFuncSocket.MatchStatusKey.CheckPlayersNum, null, OnSuccessCheckPlayersNum);
		//技能相关
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GetPlayerSkills, null, OnSuccessPlayerSkills);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.CreateGameRoomSuccess, null, OnCreateGameRoomSuccess);
	}

	/// <summary>
	/// 打开动画
	/// </summary>
	protected override void PlayOpenAni()
	{
		base.PlayOpenAni();
		CommonFunc.HOTweenRestartById("MatchReadyIn");
	}

	protected override void AnimationOpenFinish()
	{
		base.AnimationOpenFinish();
		// Places the hero list at a fixed local position once the open animation has finished, so
		// the list ends up there however the tween left it.
		trsf_heroList.localPosition = new Vector3(-422, -46, 0);
	}

	/// <summary>
	/// 关闭动画
	/// </summary>
	protected override void PlayStopAni()
	{
		base.PlayStopAni();
		CommonFunc.HOTweenRestartById("MatchReadyOut");
	}

	/// <summary>
	/// Plays the exit tweens for the tab, the side effects and the hero info, then swaps the skin
	/// list back to the hero list and hides the skill windows. Each null check lets this run even
	/// if an inspector reference is missing.
	/// </summary>
	public override void Reopen()
	{
		base.Reopen();
		//tab 退出
		CommonFunc.HOTweenRestartById("MatchReadyTabOut");
		//抬起左右移动框外面的角色和文字
		CommonFunc.HOTweenRestartById("MatchReadyEffectOut");
		//左侧角色信息
		CommonFunc.HOTweenRestartById("MatchReadyHeroInfoOut");

		//如果英雄皮肤列表打开，恢复
		if (skinListObj != null) {
			skinListObj.SetActive (false);
		}

		//展示英雄列表
		if (heroListObj != null) {
			heroListObj.SetActive (true);
		}

		if (skillDetailWin != null) {
			skillDetailWin.HideUI ();
		}

		if (SkillObj != null && SkillObj.activeSelf) {
			SkillObj.SetActive (false);
		}
	}

	public override void Recovery ()
	{
		base.Recovery (); 
	}
	#endregion






	#region api

	/// <summary>
	/// 初始化更多角色选择界面，获取玩家的皮肤列表
	/// </summary>
	/// <param name="text">Text.</param>
	private void OnSuccessGetPlayers(string text)
	{
		//server传过来的不是数组对象结构而会循环接收同一个空数据   
		if (this == null) {
			return;
		}

		// Reached only while the component is alive, because Unity's overloaded == makes a
		// destroyed component compare equal to null. Only element [0]'s detail is used, so the
		// text must be a JSON array with at least one entry.
		JsonData jsonData = JsonMapper.ToObject (text);
		JsonData subjsonData = jsonData [0] ["detail"];
		UsersDataManager.instance.GetCharacterInfo(subjsonData);
	}

	/// <summary>
	/// Static so it can be registered as a socket callback. The message is dropped unless the
	/// current UI behaviour is this panel type.
	/// </summary>
	public static void OnSuccessCheckPlayersNum(string text)
	{
		FEUIBehaviour fb = UIContextMgr.getCurFEUIBehaviourObj ();
		if (fb is FBGameThreeMatchReady) {
			(fb as FBGameThreeMatchReady).OnCheckPlayersNum (text);
		}
	}

	private void OnCheckPlayersNum(string text)
	{
		Debug.Log ("OnCheckPlayersNum text:" + text);
		// Reads tokens one by one and stops at the first ArrayEnd. Every online_num property met
		// before that point updates the count and calls the Lua method again.
		JsonReader _reader = new JsonReader (text);
		while (_reader.Read ()) {
			if ("ArrayEnd" == _reader.Token.ToString()) {
				break;
			}
			if ("PropertyName" == _reader.Token.ToString ()) {
				if (JsonUtil.IsPropertyName (_reader, "online_num")) {
					online_players_num = JsonUtil.GetValueInt (_reader);
					
					this.luaTarget.InvokeLuaMethod ("OnCheckPlayersNum", this.online_players_num);	
				}
			}
		}
	}

	private void UpdateHeroMask(int side)
	{
		this.luaTarget.InvokeLuaMethod ("UpdateHeroMask");
	}

	#endregion

	#region 显示自己或另一方选择的角色
	private void ShowSinglePlayer()
	{
		this.luaTarget.InvokeLuaMethod ("ShowSinglePlayer");
	}

	/// <summary>
	/// 初始化TAB
	/// </summary>
	private void ShowPlayerList()
	{
		this.luaTarget.InvokeLuaMethod ("ShowPlayerList");
	}

	/// <summary>
	/// 选择对应id的角色
	/// </summary>
	/// <param name="playerid">Playerid.</param>
	public void SelectPlayer(int playerid)
	{
		this.luaTarget.InvokeLuaMethod ("SelectPlayer", playerid);
	}

	/// <summary>
	/// Always sends the 3v3 AI match index, together with the session id, uid and name of the
	/// logged-in user. The success and failure handlers are named as strings on this GameObject.
	/// </summary>
	public void CallThreeSelectPlayer(int playerId, int level)
	{
		HttpModule.instance.ThreeSelectPlayer(UsersDataManager.instance.playUserData.sid, PublicMatchData.Match_Index_3v3_ai, playerId,
			UsersDataManager.instance.playUserData.uid, UsersDataManager.instance.playUserData.userName, level, this.gameObject, "OnSuccessSelectPlayer", "OnFailSelectPlayer");
	}

    /// <summary>
    /// Shared by the HTTP success callback and the nine socket keys; forwarding happens only when
    /// this panel is the current UI behaviour.
    /// </summary>
    public static void OnSuccessSelectPlayer(string text)
    {
        FEUIBehaviour fb = UIContextMgr.getCurFEUIBehaviourObj();
		if (fb is FBGameThreeMatchReady) {
			(fb as FBGameThreeMatchReady).OnSelectPlayer (text);
		}		
    }

    private void OnSelectPlayer(string text)
    {
		this.luaTarget.InvokeLuaMethod ("OnSelectPlayer", text);
    }

	private void OnFailSelectPlayer()
	{
		Debug.Log ("select player fail");
	}

	/// <summary>
	/// A negative id on either side never counts as selected, so the -1 default for
	/// currentSelectPlayerId never matches.
	/// </summary>
	public bool IsCurrentSelectPlayer(int player)
	{
		if (player < 0 || currentSelectPlayerId < 0) 
		{
			return false;
		}

		if (currentSelectPlayerId == player) 
		{
			return true;
		}

		return false;
	}
	#endregion

	#region 英雄选择完成-> 选择皮肤，发送键盘按键映射
	//点击英雄确认后选择皮肤,再确认皮肤
	private void SendGameReadyMsg(int selectSkin = 2)
	{
		this.luaTarget.InvokeLuaMethod ("SendGameReadyMsg", selectSkin);
	}

	private IEnumerator YildWaitSetReady()
	{
		yield return Yielders.Get (0.5f);
	}
	#endregion

	public void OnGameCancel()
	{
	}

	#region 技能
	/// <summary>
	/// 展开技能列表
	/// </summary>
	/// <param name="text">Text.</param>
	public static void OnSuccessPlayerSkills(string text)
	{
		FEUIBehaviour fb = UIContextMgr.getCurFEUIBehaviourObj();
		if (fb is FBGameThreeMatchReady) {
			(fb as FBGameThreeMatchReady).OnPlayerSkills (text);
		}
	}
		
	public void OnPlayerSkills(string text)
	{
		this.luaTarget.InvokeLuaMethod ("OnPlayerSkills", text);
	}

	public static void OnCreateGameRoomSuccess(string text)
	{
		FEUIBehaviour fb = UIContextMgr.getCurFEUIBehaviourObj();
		if (fb is FBGameThreeMatchReady) {
			(fb as FBGameThreeMatchReady).CreateGameRoomSuccess (text);
		}
	}

	/// <summary>
	/// 获取服务器分配的房间之后请求开启游戏
	/// </summary>
	/// <param name="text">Text.</param>
	public void CreateGameRoomSuccess(string text)
	{
		Debug.Log ("CreateGameRoomSuccess text:" + text);

		try
		{
			// Each array entry is checked for a detail object, and each of its keys is optional
			// and applied on its own.
			JsonData match_create_json_data = JsonMapper.ToObject(text);

			for(int m=0; m<match_create_json_data.Count; m++)
			{
				JsonData gameroom_json_data = match_create_json_data[m];
				if (CommonFunc.CheckJsonDataHasKey(gameroom_json_data, "detail"))
				{
					JsonData gameroom_detail_json_data = gameroom_json_data["detail"];

					//服务器分配guid
					if (CommonFunc.CheckJsonDataHasKey(gameroom_detail_json_data, "guid")) 
					{
						string guid = CommonFunc.ParseStringFromJsonData(gameroom_detail_json_data, "guid");
						// The flag is set only when the server guid matches the guid stored for
						// this match room, and it is never set back to false here.
						if (guid == PublicMatchData.Match_Room_Guid && !PublicMatchData.CreateGameRoomSuccess) {
							PublicMatchData.CreateGameRoomSuccess = true;
						}
					}

					if (CommonFunc.CheckJsonDataHasKey(gameroom_detail_json_data, "in_game_protocol")) 
					{
						PublicGameData.InGameProtocol = CommonFunc.ParseStringFromJsonData (gameroom_detail_json_data, "in_game_protocol");
					}

					if (CommonFunc.CheckJsonDataHasKey(gameroom_detail_json_data, "in_game_ip")) 
					{
						string serverIP = CommonFunc.ParseStringFromJsonData(gameroom_detail_json_data, "in_game_ip");
						// The same address is saved under two preference keys for whichever reader
						// needs it.
						PlayerPrefs.SetString("server_ip", serverIP);
						PlayerPrefs.SetString("NewGameServerIP", serverIP);
					}

					if (CommonFunc.CheckJsonDataHasKey(gameroom_detail_json_data, "in_game_port")) 
					{
						// Any parse error here jumps to the catch block, which logs it, so keys
						// that come later in the same entry are not applied.
						int serverPort = CommonFunc.ParseIntFromString(gameroom_detail_json_data, "in_game_port");
						PlayerPrefs.SetInt("NewGameServerPort", serverPort);
					}
				}
			}
		}
		catch(Exception ex)
		{
			Debug.Log("OnSuccessSelectPlayer exception: " + ex.ToString());
		}
	}
	#endregion

	#region 动画相关

	/// <summary>
	/// Lerp(0, dis, deltaTime) works out to dis × deltaTime, so the move takes about one second at
	/// any frame rate. For example, with dis = 100 at 60 fps each frame moves about 1.67 units, and
	/// the loop ends once the total passes 100, which can overshoot by up to one step.
	/// </summary>
	private IEnumerator CountDownMoveDown(Transform t, float dis)
	{
		float c_dis = 0.0f;
		while (true)
		{
			yield return 1;
			float f_m = Mathf.Lerp (0,dis,Time.deltaTime);
			t.localPosition = new Vector3(t.localPosition.x,t.localPosition.y - f_m,t.localPosition.z);
			c_dis += f_m;
			if (c_dis > dis)
				break;
		}
	}

	#endregion

    /// <summary>
    /// Restarts the skill-list exit tween with two callbacks: one restarts the column exit tween
    /// and the other deactivates SkillObj.
    /// </summary>
    public void OnHideSkill()
    {
		CommonFunc.HOTweenRestartById ("MatchReadySkillListOut", null, () => {
			CommonFunc.HOTweenRestartById("MatchReadySkillListColOut");
		}, () => {
			SkillObj.SetActive(false);
		}, this);
    }

	public void UpdatePlayerSkin(int id)
	{
		this.luaTarget.InvokeLuaMethod ("UpdatePlayerSkin", id);
	}

	public void ChangeScorllSkin()
	{

	}

	public void SetSkinSelect()
	{
	}

	/// <summary>
	/// 确认使用皮肤完毕  设置特效
	/// </summary>
	public void OnSetEffectActive()
	{
		this.luaTarget.InvokeLuaMethod ("OnSetEffectActive");
	}

	/// <summary>
	/// 取消使用皮肤  设置特效
	/// </summary>
	public void OnSetEffectDisactive()
	{
		this.luaTarget.InvokeLuaMethod ("OnSetEffectDisactive");
	}

	public void ResetSkinData(int id)
	{
		this.luaTarget.InvokeLuaMethod ("ResetSkinData", id);
	}

	/// <summary>
	/// 点击兑换皮肤碎片
	/// </summary>
	/// <param name="id"></param>
	public void OnClickExchange(int id)
	{
		this.luaTarget.InvokeLuaMethod ("OnClickExchange", id);
	}

	/// <summary>
	/// Finds the logged-in user's seat. Seats 3-5 give team 1, and seats 0-2 give team 0. For
	/// example, seat 4 gives 1. When the user is not in the list the result is also 0.
	/// </summary>
	public int GetTeam()
	{
		for (int i = 0; i < playerLists.Count; i++) 
		{
			if (playerLists [i].user.uid ==  UsersDataManager.instance.playUserData.uid ) 
			{
				if (i > 2)
					return 1;
				return 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// Comparison for List.Sort that puts often-used characters first. Any exception from the
	/// lookup is caught and leaves both flags false, so those two compare as equal (0).
	/// </summary>
	private int SortFun(CharacterData data1,CharacterData data2)
	{
		bool isData1OftenUse = false;
		bool isData2OftenUse = false;
		try
		{
			isData1OftenUse = UsersDataManager.instance.oftenUseList.Contains (data1.characterID);
			isData2OftenUse = UsersDataManager.instance.oftenUseList.Contains (data2.characterID);
		} 
		catch 
		{

		}

		if (isData1OftenUse && !isData2OftenUse)
			return -1;
		else if (!isData1OftenUse && isData2OftenUse)
			return 1;
		else 
			return 0;
	}

	public void OnShowCancelSelect(int uid,int playerID)
	{
		if (MarkHeroComputerOrMe(uid) > 0)
		{
			SelectPlayer(playerID);
		}
	}

	/// <summary>
	/// Returns 1 only when uid is the logged-in user and that user sits in seat 0 or seat 3, the
	/// first seat of each side. Every other case returns 0, including the not-found index of -1.
	/// </summary>
	public int MarkHeroComputerOrMe(int uid)
	{
		int index = -1;
		for (int i = 0; i < playerLists.Count; i++) 
		{
			if (playerLists [i].user.uid == uid && playerLists [i].user.uid == UsersDataManager.instance.playUserData.uid) 
			{
				index = i;
				break;
			}
		}
		int ret = 0;
		if (index == 0 || index == 3)
		{
			ret = 1;
		}
		return ret;
	}

	/// <summary>
	/// The callback runs as soon as the request call returns, without waiting for any server
	/// response.
	/// </summary>
	private void SetMainControl(int player, int skin, string otherParams, System.Action callBack = null)
	{
		HttpModule.instance.ThreeSelectMasterPlayer (player, skin, otherParams);
		if (callBack != null) {
			callBack ();
		}
	}

	/// <summary>
	/// Clears the selection state each time the panel is disabled, so a re-enabled panel starts
	/// with nothing selected.
	/// </summary>
	void OnDisable()
	{
		setMainControl = false;
		currentSelectPlayerId = -1;
		if(selectedPlayerIdDic!=null)
			selectedPlayerIdDic.Clear ();
		tempPlayerList.Clear ();
	}

	/// <summary>
	/// Resets the static skinID and the instance reference along with the per-panel state, and
	/// calls Reset on every ready-count image, skipping null entries.
	/// </summary>
	public override void OnDestroy ()
	{
		base.OnDestroy ();

		if (LobbyShowDataDic != null) 
			LobbyShowDataDic.Clear ();

		skinID = -1;
		CurrentCharID = 0;
		CharacterID = 0;
		side = 1;
		currentSelectPlayerId = -1;
		setMainControl = false;

		if(GameNums != null)
		{
			for (int i = 0; i < GameNums.Length; i++) 
			{
				if (GameNums [i] != null) 
				{
					GameNums [i].Reset ();
				}
			}
		}

		if(selectedPlayerIdDic!=null)
			selectedPlayerIdDic.Clear ();

		FBGameThreeMatchReady.instance = null;
	}


	/// <summary>
	/// Cleared on disable and destroy.
	/// </summary>
	private Dictionary<int ,int> selectedPlayerIdDic = new Dictionary<int, int>();
	/// <summary>
	/// Hands the Lua table unchanged to the script's OnSetMarkedPlayer.
	/// </summary>
	public void SetMarkPlayer(LuaInterface.LuaTable table)
	{
		this.luaTarget.InvokeLuaMethod ("OnSetMarkedPlayer",table);
	}
}
