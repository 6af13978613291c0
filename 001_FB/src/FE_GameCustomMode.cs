/*
 * Runs the custom-mode team room: match slots where team 1 takes slots 0 to 2 and team 2 the rest,
 * a side list of friends or club members with their online state, and a position-exchange prompt
 * with a 15-second countdown. Open and Reopen go through ShowPanel, which starts a 3-second status
 * poll for the selected tab, loads friends and fills the slots from server team data or from a
 * local team holding only the player. Socket replies reach static handlers that forward to
 * whichever panel UIContextMgr reports as current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class FE_GameCustomMode : FEUIBehaviour {

	public static FE_GameCustomMode instance;

	public GridLayoutGroup uiGrid;
	public CustomModeFriendSlot friendSlot;

	public TabData[] tabDatas;
	public CustomModeMatchSlot[] matchSlots;

	public Button addBtn1, addBtn2;

	public static int myPostion;
	public static int team;

	public CustomAddAIInfo addAIInfo;

	public GameObject changePositonObj;
	public Text exchangeText;
	public Text exchangeTimeTips;

	public Text onlinePeopleText;

	public GameObject startGameObj;

	private FriendData myUserData;
	/// <summary>
	/// 0 is the friends tab and 1 the club tab; it decides which status request the poll sends.
	/// </summary>
	private int tabIndex;
	private bool isUpdateFriendList;
	private bool isUpdateClubList;

	/// <summary>
	/// The player's slot when there is no server team; ShowPanel places the player at 0, matching
	/// its starting value.
	/// </summary>
	public int currentPos;

	/// <summary>
	/// -1 means no exchange is pending; otherwise the slot index of the exchange this client asked
	/// for or was asked to accept.
	/// </summary>
	public int invitePos = -1;
	public Dictionary<int, FriendData> userDataDictionary = new Dictionary<int, FriendData>();
	/// <summary>
	/// Set of member uids (the value is always 1), rebuilt by UpdateTeamMembers; it counts members
	/// and flags list entries already on the team.
	/// </summary>
	private Dictionary<int, int> teamMembersDic = new Dictionary<int, int>();
	/// <summary>
	/// Static, so shared by every instance: uid to status from the latest friend status reply,
	/// cleared and refilled on each reply.
	/// </summary>
	public static Dictionary<int, int> friendStatusDictionary = new Dictionary<int, int>();
	public static Dictionary<int, FriendData> clubFriendDictionary = new Dictionary<int, FriendData>();

	void Awake() {
		instance = this;

		// The handlers are static, so each reply reaches the panel through UIContextMgr rather
		// than through this instance.
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GetFriendOnlineStatus, null, OnSuccessGetStatus);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GetGuildMemberStatus, null, OnSuccessGetGuildMemberStatus);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.ExchangeApply, null, OnSuccessExchangeApply, null, null, false);
		CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.CancelExchangePos, null, OnSuccessCancelExchangePos, null, null, false);
	}
	public override void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}

	public override void Open()
	{
		base.Open();
		ShowPanel();
	}

	public override void Reopen()
	{
		base.Reopen();
		ShowPanel();
	}

	public override void Close()
	{
		base.Close();
		// StopCoroutine by name only stops coroutines started by name, which is why ShowPanel
		// starts the poll with the string overload.
		StopCoroutine("OnUpdateFriendList");
	}

	void OnEnable() {

	}

	private void ShowPanel()
	{
		StartCoroutine("OnUpdateFriendList");
		// The template slot stays hidden; the list methods clone it to grow the grid.
		friendSlot.gameObject.SetActive(false);
		// With no cached friends the list is fetched first and OnSuccessGetFriend opens the
		// friends tab; otherwise the tab opens at once, so an empty friend list is fetched on
		// every open.
		if (UsersDataManager.instance.friendList.Count == 0) GetFriendData();
		else ClickTanb1();

		if(PublicGameData.teamId != 0)
		{
			HttpModule.instance.GetRankGameTeamInfo(PublicGameData.teamId);
		}
		else
		{
			List<FriendData> glist = new List<FriendData>();
			FriendData mydata = new FriendData();
			mydata.uid = UsersDataManager.instance.playUserData.uid;
			mydata.iconid = UsersDataManager.instance.headID;
			mydata.name = UsersDataManager.instance.playUserData.userName;
			mydata.pos = 0;
			mydata.master = 1;

			glist.Add(mydata);
			UpdateTeamMembers(glist);
		}
	}

	private IEnumerator OnUpdateFriendList() {
		while (true) {
			// The wait comes first, so polling starts 3 seconds in; the tab clicks make the
			// immediate request. The loop ends only when the coroutine is stopped.
			yield return new WaitForSeconds(3f);
			if (tabIndex == 0) GetFriendOnlineStatus();
			else if (tabIndex == 1) GetGuildMemberOnlineStatus();
		}
	}

	/// <summary>
	/// ismaster takes its value from the last entry whose master is 1, and the start button is only
	/// changed for the master, needing 6 distinct uids. Each slot j gets the first entry whose pos
	/// is j, or null to clear it: for the local team built in ShowPanel, slot 0 gets the player,
	/// the rest are cleared, and the button stays hidden because the count is 1.
	/// </summary>
	public void UpdateTeamMembers(List<FriendData> _teamList)
	{
		bool ismaster = false;
		int tsize = _teamList.Count;
		teamMembersDic.Clear();

		for (int i = 0; i < tsize; i++) {
			if (_teamList[i].master == 1) {
				ismaster = _teamList[i].uid == UsersDataManager.instance.playUserData.uid;
			}

			if (!teamMembersDic.ContainsKey(_teamList[i].uid)) {
				teamMembersDic.Add(_teamList[i].uid, 1);
			}
		}

		if (ismaster) {
			startGameObj.SetActive(teamMembersDic.Count == 6);
		}

		for (int j=0; j<matchSlots.Length; j++) {
			FriendData fdata = null;
			for (int k=0; k<tsize; k++) {
				if (_teamList[k].pos == j) {
					fdata = _teamList[k];
					break;
				}
			}
			matchSlots[j].SetData(fdata, ismaster);
		}
	}

	private void SetMyUserData() {
	}

	private void GetFriendData() {
		HttpModule.instance.GetFriendList(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetFriend);
	}

	public void OnSuccessGetFriend(string text)
	{
		// Unity's overloaded == is true for a destroyed component, so a reply arriving after the
		// panel is gone is dropped.
		if (this == null) {
			return;
		}

		Debug.Log("!!!!!!!!!!!!!  OnSuccessGetFriend " + text);
		UsersDataManager.instance.ParseFriendList(text);
		ClickTanb1();
	}
	
	private void GetFriendOnlineStatus()
	{
		HttpModule.instance.GetFriendOnlineStatus();
	}

	private void GetGuildMemberOnlineStatus()
	{
		HttpModule.instance.GetGuildMemberOnlineStatus(gameObject, "OnSuccessGetGuildMemberStatus");
	}

	public static void OnSuccessGetStatus(string text)
	{
		FEUIBehaviour feuibehaviour = UIContextMgr.getCurFEUIBehaviourObj();
		if(feuibehaviour is FE_GameCustomMode)
			((FE_GameCustomMode)feuibehaviour).OnGetStatus(text);
	}

	public void OnGetStatus(string text)
	{
		Debug.Log("OnGetStatus text:"+text);

		// Cleared first so friends missing from this reply drop out of the list.
		friendStatusDictionary.Clear();
		
		// Expects an array of objects; only those with detail.friend_status contribute, each entry
		// giving a uid and a status. A missing field becomes 0, and a uid already seen keeps its
		// first status.
		JsonData jsondata = JsonMapper.ToObject(text);
		for (int i=0; i < jsondata.Count; i++)
		{
			JsonData guilddata = jsondata[i];
			if (CommonFunc.CheckJsonDataHasKey(guilddata, "detail"))
			{
				JsonData detailJson = guilddata["detail"];
				if (CommonFunc.CheckJsonDataHasKey(detailJson, "friend_status"))
				{
					JsonData arrayJson = detailJson["friend_status"];
					for (int j=0; j < arrayJson.Count; j++)
					{
						JsonData itemdata = arrayJson[j];
						
						int uid = 0;
						int status = 0;
						
						if (CommonFunc.CheckJsonDataHasKey(itemdata, "uid"))
						{
							uid = CommonFunc.ParseIntFromString(itemdata, "uid");
						}
						if (CommonFunc.CheckJsonDataHasKey(itemdata, "status"))
						{
							status = CommonFunc.ParseIntFromString(itemdata, "status");
						}
						
						if (!friendStatusDictionary.ContainsKey(uid))
						{
							friendStatusDictionary.Add(uid, status);
						}
					}
				}
			}
		}

		UpdateFriendList();
	}

	public static void OnSuccessGetGuildMemberStatus(string text)
	{
		FEUIBehaviour feuibehaviour = UIContextMgr.getCurFEUIBehaviourObj();
		if(feuibehaviour is FE_GameCustomMode)
			((FE_GameCustomMode)feuibehaviour).OnGetGuildMemberStatus(text);
	}

	private void OnGetGuildMemberStatus(string text)
	{
		Debug.Log("OnGetGuildMemberStatus text:"+text);
		
		int onlineNum = 0;
		clubFriendDictionary.Clear();

		FriendData fdata = null;
		// Token by token: an object start begins a new FriendData, a known property sets its
		// field, and an object end stores it by uid, first one winning. The first ArrayEnd token
		// stops the read, so a flat array of flat objects is expected.
		JsonReader reader = new JsonReader(text);
		while(reader.Read())
		{
			if ("ArrayEnd" == reader.Token.ToString())
				break;
			
			if ("ObjectStart" == reader.Token.ToString())
			{
				fdata = new FriendData();
			}
			else if ("ObjectEnd" == reader.Token.ToString())
			{
				if (!clubFriendDictionary.ContainsKey(fdata.uid))
				{
					clubFriendDictionary.Add(fdata.uid, fdata);
				}
				if (fdata.status > 0)
				{
					onlineNum++;
				}
			}
			else if ("PropertyName" == reader.Token.ToString())
			{  
				if (JsonUtil.IsPropertyName(reader, "uid"))
				{
					fdata.uid = JsonUtil.GetValueInt(reader);
				}
				else if (JsonUtil.IsPropertyName(reader, "level"))
				{
					fdata.level = JsonUtil.GetValueInt(reader);
				}
				else if (JsonUtil.IsPropertyName(reader, "iconid"))
				{
					fdata.iconid = JsonUtil.GetValueInt(reader);
				}
				else if (JsonUtil.IsPropertyName(reader, "name"))
				{
					fdata.name = JsonUtil.GetValue(reader);
				}
				else if (JsonUtil.IsPropertyName(reader, "rank_stage"))
				{
					fdata.rank_stage = JsonUtil.GetValueInt(reader);
				}
				else if (JsonUtil.IsPropertyName(reader, "status"))
				{
					fdata.status = JsonUtil.GetValueInt(reader);
				}
			}
		}
		
		UpdateClubFriendList();
	}
	
	/// <summary>
	/// The first visit to the friends tab requests status and resets the grid, and the list is
	/// drawn when the reply arrives; later visits redraw at once from friendStatusDictionary.
	/// </summary>
	public void ClickTanb1()
	{
		tabIndex = 0;
		SetTab(tabIndex);
		if (!isUpdateFriendList) {
			isUpdateFriendList = true;
			GetFriendOnlineStatus();
			UpdateGridPosition();
		}else {
			UpdateFriendList();
		}
	}
	
	public void ClickTanb2()
	{
		tabIndex = 1;
		SetTab(tabIndex);
		if (!isUpdateClubList) {
			isUpdateClubList = true;
			GetGuildMemberOnlineStatus();
			UpdateGridPosition();
		}else {
			UpdateClubFriendList();
		}
	}

	private void SetTab(int index) {
		for (int i=0; i < tabDatas.Length; i++) {
			bool selected = index == i ? true : false;
			if (tabDatas[i].CheckMark != null) {
				tabDatas[i].CheckMark.SetActive(selected);
			}
			if (tabDatas[i].BackGround != null) {
				tabDatas[i].BackGround.SetActive(!selected);
			}
			for (int j=0; j < tabDatas[i].Contents.Length; j++) {
				if (tabDatas[i].Contents[j] != null) {
					tabDatas[i].Contents[j].SetActive(selected);
				}
			}
		}
	}

	/// <summary>
	/// Grows the pool by cloning the template when there are more status entries than slots,
	/// otherwise hides the surplus, then fills slots in dictionary order. Only uids found in
	/// UsersDataManager.friendList are shown, with the new status written into that shared
	/// FriendData.
	/// </summary>
	private void UpdateFriendList() {

		int slotCount = uiGrid.GetComponentsInChildren<CustomModeFriendSlot>(true).Length;
		int friendCount = friendStatusDictionary.Count;
		int userCount = UsersDataManager.instance.friendList.Count;

		if (slotCount < friendCount) {
			int count = friendCount - slotCount;
			for (int i = 0; i < count; i++) {
				GameObject obj = Instantiate(friendSlot.gameObject) as GameObject;
				
				obj.transform.SetParent(uiGrid.transform);
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
			}
		}else {
			CustomModeFriendSlot[] slots = uiGrid.GetComponentsInChildren<CustomModeFriendSlot>(true);
			for (int j = friendCount; j < slotCount; j++) {
				slots[j].gameObject.SetActive(false);
			}
		}

		// Fetched again because clones may have been added; new clones come last since SetParent
		// appends them.
		CustomModeFriendSlot[] slotArr = uiGrid.GetComponentsInChildren<CustomModeFriendSlot>(true);
		int onlineNum = 0;
		int k = 0;
		foreach (int key in friendStatusDictionary.Keys)
		{
			FriendData fdata = null;
			for (int i = 0; i < userCount; i++)
			{
				if (UsersDataManager.instance.friendList[i].uid == key)
				{
					fdata = UsersDataManager.instance.friendList[i];
					break;
				}
			}

			if (fdata != null)
			{
				fdata.status = friendStatusDictionary[key];
				if (fdata.status > 0)
				{
					onlineNum ++;
				}
				
				slotArr[k].gameObject.SetActive(true);
				slotArr[k].SetData(fdata, teamMembersDic.ContainsKey(fdata.uid));
				k++;
			}
		}

		for (int j = k; j < slotArr.Length; j++) {
			slotArr[j].gameObject.SetActive(false);
		}
		// Height fits the k shown rows: with k = 3, a cell height of 100 and spacing of 10 it is
		// 300 + 20 = 320.
		uiGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(0, k * uiGrid.cellSize.y + (k - 1) * uiGrid.spacing.y);

		// The total counts every status entry, matched or not: 5 entries with 4 matched friends, 2
		// of them online, reads 2/5.
		onlinePeopleText.text = onlineNum + "/" + friendCount;
	}

	/// <summary>
	/// Scrolls back to the top and sizes the grid from its child count, hidden children included.
	/// </summary>
	private void UpdateGridPosition() {
		uiGrid.transform.localPosition = Vector3.zero;
		int childCount = uiGrid.transform.childCount;
		uiGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(0,childCount * uiGrid.cellSize.y + (childCount - 1)*uiGrid.spacing.y);
	}

	/// <summary>
	/// Same pooling as UpdateFriendList, but every club entry is shown, so the row count equals the
	/// entry count, and the grid scrolls back to the top on each refresh.
	/// </summary>
	private void UpdateClubFriendList() {

		int slotCount = uiGrid.GetComponentsInChildren<CustomModeFriendSlot>(true).Length;
		int friendCount = clubFriendDictionary.Count;

		if (slotCount < friendCount) {
			int count = friendCount - slotCount;
			for (int i = 0; i < count; i++) {
				GameObject obj = Instantiate(friendSlot.gameObject) as GameObject;
				
				obj.transform.SetParent(uiGrid.transform);
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
			}
		}else {
			CustomModeFriendSlot[] slots = uiGrid.GetComponentsInChildren<CustomModeFriendSlot>(true);
			for (int j = friendCount; j < slotCount; j++) {
				slots[j].gameObject.SetActive(false);
			}
		}
		
		CustomModeFriendSlot[] slotArr = uiGrid.GetComponentsInChildren<CustomModeFriendSlot>(true);
		int k = 0;
		int onlineNum = 0;
		foreach (int key in clubFriendDictionary.Keys)
		{
			FriendData fdata = clubFriendDictionary[key];
			
			if (fdata.status > 0)
			{
				onlineNum++;
			}

			slotArr[k].gameObject.SetActive(true);
			slotArr[k].SetData(fdata, teamMembersDic.ContainsKey(fdata.uid));
			k++;
		}

		uiGrid.transform.localPosition = Vector3.zero;
		uiGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(0, friendCount * uiGrid.cellSize.y + (friendCount - 1) * uiGrid.spacing.y);

		onlinePeopleText.text = onlineNum + "/" + friendCount;
	}
	
	/// <summary>
	/// Without a server team the move is local: with currentPos 0 and a target at index 4, slot 0
	/// is emptied, slot 4 gets the player's data and currentPos becomes 4. With a team the server
	/// is asked instead. Any pending exchange is then withdrawn.
	/// </summary>
	public void ChangeToNoUserPosition(CustomModeMatchSlot slot)
	{
		if(PublicGameData.teamId == 0)
		{
			FriendData lastuser = SetMyLastPostionData(currentPos);
			currentPos = slot.index;
			slot.SetData(lastuser);
		}
		else
		{
			HttpModule.instance.ChangeTeamPos(PublicGameData.teamId, slot.index, gameObject, string.Empty);
		}

		if(invitePos >= 0)
		{
			OnClickRefuseExchange();
		}
	}

	public void ChangeToHasUserPosition(CustomModeMatchSlot slot)
	{
		if (invitePos >= 0)
		{
			return;
		}

		// Set before the request so further clicks are ignored until ResetInvitePos runs.
		invitePos = slot.index;

		HttpModule.instance.ExchangeTeamPosApply(PublicGameData.teamId, slot.index, gameObject, string.Empty);
	}

	/// <summary>
	/// Takes the data out of the slot at index and empties that slot; an index outside the slots
	/// returns null and changes nothing.
	/// </summary>
	public FriendData SetMyLastPostionData(int index)
	{
		FriendData fdata = null;
		for(int i = 0; i < matchSlots.Length; i++)
		{
			if(i == index)
			{
				fdata = matchSlots[i].GetData ();
				matchSlots[i].SetData(null);
				break;
			}
		}

		return fdata;
	}

	public void AddAIForTeam1()
	{
		addAIInfo.ShowAddInfo(1);
	}

	public void AddAIForTeam2()
	{
		addAIInfo.ShowAddInfo(2);
	}

	/// <summary>
	/// Team 1 is slots 0 to 2 and team 2 is slots 3 onward; the team's add button is disabled once
	/// 3 of its slots are filled. Team 1 with slots 0 and 2 filled counts 2, so the button stays
	/// enabled.
	/// </summary>
	public void CheckTeamByIndex(int index)
	{
		int len = 3;
		int addAiNum = 0;
		if (index == 1)
		{
			for (int i = 0; i < len; i++)
			{
				CustomModeMatchSlot matchSlot = instance.matchSlots[i];
				FriendData fdata = matchSlot.GetData();
				if (fdata != null)
				{
					addAiNum ++;
				}
			}

			if (addAiNum >= 3)
			{
				addBtn1.interactable = false;
			}
			else
			{
				addBtn1.interactable = true;
			}
		}
		else if (index == 2)
		{
			for (int i = len; i < instance.matchSlots.Length; i++)
			{
				CustomModeMatchSlot matchSlot = instance.matchSlots[i];
				FriendData fdata = matchSlot.GetData();
				if (fdata != null)
				{
					addAiNum ++;
				}
			}

			if (addAiNum >= 3)
			{
				addBtn2.interactable = false;
			}
			else
			{
				addBtn2.interactable = true;
			}
		}
	}

	public void KickOutUser(CustomModeMatchSlot slot)
	{
		HttpModule.instance.KickOutTeamMember(PublicGameData.teamId, slot.index, gameObject, string.Empty);
	}

	/// <summary>
	/// The exit request reads teamId before ExistCustomMode sets it to 0.
	/// </summary>
	public void OnReturnMain()
	{
		if(PublicGameData.teamId != 0)
		{
			HttpModule.instance.ExitRankTeam(PublicGameData.teamId, 1, gameObject, string.Empty);
		}

		ExistCustomMode();
	}

	public void ExistCustomMode()
	{
		if(PublicGameData.teamId != 0)
		{
			PublicGameData.teamId = 0;
		}

		CHChatSocket.instance.SetTeamChannel();
	}

	//接受好友的回绝
	public void FriendRefuseInvite(int fuid)
	{
		// Scans every grid child, hidden ones included, and marks the first slot whose data has
		// this uid as refused.
		Debug.Log("Custom FriendRefuseInvite enter");
		for (int i=0; i < uiGrid.transform.childCount; i++)
		{
			GameObject obj = uiGrid.transform.GetChild(i).gameObject;
			FriendData fdata = obj.GetComponent<CustomModeFriendSlot>().GetData();
			if (fdata.uid == fuid)
			{
				obj.GetComponent<CustomModeFriendSlot>().SetRefuse();
				break;
			}
		}
	}

	public void ResetInvitePos()
	{
		invitePos = -1;
	}
	
	public static void OnSuccessExchangeApply(string text)
	{
		FEUIBehaviour feuibehaviour = UIContextMgr.getCurFEUIBehaviourObj();
		if(feuibehaviour is FE_GameCustomMode)
			((FE_GameCustomMode)feuibehaviour).OnExchangeApply(text);
	}

	public void OnExchangeApply(string text)
	{
		Debug.Log("OnExchangeApply text:"+text);

		//如果在倒数过程中 || 房间消失 不产生作用
		if (changePositonObj.activeSelf
		    || PublicGameData.teamId == 0)
		{
			return;
		}

		string name = string.Empty;
		// Cleared before parsing so a reply without pos leaves -1 and shows no prompt; a pos that
		// is read replaces any request this client had sent.
		ResetInvitePos();

		JsonReader reader = new JsonReader(text);
		while(reader.Read())
		{
			if ("ArrayEnd" == reader.Token.ToString())
				break;

			if ("PropertyName" == reader.Token.ToString())
			{  
				if (JsonUtil.IsPropertyName(reader, "name"))
				{
					name = JsonUtil.GetValue(reader);
				}
				else if (JsonUtil.IsPropertyName(reader, "pos"))
				{
					invitePos = JsonUtil.GetValueInt(reader);
				}
			}
		}

		if (invitePos >= 0)
		{
			changePositonObj.SetActive(true);
			exchangeText.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("PRIVATE_GAME_EXCHANGE_POS"), 
			                                  string.Format("<color=#ffff00>{0}</color>", name));
			StartCoroutine("OnTimeUpdate");
		}
	}

	public void OnClickAgreeExchange()
	{
		StopCoroutine("OnTimeUpdate");
		changePositonObj.SetActive(false);
		//进行交换 效果先到先得
		HttpModule.instance.ChangeTeamPos(PublicGameData.teamId, invitePos, gameObject, string.Empty);
		// Cleared only after ChangeTeamPos has read invitePos.
		ResetInvitePos();
	}

	public void OnClickRefuseExchange()
	{
		StopCoroutine("OnTimeUpdate");
		if(changePositonObj.activeSelf)
		{
			changePositonObj.SetActive(false);
		}


		// A server cancel is sent only while an exchange is pending, followed by the same local
		// cleanup as a finished exchange.
		if(invitePos >= 0)
		{
			HttpModule.instance.CancelChangeTeamPos(PublicGameData.teamId, invitePos, gameObject, string.Empty);
			OnSuccessExchangePos();
		}
	}

	/// <summary>
	/// Shows the time left as zero-padded mm:ss, from 00:15 down to 00:01, one step per second; at
	/// 0 the prompt closes and invitePos is reset without any server request.
	/// </summary>
	IEnumerator OnTimeUpdate()
	{
		int totalSeconds = 15;
		while(totalSeconds > 0)
		{
			string minute = (totalSeconds/60).ToString();
			string second = (totalSeconds%60).ToString();

			minute = minute.Length == 1 ? "0"+minute : minute;
			second = second.Length == 1 ? "0"+second : second;
			exchangeTimeTips.text = minute + ":" + second;

			yield return new WaitForSeconds(1f);

			totalSeconds--;

			if (totalSeconds == 0)
			{
				changePositonObj.SetActive(false);
				ResetInvitePos();
				StopCoroutine("OnTimeUpdate");
			}
		}
	}

	public static void OnSuccessCancelExchangePos(string text)
	{
		FEUIBehaviour feuibehaviour = UIContextMgr.getCurFEUIBehaviourObj();
		if(feuibehaviour is FE_GameCustomMode)
			((FE_GameCustomMode)feuibehaviour).OnCancelExchangePos(text);
	}

	public void OnCancelExchangePos(string exchangePos)
	{
		Debug.Log("OnCancelExchangePos text:"+exchangePos);

		if (changePositonObj.activeSelf)
		{
			StopCoroutine("OnTimeUpdate");
			changePositonObj.SetActive(false);
		}
		else//主要是被邀请者拒绝邀请之后的处理
		{
			if(FEGameMainUIStart.Instance != null)
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("refuse_pos_exchange"), 0.5f);
		}

		ResetInvitePos();

		for(int i=0; i < matchSlots.Length; i++)
		{
			FriendData fdata = matchSlots[i].GetData();
			if(fdata != null)
			{
				matchSlots[i].CancelTimeMask();
			}
		}
	}

	/// <summary>
	/// Closes the prompt if open, clears invitePos and removes the time mask from every occupied
	/// slot.
	/// </summary>
	public void OnSuccessExchangePos()
	{
		if (changePositonObj.activeSelf)
		{
			StopCoroutine("OnTimeUpdate");
			changePositonObj.SetActive(false);
		}

		ResetInvitePos();

		for(int i=0; i < matchSlots.Length; i++)
		{
			FriendData fdata = matchSlots[i].GetData();
			if(fdata != null)
			{
				matchSlots[i].CancelTimeMask();
			}
		}
	}

	public void OnClickStartGame()
	{
		Debug.Log("click start game");
		HttpModule.instance.StartRoomMatch(PublicGameData.teamId, gameObject, string.Empty);
	}

	public void OnSwitchSelfDefining() {
	}
}
