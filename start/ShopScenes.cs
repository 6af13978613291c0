// The prefabs of the lobby's shop, item and social screens, as their files would hold them (AssetBundle.RegisterBuilder):
// the screen's script on the root, its lists' cell templates, and what its buttons and fields bind (Input.cs binds
// the input fields of the screens on show). Fields not set here are the blank placeholders a script's fields get.
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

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
			// The fragment shop's tab: its button (FragTab, bound to OnClickOpenFrag(1): the heroes' page), its goods list
			// (ShopExchangeSlot cells) and the fragment icon's long-press reward.
			Make("FragTab", shop.gameObject).AddComponent<Button>();
			shop.FrageShop.scrollableAreaController = List<ShopExchangeSlot>(shop.FrageShop.gameObject, "FragList");
			shop.FrageShop.press_reward = Make("FragIcon", shop.FrageShop.gameObject).AddComponent<LongPressOrClickRewardTrigger>();
			shop.sortTabs.obj_tab = new TabData[0];
		});
		// The backpack: the item list (FEBackpackItem cells), the shown item's name and text, the Use button.
		Panel<FEBackpack>(PANELS + "gameloadpreui/backpack.prefab", backpack =>
		{
			List<FEBackpackItem>(backpack.gameObject, "ItemList");
			backpack.itemInfo.backpack = backpack;
			Make("Use", backpack.gameObject).AddComponent<Button>();
		});
		// The mail: the mail list (MailSlot cells) and the chosen mail's panel, its attachments listed under its grid.
		Panel<FBGameMail>(PANELS + "gameloadpreui/GameMail.prefab", mail =>
		{
			mail.mailController = List<MailSlot>(mail.gameObject, "MailList");
			GameObject slot = Make("InfoSlot", mail.mailPanelInfo.gameObject);
			slot.SetActive(false);
			mail.mailPanelInfo.infoSlot = slot.AddComponent<MailInfoSlot>();
		});
		// The settings window (Lua SettingWindow: the control layout, vibration, music and sound buttons): its gift code button shows
		// the gift code box (GiftCodeActivity: the code field, OK).
		Panel<FEUIBehaviour>(PANELS + "gamesecondui/SettingWindow.prefab", setting =>
		{
			Make("LayoutBtn", setting.gameObject).AddComponent<Button>();
			foreach (string name in new string[] { "VibrateBtn", "MusicBtn", "SoundBtn" })
			{
				GameObject button = Make(name, setting.gameObject);
				button.AddComponent<Button>();
				MakeText("Text", button);
			}
			Make("GiftCodeBtn", setting.gameObject).AddComponent<Button>();
			GameObject box = Make("GiftCode", setting.gameObject);
			box.SetActive(false);
			box.AddComponent<GiftCodeActivity>();
		});
		Panel<FEShopCharacterDetail>(PANELS + "gamesecondui/ShopCharacterDetail.prefab");
		// The club: its name and members, three slots of clubs to join, the new club's name, create and leave buttons.
		Panel<GameClub>(PANELS + "gameloadpreui/GameClubNew.prefab", club =>
		{
			MakeText("ClubName", club.gameObject);
			MakeText("ClubMembers", club.gameObject);
			GameObject list = Make("ClubList", club.gameObject);
			for (int i = 1; i <= 3; i++)
			{
				GameObject slot = Make("Club" + i, list);
				slot.AddComponent<Button>();
				MakeText("Name", slot);
			}
			Make("ClubNameInput", club.gameObject).AddComponent<InputField>();
			Make("CreateBtn", club.gameObject).AddComponent<Button>();
			Make("ExitBtn", club.gameObject).AddComponent<Button>();
		});
		Panel<MyUserInfo>(PREFABS + "popwin/popwiniii/MyUserInfoPanel.prefab");
		// The profile card's head frame window (Lua UserHeadFrameWin: the frame table's frames, HeadFrameSlot cells).
		Panel<UserHeadFrame>(PREFABS + "popwin/popwini/UserHeadFrameWin.prefab");
		Prefab<FEShopItemBugWin>(PREFABS + "popwin/popwini/ShopItemBuyWin.prefab", win => { });
		Prefab<PopBackpackWin>(PREFABS + "popwin/popwini/BackPopWin.prefab", win => { });
		// The friends: the list's cells (Lua FriendCell: name and level; a tap opens the player's profile card, the
		// letter button the letter form), and the letter form (SendPaper: title, content, send).
		Prefab<FBGameFriend>(PREFABS + "functionpanel/gameloadpreui/GameFriend.prefab", friend =>
		{
			friend.dataController = List<LuaCommonSlot>(friend.gameObject, "FriendList");
			LuaCommonSlot cell = (LuaCommonSlot)friend.dataController.cellPrefab;
			cell.luaTarget = cell.gameObject.AddComponent<LuaTarget>();
			cell.luaTarget.luaFileName = "View.FriendCell";
			MakeText("Name", cell.gameObject);
			MakeText("Level", cell.gameObject);
			Make("MailBtn", cell.gameObject).AddComponent<Button>();
			GameObject paper = Make("SendPaper", friend.gameObject);
			paper.SetActive(false);
			paper.AddComponent<SendPaper>();
		});
	}

	// What these prefabs bind, on each panel once it shows (Input.cs Bind)
	static void BindShopScenes()
	{
		foreach (Button button in Object.FindObjectsOfType<Button>())
		{
			if (button.name == "GiftCodeBtn" && s_Bound.Add(button))
			{
				button.onClick.AddListener(button.transform.parent.GetComponentInChildren<GiftCodeActivity>(true).ShowGiftCode);
			}
			if (button.name == "MailBtn" && s_Bound.Add(button))
			{
				button.onClick.AddListener(button.transform.parent.GetComponent<LuaCommonSlot>().OnButtonPress);
			}
			if (button.name == "FragTab" && s_Bound.Add(button))
			{
				FE_GameShop shop = button.transform.parent.GetComponent<FE_GameShop>();
				button.onClick.AddListener(() => shop.OnClickOpenFrag(1));
			}
		}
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
		ScrollRect rect = list.GetComponent<ScrollRect>() ?? list.gameObject.AddComponent<ScrollRect>();
		rect.content = Make("Content", list.gameObject).AddComponent<RectTransform>();
		GameObject cell = Make(name, list.gameObject);
		cell.SetActive(false);
		cell.AddComponent<Button>();
		C c = cell.AddComponent<C>();
		foreach (System.Reflection.FieldInfo f in typeof(C).GetFields())
		{
			if (f.FieldType == typeof(Text))
			{
				Wire(c, f.Name, MakeText(f.Name, cell));
			}
		}
		list.cellPrefab = c;
		return c;
	}

	/// <summary>A scroll list under parent, with its cell template: a C cell named Cell</summary>
	static ScrollableAreaController List<C>(GameObject parent, string name) where C : ScrollableCell
	{
		ScrollableAreaController list = Make(name, parent).AddComponent<ScrollableAreaController>();
		Cell<C>(list, "Cell");
		return list;
	}
}
