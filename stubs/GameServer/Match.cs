// Stand-in game server, the matching area: a search joins the queue of its mode (or the caller's team does); once the
// mode's players are there (or the master of a custom room starts its game) they get the match found (MatchingReady, or
// Six/FourMatchingReady), and once all accept it, the pick (SelectPlayer of the mode); each pick and ready (hero, skin)
// goes to the room; once all are ready the room is made on the match server (settings MATCH_PORT, MATCH_PROTOCOL) and
// each player gets CreateGameRoomSuccess; a search that finds no match within MATCH_WAIT seconds is dropped with
// InvalidMatch. Team invites go to the invited player as a push; the answer goes to the inviter, and the team's list
// (members by seat, the first the master) to each member. A match played (BattleEnd) pays its coin and exp and raises
// the quests it counts for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LocalServers;

/// <summary>A room made for a match: the match server stand-in reads it by its guid</summary>
public class Room
{
	public string guid;
	public int mode;
	public List<int> uids = new List<int>();
	/// <summary>The players who accepted the match found, and the ready ones' skins by uid</summary>
	public HashSet<int> accepted = new HashSet<int>();
	public Dictionary<int, int> skins = new Dictionary<int, int>();
	/// <summary>The match's characters by seat, once all are ready (Seats)</summary>
	public List<Seat> seats;
}

/// <summary>A character of the room: a player's (type 2, USER_REMOTE) or an AI's (4, AI_REMOTE)</summary>
public class Seat
{
	public int uid;
	public string nickName;
	public int model;
	public int team;
	public int type;
}

public partial class GameServer
{
	readonly Dictionary<int, List<Account>> m_Queues = new Dictionary<int, List<Account>>();
	readonly Dictionary<int, List<Account>> m_Teams = new Dictionary<int, List<Account>>();
	readonly Dictionary<Account, Timer> m_Waits = new Dictionary<Account, Timer>();
	readonly List<Room> m_Picking = new List<Room>();
	int m_NextTeam = 1;

	/// <summary>Rooms made, for the match server stand-in</summary>
	public static event Action<Room> RoomMade;

	/// <summary>Players a match of the mode takes (PublicMatchData.MatchGameMode: 1 1v1, 2 2v2, 3 3v3, 4 ranked 3v3, 5 3v3 against AI)</summary>
	static int Players(int mode)
	{
		switch (mode)
		{
			case 1: return 2;
			case 2: return 4;
			case 5: return 1;
			default: return 6;
		}
	}

	[Tag(1000)]
	object Matching(Session session, JObject args)
	{
		Account a = Me(session, args);
		int mode = (int?)args["mode"] ?? 1, teamId = (int?)args["teamId"] ?? 0;
		List<Account> queue;
		if (!m_Queues.TryGetValue(mode, out queue))
		{
			m_Queues[mode] = queue = new List<Account>();
		}
		List<Account> team;
		foreach (Account p in teamId != 0 && m_Teams.TryGetValue(teamId, out team) ? team : new List<Account> { a })
		{
			if (!queue.Contains(p))
			{
				queue.Add(p);
				Push(p, 1000, new { mode, count = queue.Count });
				Wait(p, mode);
			}
		}
		while (queue.Count >= Players(mode))
		{
			List<Account> players = queue.Take(Players(mode)).ToList();
			queue.RemoveAll(players.Contains);
			MakeRoom(mode, Sides(players));
		}
		return new { mode, count = queue.Count };
	}

	/// <summary>
	/// The players by side, the first side's first (Seats): the members of a team on one side, the biggest team first,
	/// then each other player on the side with fewer
	/// </summary>
	List<Account> Sides(List<Account> players)
	{
		List<Account>[] sides = { new List<Account>(), new List<Account>() };
		foreach (IGrouping<List<Account>, Account> group in players.GroupBy(p => m_Teams.Values.FirstOrDefault(t => t.Contains(p)) ?? new List<Account> { p }).OrderByDescending(g => g.Count()))
		{
			sides[sides[0].Count <= sides[1].Count ? 0 : 1].AddRange(group);
		}
		return sides[0].Concat(sides[1]).ToList();
	}

	void MakeRoom(int mode, List<Account> players)
	{
		Room room = new Room { guid = Guid.NewGuid().ToString("N"), mode = mode };
		room.uids.AddRange(players.Select(p => p.uid));
		Console.WriteLine("game server " + id + ": match found, mode " + mode + " for uids " + string.Join(",", room.uids));
		m_Picking.Add(room);
		ToRoom(room, Players(mode) == 6 ? 1002 : Players(mode) == 4 ? 1033 : 1001, new { guid = room.guid, mode, users = players.Select((p, index) => new { uid = p.uid, name = p.name, level = p.level, index }) });
	}

	void ToRoom(Room room, int code, object detail)
	{
		foreach (int uid in room.uids)
		{
			Push(state.Find(uid), code, detail);
		}
	}

	Room Picking(Account a)
	{
		Room room = m_Picking.Find(r => r.uids.Contains(a.uid));
		if (room == null)
		{
			throw new Refused("no_match_found");
		}
		return room;
	}

	/// <summary>MatchingReady: the player accepts the match found; once all have, the pick starts (SelectPlayer of the mode)</summary>
	[Tag(1001)]
	object MatchingReady(Session session, JObject args)
	{
		Account a = Me(session, args);
		Room room = Picking(a);
		room.accepted.Add(a.uid);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " accepts the match");
		if (room.accepted.Count == room.uids.Count)
		{
			ToRoom(room, new[] { 1007, 1004, 1005, 1005, 1006, 1007 }[room.mode], new { guid = room.guid, time = 30 });
		}
		return new { guid = room.guid };
	}

	/// <summary>SelectPlayer3v3ai (the pick screen's, in every mode): the player's hero, to the room</summary>
	[Tag(1007)]
	object SelectPlayer(Session session, JObject args)
	{
		Account a = Me(session, args);
		object pick = new { uid = a.uid, name = a.name, playerID = (int?)args["playerID"] ?? 0 };
		Console.WriteLine("game server " + id + ": uid " + a.uid + " picks hero " + args["playerID"]);
		ToRoom(Picking(a), 1007, pick);
		return pick;
	}

	/// <summary>GameReady3v3ai: the player is ready with the skin (param); once all are, the room is made on the match server</summary>
	[Tag(1011)]
	object GameReady(Session session, JObject args)
	{
		Account a = Me(session, args);
		Room room = Picking(a);
		room.skins[a.uid] = (int?)args["param"] ?? 0;
		object ready = new { uid = a.uid, name = a.name, skin = room.skins[a.uid], ready = room.skins.Count };
		ToRoom(room, 1011, ready);
		if (room.skins.Count == room.uids.Count)
		{
			m_Picking.Remove(room);
			room.seats = Seats(room);
			Console.WriteLine("game server " + id + ": room " + room.guid + " mode " + room.mode + " for uids " + string.Join(",", room.uids));
			if (RoomMade != null)
			{
				RoomMade(room);
			}
			ToRoom(room, 1043, new { guid = room.guid, in_game_ip = "127.0.0.1", in_game_port = servers.settings.Int("MATCH_PORT"), in_game_protocol = servers.settings["MATCH_PROTOCOL"], mode = room.mode, characters = room.seats });
		}
		return ready;
	}

	/// <summary>
	/// The mode's characters (2, 4 or 6): the players in the room's order, each with the model of the skin it wears (100000
	/// + skin index * 1000 + model), then AI characters (models by seat); the first half of the seats is team 0, the other
	/// team 1, as the loading screen shows them in two rows (UILoading.cs:150)
	/// </summary>
	List<Seat> Seats(Room room)
	{
		List<Seat> seats = new List<Seat>();
		int count = room.mode == 1 ? 2 : room.mode == 2 ? 4 : 6;
		for (int seat = 0; seat < count; seat++)
		{
			Account player = seat < room.uids.Count ? state.Find(room.uids[seat]) : null;
			int team = seat < count / 2 ? 0 : 1;
			seats.Add(player != null ? new Seat { uid = player.uid, nickName = player.name, model = room.skins[player.uid] % 1000, team = team, type = 2 }
				: new Seat { uid = 5000 + seat, nickName = "AI " + (seat + 1), model = seat, team = team, type = 4 });
		}
		return seats;
	}

	/// <summary>BattleEnd: the caller's match is over (result 1: won): coin and exp by the result, a win for the win boxes, the quests' progress</summary>
	[Tag(2103)]
	object BattleEnd(Session session, JObject args)
	{
		Account a = Me(session, args);
		bool won = (int?)args["result"] == 1;
		int addCoin = won ? 200 : 100, addExp = won ? 60 : 30;
		a.coin += addCoin;
		a.exp += addExp;
		a.wins += won ? 1 : 0;
		foreach (int quest in won ? new[] { 101, 102, 201 } : new[] { 101 })
		{
			int done;
			a.quests.TryGetValue(quest, out done);
			if (done >= 0)
			{
				a.quests[quest] = done + 1 == (int)s_Quests.First(q => (int)q[0] == quest)[2] ? Account.DONE : done + 1;
			}
		}
		Console.WriteLine("game server " + id + ": uid " + a.uid + (won ? " won" : " lost") + " a match (mode " + args["gameMode"] + "): +" + addCoin + " coin, +" + addExp + " exp");
		return new { level = a.level, exp = a.exp, user_add_exp = addExp, add_coin = addCoin };
	}

	/// <summary>The search of p ends after MATCH_WAIT seconds (0: never) if p is still in the queue of the mode then</summary>
	void Wait(Account p, int mode)
	{
		int seconds = servers.settings.Int("MATCH_WAIT");
		if (seconds <= 0)
		{
			return;
		}
		Timer timer = null;
		timer = new Timer(_ =>
		{
			lock (state)
			{
				Timer last;
				if (!m_Waits.TryGetValue(p, out last) || last != timer || !m_Queues[mode].Remove(p))
				{
					return;
				}
				m_Waits.Remove(p);
				Console.WriteLine("game server " + id + ": uid " + p.uid + " found no match of mode " + mode + " in " + seconds + " s");
				Push(p, 1038, new { mode, content = "Not enough players for this match within " + seconds + " seconds. Please try again." });
			}
		}, null, Timeout.Infinite, Timeout.Infinite);
		m_Waits[p] = timer;
		timer.Change(seconds * 1000, Timeout.Infinite);
	}

	[Tag(1018)]
	object CancelMatch(Session session, JObject args)
	{
		Account a = Me(session, args);
		LeaveQueue(a);
		return new { mode = (int?)args["mode"] ?? 0 };
	}

	void LeaveQueue(Account a)
	{
		foreach (List<Account> queue in m_Queues.Values)
		{
			queue.Remove(a);
		}
	}

	/// <summary>FriendInvite: the invited friend (fuid) gets FriendInvitePop; the caller's team is made if it has none</summary>
	[Tag(1022)]
	object FriendInvite(Session session, JObject args)
	{
		Account a = Me(session, args);
		Account friend = state.Find((int?)args["fuid"] ?? 0);
		if (friend == null || SessionOf(friend) == null)
		{
			throw new Refused("friend_offline");
		}
		int teamId = (int?)args["teamId"] ?? 0;
		if (!m_Teams.ContainsKey(teamId))
		{
			teamId = m_NextTeam++;
			m_Teams[teamId] = new List<Account> { a };
		}
		Console.WriteLine("game server " + id + ": " + a.name + " invites " + friend.name + " to team " + teamId);
		Push(friend, 1020, new { uid = a.uid, name = a.name, level = a.level, teamId, type = (int?)args["type"] ?? 0 });
		return TeamList(session, teamId);
	}

	/// <summary>The team's list (GetTeamList), to the caller as the reply and a push</summary>
	object TeamList(Session session, int teamId)
	{
		List<Account> team;
		object detail = new { teamId, members = m_Teams.TryGetValue(teamId, out team) ? Members(team) : new object[0] };
		session.Push(1023, detail);
		return detail;
	}

	static object[] Members(List<Account> team)
	{
		return team.Select((x, pos) => (object)new { uid = x.uid, name = x.name, level = x.level, pos, master = pos == 0 ? 1 : 0 }).ToArray();
	}

	[Tag(1023)]
	object GetTeamList(Session session, JObject args)
	{
		Me(session, args);
		return TeamList(session, (int?)args["teamId"] ?? 0);
	}

	/// <summary>ReplyInvite: the invited player's answer (reply 1 joins the team, 0 declines); the inviter hears it (FriendReply 1021)</summary>
	[Tag(1032)]
	object ReplyInvite(Session session, JObject args)
	{
		Account a = Me(session, args);
		int teamId = (int?)args["teamId"] ?? 0, reply = (int?)args["reply"] ?? 0;
		List<Account> team;
		if (!m_Teams.TryGetValue(teamId, out team))
		{
			throw new Refused("team_gone");
		}
		Console.WriteLine("game server " + id + ": " + a.name + (reply == 1 ? " joins" : " declines") + " team " + teamId);
		Push(team[0], 1021, new { uid = a.uid, name = a.name, reply });
		if (reply == 1 && !team.Contains(a))
		{
			LeaveTeam(a);
			team.Add(a);
			foreach (Account m in team)
			{
				Push(m, 1023, new { teamId, members = Members(team) });
			}
		}
		return new { teamId, reply };
	}

	/// <summary>StartTeamRoomGame: the master starts the custom room's game; the match server fills the empty seats with AI</summary>
	[Tag(1042)]
	object StartTeamRoomGame(Session session, JObject args)
	{
		Account a = Me(session, args);
		List<Account> team;
		if (!m_Teams.TryGetValue((int?)args["teamId"] ?? 0, out team) || team[0] != a)
		{
			throw new Refused("not_room_master");
		}
		MakeRoom(3, team);
		return new { teamId = (int?)args["teamId"] };
	}

	/// <summary>TeamCancel: the caller leaves the team; the others get the new list</summary>
	[Tag(1025)]
	object TeamCancel(Session session, JObject args)
	{
		Account a = Me(session, args);
		LeaveTeam(a);
		return new { teamId = (int?)args["teamId"] ?? 0 };
	}

	void LeaveTeam(Account a)
	{
		foreach (KeyValuePair<int, List<Account>> team in m_Teams.ToList())
		{
			if (team.Value.Remove(a))
			{
				foreach (Account m in team.Value)
				{
					Push(m, 1023, new { teamId = team.Key, members = Members(team.Value) });
				}
				if (team.Value.Count == 0)
				{
					m_Teams.Remove(team.Key);
				}
			}
		}
	}

	[Left]
	void LeftMatching(Session session)
	{
		if (session.account != null)
		{
			LeaveQueue(session.account);
			LeaveTeam(session.account);
			m_Picking.RemoveAll(r => r.uids.Contains(session.account.uid));
		}
	}
}
