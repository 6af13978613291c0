/*
 * Shows the loading screen between the match and the game. When the component is enabled it fills
 * the character slots from the lobby-to-game data according to the game mode. Then a coroutine
 * waits 0.1 s, records the start time, clears pooled objects, friend messages, the loading UI,
 * pop-up windows and character views, deactivates the match manager, and finally loads the
 * GameTempGoTitle scene in single mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using LuaFramework;

/// <summary>
/// 用于新手训练使用的三个新手引导快捷键界面
/// </summary>
public class FE_GameMatchResult : MonoBehaviour
{
	/// <summary>
	/// The instance.
	/// </summary>
	public static FE_GameMatchResult instance;

	public MatchCharacterSlot[] matchCharacterSlot;

	public Text tipLabel;

	public GameObject[] newGuideObjs;

	private int index = 0;

	private int newIndex = 0;

	void Awake() 
	{
		instance = this;
	}

	void OnEnable()
	{
		LoadPlayerData ();

		StartCoroutine (OnEnterGameBase ());
	}

	private void LoadPlayerData()
	{
		// Slots are filled only when exactly six are assigned. Single modes skip them entirely and
		// show newGuideObjs[newIndex] in place of the tip.
		if (matchCharacterSlot != null && matchCharacterSlot.Length == 6) {
			switch (FBLobby2Game.Instance.gameMode) {
			case FBLobby2Game.GameMode.SINGLE_1ON1:
				tipLabel.gameObject.SetActive (false);
                newGuideObjs[newIndex].SetActive(true);
                break;
			case FBLobby2Game.GameMode.SINGLE_3ON3:
				tipLabel.gameObject.SetActive (false);
                newGuideObjs[newIndex].SetActive(true);
                break;
			case FBLobby2Game.GameMode.MULTI_1ON1:
				// One-on-one uses slot 1 and slot 4, one slot on each side, for characters 0 and
				// 1.
				matchCharacterSlot [1].gameObject.SetActive (true);
				matchCharacterSlot [4].gameObject.SetActive (true);
				CharacterData data = null;
				int id = (int)FBLobby2Game.Instance.characters [0].model;
				// A model id above PLAYER_NUM is handled as a skin. The skin record is found at
				// 1000 + id, its playerID selects the character data, and the raw model id is
				// passed as the skin argument. Otherwise the skin argument is -1.
				if (id > PublicGameData.PLAYER_NUM)
				{
					SkinData SkinData = CharacterDataManager.instance.GetSkinDataByID (1000 + id);
					id = SkinData.playerID;
					data = CharacterDataManager.instance.GetCharacterDataByID (id);
					matchCharacterSlot [1].SetData (data, FBLobby2Game.Instance.characters [0].nickName, (int)FBLobby2Game.Instance.characters [0].model, 0);
				}else{
					data = CharacterDataManager.instance.GetCharacterDataByID ((int)FBLobby2Game.Instance.characters [0].model);
					matchCharacterSlot [1].SetData (data, FBLobby2Game.Instance.characters [0].nickName, -1, 0);
				}
				
				id = (int)FBLobby2Game.Instance.characters [1].model;
				if (id > PublicGameData.PLAYER_NUM)
				{
					SkinData SkinData = CharacterDataManager.instance.GetSkinDataByID (1000 + id);
					id = SkinData.playerID;
					data = CharacterDataManager.instance.GetCharacterDataByID (id);
					matchCharacterSlot [4].SetData (data, FBLobby2Game.Instance.characters [1].nickName, (int)FBLobby2Game.Instance.characters [1].model, 0);
				}else{
					data = CharacterDataManager.instance.GetCharacterDataByID ((int)FBLobby2Game.Instance.characters [1].model);
					matchCharacterSlot [4].SetData (data, FBLobby2Game.Instance.characters [1].nickName, -1, 0);
				}
				break;
			case FBLobby2Game.GameMode.MULTI_3ON3_AI0:
			case FBLobby2Game.GameMode.MULTI_3ON3_AI4:
				// Fills all six slots from characters[0..5] in order, using the same skin rule and
				// also passing each character's stage.
				for(int i = 0; i < 6; i++)
				{	
					matchCharacterSlot [i].gameObject.SetActive (true);
					//如果是皮肤，转为对应的playerid
					int id_ = (int)FBLobby2Game.Instance.characters [i].model;
					if(id_ > PublicGameData.PLAYER_NUM)
					{
						SkinData SkinData = CharacterDataManager.instance.GetSkinDataByID (1000 + id_);
						id_ = SkinData.playerID;
						CharacterData tmpdata = CharacterDataManager.instance.GetCharacterDataByID (id_);
						matchCharacterSlot [i].SetData (tmpdata, FBLobby2Game.Instance.characters [i].nickName, (int)FBLobby2Game.Instance.characters [i].model, (int)FBLobby2Game.Instance.characters [i].stage);
					}else{
						id_ = (int)FBLobby2Game.Instance.characters [i].model;
						CharacterData tmpdata = CharacterDataManager.instance.GetCharacterDataByID ((int)FBLobby2Game.Instance.characters [i].model);
						matchCharacterSlot [i].SetData (tmpdata, FBLobby2Game.Instance.characters [i].nickName, -1, (int)FBLobby2Game.Instance.characters [i].stage);
					}
				}
				break;
			}
		}
	}

	//进入游戏时随机显示一个进入游戏的Tip
	private void UpdateUI()
	{
		StartCoroutine (OnEnterGameBase ());

		// Random.Range with int bounds excludes the upper bound, so the tip key runs from
		// MATCHRESULTTIP0 to MATCHRESULTTIP23.
		int id = UnityEngine.Random.Range (0, 24);
		tipLabel.text = "Tips:" + I2.Loc.LocalizationManager.GetTranslation ("MATCHRESULTTIP" + id);
	}
		
	IEnumerator OnEnterGameBase()
	{
		// With rate starting at 1, the loop runs once, so it adds a single 0.1 s wait before the
		// scene switch.
		int rate = 1;
		while (rate > 0)
		{
			yield return new WaitForSeconds(0.1f);
			rate--;
			if(rate <= 0)
			{
				rate = 0;
			}
		}
		
		PublicGameData.trainMatchTime = Time.time;
		
		AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
		UsersDataManager.instance.ClearFriendRecentlyMsg ();
		
		LoadingUI.Instance.DestroySelf ();
		FEPOPWINMgr.Clear ();
		CharacterView.ClearAll ();
		MatchManager.SetIsActived (false);

		UISceneMgr.instance.LoadSceneWithBundlePath("assets/fblobby/scene/GameTempGoTitle","GameTempGoTitle",UnityEngine.SceneManagement.LoadSceneMode.Single); 
	}
}
