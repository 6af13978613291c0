/*
 * Shows a purchase-success popup through a lazily created singleton: the first access finds an
 * existing instance in the scene or instantiates the prefab and hides its camera. SetData stores
 * the reward, shows the camera and picks one of two panels by reward type. Character and skin
 * rewards get the portrait panel, and every other type goes through RewardItem. OnClickClose only
 * hides the camera, so the same instance is reused by the next SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PopShopSuccessWin : MonoBehaviour
{
	private static PopShopSuccessWin _instance;
	public static PopShopSuccessWin instance
	{
		get {
            if(null == _instance)
			{
				_instance = FindObjectOfType(typeof(PopShopSuccessWin)) as PopShopSuccessWin;
				if(null == _instance)
				{
					GameObject prefab =  AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/popwin/popwinii/POPShorUI.prefab");
					GameObject go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
					_instance = go.GetComponent<PopShopSuccessWin>();
					_instance.rootCamera.gameObject.SetActive(false);
				}
			}
			return _instance;
		}
	}

	
	public Camera 		rootCamera;

	// 如果是角色
	//背景图片
	public GameObject 	characterShow;
	// 如果是普通道具
	public GameObject 	normalRewardShow;

	// 按钮标题
	public Text			txt_title;

	//角色
	public Text			txt_ChacterName;
	public Image		img_Character_icon;
	public Image		img_Character_position;
	public Text			txt_Character_positoin;
	public Text			txt_character_introl;

	//奖励
	public RewardItem rewardItem;

	//数据
	private RewardData	rewardData;

	// set data
	public void SetData(RewardData Data)
	{
		txt_title.text = "购买成功";
		instance.rootCamera.gameObject.SetActive(true);
		rewardData = Data;
		if (rewardData.RewardType == REWARDTYPE.CHARACTER || rewardData.RewardType == REWARDTYPE.SKIN)
		{
			showCharacter();
		} else {
			showNormalReward(rewardData);
		}
	}

	//显示角色
	private void showCharacter()
	{
		characterShow.gameObject.SetActive(true);
		normalRewardShow.gameObject.SetActive(false);

		AssetBundleLoader.LoadSprite(string.Format ("assets/fbshare/images/headicon/Player_{0}.png", CharacterDataManager.instance.GetIDByID(rewardData.RewardKey)) , img_Character_icon);
		CharacterData tmpData = CharacterDataManager.instance.GetCharacterDataByID(rewardData.RewardKey);

		// A skin index of 1 takes the name from the reward key modulo 1000, so a key of 12003
		// gives playername_3. Any other index uses the full key, which gives skinname_12003.
		if (CharacterDataManager.instance.GetIndexBySkinID(CharacterDataManager.instance.GetIDByID(rewardData.RewardKey)) == 1) {
			txt_ChacterName.text = LocalizationManager.GetTranslation("playername_"+rewardData.RewardKey%1000);
		} else {
			txt_ChacterName.text = LocalizationManager.GetTranslation("skinname_"+rewardData.RewardKey);
		}
		// tmpData is used without a null check, so the reward key must have an entry in
		// CharacterDataManager.
		txt_Character_positoin.text = tmpData.position;
		UsersDataManager.instance.UpdatePositonBG(tmpData.position,img_Character_position);
	}

	//显示普通道具
	private void showNormalReward(RewardData data)
	{
		characterShow.gameObject.SetActive(false);
		normalRewardShow.gameObject.SetActive(true);

		rewardItem.SetData(data,false);
	}

	public void OnClickClose()
	{
		rootCamera.gameObject.SetActive(false);
	}
}
