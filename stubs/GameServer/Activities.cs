// Stand-in game server, the activities: the mode activities' schedule (from the server's today: the 3v3 carnival
// going, the qualifying season opening in three days), the seven-day login bonus (one day's coins a day, in order) and
// the first charge, whose reward needs a paid order: no order is ever paid here (Shop.cs leaves them unpaid); the lucky
// draw, one a day, which gives one of its rewards at random.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class Account
{
	/// <summary>Login bonus days claimed, and the day (days since 1970) of the last claim</summary>
	public int loginDays;
	public long loginClaimDay = -1;
	/// <summary>The day (days since 1970) of the last lucky draw</summary>
	public long luckDrawDay = -1;
}

public partial class GameServer
{
	// id, name, first and last day from today
	static readonly object[][] s_ModeActivities =
	{
		new object[] { 15, "3v3 Carnival", -1, 7 },
		new object[] { 16, "Qualifying Season", 3, 30 },
	};

	static readonly int[] s_LoginCoins = { 100, 200, 300, 400, 500, 600, 1000 };

	static readonly int[] s_LuckDrawCoins = { 50, 100, 200, 500, 1000 };

	static long Today()
	{
		return ServerState.Now() / 86400;
	}

	/// <summary>GetGameModeActivity: the mode activities with their start and end (ms)</summary>
	[Tag(2130)]
	object GetGameModeActivity(Session session, JObject args)
	{
		Me(session, args);
		JArray list = new JArray();
		foreach (object[] m in s_ModeActivities)
		{
			list.Add(new JObject
			{
				["id"] = (int)m[0], ["name"] = (string)m[1],
				["start_dt"] = (Today() + (int)m[2]) * 86400000L, ["end_dt"] = (Today() + (int)m[3] + 1) * 86400000L,
			});
		}
		return new JObject { ["activity_list"] = list, ["nowdt"] = ServerState.Now() * 1000 };
	}

	JObject LoginBonus(Account a)
	{
		JArray days = new JArray();
		bool claimable = a.loginDays < s_LoginCoins.Length && a.loginClaimDay != Today();
		for (int i = 0; i < s_LoginCoins.Length; i++)
		{
			// state: 0 not yet, 1 claimable today, 2 claimed
			days.Add(new JObject { ["day"] = i + 1, ["coin"] = s_LoginCoins[i], ["state"] = i < a.loginDays ? 2 : i == a.loginDays && claimable ? 1 : 0 });
		}
		return new JObject { ["day_list"] = days, ["all_received"] = a.loginDays == s_LoginCoins.Length ? 1 : 0, ["coin"] = a.coin };
	}

	/// <summary>GetLoginRewardInfo: the seven days of the login bonus and which is claimable today</summary>
	[Tag(2115)]
	object GetLoginRewardInfo(Session session, JObject args)
	{
		return LoginBonus(Me(session, args));
	}

	/// <summary>GetLoginReward: today's day of the login bonus, its coins credited</summary>
	[Tag(2116)]
	object GetLoginReward(Session session, JObject args)
	{
		Account a = Me(session, args);
		if (a.loginDays >= s_LoginCoins.Length || a.loginClaimDay == Today())
		{
			throw new Refused("login_reward_received");
		}
		a.coin += s_LoginCoins[a.loginDays++];
		a.loginClaimDay = Today();
		Console.WriteLine("game server " + id + ": uid " + a.uid + " took login bonus day " + a.loginDays + " (coin " + a.coin + ")");
		return LoginBonus(a);
	}

	/// <summary>GetPayActivityInfo: the first charge's reward, and whether the account has paid (never here) and taken it</summary>
	[Tag(2208)]
	object GetPayActivityInfo(Session session, JObject args)
	{
		Me(session, args);
		return new JObject { ["first_pay"] = 0, ["received"] = 0, ["reward_list"] = new JArray(new JObject { ["type"] = 1, ["key"] = 0, ["value"] = 300 }) };
	}

	JObject LuckDraw(Account a)
	{
		JArray rewards = new JArray(s_LuckDrawCoins.Select(c => new JObject { ["type"] = 1, ["key"] = 0, ["value"] = c }));
		return new JObject { ["reward_list"] = rewards, ["draws"] = a.luckDrawDay == Today() ? 0 : 1, ["coin"] = a.coin };
	}

	/// <summary>GetLuckDrawInfo: the lucky draw's rewards and the draws left today</summary>
	[Tag(2134)]
	object GetLuckDrawInfo(Session session, JObject args)
	{
		return LuckDraw(Me(session, args));
	}

	/// <summary>PumpLuckDraw: today's draw, one of the rewards at random, its coins credited</summary>
	[Tag(2135)]
	object PumpLuckDraw(Session session, JObject args)
	{
		Account a = Me(session, args);
		if (a.luckDrawDay == Today())
		{
			throw new Refused("luck_draw_used");
		}
		int index = Random.Shared.Next(s_LuckDrawCoins.Length);
		a.luckDrawDay = Today();
		a.coin += s_LuckDrawCoins[index];
		Console.WriteLine("game server " + id + ": uid " + a.uid + " drew lucky draw reward " + (index + 1) + " (coin " + a.coin + ")");
		JObject reply = LuckDraw(a);
		reply["index"] = index + 1;
		return reply;
	}
}
