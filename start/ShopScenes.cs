// The prefabs of the lobby's shop, item and social screens, as their files would hold them (AssetBundle.RegisterBuilder):
// the screen's script on the root, its lists' cell templates, and what its buttons and fields bind (Input.cs binds
// the input fields of the screens on show). Fields not set here are the blank placeholders a script's fields get.
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	const string PREFABS = "assets/fblobby/res/prefab/";

	static void RegisterShopScenes()
	{
		// The shop's goods lists: cells of the Lua cell script ShopItemSlot (name, price; a tap opens the buy window);
		// the recharge list's cells are FEShopGoood (price, cash; its buy button).
		Panel<FE_GameShop>(PANELS + "gameloadpreui/fe_gameshop.prefab", shop =>
		{
			foreach (ScrollableAreaController list in new[] { shop.scrollarea_recomend, shop.scrollarea_characterskin })
			{
				list.cellPrefab = Cell<LuaCommonSlot>(list, "ShopItem");
				LuaTarget lua = list.cellPrefab.gameObject.AddComponent<LuaTarget>();
				lua.luaFileName = "View.ShopItemSlot";
				((LuaCommonSlot)list.cellPrefab).luaTarget = lua;
				MakeText("Name", list.cellPrefab.gameObject);
				MakeText("Price", list.cellPrefab.gameObject);
			}
			Cell<FEShopGoood>(shop.scrollarea_recharge, "Goods");
		});
		Prefab<FEShopItemBugWin>(PREFABS + "popwin/popwini/ShopItemBuyWin.prefab", win => { });
		Prefab<PopBackpackWin>(PREFABS + "popwin/popwini/BackPopWin.prefab", win => { });
		Prefab<FBGameFriend>(PREFABS + "functionpanel/gameloadpreui/GameFriend.prefab", friend =>
		{
			friend.dataController = List<FriendSlot>(friend.gameObject, "FriendList");
		});
	}

	/// <summary>A prefab holding the script T on its root; fill sets what the prefab file sets on it</summary>
	static void Prefab<T>(string path, System.Action<T> fill) where T : MonoBehaviour
	{
		AssetBundle.RegisterBuilder(path, prefab =>
		{
			prefab.AddComponent<RectTransform>();
			fill(prefab.AddComponent<T>());
		});
	}

	/// <summary>The list's cell template, a C named name (inactive) with a Button (the user taps the cell), and the
	/// content the cells go under</summary>
	static C Cell<C>(ScrollableAreaController list, string name) where C : ScrollableCell
	{
		list.ScrollRect.content = Make("Content", list.gameObject).AddComponent<RectTransform>();
		GameObject cell = Make(name, list.gameObject);
		cell.SetActive(false);
		cell.AddComponent<Button>();
		C c = cell.AddComponent<C>();
		list.cellPrefab = c;
		return c;
	}

	/// <summary>A scroll list under parent: its ScrollRect's content and the cell template, a C cell (inactive)</summary>
	static ScrollableAreaController List<C>(GameObject parent, string name) where C : ScrollableCell
	{
		GameObject go = Make(name, parent);
		ScrollRect rect = go.AddComponent<ScrollRect>();
		rect.content = Make("Content", go).AddComponent<RectTransform>();
		ScrollableAreaController list = go.AddComponent<ScrollableAreaController>();
		GameObject cell = Make("Cell", go);
		cell.SetActive(false);
		list.cellPrefab = cell.AddComponent<C>();
		return list;
	}
}
