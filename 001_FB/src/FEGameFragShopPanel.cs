/*
 * Shows a shop panel with two tabs for trading frags, one for player frags and one for skin frags.
 * Open stores the type, and ShowTabPanel routes it to a tab handler. The handler records tabindex,
 * reports the inner tab to AppFacade, ticks the matching tab and calls ShowData to fill the icon,
 * count, press reward and scroll list. BuyPlayer and BuySkin send HTTP requests. Their success
 * callbacks parse the JSON reply, write the new frag count into user data and the matching
 * backpack entry, pop up the new player or skin, then redraw.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;

public class FEGameFragShopPanel : MonoBehaviour {

	//TAB
	public TabData[] fragtabs;
	/// <summary>
	/// Any value other than 1 or 2 is treated like 1 by ShowTabPanel.
	/// </summary>
	private int type = 0; // 1 player , 2 :skin
	/// <summary>
	/// -1 means no tab has been drawn yet, 0 is the player tab and 1 is the skin tab; the tab
	/// handlers also use it to ignore repeat clicks.
	/// </summary>
	private int tabindex = -1;

	//SCROLLVIEW
	public ScrollableAreaController scrollableAreaController;
	//POP WIN
	public ShopExchangeSlot slot;
	//POP WIN PLAYER NAME
	public Text fragName;
	public Text fragNum;
	public Image img_fragIcon;
	public LongPressOrClickRewardTrigger press_reward;
	
	public void Open(int _type)
	{
		this.type = _type;
		this.gameObject.SetActive(true);
		ShowTabPanel();
	}
	
	public void ShowTabPanel ()
	{
		switch (type) {
		case 1:
			// Reset to -1 so the guard in OnClickTab1, which returns when tabindex is already 0,
			// cannot skip the redraw on a fresh Open.
			tabindex = -1;
			OnClickTab1 ();
			break;
		case 2:
			// Set to 0 so that OnClickTab2's guard passes even if the panel last closed on the
			// skin tab (tabindex 1); without it, reopening with type 2 would not redraw.
			tabindex = 0;
			OnClickTab2 ();
			break;
		default:
			this.tabindex = -1;
			OnClickTab1();
			break;
		}
	}
	
	public void OnClickTab1()
	{
		// A click on the tab that is already selected does nothing, so the message is not resent
		// and the scroll list is not rebuilt.
		if (tabindex == 0) {
			return;
		}
		type = 1;
		this.tabindex = 0;
		AppFacade.Instance.SendMessageCommand("Shop_SetShopInnerTabIndex",0);
		SetContents(tabindex);
	}
	
	public void OnClickTab2()
	{
		if (tabindex == 1) {
			return;
		}
		type = 2;
		this.tabindex = 1;
		AppFacade.Instance.SendMessageCommand("Shop_SetShopInnerTabIndex",1);
		SetContents(tabindex);
	}
	
	private void SetContents(int index)
	{
		// fragtabs is indexed the same way as tabindex; only entry index gets its CheckMark, and
		// an index outside the array clears them all.
		for (int i = 0; i < fragtabs.Length; i++) {
			bool selected = index == i ? true : false;
			fragtabs[i].CheckMark.SetActive( selected );
		}
		this.ShowData();
	}
	
	private void ShowData(){
		// A tabindex other than 0 or 1 (such as -1) draws nothing.
		switch (tabindex) {
		case 0:
			this.ShowPlayerFragShop ();
			break;
		case 1:
			this.ShowSkinFragShop();
			break;
		}
	}
	
	/// <summary>
	/// Refreshes only the count text for the current tab, without reloading the list.
	/// </summary>
	public void UpdateFragNum(){
		switch (tabindex) {
		case 0:
			this.fragNum.text = UsersDataManager.instance.playUserData.playerFrag.ToString ();
			break;
		case 1:
			this.fragNum.text = UsersDataManager.instance.playUserData.skinFrag.ToString ();
			break;
		}
	}
	
	//玩家碎片
	private void ShowPlayerFragShop(){
		AssetBundleLoader.LoadSprite ("assets/fblobby/res/images/common/button/pieceIcon_00.png", img_fragIcon);
		// Item 450 is the same id whose backpack entry is synced in OnSuccessBuyPlayerUseFrag.
		press_reward.m_rewardData = new RewardData (REWARDTYPE.ITEM, 450, 1); 
		this.fragNum.text = UsersDataManager.instance.playUserData.playerFrag.ToString ();
		this.scrollableAreaController.InitializeWithData (GameShopTool.playerFragShopList, null,null,null);
	}
	//皮肤碎片
	private void ShowSkinFragShop(){
		AssetBundleLoader.LoadSprite ("assets/fblobby/res/images/common/button/pieceIcon_01.png", img_fragIcon);
		press_reward.m_rewardData = new RewardData (REWARDTYPE.ITEM, 550, 1); 
		this.fragNum.text = UsersDataManager.instance.playUserData.skinFrag.ToString ();
		this.scrollableAreaController.InitializeWithData (GameShopTool.skinFragShopList, null,null,null);
	}
	
	//使用碎片兑换玩家儿
	public void BuyPlayer (int playerID)
	{
		// OnSuccessBuyPlayerUseFrag is passed as the success callback.
		HttpModule.instance.BuyPlayerUseFrag(playerID,null, OnSuccessBuyPlayerUseFrag);
	}
	
	public void OnSuccessBuyPlayerUseFrag(string text){
		
		Debug.Log ("########## OnSuccessBuyPlayerUseFrag: " + text);
		
		try {
			JsonData obj = JsonMapper.ToObject (text);
			// Expects the reply to be an array whose first element holds a "detail" object; a
			// different shape throws and ends up in the catch below.
			JsonData result = obj [0] ["detail"];
			if (CommonFunc.CheckJsonDataHasKey (result, "player_frag")) {
				UsersDataManager.instance.playUserData.playerFrag = CommonFunc.ParseIntFromString (result, "player_frag");
				//SYNC DATA 
				BackPackData backpackdata = UsersDataManager.instance.backpackList.Find(x=>x.id == 450);
				if(backpackdata != null){
					backpackdata.RewardValue = UsersDataManager.instance.playUserData.playerFrag;
				}
				
			}
			// -1 stays when "playerid" is absent, so no reward or popup follows.
			int playerID = -1;
			if(CommonFunc.CheckJsonDataHasKey (result, "playerid")){
				playerID = CommonFunc.ParseIntFromString (result, "playerid");
			}
			if(playerID >= 0){
				RewardData data = new RewardData (REWARDTYPE.CHARACTER, playerID, 0, 1);
				RewardData.GetRewardData (data);
				// The popup is given the id of the player's skin with skinIndex 1, not the player
				// id.
				SkinData skinData = CharacterDataManager.skinList.Find (x => x.skinIndex == 1 && x.playerID == playerID);
				int skinID = skinData.id;
				FEPOPWINMgr.ShowPOPWin (new MyPlayerNewAddedPanelContext (skinID, 0));
			}
		} catch (Exception e) {
			// Errors from parsing or from the lookups above are only logged; the redraw below
			// still runs.
			Debug.Log ("Exception: " + e.Message);
		}
		// ShowData rebuilds the current tab, then UpdateFragNum sets the count text again.
		this.ShowData();
		this.UpdateFragNum ();
	}
	
	//使用碎片购买皮肤
	public void BuySkin (int skinID)
	{
		HttpModule.instance.BuySkinUseFrag(skinID,null, OnSuccessBuySkinUseFrag);
	}
	
	public void OnSuccessBuySkinUseFrag(string text){
		
		Debug.Log ("############# OnSuccessBuySkinUseFrag: " + text);
		
		try {
			JsonData obj = JsonMapper.ToObject (text);
			JsonData result = obj [0] ["detail"];
			if (CommonFunc.CheckJsonDataHasKey (result, "skin_frag")) {
				UsersDataManager.instance.playUserData.skinFrag = CommonFunc.ParseIntFromString (result, "skin_frag");
				//SYNC DATA 
				BackPackData backpackdata = UsersDataManager.instance.backpackList.Find(x=>x.id == 550);
				if(backpackdata != null){
					backpackdata.RewardValue = UsersDataManager.instance.playUserData.skinFrag;
				}
			}
			int skinID = -1;
			if(CommonFunc.CheckJsonDataHasKey (result, "skinid")){
				skinID = CommonFunc.ParseIntFromString (result, "skinid");
			}
			if(skinID >= 0){
				RewardData data = new RewardData (REWARDTYPE.SKIN, skinID, 0, 1);
				RewardData.GetRewardData (data);
				// The skin id goes straight to the popup; unlike the player path, no skin lookup
				// is needed.
				FEPOPWINMgr.ShowPOPWin (new MyPlayerNewAddedPanelContext (skinID));
			}
		} catch (Exception e) {
			Debug.Log ("Exception: " + e.Message);
		}
		// Redraws the skin frag view (icon, count and list) whether or not parsing succeeded.
		this.ShowSkinFragShop ();
	}
}
