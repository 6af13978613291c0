// Stand-in game server, the lobby's daily rewards: the win boxes (the day's first win, then a box for three wins),
// counted from the account's wins of the day (the record's last field, see Ranks.cs) and claimed once each; a
// claimed box's coins and cash go to the account.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class Account
{
	public readonly HashSet<int> winBoxesTaken = new HashSet<int>();
}

public partial class GameServer
{
	// The boxes: id, type (1 the first win), wins needed, coins, cash
	static readonly int[][] s_WinBoxes = { new[] { 1, 1, 1, 200, 0 }, new[] { 2, 2, 3, 500, 10 } };

	static JArray Rewards(int coin, int cash)
	{
		JArray list = new JArray { new JObject { ["type"] = 1, ["key"] = 0, ["value"] = coin, ["param"] = 0 } };
		if (cash > 0)
		{
			list.Add(new JObject { ["type"] = 6, ["key"] = 0, ["value"] = cash, ["param"] = 0 });
		}
		return list;
	}

	[Tag(2029)]
	object WinReward(Session session, JObject args)
	{
		Account a = Me(session, args);
		int wins = RecordOf(a).winsToday;
		return new JObject
		{
			["list"] = new JArray(s_WinBoxes.Select(b => new JObject
			{
				["id"] = b[0], ["type"] = b[1], ["win"] = b[2], ["cur"] = Math.Min(wins, b[2]), ["status"] = a.winBoxesTaken.Contains(b[0]) ? 1 : 0, ["rewards"] = Rewards(b[3], b[4]),
			})),
		};
	}

	/// <summary>getWinReward: the box (param: its id) once its wins are there</summary>
	[Tag(2030)]
	object GetWinReward(Session session, JObject args)
	{
		Account a = Me(session, args);
		int[] box = s_WinBoxes.FirstOrDefault(b => b[0] == ((int?)args["param"] ?? 0));
		if (box == null || RecordOf(a).winsToday < box[2])
		{
			throw new Refused("win_not_enough");
		}
		if (!a.winBoxesTaken.Add(box[0]))
		{
			throw new Refused("already_received");
		}
		a.coin += box[3];
		a.cash += box[4];
		Console.WriteLine("game server " + id + ": uid " + a.uid + " took win box " + box[0] + ", coin " + a.coin + ", cash " + a.cash);
		return new { id = box[0], coin = a.coin, cash = a.cash, rewards = Rewards(box[3], box[4]) };
	}
}
