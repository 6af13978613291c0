// Stand-in game server, the login area: func port, pushed Lua, account and SDK login (a first login makes the account,
// with no name yet), activation codes for SDK logins while the channel's openactive is on, the name, logout, the role per server.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class GameServer
{
	// Activation codes not used yet (setting ACTIVATION_CODES)
	readonly HashSet<string> m_Codes = new HashSet<string>();

	/// <summary>A first login's account: no name yet, the starting money and heroes (STARTER_HEROES, rows of the hero table)</summary>
	Account Create(string account, string pwd, string sdkUid)
	{
		Account a = state.Create(account, pwd, sdkUid);
		foreach (string hero in servers.settings["STARTER_HEROES"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			a.heroes.Add(int.Parse(hero));
		}
		return a;
	}

	/// <summary>The accounts of the setting SERVERn_ACCOUNTS: login/password/name/level;… (login sdk:UID for an SDK account), and the friends of SERVERn_FRIENDS</summary>
	void Seed()
	{
		foreach (string entry in servers.settings["SERVER" + id + "_ACCOUNTS"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] f = entry.Trim().Split('/');
			bool sdk = f[0].StartsWith("sdk:");
			Account a = Create(sdk ? null : f[0], sdk ? null : f[1], sdk ? f[0].Substring(4) : null);
			a.name = f[2];
			a.level = int.Parse(f[3]);
			a.activated = true;
		}
		// SERVERn_FRIENDS: name:name;… pairs who are friends from the start
		foreach (string pair in servers.settings["SERVER" + id + "_FRIENDS"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			Account a = state.accounts.Find(x => x.name == pair.Split(':')[0].Trim()), f = state.accounts.Find(x => x.name == pair.Split(':')[1].Trim());
			a.friends.Add(f.uid);
			f.friends.Add(a.uid);
		}
	}

	bool OpenActive
	{
		get { return servers.settings.Int("OPEN_ACTIVE") == 1; }
	}

	[Tag(2004)]
	object GetAutoFuncPort(Session session, JObject args)
	{
		return new { func_port = funcPort, match_port = servers.settings.Int("MATCH_PORT"), chat_port = chatPort };
	}

	/// <summary>GetLuaInfo: the Lua scripts the server pushes at login; this server keeps none</summary>
	[Tag(2211)]
	object GetLuaInfo(Session session, JObject args)
	{
		return new { scripts = new JArray() };
	}

	/// <summary>Account login: a new account name makes the account; a known one needs its password</summary>
	[Tag(2007)]
	object Login(Session session, JObject args)
	{
		string name = (string)args["account"], pwd = (string)args["pwd"];
		if (string.IsNullOrEmpty(name))
		{
			throw new Refused("account_empty");
		}
		Account a = state.accounts.Find(x => x.account == name && x.sdkUid == null) ?? Create(name, pwd, null);
		if (a.pwd != pwd)
		{
			throw new Refused("wrong_password");
		}
		return Enter(session, a, false).User();
	}

	/// <summary>SDK login by the SDK's user id; enableActivity 0 asks the activation code check</summary>
	[Tag(2008)]
	object SdkLogin(Session session, JObject args)
	{
		string sdkUid = (string)args["sdkUID"];
		if (string.IsNullOrEmpty(sdkUid))
		{
			throw new Refused("session_failed");
		}
		Account a = state.accounts.Find(x => x.sdkUid == sdkUid) ?? Create(null, null, sdkUid);
		return SdkReply(Enter(session, a, OpenActive && (int)args["enableActivity"] == 0));
	}

	object SdkReply(Account a)
	{
		return new { user = a.User(), ingame = 0, acc_info = new { username = a.sdkUid ?? a.account, token = a.sid }, server_id = id };
	}

	/// <summary>Binds the account to the session with a new sid; refused while it still needs an activation code</summary>
	Account Enter(Session session, Account a, bool needCode)
	{
		if (needCode && !a.activated)
		{
			throw new Refused("need_activity_code");
		}
		a.sid = Guid.NewGuid().ToString("N");
		session.account = a;
		if (!a.quests.ContainsKey(Account.LOGIN_QUEST))
		{
			a.quests[Account.LOGIN_QUEST] = Account.DONE;
		}
		Console.WriteLine("game server " + id + ": " + (a.sdkUid ?? a.account) + " logged in as uid " + a.uid + (a.name == "" ? " (no name yet)" : " (" + a.name + ")"));
		return a;
	}

	/// <summary>An unused code activates the SDK user's account and logs it in</summary>
	[Tag(2013)]
	object CheckActivityCode(Session session, JObject args)
	{
		string sdkUid = (string)args["sdkUID"], code = (string)args["code"];
		Account a = string.IsNullOrEmpty(sdkUid) ? null : state.accounts.Find(x => x.sdkUid == sdkUid);
		if (a == null)
		{
			throw new Refused("session_failed");
		}
		if (m_Codes.Count == 0)
		{
			foreach (string c in servers.settings["ACTIVATION_CODES"].Split(','))
			{
				m_Codes.Add(c.Trim());
			}
		}
		if (code == null || !m_Codes.Remove(code))
		{
			throw new Refused("activity_code_error");
		}
		a.activated = true;
		return SdkReply(Enter(session, a, false));
	}

	/// <summary>The first name of a new account; taken names and empty ones are refused</summary>
	[Tag(2014)]
	object SetUserName(Session session, JObject args)
	{
		Account a = Me(session, args);
		// The Lua sends it through HttpModule.CommonAccess("SetUserName", name): {"param":name}
		JToken given = args["name"] ?? (args["param"] is JObject ? args["param"]["name"] : args["param"]);
		string name = ((string)given ?? "").Trim();
		if (name == "")
		{
			throw new Refused("name_empty");
		}
		if (a.name != "")
		{
			throw new Refused("name_set");
		}
		if (state.accounts.Exists(x => x.name == name))
		{
			throw new Refused("name_exist");
		}
		a.name = name;
		Console.WriteLine("game server " + id + ": uid " + a.uid + " is named " + name);
		return a.User();
	}

	[Tag(2012)]
	object AccountLogout(Session session, JObject args)
	{
		Account a = Me(session, args);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " logged out");
		a.sid = null;
		session.account = null;
		return new { uid = a.uid };
	}

	/// <summary>GET /GetUserInfo?sdkuid=: the role the SDK user has on this server</summary>
	JArray GetUserInfo(string sdkUid)
	{
		lock (state)
		{
			Account a = state.accounts.Find(x => x.sdkUid == sdkUid && sdkUid != null);
			Console.WriteLine("game server " + id + ": GetUserInfo " + sdkUid + (a == null ? ": no role" : ": " + a.name + " level " + a.level));
			if (a == null)
			{
				return new JArray(new JObject { ["error"] = "no_role" });
			}
			return Reply(new { uid = a.uid, level = a.level, name = a.name, icon = a.icon.ToString() });
		}
	}

	// Client logs (load time, login screen, repair) and the real-name check: kept in the log
	[Tag(2024)] object LoadLog(Session session, JObject args) { return Logged("load", args); }
	[Tag(2027)] object UpdateLog(Session session, JObject args) { return Logged("update", args); }
	[Tag(2028)] object LoginUILog(Session session, JObject args) { return Logged("login screen", args); }
	[Tag(2009)] object Identification(Session session, JObject args) { return Logged("identification", args); }

	object Logged(string what, JObject args)
	{
		Console.WriteLine("game server " + id + ": log " + what + " " + args.ToString(Newtonsoft.Json.Formatting.None));
		return new { time = ServerState.Now() };
	}
}

public partial class Account
{
	/// <summary>The user object of the login replies</summary>
	public object User()
	{
		return new
		{
			uid, sid, name, level, exp, coin, cash, token_money = tokenMoney, skill_point = skillPoint, iconid = icon, frame,
			nowdt = ServerState.Now(), create_dt = createDt, credit = 100, ingame = 0, role = heroes.Count > 0 ? 1 : 0,
		};
	}
}
