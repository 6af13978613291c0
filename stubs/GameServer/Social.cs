// Stand-in game server, the social area: friend requests (sent, answered, listed on the other account, pushed to it when
// online), suggestions and search, a player's profile and base info, online status, letters between players, mail
// (read, attachments taken once, deleted), and the profile's changes (avatar, name, frame, title).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class GameServer
{
	const int FRIEND_MAX = 50;

	object Brief(Account f)
	{
		return new { uid = f.uid, name = f.name, level = f.level, iconid = f.icon, frame = f.frame, rank_stage = 0, pre_online_seconds = SessionOf(f) != null ? 0 : 86400 };
	}

	/// <summary>The uids of a "&amp;fuid=1&amp;fuid=2" list (as the client sends them) or of a plain uid</summary>
	static List<int> Uids(JToken param)
	{
		return ((string)param ?? "").Split(new[] { '&', '=' }, StringSplitOptions.RemoveEmptyEntries).Where(s => s != "fuid").Select(int.Parse).ToList();
	}

	/// <summary>GetFriendApplyInfo: the players who asked to be the caller's friend</summary>
	[Tag(2073)]
	object GetFriendApplyInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { apply_list = a.friendApplies.Select(state.Find).Where(f => f != null).Select(Brief) };
	}

	/// <summary>ApplyFriend: a request to each uid of the list; the other account sees it (and a push tells it when online)</summary>
	[Tag(2074)]
	object ApplyFriend(Session session, JObject args)
	{
		Account a = Me(session, args);
		List<Account> to = Uids(args["param"]).Select(state.Find).Where(f => f != null && f != a && !a.friends.Contains(f.uid)).ToList();
		if (to.Count == 0)
		{
			throw new Refused("friend_not_found");
		}
		foreach (Account f in to)
		{
			if (!f.friendApplies.Contains(a.uid))
			{
				f.friendApplies.Add(a.uid);
			}
			Console.WriteLine("game server " + id + ": " + a.name + " asked " + f.name + " to be friends (" + f.name + " has " + f.friendApplies.Count + " request(s))");
			Push(f, 1034, new { uid = a.uid, status = 1 });
		}
		return new { uids = to.Select(f => f.uid) };
	}

	/// <summary>ReplyFriendApply: reply 1 makes the requesters friends, 2 refuses them; either way the requests go</summary>
	[Tag(2075)]
	object ReplyFriendApply(Session session, JObject args)
	{
		Account a = Me(session, args);
		int reply = (int?)args["reply"] ?? 0;
		List<int> uids = Uids(args["param"]).Where(a.friendApplies.Contains).ToList();
		if (reply == 1 && a.friends.Count + uids.Count > FRIEND_MAX)
		{
			throw new Refused("friend_full");
		}
		foreach (int uid in uids)
		{
			a.friendApplies.Remove(uid);
			Account f = state.Find(uid);
			if (reply == 1 && f != null && !a.friends.Contains(uid))
			{
				a.friends.Add(uid);
				f.friends.Add(a.uid);
				Console.WriteLine("game server " + id + ": " + a.name + " and " + f.name + " are friends");
			}
		}
		return new { reply, uids };
	}

	/// <summary>GetPushFriends: suggested players, those not yet friends nor asked, nearest level first</summary>
	[Tag(2076)]
	object GetPushFriends(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { push_list = state.accounts.Where(f => f != a && f.name != "" && !a.friends.Contains(f.uid)).OrderBy(f => Math.Abs(f.level - a.level)).Take(10).Select(Brief) };
	}

	/// <summary>SearchUser: named players whose name holds the text (or whose uid it is)</summary>
	[Tag(2078)]
	object SearchUser(Session session, JObject args)
	{
		Account a = Me(session, args);
		string name = ((string)args["name"] ?? "").Trim();
		return new { user_list = state.accounts.Where(f => f != a && f.name != "" && name != "" && (f.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0 || f.uid.ToString() == name)).Select(Brief) };
	}

	/// <summary>GetFriendOnlineStatus: answered by the push 1019 with each friend's status (1 online)</summary>
	[Tag(1019)]
	object GetFriendOnlineStatus(Session session, JObject args)
	{
		Account a = Me(session, args);
		object detail = new { friend_status = a.friends.Select(state.Find).Where(f => f != null).Select(f => new { uid = f.uid, status = SessionOf(f) != null ? 1 : 0 }) };
		session.Push(1019, detail);
		return detail;
	}

	/// <summary>GetUserAccountInfo: a player's profile card (the caller's own or another's) with the player's club
	/// (guild_name; the clubs here have no icon)</summary>
	[Tag(2081)]
	object GetUserAccountInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		Account u = state.Find((int?)args["uid"] ?? a.uid) ?? throw new Refused("user_not_found");
		Club club = ClubOf(u);
		return new
		{
			guild_name = club == null ? "" : club.name,
			uid = u.uid, name = u.name, level = u.level, exp = u.exp, icon = u.icon, frame = u.frame, battle_good = 0, battle_bad = 0,
			friend_num = u.friends.Count, player_num = u.heroes.Count, skin_num = OwnedSkins(u).Count, mvp = RecordOf(u).Of("0")[2], credit = 100,
			pre_online_seconds = SessionOf(u) != null ? 0 : 86400, stage = RecordOf(u).stage, max_stage = 0, regular_level = 0, max_regular = 0,
			usual_player_list = u.heroes.Take(3).Select(h => new { playerid = h, total = 0, rate = 0 }),
		};
	}

	/// <summary>GetFriendBaseInfo: a player's season and battle figures and base info</summary>
	[Tag(2071)]
	object GetFriendBaseInfo(Session session, JObject args)
	{
		Me(session, args);
		Account u = state.Find((int?)args["uid"] ?? 0) ?? throw new Refused("user_not_found");
		return new
		{
			battle_info = new
			{
				mvp_num = 0, max_stage = 0, max_regular = 0, total_games = 0, total_win = 0, total_lose = 0, total_score = 0, total_three_points = 0,
				total_backboard = 0, total_block = 0, total_assists = 0, total_steals = 0, total_floor_ball = 0, regular_level = 0, match_games = new object[0],
			},
			base_info = new
			{
				battle_good = 0, exp = u.exp, battle_bad = 0, credibility_score = 100, player_num = u.heroes.Count, guild_name = "", icon = "",
				player_list = u.heroes.Take(3).Select(h => new { playerid = h, total = 0, rate = 0 }),
			},
		};
	}

	/// <summary>ChangeIcon: the avatar (1-99)</summary>
	[Tag(2015)]
	object ChangeIcon(Session session, JObject args)
	{
		Account a = Me(session, args);
		int icon = (int?)args["icon"] ?? 0;
		if (icon < 1 || icon > 99)
		{
			throw new Refused("icon_error");
		}
		a.icon = icon;
		return new { icon };
	}

	/// <summary>ChangeUserName: a new name, not empty and not another player's</summary>
	[Tag(2016)]
	object ChangeUserName(Session session, JObject args)
	{
		Account a = Me(session, args);
		string name = ((string)args["name"] ?? "").Trim();
		if (name == "")
		{
			throw new Refused("name_empty");
		}
		if (state.accounts.Exists(x => x != a && x.name == name))
		{
			throw new Refused("name_exist");
		}
		Console.WriteLine("game server " + id + ": uid " + a.uid + " renamed " + a.name + " -> " + name);
		a.name = name;
		return new { name };
	}

	/// <summary>GetUserHeadFrameInfo: the head frames held and the one worn</summary>
	[Tag(2019)]
	object GetUserHeadFrameInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { frame = a.frame, frame_list = a.frames.Select(f => new { id = f }) };
	}

	/// <summary>ChangeHeadFrame: wears a frame held</summary>
	[Tag(2020)]
	object ChangeHeadFrame(Session session, JObject args)
	{
		Account a = Me(session, args);
		int frame = Int(Params(args, "frame")[0]);
		if (!a.frames.Contains(frame))
		{
			throw new Refused("frame_not_own");
		}
		a.frame = frame;
		Console.WriteLine("game server " + id + ": uid " + a.uid + " wears head frame " + frame);
		return new { frame };
	}

	/// <summary>SendPaper: a letter to a friend, kept for the receiver</summary>
	[Tag(2048)]
	object SendPaper(Session session, JObject args)
	{
		Account a = Me(session, args);
		Account to = state.Find((int?)args["uid"] ?? 0) ?? throw new Refused("user_not_found");
		string title = (string)args["title"] ?? "", content = (string)args["content"] ?? "";
		if (title.Trim() == "" || content.Trim() == "")
		{
			throw new Refused("paper_empty");
		}
		to.papers.Add(new Paper { id = ++state.lastPaper, from = a.uid, title = title, content = content });
		Console.WriteLine("game server " + id + ": letter \"" + title + "\" from " + a.name + " to " + to.name + " (" + to.papers.Count + " letter(s))");
		return new { id = state.lastPaper };
	}

	[Tag(2051)]
	object DelPaper(Session session, JObject args)
	{
		Account a = Me(session, args);
		int n = a.papers.RemoveAll(x => x.id == ((int?)args["id"] ?? 0));
		if (n == 0)
		{
			throw new Refused("paper_not_found");
		}
		return new { id = (int)args["id"] };
	}

	/// <summary>GetMailInfo: the caller's mail; the season's notice comes with the first look</summary>
	[Tag(2044)]
	object GetMailInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		if (!a.welcomed)
		{
			a.welcomed = true;
			a.mail.Add(new Mail { id = a.mail.Select(m => m.id).DefaultIfEmpty().Max() + 1, title = "Season notice", content = "The season has started." });
		}
		return new
		{
			mail_list = a.mail.Select(m => new
			{
				mail_id = m.id, title = m.title, sender = "System", msg = m.content, dt = a.createDt, read = m.read ? 1 : 0,
				has_reward = m.items.Count > 0 ? 1 : 0, received = m.taken ? 1 : 0, rewards = m.items.Select(i => new { type = i.Key, key = 0, value = i.Value, param = 0 }),
			}),
		};
	}

	[Tag(2045)]
	object ReadMail(Session session, JObject args)
	{
		Mail m = MailOf(Me(session, args), args);
		m.read = true;
		return new { err_code = 0, err_msg = "", mail_id = m.id };
	}

	/// <summary>TakeMail: the mail's attachment (money by reward type) goes to the account, once</summary>
	[Tag(2046)]
	object TakeMail(Session session, JObject args)
	{
		Account a = Me(session, args);
		Mail m = MailOf(a, args);
		if (m.taken || m.items.Count == 0)
		{
			return new { err_code = 1, err_msg = "mail_taken", coin = a.coin, cash = a.cash, mail_id = m.id };
		}
		m.taken = m.read = true;
		foreach (KeyValuePair<int, int> i in m.items)
		{
			Give(a, i.Key, 0, i.Value);
		}
		Console.WriteLine("game server " + id + ": uid " + a.uid + " took the attachment of mail " + m.id + " (coin " + a.coin + ")");
		return new { err_code = 0, err_msg = "", coin = a.coin, cash = a.cash, mail_id = m.id, rewards = m.items.Select(i => new { type = i.Key, key = 0, value = i.Value, param = 0 }) };
	}

	[Tag(2047)]
	object DelMail(Session session, JObject args)
	{
		Account a = Me(session, args);
		Mail m = MailOf(a, args);
		a.mail.Remove(m);
		return new { err_code = 0, err_msg = "", mail_id = m.id };
	}

	static Mail MailOf(Account a, JObject args)
	{
		return a.mail.Find(x => x.id == ((int?)args["mailID"] ?? 0)) ?? throw new Refused("mail_not_found");
	}
}

public class Paper
{
	public int id, from;
	public string title, content;
}

public partial class Account
{
	public List<Paper> papers = new List<Paper>();
	public bool welcomed;
	/// <summary>Head frames held (ch_headframe ids)</summary>
	public List<int> frames = new List<int> { 1 };
}

public partial class ServerState
{
	public int lastPaper;
}
