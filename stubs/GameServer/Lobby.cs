// Stand-in game server, the lobby shell's area: the lobby's start (match status reset), main info and red dots, the
// top bar, the heroes owned, skills learned, the guides finished, the in-game guide rewards, the friend list, the heroes' battle info and the
// win boxes (first win, then 3 and 5 wins) with their coin.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class GameServer
{
	/// <summary>CancelReady: the lobby resets the caller's match status (ResetMatchStatus); a search it left is dropped</summary>
	[Tag(1003)]
	object CancelReady(Session session, JObject args)
	{
		Account a = Me(session, args);
		LeaveQueue(a);
		return new { status = (int?)args["status"] ?? 0 };
	}

	/// <summary>GameMainInfo: the lobby's red dots, from what the account has waiting</summary>
	[Tag(2125)]
	object GameMainInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new
		{
			player_new = a.heroes.Count > a.heroesSeen ? 1 : 0,
			quest_complete = a.quests.Count(q => q.Value == Account.DONE),
			friend_invitation = a.friendApplies.Count > 0 ? 1 : 0,
			level_new = 0, login_new = 0, active_new = 0, win_new = 0, feedback_new = 0, question_new = 0, timelimited_new = 0,
			maxStage = a.maxStage, total_pay = 0, total_cost = 0,
			_loginRed = a.loginDays < s_LoginCoins.Length && a.loginClaimDay != Today() ? 1 : 0,
			luck_red_point = a.luckDrawDay != Today() ? 1 : 0,
		};
	}

	/// <summary>GetTopMainInfo: money and the new mail and friend-application counts for the top bar</summary>
	[Tag(2053)]
	object GetTopMainInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new
		{
			mail_new = a.mail.Count(m => !m.read), friend_new = a.friendApplies.Count, nowdt = ServerState.Now(),
			coin = a.coin, cash = a.cash, token_money = a.tokenMoney,
			double_coin_count = 0, double_coin_dt = 0, double_exp_count = 0, double_exp_dt = 0,
		};
	}

	/// <summary>GetPlayers: the heroes the account owns (rows of the hero table), their skins and the marked ones</summary>
	[Tag(2057)]
	object GetPlayers(Session session, JObject args)
	{
		Account a = Me(session, args);
		a.heroesSeen = a.heroes.Count;
		return new
		{
			nowdt = ServerState.Now(),
			player_list = a.heroes.Select(h => new { id = h, level = 1, exp = 0, end_time = 0, skin = Worn(a, h), skill_slots = new object[0], fancy_slots = new object[0] }),
			skin_list = OwnedSkins(a).Select(s => new { id = s, end_dt = 0 }),
			mark_list = a.marked.Select(h => new { id = h }),
		};
	}

	/// <summary>GetAIAttributeData: the AI attribute table as text; this server keeps none, so the client keeps its own</summary>
	[Tag(2161)]
	object GetAIAttributeData(Session session, JObject args)
	{
		Me(session, args);
		return string.Empty;
	}

	/// <summary>GetAllSkillInfo: the skills each owned hero has learned (none until learned)</summary>
	[Tag(2155)]
	object GetAllSkillInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { all_list = a.heroes.Select(h => new { playerid = h, skill_list = new object[0], fancy_list = new object[0] }) };
	}

	/// <summary>GetInGameGuideInfo: the guide steps' rewards and whether each was taken</summary>
	[Tag(2185)]
	object GetInGameGuideInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { guide_rewards = new[] { 1, 2, 3 }.Select(step => new { step, status = a.guideTaken.Contains(step) ? 1 : 0, rewards = new[] { new { type = 1, key = 0, value = 100 * step, param = 0 } } }) };
	}

	/// <summary>GetGuideInfo: the guides the account has finished (setting SERVERn_GUIDES: name:id,id,…;…; a new account none)</summary>
	[Tag(2123)]
	object GetGuideInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		string entry = servers.settings["SERVER" + id + "_GUIDES"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(e => e.Split(':')[0].Trim() == a.name);
		return new { guide_list = entry == null ? new int[0] : entry.Split(':')[1].Split(',').Select(int.Parse).ToArray() };
	}

	/// <summary>GetFriendList: the account's friends with their name, level and icon</summary>
	[Tag(2072)]
	object GetFriendList(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { friend_list = a.friends.Select(state.Find).Where(f => f != null).Select(f => new { uid = f.uid, name = f.name, level = f.level, iconid = f.icon, frame = f.frame, online = SessionOf(f) != null ? 1 : 0 }) };
	}

	/// <summary>GetAllPlayerGameInfo: each owned hero's equipped skills</summary>
	[Tag(2070)]
	object GetAllPlayerGameInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { player_list = a.heroes.Select(h => new { id = h, skill = new object[0], fancy_skill = new object[0], skill_slots = 2 }) };
	}

	static readonly int[] s_WinBoxes = { 1, 3, 5 };

	/// <summary>WinReward: the win boxes, how many wins each needs and has, and whether it was taken</summary>
	[Tag(2029)]
	object WinReward(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { list = s_WinBoxes.Select((win, i) => new { id = i + 1, type = i == 0 ? 1 : 0, win, cur = Math.Min(a.wins, win), status = a.boxesTaken.Contains(i + 1) ? 1 : 0, rewards = new[] { new { type = 1, key = 0, value = 100 * win, param = 0 } } }) };
	}

	/// <summary>getWinReward: a box whose wins are reached gives its coin once</summary>
	[Tag(2030)]
	object GetWinReward(Session session, JObject args)
	{
		Account a = Me(session, args);
		int box = (int?)args["param"] ?? 0;
		if (box < 1 || box > s_WinBoxes.Length || a.wins < s_WinBoxes[box - 1] || !a.boxesTaken.Add(box))
		{
			throw new Refused("reward_not_ready");
		}
		a.coin += 100 * s_WinBoxes[box - 1];
		return new { id = box, coin = a.coin };
	}
}

public partial class Account
{
	public int heroesSeen, maxStage, wins;
	public HashSet<int> boxesTaken = new HashSet<int>();
	public List<int> marked = new List<int>();
	public List<int> friendApplies = new List<int>();
	public HashSet<int> guideTaken = new HashSet<int>();
}
