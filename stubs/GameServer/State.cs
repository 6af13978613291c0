// Stand-in for the game server's database: the accounts of one server and what each owns, in memory. Areas add
// their own fields in their own file (partial class Account).
using System;
using System.Collections.Generic;

namespace LocalServers;

public partial class Account
{
	public int uid;
	public string sid;
	public string account, pwd;
	public string sdkUid;
	/// <summary>Empty until the player picks a name (first login)</summary>
	public string name = string.Empty;
	public int level = 1, exp;
	public int coin, cash, tokenMoney, skillPoint;
	public int icon = 1, frame;
	/// <summary>An activation code was accepted (needed while the channel's openactive is on)</summary>
	public bool activated;
	public long createDt;
	public List<int> heroes = new List<int>();
	public Dictionary<int, int> items = new Dictionary<int, int>();
	public List<int> friends = new List<int>();
	public List<Mail> mail = new List<Mail>();
	/// <summary>Quest id → progress; DONE once complete with its reward waiting, TAKEN once its reward is claimed</summary>
	public Dictionary<int, int> quests = new Dictionary<int, int>();
	public const int DONE = -1, TAKEN = -2;
	/// <summary>The daily quest a login completes</summary>
	public const int LOGIN_QUEST = 1;
}

public class Mail
{
	public int id;
	public string title, content;
	public bool read, taken;
	public Dictionary<int, int> items = new Dictionary<int, int>();
}

public partial class ServerState
{
	public readonly List<Account> accounts = new List<Account>();
	int m_NextUid = 10001;

	/// <summary>A new account, as a first login makes it: no name yet, the starting money, a welcome mail with coin</summary>
	public Account Create(string account, string pwd, string sdkUid)
	{
		Account a = new Account { uid = m_NextUid++, account = account, pwd = pwd, sdkUid = sdkUid, coin = 5000, cash = 100, createDt = Now() };
		a.mail.Add(new Mail { id = 1, title = "Welcome", content = "Welcome to the league.", items = { { 1, 500 } } });
		accounts.Add(a);
		return a;
	}

	public Account Find(int uid)
	{
		return accounts.Find(a => a.uid == uid);
	}

	public static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
