/*
 * Lets the local player pick a new avatar from the sprites under Images/HeadIcon and sends the
 * choice to the server. ShowUserHead rebuilds the icon dictionary and the grid each time it runs.
 * UserHeadSlot clicks write the shared static headIcon and call SetSelectStatus. OnChangeHead
 * sends that id, and its success callback stores the returned id, refreshes the main avatar and
 * closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using LuaFramework;

public class HeadIconData
{
	public int icon;
	public Sprite img;
}

public class UserHeadChange : MonoBehaviour
{
	public GridLayoutGroup grid;
	public HeadSlot headSlot;
	public Button changeBtn;

	Dictionary<int, HeadIconData> headDic;
	/// <summary>
	/// Zero means nothing is selected, which keeps changeBtn disabled; UpdateUI resets it on every
	/// open.
	/// </summary>
	public static int headIcon = 0;

	public void ShowUserHead()
	{
		this.gameObject.SetActive(true);

		UpdateUI();
	}

	//初始化
	void UpdateUI()
	{
		headIcon = 0;

		headDic = new Dictionary<int, HeadIconData>();

		Sprite[] imgs = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAsset<Sprite>("Images/HeadIcon");

		HeadIconData data = null;
		for (int i = 0; i < imgs.Length; i++)
		{
			data = new HeadIconData();
			// Sprite names must be plain integers or int.Parse throws; when two sprites share an
			// id, the first one loaded is kept.
			data.icon = int.Parse(imgs[i].name);
			data.img = imgs[i];
			if (!headDic.ContainsKey(data.icon))
			{
				headDic.Add(data.icon, data);
			}
		}
		UpdateHeadList();
		SetSelectStatus();
	}

	void UpdateHeadList()
	{
		List<HeadIconData> list = new List<HeadIconData>();
		foreach (var item in headDic.Values)
		{
			list.Add(item);
		}
		Utile.AddGridChild<HeadIconData, HeadSlot>(grid, headSlot.gameObject, list, null, false, null, null, true);
	}

	public void SetSelectStatus()
	{
		changeBtn.interactable = (headIcon != 0);

		for (int i = 0; i < grid.transform.childCount; i++)
		{
		}
	}

	public void OnChangeHead()
	{
		HttpModule.instance.ChangeIcon(UsersDataManager.instance.playUserData.sid, headIcon, null, OnSuccessChangeHead);
	}

	void OnSuccessChangeHead(string content)
	{
		// Unity's overloaded equality makes a destroyed component compare equal to null, so a
		// reply that arrives after destruction is ignored.
		if (this == null)
		{
			return;
		}
		JsonReader reader = new JsonReader(content);
		while (reader.Read())
		{
			if (JsonUtil.IsPropertyToken(reader))
			{
				if (JsonUtil.IsPropertyName(reader, "iconid"))
				{
					UsersDataManager.instance.headID = JsonUtil.GetValueInt(reader);
				}
			}
		}

		FBGame_Main.instance.myUserInfo.userHead.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + UsersDataManager.instance.headID + ".png", false);

		TopMain.NotifyTopMainUpdate();

		OnClose();
	}

	public void OnClose()
	{
		this.gameObject.SetActive(false);
	}
}
