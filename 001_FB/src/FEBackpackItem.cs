/*
 * A list cell that shows one backpack entry. ConfigureCellData takes the entry from dataObject and
 * the owning FEBackpack from objects[0], then UpdataUI fills in the icon, name, value labels,
 * selection badge and corner flag. Characters and skins get a head icon chosen by skin id and a
 * localized name, while other entries use their own icon path and name. A click makes the entry
 * the backpack's Current_Backpack, refreshes the backpack's info panel and calls the controller's
 * NotifyCell(0). NotifyAction reruns UpdataUI, so the badge can follow the new selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FEBackpackItem : ScrollableCell, IPointerClickHandler
{
	public Image img_icon;

	public Text ItemValueLabel;

	public Text ItemOutValueLabel;

	public Image bage;

	public GameObject obj_new;

	public Image ckFlag;

	[HideInInspector]
	public int SlotID;

	public Text ItemNameLabel;

	private BackPackData data;

	private FEBackpack bp;

	/// <summary>
	/// Entries are compared by id, not by reference. The result is false while the backpack, the
	/// entry or the current selection is missing.
	/// </summary>
	private bool isSelected
	{
		get
		{
			if (bp == null || data == null || bp.Current_Backpack == null)
			{
				return false;
			}
			return data.id == bp.Current_Backpack.id;
		}
	}

	public override void ConfigureCellData()
	{
		base.ConfigureCellData();
		// With no data or no objects, the earlier data and bp stay as they were and nothing is
		// redrawn.
		if (dataObject == null || objects == null)
		{
			return;
		}
		data = dataObject as BackPackData;
		// If objects is empty or its first item is null, bp keeps whatever value it had before.
		if (objects.Length > 0 && objects[0] != null)
		{
			bp = objects[0] as FEBackpack;
		}
		UpdataUI();
	}

	public override void NotifyAction()
	{
		base.NotifyAction();
		// Skips the redraw when no entry has been set yet, because UpdataUI reads data without a
		// null check.
		if (data == null)
		{
			return;
		}
		UpdataUI();
	}

	public void SetData(BackPackData data)
	{
		if (data == null)
		{
			// SetEmpty only clears visuals; the data field keeps its earlier value.
			SetEmpty();
			return;
		}
		this.data = data;
		UpdataUI();
	}

	private void SetEmpty()
	{
		img_icon.sprite = null;
		if (ItemValueLabel != null)
		{
			ItemValueLabel.text = string.Empty;
		}
		if (ItemOutValueLabel != null)
		{
			ItemOutValueLabel.text = string.Empty;
		}
		obj_new.SetActive(false);
		ckFlag.gameObject.SetActive(false);
	}

	private void UpdataUI()
	{
		string itemName = string.Empty;
		if (data.RewardType == REWARDTYPE.CHARACTER || data.RewardType == REWARDTYPE.SKIN)
		{
			int headIconId = -1;
			if (data.RewardType == REWARDTYPE.CHARACTER)
			{
				// A character's icon is its player's skin with skinIndex 1. For example, RewardKey
				// 7 finds the skin with playerID 7 and skinIndex 1, and that skin's id N gives
				// Player_N.png.
				headIconId = CharacterDataManager.skinList.Find((SkinData one) => one.playerID == data.RewardKey && one.skinIndex == 1).id;
				itemName = I2.Loc.LocalizationManager.GetTranslation("playername_" + data.RewardKey, true, 0, true, false, null, null);
			}
			else if (data.RewardType == REWARDTYPE.SKIN)
			{
				// For a skin, the reward key is already the skin id.
				headIconId = data.RewardKey;
				itemName = I2.Loc.LocalizationManager.GetTranslation("skinname_" + data.RewardKey, true, 0, true, false, null, null);
			}
			AssetBundleLoader.LoadSprite($"assets/fbshare/images/headicon/Player_{headIconId}.png", img_icon);
		}
		else
		{
			AssetBundleLoader.LoadSprite(data.icon, img_icon);
			itemName = data.name;
		}
		if (ItemValueLabel != null)
		{
			ItemValueLabel.text = data.RewardValue.ToString();
		}
		if (ItemOutValueLabel != null)
		{
			ItemOutValueLabel.text = data.RewardValue.ToString();
		}
		bage.gameObject.SetActive(isSelected);
		obj_new.SetActive(false);
		if (ItemNameLabel != null)
		{
			ItemNameLabel.text = itemName;
		}
		SetFlag();
	}

	public void OnClickItem()
	{
		if (bp != null && data != null)
		{
			// The switch sound plays only when some other entry object was current, so the first
			// selection is silent. The check is by reference, while isSelected compares ids.
			if (bp.Current_Backpack != null && (object)bp.Current_Backpack != (object)data)
			{
				bp.PlaySwitchBackpack();
			}
			bp.Current_Backpack = data;
			bp.itemInfo.UpdateUI();
			base.controller.NotifyCell(0);
		}
	}

	private void SetFlag()
	{
		if (data.RewardType == REWARDTYPE.CHARACTER || data.RewardType == REWARDTYPE.SKIN)
		{
			ckFlag.gameObject.SetActive(true);
			if (data.RewardType == REWARDTYPE.CHARACTER)
			{
				// Any param above zero picks the limited sprite, and zero or a negative value
				// picks the permanent one.
				if (data.param > 0)
				{
					SetHeroLimited();
				}
				else
				{
					SetHeroForever();
				}
			}
			if (data.RewardType == REWARDTYPE.SKIN)
			{
				if (data.param > 0)
				{
					SetSkinLimited();
				}
				else
				{
					SetSkinForever();
				}
			}
		}
		else
		{
			ckFlag.gameObject.SetActive(false);
		}
	}

	private void SetSkinForever()
	{
		AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/inventoryTecIcon_03.png", ckFlag);
	}

	private void SetSkinLimited()
	{
		AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/inventoryTecIcon_01.png", ckFlag);
	}

	private void SetHeroForever()
	{
		AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/inventoryTecIcon_04.png", ckFlag);
	}

	private void SetHeroLimited()
	{
		AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/inventoryTecIcon_02.png", ckFlag);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Unity's pointer click goes to the same path as OnClickItem.
		OnClickItem();
	}

	private void OnDestroy()
	{
	}
}
