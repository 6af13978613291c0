// Stand-in game server, the heroes area: marking a hero, wearing a skin, players' reviews of a hero, accessories
// (ornaments) of a skin, training a hero with training books and the new player's starting pick. Requests the Lua
// sends through HttpModule.CommonAccess carry {"param":…}; several values go as "a|b".
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class GameServer
{
	/// <summary>The request's values: args.param split at '|', else the named args</summary>
	static string[] Params(JObject args, params string[] names)
	{
		JToken p = args["param"];
		if (p != null && p.Type != JTokenType.Object)
		{
			return ((string)p ?? "").Split('|');
		}
		JObject o = p as JObject ?? args;
		return names.Select(n => (string)o[n] ?? "").ToArray();
	}

	/// <summary>A number the request carries (the Lua's numbers come as 17.0)</summary>
	static int Int(string value)
	{
		double n;
		return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n) ? (int)n : 0;
	}

	Account Owner(Session session, JObject args, int hero)
	{
		Account a = Me(session, args);
		if (!a.heroes.Contains(hero))
		{
			throw new Refused("player_not_own");
		}
		return a;
	}

	/// <summary>MarkPlayer: marks the hero as often used, or unmarks a marked one</summary>
	[Tag(2068)]
	object MarkPlayer(Session session, JObject args)
	{
		int hero = Int(Params(args, "playerID")[0]);
		Account a = Owner(session, args, hero);
		bool set = !a.marked.Remove(hero);
		if (set)
		{
			a.marked.Add(hero);
		}
		Console.WriteLine("game server " + id + ": uid " + a.uid + (set ? " marked" : " unmarked") + " hero " + hero);
		return new { playerid = hero, mark = set ? 1 : 0 };
	}

	/// <summary>ChangePlayerSkin: the hero wears one of its skins (rows of character.csv): its first, or one the account owns</summary>
	[Tag(2066)]
	object ChangePlayerSkin(Session session, JObject args)
	{
		string[] p = Params(args, "playerID", "skinID");
		int hero = Int(p[0]), skin = Int(p[1]);
		Account a = Owner(session, args, hero);
		if (skin != FirstSkin(hero) && !(SkinsOf(hero).ContainsValue(skin) && OwnedSkins(a).Contains(skin)))
		{
			throw new Refused("skin_not_own");
		}
		a.worn[hero] = skin;
		Console.WriteLine("game server " + id + ": uid " + a.uid + " hero " + hero + " wears skin " + skin);
		return new { playerid = hero, skin };
	}

	// The skins of each hero (characterid → skinID by skin_index) from the hero table the data ships
	static Dictionary<int, SortedList<int, int>> s_Skins;

	static SortedList<int, int> SkinsOf(int hero)
	{
		if (s_Skins == null)
		{
			s_Skins = new Dictionary<int, SortedList<int, int>>();
			string[] lines = System.IO.File.ReadAllLines("assets/fbshare/res/tables/character.csv");
			string[] head = lines[0].Split(',');
			int h = Array.IndexOf(head, "characterid"), index = Array.IndexOf(head, "skin_index"), skin = Array.IndexOf(head, "skinID");
			foreach (string line in lines.Skip(1))
			{
				string[] f = line.Split(',');
				if (!s_Skins.ContainsKey(Int(f[h])))
				{
					s_Skins[Int(f[h])] = new SortedList<int, int>();
				}
				s_Skins[Int(f[h])][Int(f[index])] = Int(f[skin]);
			}
		}
		SortedList<int, int> list;
		return s_Skins.TryGetValue(hero, out list) ? list : new SortedList<int, int>();
	}

	static int FirstSkin(int hero)
	{
		SortedList<int, int> skins = SkinsOf(hero);
		return skins.Count > 0 ? skins.Values[0] : 0;
	}

	/// <summary>The skin the hero wears: its first until another is put on</summary>
	public static int Worn(Account a, int hero)
	{
		int skin;
		return a.worn.TryGetValue(hero, out skin) ? skin : FirstSkin(hero);
	}

	/// <summary>The skins bought, with the setting STARTER_SKINS a new account has</summary>
	public List<int> OwnedSkins(Account a)
	{
		if (a.skins == null)
		{
			a.skins = servers.settings["STARTER_SKINS"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(Int).ToList();
		}
		return a.skins;
	}

	/// <summary>GetEvaluationInfo: the players' reviews of a hero, most praised first</summary>
	[Tag(2190)]
	object GetEvaluationInfo(Session session, JObject args)
	{
		Me(session, args);
		int hero = Int(Params(args, "playerid")[0]);
		return new { playerid = hero, list = state.reviews.Where(r => r.hero == hero).OrderByDescending(r => r.praise).Select(r => new { r.id, r.name, r.content, r.praise }) };
	}

	/// <summary>PraiseEvaluation: one praise a review and account</summary>
	[Tag(2191)]
	object PraiseEvaluation(Session session, JObject args)
	{
		Account a = Me(session, args);
		Review r = state.reviews.Find(x => x.id == Int(Params(args, "id")[0]));
		if (r == null)
		{
			throw new Refused("evaluation_not_exist");
		}
		if (!r.praisedBy.Add(a.uid))
		{
			throw new Refused("evaluation_praised");
		}
		r.praise++;
		return new { r.id, r.praise };
	}

	/// <summary>SendEvaluation "hero|text": a review of a hero; an empty text is refused</summary>
	[Tag(2192)]
	object SendEvaluation(Session session, JObject args)
	{
		string[] p = Params(args, "playerid", "content");
		Account a = Me(session, args);
		string text = p.Length > 1 ? string.Join("|", p.Skip(1)).Trim() : "";
		if (text == "")
		{
			throw new Refused("evaluation_empty");
		}
		Review r = new Review { id = state.reviews.Count + 1, hero = Int(p[0]), name = a.name, content = text };
		state.reviews.Add(r);
		Console.WriteLine("game server " + id + ": " + a.name + " reviewed hero " + r.hero + ": " + text);
		return new { r.id, playerid = r.hero, r.name, r.content, r.praise };
	}

	/// <summary>GetOrnamentInfo: the ornaments the account holds and which of them the skin wears</summary>
	[Tag(2206)]
	object GetOrnamentInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		int skin = Int(Params(args, "skin")[0]);
		return Ornaments(a, skin);
	}

	/// <summary>TakeOffOrEquipOrnament "skin|ornament": puts the ornament on the skin, or takes it off</summary>
	[Tag(2207)]
	object TakeOffOrEquipOrnament(Session session, JObject args)
	{
		Account a = Me(session, args);
		string[] p = Params(args, "skin", "id");
		int skin = Int(p[0]), ornament = Int(p.Length > 1 ? p[1] : "");
		if (!a.ornaments.ContainsKey(ornament))
		{
			throw new Refused("ornament_not_own");
		}
		bool on = a.ornaments[ornament] != skin;
		a.ornaments[ornament] = on ? skin : 0;
		Console.WriteLine("game server " + id + ": uid " + a.uid + (on ? " put ornament " : " took off ornament ") + ornament + (on ? " on skin " : " from skin ") + skin);
		return Ornaments(a, skin);
	}

	static object Ornaments(Account a, int skin)
	{
		return new { skin, ornament_list = a.ornaments.Select(o => new { id = o.Key, equip = o.Value == skin ? 1 : 0 }) };
	}

	/// <summary>GetPlayerTrainingInfo: a hero's training level and exp</summary>
	[Tag(2200)]
	object GetPlayerTrainingInfo(Session session, JObject args)
	{
		int hero = Int(Params(args, "playerid")[0]);
		Account a = Owner(session, args, hero);
		int exp;
		a.trainExp.TryGetValue(hero, out exp);
		return new { playerid = hero, level = 1 + exp / 100, exp = exp % 100 };
	}

	/// <summary>GetTrainingBooks: the training books the account holds</summary>
	[Tag(2201)]
	object GetTrainingBooks(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { book_list = a.books.Select(b => new { id = b.Key, num = b.Value }) };
	}

	/// <summary>TrainingPlayer "hero|book": a book spent on the hero gives it exp (book id % 100 * 10)</summary>
	[Tag(2202)]
	object TrainingPlayer(Session session, JObject args)
	{
		string[] p = Params(args, "playerid", "bookid");
		int hero = Int(p[0]), book = Int(p.Length > 1 ? p[1] : "");
		Account a = Owner(session, args, hero);
		int held;
		if (!a.books.TryGetValue(book, out held) || held == 0)
		{
			throw new Refused("book_not_enough");
		}
		a.books[book] = held - 1;
		a.trainExp[hero] = a.trainExp.GetValueOrDefault(hero) + book % 100 * 10;
		Console.WriteLine("game server " + id + ": uid " + a.uid + " trained hero " + hero + " with book " + book);
		return GetPlayerTrainingInfo(session, new JObject { ["param"] = hero.ToString(), ["sid"] = args["sid"] });
	}

}

public class Review
{
	public int id, hero, praise;
	public string name, content;
	public HashSet<int> praisedBy = new HashSet<int>();
}

public partial class ServerState
{
	public readonly List<Review> reviews = new List<Review>();
}

public partial class Account
{
	/// <summary>Skins bought (null until the server first reads them) and the skin each hero wears</summary>
	public List<int> skins;
	public Dictionary<int, int> worn = new Dictionary<int, int>();
	/// <summary>Ornaments held (ch_player_accessory ids) and the skin each is on (0: none)</summary>
	public Dictionary<int, int> ornaments = new Dictionary<int, int> { [1] = 0 };
	/// <summary>Training books held and each hero's training exp</summary>
	public Dictionary<int, int> books = new Dictionary<int, int> { [301] = 2, [302] = 1 };
	public Dictionary<int, int> trainExp = new Dictionary<int, int>();
}
