// Stand-in game server, the rankings and the ladder: each account's match record (games, wins and MVPs by position,
// ladder stage, stars and score, streaks; setting SERVERn_RECORDS: name:position/games/wins/mvp/stage/star/score;…),
// the leaderboards sorted from all accounts' records, the coin leaderboard, the division standings (friends, my stage,
// everyone), the ladder's own record, recent ranked games and past seasons.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public class Record
{
	public readonly Dictionary<string, int[]> byPosition = new Dictionary<string, int[]>();
	/// <summary>Ladder stage (0: not placed; a smaller stage is the higher division), its stars and score</summary>
	public int stage, star, score, stayWin, maxStayWin, totalWin, totalLose;
	public List<JObject> rankGames = new List<JObject>();
	public List<JObject> seasons = new List<JObject>();

	/// <summary>games, wins, mvps of one position, or of all ("0")</summary>
	public int[] Of(string position)
	{
		int[] sum = new int[3];
		foreach (KeyValuePair<string, int[]> p in byPosition)
		{
			if (position == "0" || position == p.Key)
			{
				for (int i = 0; i < 3; i++) sum[i] += p.Value[i];
			}
		}
		return sum;
	}
}

public partial class Account
{
	public Record record;
}

public partial class GameServer
{
	Record RecordOf(Account a)
	{
		if (a.record != null)
		{
			return a.record;
		}
		a.record = new Record();
		foreach (string entry in servers.settings["SERVER" + id + "_RECORDS"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] f = entry.Trim().Split(':');
			if (f[0] != a.name)
			{
				continue;
			}
			int[] v = f[1].Split('/').Skip(1).Select(int.Parse).ToArray();
			a.record.byPosition[f[1].Split('/')[0]] = new[] { v[0], v[1], v[2] };
			a.record.stage = v[3];
			a.record.star = v[4];
			a.record.score = v[5];
			a.record.totalWin = v[1];
			a.record.totalLose = v[0] - v[1];
		}
		return a.record;
	}

	IEnumerable<Account> Named()
	{
		return state.accounts.Where(a => a.name != "");
	}

	JObject Row(Account a)
	{
		return new JObject { ["uid"] = a.uid, ["name"] = a.name, ["level"] = a.level, ["icon"] = a.icon, ["frame"] = a.frame };
	}

	/// <summary>A leaderboard of one position: the accounts that played, best first, with the metric under key</summary>
	object Board(Account me, string position, string key, Func<int[], double> metric)
	{
		JArray list = new JArray();
		foreach (Account a in Named().Where(a => RecordOf(a).Of(position)[0] > 0).OrderByDescending(a => metric(RecordOf(a).Of(position))))
		{
			JObject row = Row(a);
			row[key] = Number(metric(RecordOf(a).Of(position)));
			list.Add(row);
		}
		return new JObject { ["my_" + key] = Number(metric(RecordOf(me).Of(position))), ["rank_list"] = list };
	}

	static JToken Number(double v)
	{
		return v % 1 == 0 ? new JValue((int)v) : new JValue(v);
	}

	[Tag(2193)]
	object GetMVPRankInfo(Session session, JObject args)
	{
		return Board(Me(session, args), (string)args["profession"] ?? "0", "mvp", r => r[2]);
	}

	[Tag(2195)]
	object GetWinNumRankInfo(Session session, JObject args)
	{
		return Board(Me(session, args), (string)args["profession"] ?? "0", "win_num", r => r[1]);
	}

	[Tag(2196)]
	object GetWinRateRankInfo(Session session, JObject args)
	{
		return Board(Me(session, args), (string)args["profession"] ?? "0", "win_rate", r => r[0] == 0 ? 0 : Math.Round(100.0 * r[1] / r[0], 1));
	}

	/// <summary>The coin leaderboard: the named accounts by the coins they hold</summary>
	[Tag(2043)]
	object CoinRankInfo(Session session, JObject args)
	{
		Me(session, args);
		JArray list = new JArray();
		foreach (Account a in Named().OrderByDescending(a => a.coin))
		{
			list.Add(new JObject { ["uid"] = a.uid, ["name"] = a.name, ["level"] = a.level, ["coin"] = a.coin, ["iconid"] = a.icon });
		}
		return new JObject { ["ranklist"] = list };
	}

	IEnumerable<Account> Ladder(IEnumerable<Account> accounts)
	{
		return accounts.Where(a => RecordOf(a).stage > 0).OrderBy(a => RecordOf(a).stage).ThenByDescending(a => RecordOf(a).score);
	}

	/// <summary>The ladder's leaderboard: every placed account by stage and score</summary>
	[Tag(2194)]
	object GetQualifyingRankInfo(Session session, JObject args)
	{
		Account me = Me(session, args);
		JArray list = new JArray();
		foreach (Account a in Ladder(Named()))
		{
			JObject row = Row(a);
			row["stage"] = RecordOf(a).stage;
			row["star"] = RecordOf(a).star;
			list.Add(row);
		}
		return new JObject { ["my_rank"] = RecordOf(me).stage, ["my_star"] = RecordOf(me).star, ["rank_list"] = list };
	}

	JArray Standings(IEnumerable<Account> accounts)
	{
		JArray list = new JArray();
		foreach (Account a in Ladder(accounts))
		{
			Record r = RecordOf(a);
			list.Add(new JObject { ["uid"] = a.uid, ["name"] = a.name, ["iconid"] = a.icon, ["level"] = a.level, ["stage"] = r.stage, ["score"] = r.score, ["upgrade_status"] = 0, ["upgrade_win"] = 0, ["upgrade_lose"] = 0 });
		}
		return list;
	}

	/// <summary>The player and the friends on the ladder</summary>
	[Tag(2102)]
	object RankGameFriendList(Session session, JObject args)
	{
		Account me = Me(session, args);
		return new JObject { ["friend_list"] = Standings(Named().Where(a => a == me || me.friends.Contains(a.uid))) };
	}

	/// <summary>stage 0: the player's division; 1: the whole ladder</summary>
	[Tag(2100)]
	object GetRankGameStageInfo(Session session, JObject args)
	{
		Account me = Me(session, args);
		int stage = RecordOf(me).stage;
		return new JObject { ["part_list"] = Standings(Named().Where(a => (int)args["stage"] != 0 || RecordOf(a).stage == stage)) };
	}

	/// <summary>The ladder record of the player in the current season (a month; its start and end in ms)</summary>
	[Tag(2099)]
	object GetRankGameUserInfo(Session session, JObject args)
	{
		Account me = Me(session, args);
		Record r = RecordOf(me);
		DateTime now = DateTime.UtcNow, start = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
		return new JObject
		{
			["stage"] = r.stage, ["score"] = r.score, ["star"] = r.star, ["upgrade_status"] = 0, ["upgrade_win"] = 0, ["upgrade_lose"] = 0,
			["total"] = r.totalWin + r.totalLose, ["total_win"] = r.totalWin, ["total_lose"] = r.totalLose, ["stay_win"] = r.stayWin,
			["max_stay_win"] = r.maxStayWin, ["partid"] = r.stage, ["last_rank"] = 0, ["season_id"] = now.Year * 100 + now.Month,
			["start_dt"] = new DateTimeOffset(start).ToUnixTimeMilliseconds(), ["end_dt"] = new DateTimeOffset(start.AddMonths(1)).ToUnixTimeMilliseconds(),
		};
	}

	[Tag(2101)]
	object GetUserRankGames(Session session, JObject args)
	{
		return new JObject { ["game_list"] = new JArray(RecordOf(Me(session, args)).rankGames) };
	}

	[Tag(2104)]
	object GetSeasonHistory(Session session, JObject args)
	{
		return new JObject { ["history_list"] = new JArray(RecordOf(Me(session, args)).seasons) };
	}
}
