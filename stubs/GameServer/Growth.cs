// Stand-in game server, the growth area: a hero's skills (learn for coins, equip in its slots, buy a slot), runes (crests) on
// the attack/defence/HP pages, coaches, and the beginner's advanced-training track with its rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class GameServer
{
	const int SKILL_PRICE = 500, SLOT_PRICE = 1000, COACH_PRICE = 2000;

	/// <summary>GetPlayerSkillInfo: a hero's learned skills, the equipped ones and its slot count</summary>
	[Tag(2156)]
	object GetPlayerSkillInfo(Session session, JObject args)
	{
		int hero = Int(Params(args, "playerid")[0]);
		return SkillInfo(Owner(session, args, hero), hero);
	}

	object SkillInfo(Account a, int hero)
	{
		HeroSkills s = a.Skills(hero);
		return new
		{
			playerid = hero, coin = a.coin, slots = s.slots, skill_list = s.learned.Select(k => new { id = k, equip = s.equipped.Contains(k) ? 1 : 0 }),
			study_list = Learnable().Where(k => !s.learned.Contains(k)),
		};
	}

	// The skills a hero can learn: the common skills (type 1) of the skill table the data ships
	static List<int> s_Learnable;

	static List<int> Learnable()
	{
		if (s_Learnable == null)
		{
			string[] lines = System.IO.File.ReadAllLines("assets/fbshare/res/tables/skilltable.csv");
			int type = Array.IndexOf(lines[0].Split(','), "type");
			s_Learnable = lines.Skip(1).Select(l => l.Split(',')).Where(f => f[type].Trim() == "1").Select(f => Int(f[0])).ToList();
		}
		return s_Learnable;
	}

	/// <summary>LearnSkill "hero|skill": costs SKILL_PRICE coins</summary>
	[Tag(2158)]
	object LearnSkill(Session session, JObject args)
	{
		string[] p = Params(args, "playerid", "skillid");
		int hero = Int(p[0]), skill = Int(p.Length > 1 ? p[1] : "");
		Account a = Owner(session, args, hero);
		HeroSkills s = a.Skills(hero);
		if (s.learned.Contains(skill))
		{
			throw new Refused("skill_learned");
		}
		Pay(a, SKILL_PRICE);
		s.learned.Add(skill);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " hero " + hero + " learned skill " + skill);
		return SkillInfo(a, hero);
	}

	/// <summary>EquipOrOffSkill "hero|skill": equips a learned skill in a free slot, or takes an equipped one off</summary>
	[Tag(2159)]
	object EquipOrOffSkill(Session session, JObject args)
	{
		string[] p = Params(args, "playerid", "skillid");
		int hero = Int(p[0]), skill = Int(p.Length > 1 ? p[1] : "");
		Account a = Owner(session, args, hero);
		HeroSkills s = a.Skills(hero);
		if (!s.learned.Contains(skill))
		{
			throw new Refused("skill_not_learned");
		}
		if (!s.equipped.Remove(skill))
		{
			if (s.equipped.Count >= s.slots)
			{
				throw new Refused("skill_slot_full");
			}
			s.equipped.Add(skill);
		}
		return SkillInfo(a, hero);
	}

	/// <summary>BuySkillSlot: one more slot for the hero, for SLOT_PRICE coins</summary>
	[Tag(2157)]
	object BuySkillSlot(Session session, JObject args)
	{
		int hero = Int(Params(args, "playerid")[0]);
		Account a = Owner(session, args, hero);
		Pay(a, SLOT_PRICE);
		a.Skills(hero).slots++;
		return SkillInfo(a, hero);
	}

	static void Pay(Account a, int coins)
	{
		if (a.coin < coins)
		{
			throw new Refused("coin_not_enough");
		}
		a.coin -= coins;
	}

	/// <summary>GetRuneInfo: the account's runes; pos 0 is not on a page</summary>
	[Tag(2086)]
	object GetRuneInfo(Session session, JObject args)
	{
		return Runes(Me(session, args));
	}

	static object Runes(Account a)
	{
		return new { rune_list = a.runes.Select(r => new { r.insid, r.dataid, r.level, r.type, r.pos }), page_name = a.runePageName };
	}

	/// <summary>EquipRune: puts the rune in a slot of its page (a rune already there goes back to the list)</summary>
	[Tag(2087)]
	object EquipRune(Session session, JObject args)
	{
		Account a = Me(session, args);
		Rune r = RuneOf(a, (int?)args["insid"] ?? 0);
		int pos = (int?)args["position"] ?? 0;
		if (pos <= 0)
		{
			throw new Refused("rune_position_error");
		}
		a.runes.Where(x => x.type == r.type && x.pos == pos).ToList().ForEach(x => x.pos = 0);
		r.pos = pos;
		Console.WriteLine("game server " + id + ": uid " + a.uid + " put rune " + r.dataid + " in slot " + pos + " of page " + r.type);
		return Runes(a);
	}

	[Tag(2088)]
	object TakeOffRune(Session session, JObject args)
	{
		Account a = Me(session, args);
		RuneOf(a, (int?)args["insid"] ?? 0).pos = 0;
		return Runes(a);
	}

	static Rune RuneOf(Account a, int insid)
	{
		Rune r = a.runes.Find(x => x.insid == insid);
		if (r == null)
		{
			throw new Refused("rune_not_exist");
		}
		return r;
	}

	/// <summary>ModifyRunePageName: an empty name is refused</summary>
	[Tag(2091)]
	object ModifyRunePageName(Session session, JObject args)
	{
		Account a = Me(session, args);
		string name = ((string)args["name"] ?? "").Trim();
		if (name == "")
		{
			throw new Refused("name_empty");
		}
		a.runePageName = name;
		return new { name, page = args["page"] };
	}

	/// <summary>GetCrestRunInfo: the crests (the runes of the rune pages)</summary>
	[Tag(2094)]
	object GetCrestRunInfo(Session session, JObject args)
	{
		return Runes(Me(session, args));
	}

	/// <summary>GetCoachInfo: the coaches the account holds and the one on its page</summary>
	[Tag(2162)]
	object GetCoachInfo(Session session, JObject args)
	{
		return Coaches(Me(session, args));
	}

	static object Coaches(Account a)
	{
		return new { coin = a.coin, coach_list = a.coaches.Select(c => new { id = c, equip = c == a.coachOn ? 1 : 0 }) };
	}

	/// <summary>EquipAssistCoach: puts a held coach on the page</summary>
	[Tag(2164)]
	object EquipAssistCoach(Session session, JObject args)
	{
		Account a = Me(session, args);
		int coach = Int(Params(args, "id")[0]);
		if (!a.coaches.Contains(coach))
		{
			throw new Refused("coach_not_own");
		}
		a.coachOn = coach;
		Console.WriteLine("game server " + id + ": uid " + a.uid + " put coach " + coach + " on the page");
		return Coaches(a);
	}

	/// <summary>BuyCoach: a coach for COACH_PRICE coins</summary>
	[Tag(2166)]
	object BuyCoach(Session session, JObject args)
	{
		Account a = Me(session, args);
		int coach = Int(Params(args, "id")[0]);
		if (a.coaches.Contains(coach))
		{
			throw new Refused("coach_owned");
		}
		Pay(a, COACH_PRICE);
		a.coaches.Add(coach);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " bought coach " + coach);
		return Coaches(a);
	}

	/// <summary>GetAdvanceInfo: the three sections of the track, their stages' progress ("n;n;n"), rewards, taken or not</summary>
	[Tag(2176)]
	object GetAdvanceInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { list = Enumerable.Range(1, 3).Select(s => new { id = s, totalNum = 3, tag = a.advanceTaken.Contains(s) ? 1 : 0, curNum = string.Join(";", a.Advance(s)), rewards = AdvanceRewards(s) }) };
	}

	static object[] AdvanceRewards(int section)
	{
		return new object[] { new { type = 1, key = 0, value = 500 * section, param = 0 } };
	}

	/// <summary>UpgradeRole: the progress of a section's three stages after a training match</summary>
	[Tag(2180)]
	object UpgradeRole(Session session, JObject args)
	{
		Account a = Me(session, args);
		int section = (int?)args["section"] ?? 0;
		if (section < 1 || section > 3)
		{
			throw new Refused("section_error");
		}
		int[] stages = a.Advance(section);
		for (int i = 0; i < 3; i++)
		{
			stages[i] = Math.Max(stages[i], (int?)args["stage" + (i + 1)] ?? 0);
		}
		return new { section, stage = string.Join(";", stages) };
	}

	/// <summary>GetAdvanceRewardInfo: a finished section's reward (coins), once</summary>
	[Tag(2177)]
	object GetAdvanceRewardInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		int section = (int?)args["section"] ?? 0;
		if (section < 1 || section > 3 || a.Advance(section).Contains(0))
		{
			throw new Refused("advance_not_finished");
		}
		if (!a.advanceTaken.Add(section))
		{
			throw new Refused("reward_taken");
		}
		a.coin += 500 * section;
		Console.WriteLine("game server " + id + ": uid " + a.uid + " took the reward of section " + section + ", coin " + a.coin);
		return new { section, rewards = AdvanceRewards(section), coin = a.coin };
	}
}

public class HeroSkills
{
	public int slots = 2;
	public List<int> learned = new List<int>(), equipped = new List<int>();
}

public class Rune
{
	public int insid, dataid, level = 1, type, pos;
}

public partial class Account
{
	public Dictionary<int, HeroSkills> skills = new Dictionary<int, HeroSkills>();
	public List<Rune> runes = new List<Rune> { new Rune { insid = 1, dataid = 10002, type = 1 }, new Rune { insid = 2, dataid = 10114, type = 2 } };
	public string runePageName = "";
	public List<int> coaches = new List<int> { 1 };
	public int coachOn;
	public Dictionary<int, int[]> advance = new Dictionary<int, int[]>();
	public HashSet<int> advanceTaken = new HashSet<int>();

	public HeroSkills Skills(int hero)
	{
		HeroSkills s;
		if (!skills.TryGetValue(hero, out s))
		{
			skills[hero] = s = new HeroSkills();
		}
		return s;
	}

	public int[] Advance(int section)
	{
		int[] s;
		if (!advance.TryGetValue(section, out s))
		{
			advance[section] = s = new int[3];
		}
		return s;
	}
}
