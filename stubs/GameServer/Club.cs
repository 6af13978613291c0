// Stand-in game server, the club area: the clubs of the server (those of the setting SERVERn_CLUBS first: leader
// name:club name;…), the caller's club with its members, clubs by page,
// creating one (a name not empty and not taken; its maker leads it), joining one (open clubs take members at once, up
// to 30) and leaving one (a club left empty is closed).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public class Club
{
	public int id, leader;
	public string name, notice = "";
	public List<int> members = new List<int>();
}

public partial class GameServer
{
	const int CLUB_MAX = 30;

	object ClubInfo(Club c)
	{
		return new
		{
			id = c.id, name = c.name, notice = c.notice, create_uid = c.leader, memembers = c.members.Count,
			member_list = c.members.Select(state.Find).Select(m => new { uid = m.uid, name = m.name, level = m.level, power = m.uid == c.leader ? 1 : 0 }),
		};
	}

	List<Club> Clubs
	{
		get
		{
			if (!state.clubsMade)
			{
				state.clubsMade = true;
				foreach (string entry in servers.settings["SERVER" + id + "_CLUBS"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Account leader = state.accounts.Find(x => x.name == entry.Split(':')[0].Trim());
					state.clubs.Add(new Club { id = ++state.lastClub, name = entry.Split(':')[1].Trim(), leader = leader.uid, members = { leader.uid } });
				}
			}
			return state.clubs;
		}
	}

	Club ClubOf(Account a)
	{
		return Clubs.Find(c => c.members.Contains(a.uid));
	}

	/// <summary>GetGuildInfo: the caller's club, or id 0</summary>
	[Tag(2142)]
	object GetGuildInfo(Session session, JObject args)
	{
		Club c = ClubOf(Me(session, args));
		return c == null ? new { id = 0 } : ClubInfo(c);
	}

	/// <summary>GetGuildInfoByPage: the clubs, ten a page (param: the page from 1)</summary>
	[Tag(2136)]
	object GetGuildInfoByPage(Session session, JObject args)
	{
		Me(session, args);
		int page = Math.Max(1, (int?)args["param"] ?? 1);
		return new { guild_list = Clubs.Skip((page - 1) * 10).Take(10).Select(c => new { id = c.id, name = c.name, memembers = c.members.Count }) };
	}

	/// <summary>CreateGuild: a new club of the name (param), led by the caller</summary>
	[Tag(2138)]
	object CreateGuild(Session session, JObject args)
	{
		Account a = Me(session, args);
		string name = ((string)args["param"] ?? "").Trim();
		if (name == "")
		{
			throw new Refused("guild_name_empty");
		}
		if (ClubOf(a) != null)
		{
			throw new Refused("guild_joined");
		}
		if (Clubs.Exists(c => c.name == name))
		{
			throw new Refused("guild_name_exist");
		}
		Club club = new Club { id = ++state.lastClub, name = name, leader = a.uid, members = { a.uid } };
		state.clubs.Add(club);
		Console.WriteLine("game server " + id + ": " + a.name + " made the club " + name);
		return ClubInfo(club);
	}

	/// <summary>ApplyGuild: the caller joins the club (param: its id)</summary>
	[Tag(2137)]
	object ApplyGuild(Session session, JObject args)
	{
		Account a = Me(session, args);
		Club club = Clubs.Find(c => c.id == ((int?)args["param"] ?? 0)) ?? throw new Refused("guild_not_found");
		if (ClubOf(a) != null)
		{
			throw new Refused("guild_joined");
		}
		if (club.members.Count >= CLUB_MAX)
		{
			throw new Refused("guild_full");
		}
		club.members.Add(a.uid);
		Console.WriteLine("game server " + id + ": " + a.name + " joined the club " + club.name + " (" + club.members.Count + " members)");
		return ClubInfo(club);
	}

	/// <summary>ExitGuild: the caller leaves their club</summary>
	[Tag(2140)]
	object ExitGuild(Session session, JObject args)
	{
		Account a = Me(session, args);
		Club club = ClubOf(a) ?? throw new Refused("guild_not_joined");
		club.members.Remove(a.uid);
		if (club.members.Count == 0)
		{
			state.clubs.Remove(club);
		}
		else if (club.leader == a.uid)
		{
			club.leader = club.members[0];
		}
		Console.WriteLine("game server " + id + ": " + a.name + " left the club " + club.name);
		return new { id = 0 };
	}
}

public partial class ServerState
{
	public readonly List<Club> clubs = new List<Club>();
	public int lastClub;
	public bool clubsMade;
}
