/*
 * Shows one added attribute of a skin in a tip panel. SetData stores the skin and redraws it, and
 * ReUpdate looks the skin up again by id in CharacterDataManager.skinList and then redraws it.
 * Show and Hide set tipState and restart the matching tween. The change button opens a shop popup
 * for that skin. Awake must run before any redraw, because UpdateUI uses the button it finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBGameSkinAttributeTip : View
{
	public Text txt_attribute_tip;
	public shopCharacterBuyAttribute[] attributes;

	private SkinData skin_data;
	public bool tipState;//是否展开

	private GameObject btn_change;

	void Awake()
	{
		btn_change = transform.Find("Button").gameObject;
	}

	public void SetData(SkinData _skin_data)
	{
		skin_data = _skin_data;

		UpdateUI();
	}

	private void UpdateUI()
	{
		// Only the first attribute slot stays visible; all the others are hidden.
		for(int i = 0; i < attributes.Length; i++)
		{
			if(i == 0)
			{
				attributes[i].gameObject.SetActive(true);
			}
			else
			{
				attributes[i].gameObject.SetActive(false);
			}
		}

		// attr is a 1-based index, so attr 2 reads list element 1; with attr 0 the slot keeps its
		// old values.
		if(skin_data.attr > 0)
		{
			attributes[0].Set(skin_data.skinAddAttributeList[skin_data.attr - 1].type - 1,
				skin_data.skinAddAttributeList[skin_data.attr - 1].value);
		}

		btn_change.SetActive(true);
	}

	public void ReUpdate()
	{
		skin_data = CharacterDataManager.skinList.Find(x => x.id == this.skin_data.id);
		UpdateUI();
	}

	public void Show()
	{
		tipState = true;
		CommonFunc.HOTweenRestartById("skin_attribute_show");
	}

	public void Hide()
	{
		tipState = false;
		CommonFunc.HOTweenRestartById("skin_attribute_hide");
	}

	/// <summary>
	/// 切换皮肤添加属性
	/// </summary>
	public void OnClickChange()
	{
		// Time-limited skins, with any nonzero value, open no popup.
		if (skin_data.time_limited != 0)
		{
			return;
		}
		Debug.Log(skin_data.id);

		// The owned-skin entry is matched by its reward key; if none matches, nothing opens.
		var _list=UsersDataManager.skinInfoList.Find(x => x.rewardData.RewardKey == skin_data.id);
		if (_list == null)
			return ;
		
		FEPOPWINMgr.ShowPOPWin(new FEShopCharacterBuyPOPWinContext(3, _list, true));
	}
}
