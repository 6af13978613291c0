/*
 * Shows a popup card for another player picked from a ranking list, and sends friend requests or
 * 3v3 team invites to that player. GetuserData stores the player's TeamUserData, fills the texts
 * and button states through UpdateUI, then activates the card. Every later handler reads that
 * stored record, so GetuserData must run first. Online state, the shared matching flag and the
 * friend list held by UsersDataManager decide which buttons are greyed. When there is no local
 * friend list, a server fetch runs and its callback updates the add-friend button. Both invite
 * handlers set shared match flags, open the team ready screen and close RankPanel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary> 查看别人的信息（在排行榜里） </summary>
public class RankUserInfo : MonoBehaviour
{
	public Text txt_Name;
	public Text txt_Rank;    //排位段位
	public Text txt_State;   //在线状态
	public Text txt_Club;    //所属战队
	public Text txt_Identity; //身份
	public Button btn_addFriend; //加此人为好友
	public Button btn_checkInfo; //查看此人信息
	public Button btn_3v3PIPEI; //邀请组队匹配
	public Button btn_3v3PAIWEI; //邀请组队排位
	public Button btn_Shield;    //屏蔽此人
	public Button btn_CrimeReport;   //聊天内容违规，举报
	/// <summary>
	/// Set only by GetuserData; UpdateUI and every click handler dereference it, so they assume a
	/// card has been shown first.
	/// </summary>
	TeamUserData userData;

	public void GetuserData(TeamUserData data)
	{
		userData = data;

		UpdateUI();

		gameObject.SetActive(true);
	}

	void UpdateUI()
	{
		txt_Name.text = userData.name;

		if (IsOnline())
		{
			txt_State.text = LocalizationManager.GetTranslation("fe_gameLadder_TemaMatch_OnlineState");
		}
		else
		{
			txt_State.text = LocalizationManager.GetTranslation("fe_gameLadder_TemaMatch_OfflineState");
		}
		txt_Club.text = LocalizationManager.GetTranslation("FBGAMECHAT12") + userData.guildName;
		// Starts with the "USERINFO10" text after the rank prefix and replaces it with the
		// division name only when rankStage is nonzero, so a stage of 0 never reaches
		// GetDivisionDataByStage.
		txt_Rank.text = LocalizationManager.GetTranslation("FBGAMECHAT13") + LocalizationManager.GetTranslation("USERINFO10");
		if (userData.rankStage != 0)
		{
			DivisionData ddata = DivisionDataManager.instance.GetDivisionDataByStage(userData.rankStage);
			txt_Rank.text = LocalizationManager.GetTranslation("FBGAMECHAT13") + ddata.name;
		}
		txt_Identity.text = LocalizationManager.GetTranslation("FBGAMECHAT14") + userData.oftenUsePosition;

		HasFriend();
		// Ranked invites stay active only when the ladder check passes, the player counts as
		// online and no match search is running; if any of the three fails, the button is greyed.
		HasPaiwei(DivisionDataManager.instance.CheckLadderTournament() && IsOnline() && !PublicDataManager.IsGameMatching);
		HasOnLine(IsOnline() && !PublicDataManager.IsGameMatching);
	}

	/// <summary>
	/// Strict less-than: with a threshold of 60, a pre_online_seconds of 59 counts as online and 60
	/// does not.
	/// </summary>
	bool IsOnline()
	{
		return userData.pre_online_seconds < PublicGameData.onlineSeconde;
	}


	public void OnClickAddFriend()
	{
		// Requests to yourself and to players already in the friend list end silently; null
		// entries in the list are skipped rather than compared.
		if (userData.uid == UsersDataManager.instance.playUserData.uid)
		{
			return;
		}
		for (int i = 0; i < UsersDataManager.instance.friendList.Count; i++)
		{
			if (UsersDataManager.instance.friendList[i] != null)
			{
				if (UsersDataManager.instance.friendList[i].uid == userData.uid)
				{
					return;
				}
			}
		}
		// The request parameter is appended as a query fragment, for example uid 1234 gives
		// "&fuid=1234".
		string parStr = "&fuid=";
		parStr += userData.uid;
		HttpModule.instance.ApplyFriend(UsersDataManager.instance.playUserData.sid, parStr, null, OnSuccessApplyFriend, null);
	}

	void OnSuccessApplyFriend(string text)
	{
		FEPOPWindowUI.instance.ShowOk(LocalizationManager.GetTranslation("ADDFRIEND1"), gameObject);
	}

	public void OnClickCheckInfo()
	{
		FEPOPWINMgr.ShowPOPWin(new MyUserInfoContext(userData));
	}

	public void OnClickCloseInfo()
	{
	}


	public void OnClick3V3PIPEI()        //3V3组队匹配
	{
		int roomId = PublicGameData.teamId;
		int fuid = userData.uid;

		// Checks run in order: self, then online state, then 3v3 eligibility, and each stops
		// before any shared state is changed.
		if (userData.uid == UsersDataManager.instance.playUserData.uid)
		{
			return;
		}

		if (!IsOnline())
		{
			FEPOPWindowUI.instance.ShowOk("对方暂时不在线", null);
			return;
		}

		if (!UsersDataManager.instance.CanPlayPvp3v3Game())
		{
			string str = string.Format(LocalizationManager.GetTranslation("CreditTip"), LocalizationManager.GetTranslation("CreditTip2"));
			FEPOPWindowUI.instance.ShowOk(str, null);
			return;
		}

		PublicMatchData.InviteStranger = true;
		PublicMatchData.TeamMode = PublicMatchData.TeamMatchMode.Multi_3v3;
		UIContextMgr.Push(new FE_GameTeamReadyContext());
		// The flag must be set before the call because the third argument is read from it; false
		// here yields 2, while the ranked handler sets true and yields 0.
		PublicGameData.IsRankTeamMatch = false;
		HttpModule.instance.MatchInviteFriend(fuid, roomId, PublicGameData.IsRankTeamMatch ? 0 : 2);

		if (RankPanel.instance != null)
		{
			RankPanel.instance.OnClose();
		}
	}

	public void OnClick3V3PAIWEI()       //3V3组队排位
	{
		// This handler checks the target's level and the local player's rank eligibility before
		// the self check, so clicking your own card can still show either message.
		if (userData.level < DivisionDataManager.open_grade)          //等级低于设置的等级
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect("该玩家未解锁排位赛");
			return;
		}

		if (!UsersDataManager.instance.CanPlayRankGame())
		{
			string str = string.Format(LocalizationManager.GetTranslation("CreditTip"), LocalizationManager.GetTranslation("CreditTip4"));
			FEPOPWindowUI.instance.ShowOk(str, null);
			return;
		}



		int roomId = PublicGameData.teamId;
		int fuid = userData.uid;

		if (userData.uid == UsersDataManager.instance.playUserData.uid)
		{
			return;
		}

		PublicMatchData.InviteStranger = true;
		PublicMatchData.TeamMode = PublicMatchData.TeamMatchMode.Multi_3v3;

		// OpenGameTeamReadyAfter is passed as the Push callback and repeats the level test after
		// the ready screen opens.
		UIContextMgr.Push(new FE_GameTeamReadyContext(), null, OpenGameTeamReadyAfter);

		PublicGameData.IsRankTeamMatch = true;
		HttpModule.instance.MatchInviteFriend(fuid, roomId, PublicGameData.IsRankTeamMatch ? 0 : 2);

		if (RankPanel.instance != null)
		{
			RankPanel.instance.OnClose();
		}
	}

	void OpenGameTeamReadyAfter()
	{
		if (userData.level < DivisionDataManager.open_grade)          //等级低于设置的等级
		{
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect("该玩家未解锁排位赛");
			return;
		}
	}

	public void OnClickShield()          //屏蔽此人
	{

	}

	public void OnClickCrimeReport()     //聊天内容违规，举报
	{

	}


	public void SetInActive()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 刷新在线状态
	/// </summary>
	public void HasOnLine(bool isOnline)
	{
		CommonFunc.SetGrey(btn_3v3PIPEI.transform, !isOnline);
	}

	/// <summary>
	/// 刷新是否已经添加该好友
	/// </summary>
	public void HasFriend()
	{
		// An empty list is treated as not yet loaded: the add button is hidden until
		// GetFriendListAfter decides from the fetched list.
		if (UsersDataManager.instance.friendList.Count <= 0)
		{
			btn_addFriend.gameObject.SetActive(false);

			GetFriendList();
			return;
		}

		btn_addFriend.gameObject.SetActive(true);

		FriendData friendData = UsersDataManager.instance.friendList.Find(x => x.uid == userData.uid);

		// With a loaded list, an existing friend keeps the add button visible but greyed, whereas
		// GetFriendListAfter hides it outright for a friend.
		if (friendData != null)
		{
			CommonFunc.SetGrey(btn_addFriend.transform, true);
		}
		else
		{
			CommonFunc.SetGrey(btn_addFriend.transform, false);
		}
	}

	//获取好友列表（没有本地数据的时候请求）
	public void GetFriendList()
	{
		// OnSuccessGetFriendList fills UsersDataManager's list, and GetFriendListAfter then
		// refreshes the button from it.
		HttpModule.instance.GetFriendList(UsersDataManager.instance.playUserData.sid, null, OnSuccessGetFriendList, GetFriendListAfter);
	}

	void OnSuccessGetFriendList(string text)
	{
		UsersDataManager.instance.ParseFriendList(text);
	}

	void GetFriendListAfter()
	{
		FriendData friendData = UsersDataManager.instance.friendList.Find(x => x.uid == userData.uid);

		if (friendData == null)
		{
			btn_addFriend.gameObject.SetActive(true);
		}
		else
		{
			btn_addFriend.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 是否有排位（初始化）
	/// </summary>
	public void HasPaiwei(bool isHas)
	{
		CommonFunc.SetGrey(btn_3v3PAIWEI.transform, !isHas);
	}
}
