// Stand-in game server, the shop and items area: the shop's goods (tools, heroes, skins) and rune prices, buying with
// coin or cash (refused when the money held is short, and past a daily limit), heroes and skins bought outright or for
// fragments, the backpack (items, using and selling them), gift codes (each once an account), and recharge: the goods
// list and a payment order, which stays unpaid (no payment is ever confirmed here).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class GameServer
{
	/// <summary>One shop entry: its page (1 recommended, 2 heroes, 3 skins, 4 tools, 5 recharge), what it gives and its price</summary>
	class Goods
	{
		public int id, page, type, key, value, coin, cash, dailyLimit;
		public string name, pid;
		public decimal rmb;
	}

	static readonly Goods[] s_Goods =
	{
		new Goods { id = 3, page = 1, name = "Mystery Box", type = 5, key = 1, value = 1, coin = 500, dailyLimit = 3 },
		new Goods { id = 1, page = 4, name = "Exp Book", type = 13, key = 1, value = 1, coin = 200 },
		new Goods { id = 2, page = 4, name = "Training Book", type = 18, key = 1, value = 1, cash = 120 },
		new Goods { id = 11, page = 2, name = "Hero 15", type = 2, key = 15, value = 1, coin = 3000 },
		new Goods { id = 12, page = 2, name = "Hero 16", type = 2, key = 16, value = 1, cash = 300 },
		new Goods { id = 21, page = 3, name = "Skin 103009", type = 3, key = 103009, value = 1, cash = 150 },
		new Goods { id = 22, page = 3, name = "Skin 102002", type = 3, key = 102002, value = 1, coin = 8000 },
		new Goods { id = 31, page = 5, name = "60 cash", type = 6, value = 60, pid = "cash60", rmb = 0.99m },
		new Goods { id = 32, page = 5, name = "300 cash", type = 6, value = 300, pid = "cash300", rmb = 4.99m },
	};

	// Backpack items (ids of the client's ch_items table) by reward type; what using one gives, what selling one pays
	static readonly Dictionary<int, int> s_ItemOfType = new Dictionary<int, int> { [13] = 1001, [18] = 1002, [5] = 1003 };
	static readonly Dictionary<int, object> s_ItemUse = new Dictionary<int, object>
	{
		[1001] = new { type = 26, key = 0, value = 100, param = 0 },
		[1003] = new { type = 1, key = 0, value = 300, param = 0 },
	};

	// Gift codes: what each gives
	static readonly Dictionary<string, object[]> s_GiftCodes = new Dictionary<string, object[]>
	{
		["WELCOME"] = new object[] { new { type = 1, key = 0, value = 1000, param = 0 }, new { type = 5, key = 1, value = 2, param = 0 } },
		["FRIENDS"] = new object[] { new { type = 6, key = 0, value = 50, param = 0 } },
	};

	// Fragment exchange: heroes and skins and the fragments each costs
	static readonly int[][] s_HeroFrag = { new[] { 17, 30 }, new[] { 16, 60 } };
	static readonly int[][] s_SkinFrag = { new[] { 103009, 20 }, new[] { 102002, 40 } };

	/// <summary>GetShopInfo: the goods by page (recommend, players, skins, discount), then the same as one shop_list</summary>
	[Tag(2095)]
	object GetShopInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		Func<Goods, JObject> item = g => new JObject
		{
			["id"] = g.id, ["type"] = g.type, ["key"] = g.key, ["value"] = g.value, ["param"] = 0, ["coin"] = g.coin, ["cash"] = g.cash,
			["img"] = "shop_" + g.id,
			["payment"] = new JArray(g.coin > 0 ? new JObject { ["type"] = 1, ["pay"] = g.coin, ["finished"] = Bought(a, g) } : new JObject { ["type"] = 2, ["pay"] = g.cash, ["finished"] = Bought(a, g) }),
		};
		return new JObject
		{
			["shopversion"] = 1,
			["recommend"] = new JArray(s_Goods.Where(g => g.page == 1).Select(item)),
			["players"] = new JArray(s_Goods.Where(g => g.page == 2).Select(item)),
			["skins"] = new JArray(s_Goods.Where(g => g.page == 3).Select(item)),
			// Last: the by-page reader stops at the first object end of this list
			["shop_list"] = new JArray(s_Goods.Select(g => new JObject
			{
				["id"] = g.id, ["shop_page"] = g.page, ["name"] = g.name, ["des"] = g.name, ["type"] = g.type, ["key"] = g.key,
				["value"] = g.value, ["param"] = "0", ["sell_coin"] = g.coin.ToString(), ["sell_cash"] = g.cash.ToString(), ["sell_rmb"] = ((int)(g.rmb * 100)).ToString(),
				["label"] = g.dailyLimit > 0 ? "7" : "0", ["label_value"] = g.dailyLimit.ToString(), ["limit_time"] = Bought(a, g), ["order_id"] = g.pid ?? "",
			})),
		};
	}

	int Bought(Account a, Goods g)
	{
		int n;
		return a.boughtToday.TryGetValue(g.id, out n) ? n : 0;
	}

	/// <summary>GetShopRuneInfo: the prices of one and five rune draws</summary>
	[Tag(2097)]
	object GetShopRuneInfo(Session session, JObject args)
	{
		Me(session, args);
		return new { one_coin = 1000, five_coin = 4500, one_cash = 20, five_cash = 90 };
	}

	/// <summary>BuyShopItem: num of a shop entry, paid in coin (coinType 1) or cash (2); the goods go to the account</summary>
	[Tag(2096)]
	object BuyShopItem(Session session, JObject args)
	{
		Account a = Me(session, args);
		Goods g = s_Goods.FirstOrDefault(x => x.id == (int?)args["id"] && x.pid == null) ?? throw new Refused("shop_item_not_found");
		int num = (int?)args["num"] ?? 1;
		if (num <= 0)
		{
			throw new Refused("shop_num_error");
		}
		if (g.dailyLimit > 0 && Bought(a, g) + num > g.dailyLimit)
		{
			throw new Refused("shop_limit");
		}
		bool cash = g.coin == 0 || (int?)args["coinType"] == 2;
		Pay(a, cash ? 0 : g.coin * num, cash ? g.cash * num : 0);
		a.boughtToday[g.id] = Bought(a, g) + num;
		Give(a, g.type, g.key, g.value * num);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " bought " + num + " x shop item " + g.id + " (coin " + a.coin + ", cash " + a.cash + ")");
		return new { rewards = new[] { new { type = g.type, key = g.key, value = g.value * num, param = 0 } }, coin = a.coin, cash = a.cash, token_money = a.tokenMoney };
	}

	static void Pay(Account a, int coin, int cash)
	{
		if (coin > a.coin)
		{
			throw new Refused("coin_not_enough");
		}
		if (cash > a.cash)
		{
			throw new Refused("cash_not_enough");
		}
		a.coin -= coin;
		a.cash -= cash;
	}

	/// <summary>What a reward gives the account: money, a hero, a skin, fragments, or an item in the backpack</summary>
	void Give(Account a, int type, int key, int value)
	{
		int item;
		switch (type)
		{
			case 1: a.coin += value; break;
			case 6: a.cash += value; break;
			case 2: if (!a.heroes.Contains(key)) a.heroes.Add(key); break;
			case 3: if (!OwnedSkins(a).Contains(key)) OwnedSkins(a).Add(key); break;
			case 19: a.heroFrag += value; break;
			case 20: a.skinFrag += value; break;
			case 26: a.exp += value; break;
			default:
				if (s_ItemOfType.TryGetValue(type, out item))
				{
					a.items[item] = (a.items.ContainsKey(item) ? a.items[item] : 0) + value;
				}
				break;
		}
	}

	/// <summary>BuyPlayer: a hero of the shop's hero page, paid in coin (buyType 1) or cash (2)</summary>
	[Tag(2059)]
	object BuyPlayer(Session session, JObject args)
	{
		Account a = Me(session, args);
		int hero = (int?)args["characterID"] ?? 0;
		Goods g = s_Goods.FirstOrDefault(x => x.page == 2 && x.key == hero) ?? throw new Refused("player_not_in_shop");
		if (a.heroes.Contains(hero))
		{
			throw new Refused("player_owned");
		}
		Pay(a, (int?)args["buyType"] == 2 ? 0 : g.coin, (int?)args["buyType"] == 2 ? g.cash : 0);
		a.heroes.Add(hero);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " bought hero " + hero);
		return new { playerid = hero, coin = a.coin, cash = a.cash };
	}

	/// <summary>GetFragShopInfo: the fragments held and the heroes and skins they buy</summary>
	[Tag(2203)]
	object GetFragShopInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new
		{
			player_frag = a.heroFrag, skin_frag = a.skinFrag,
			player_shop = s_HeroFrag.Select(f => new { playerid = f[0], need_frag = f[1] }),
			skin_shop = s_SkinFrag.Select(f => new { skinid = f[0], need_frag = f[1] }),
		};
	}

	[Tag(2204)]
	object BuyPlayerUseFrag(Session session, JObject args)
	{
		Account a = Me(session, args);
		int hero = (int?)args["playerID"] ?? 0;
		int[] f = s_HeroFrag.FirstOrDefault(x => x[0] == hero) ?? throw new Refused("player_not_in_shop");
		if (a.heroes.Contains(hero))
		{
			throw new Refused("player_owned");
		}
		if (a.heroFrag < f[1])
		{
			throw new Refused("frag_not_enough");
		}
		a.heroFrag -= f[1];
		a.heroes.Add(hero);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " exchanged " + f[1] + " fragments for hero " + hero);
		return new { player_frag = a.heroFrag, skin_frag = a.skinFrag, rewards = new[] { new { type = 2, key = hero, value = 1, param = 0 } } };
	}

	[Tag(2205)]
	object BuySkinUseFrag(Session session, JObject args)
	{
		Account a = Me(session, args);
		int skin = (int?)args["skinID"] ?? 0;
		int[] f = s_SkinFrag.FirstOrDefault(x => x[0] == skin) ?? throw new Refused("skin_not_in_shop");
		if (OwnedSkins(a).Contains(skin))
		{
			throw new Refused("skin_owned");
		}
		if (a.skinFrag < f[1])
		{
			throw new Refused("frag_not_enough");
		}
		a.skinFrag -= f[1];
		OwnedSkins(a).Add(skin);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " exchanged " + f[1] + " fragments for skin " + skin);
		return new { player_frag = a.heroFrag, skin_frag = a.skinFrag, rewards = new[] { new { type = 3, key = skin, value = 1, param = 0 } } };
	}

	/// <summary>GetBagInfo: the backpack's items and counts</summary>
	[Tag(2187)]
	object GetBagInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		return new { item_list = a.items.Where(i => i.Value > 0).Select(i => new { id = i.Key, num = i.Value }), coin = a.coin, token_money = a.tokenMoney };
	}

	/// <summary>UseBagItem: num of an item are used up and give their rewards; the backpack after it</summary>
	[Tag(2188)]
	object UseBagItem(Session session, JObject args)
	{
		Account a = Me(session, args);
		int item = (int?)args["id"] ?? 0, num = (int?)args["num"] ?? 1;
		Take(a, item, num);
		object use;
		if (!s_ItemUse.TryGetValue(item, out use))
		{
			a.items[item] += num;
			throw new Refused("item_cannot_use");
		}
		JObject reward = JObject.FromObject(use);
		reward["value"] = (int)reward["value"] * num;
		Give(a, (int)reward["type"], (int)reward["key"], (int)reward["value"]);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " used " + num + " x item " + item);
		return new { item_list = a.items.Where(i => i.Value > 0).Select(i => new { id = i.Key, num = i.Value }), rewards = new[] { reward }, coin = a.coin, token_money = a.tokenMoney };
	}

	static void Take(Account a, int item, int num)
	{
		int held;
		if (num <= 0 || !a.items.TryGetValue(item, out held) || held < num)
		{
			throw new Refused("item_not_enough");
		}
		a.items[item] = held - num;
	}

	/// <summary>UseGift: a known code, once an account, gives its rewards</summary>
	[Tag(2129)]
	object UseGift(Session session, JObject args)
	{
		Account a = Me(session, args);
		string code = ((string)args["code"] ?? "").Trim().ToUpperInvariant();
		object[] rewards;
		if (!s_GiftCodes.TryGetValue(code, out rewards))
		{
			throw new Refused("gift_code_error");
		}
		if (!a.giftCodes.Add(code))
		{
			throw new Refused("gift_code_used");
		}
		foreach (JObject r in rewards.Select(JObject.FromObject))
		{
			Give(a, (int)r["type"], (int)r["key"], (int)r["value"]);
		}
		Console.WriteLine("game server " + id + ": uid " + a.uid + " redeemed gift code " + code);
		return new { rewards };
	}

	/// <summary>GetGoodsList: the recharge products (product id, price in real money, cash it credits once paid)</summary>
	[Tag(2197)]
	object GetGoodsList(Session session, JObject args)
	{
		Me(session, args);
		return new { goods_list = s_Goods.Where(g => g.pid != null).Select(g => new { id = g.pid, price = g.rmb.ToString(System.Globalization.CultureInfo.InvariantCulture), count = g.value.ToString() }) };
	}

	/// <summary>RequestPaymentOrder: an order for a product, left UNPAID: the billing here never confirms a payment, so no cash is credited</summary>
	[Tag(2198)]
	object RequestPaymentOrder(Session session, JObject args)
	{
		Account a = Me(session, args);
		Goods g = s_Goods.FirstOrDefault(x => x.pid != null && x.pid == (string)args["pid"]) ?? throw new Refused("goods_not_found");
		string order = "order-" + a.uid + "-" + (++a.orders);
		Console.WriteLine("game server " + id + ": uid " + a.uid + " order " + order + " for " + g.pid + ": UNPAID");
		return new
		{
			server_id = id, on_pay = 0, order_serial = order, goods_id = g.pid, @params = "",
			order = new { order_serial = order, goods_id = g.pid, goods = new { id = g.pid, price = g.rmb, name = g.name }, param = "" },
		};
	}
}

public partial class Account
{
	public int heroFrag, skinFrag, orders;
	public Dictionary<int, int> boughtToday = new Dictionary<int, int>();
	public HashSet<string> giftCodes = new HashSet<string>();
}
