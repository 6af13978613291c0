/*
 * Drives a test screen where heroes are placed into two columns of player slots, given abilities
 * and skills, and then launched into a local match against AI. Slot contents persist through
 * GameToolPlayerPrefs as "id_level" strings, which are loaded in Awake and written back on start
 * or on leaving. Starting checks that both columns hold the same number of heroes, picks the mode
 * from that count, and splits the slots into home and away lists. It then fills
 * FBLobby2Game.Instance with one CharacterInfo per hero through LoadProperties, saves it and loads
 * the match scene. Click handlers share currentPlayerInfo: a slot click records the slot, and the
 * later pick or edit applies to that slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using I2.Loc;
using LuaFramework;

public class FB_GameTool : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the latest instance, so other panels can reach this screen.
	/// </summary>
	public static FB_GameTool instance;

	public Dropdown selectareaDropdown;

	/// <summary>
	/// The slot that the open select, ability or skill panel is editing. It is set by the slot
	/// click handlers and cleared after a successful hero pick.
	/// </summary>
	private GameToolPlayerInfo currentPlayerInfo;
	public GameToolPlayerInfo CurrentPlayerInfo {
		get {
			return currentPlayerInfo;
		}
		set {
			currentPlayerInfo = value;
		}
	}

	/// <summary>
	/// All slots in order. The first half is the home column and the second half is the away
	/// column.
	/// </summary>
	public GameToolPlayerInfo[] playerInfoList;

	/// <summary>
	/// Slot count divided by two, so it is the boundary between the columns. For example, 6 slots
	/// give 3, which makes indices 0 to 2 home and 3 to 5 away.
	/// </summary>
	private int selectHeroHalf;

	public GameToolSelectHero selectHero;

	public GameToolHeroAbility heroAbility;    

	public GameToolSkillList heroSkill;
	/// <summary>
	/// Skill ids toggled on or off by OnClickSkillEquip, each mapped to its SkillData.
	/// </summary>
	private Dictionary<int,SkillData> equipSkillList = new Dictionary<int, SkillData>();
	public Dictionary<int,SkillData> EquipSkillList {
		get {
			return equipSkillList;
		}
		set {
			equipSkillList = value;
		}
	}

	/// <summary>
	/// Filled by SetHeroList in slot order. Entry 0 becomes the user-controlled character.
	/// </summary>
	private List<GameToolPlayerInfo> selectedHeroList = new List<GameToolPlayerInfo>();    
	private List<GameToolPlayerInfo> awayHeroList = new List<GameToolPlayerInfo>();

	private void Awake () {
		instance = this;
		string area = LocalizationManager.GetTranslation ("CustomizeInfo13");
		List<string> selectOptions = new List<string> ();
		// Each option is the translated prefix followed by a number. GetBattleField strips the
		// prefix and parses that number back as the stage.
		selectOptions.Add (area + 3);
		selectOptions.Add (area + 5);
		selectOptions.Add (area + 6);
		selectareaDropdown.ClearOptions ();
		selectareaDropdown.AddOptions (selectOptions);

		// Must be computed before any column check, since CheckSetPlayer, CheckStartText and
		// SetHeroList all split the slots on this value.
		selectHeroHalf = playerInfoList.Length / 2;
		InitPlayerInfo ();
	}

	private void InitPlayerInfo () {
		selectedHeroList.Clear ();
		awayHeroList.Clear ();
		int pileInfoCount = playerInfoList.Length;
		for (int i = 0; i < pileInfoCount; i ++) {
			GameToolPlayerInfo playerInfo = playerInfoList [i];
			// The saved value for a slot has the form "characterID_level", as written by
			// SaveSetPlayerData.
			string saveData = GameToolPlayerPrefs.GetTestPlayerData (i);
			if(string.IsNullOrEmpty(saveData)){
				// An empty or missing save leaves the slot with no hero at level 1.
				playerInfo.SetPlayerData (null, 1);
			}else{
				string[] datas = saveData.Split ('_');
				// A value that does not split into exactly two parts leaves the slot untouched. A
				// non-numeric part makes int.Parse throw.
				if(datas.Length == 2){
					int charID = int.Parse (datas [0]);
					int charLevel = int.Parse (datas [1]);
                   
					// List.Find returns null when no character has the id, so the slot then gets
					// no hero but keeps the saved level.
					CharacterData charData = CharacterDataManager.characterList.Find (x => x.characterID == charID);
					playerInfo.SetPlayerData (charData, charLevel);
				}
			}
		}
	}
    
	/// <summary>
	/// Returns the index of currentPlayerInfo in playerInfoList. If it appears more than once, the
	/// last match wins; if it is absent or null, the result is 0.
	/// </summary>
	private int GetPlayerInfoIndex () {
		int index = 0;
		int listLen =  playerInfoList.Length;
		for (int i = 0; i < listLen; i ++) {
			GameToolPlayerInfo playerInfo = playerInfoList [i];
			if (playerInfo == currentPlayerInfo) {
				index = i;
			}            
		}
		return index;        
	}

	/// <summary>
	/// Rejects a pick when another slot in the same column already holds that character. For
	/// example, with a half of 3 and slot 4 selected, part is 1, so slots 3 to 5 are scanned. The
	/// slot being edited is skipped so a hero can be re-picked in place.
	/// </summary>
	private bool CheckSetPlayer (CharacterData data) {
		int playerInfoIndex = GetPlayerInfoIndex ();
		int part = playerInfoIndex / selectHeroHalf;
		int start = part * selectHeroHalf;
		int end = (part + 1) * selectHeroHalf;
		for (int i = start; i < end; i ++) {
			GameToolPlayerInfo playerInfo = playerInfoList [i];
			if (i != playerInfoIndex && playerInfo.Data != null && playerInfo.Data.characterID == data.characterID) {
				return false;
			}
		}
		return true;
	}

	private void SaveSetPlayerData () {
		int listCount = playerInfoList.Length;
		for (int i = 0; i < listCount; i ++) {
			GameToolPlayerInfo playerInfo = playerInfoList [i];
			if (playerInfo.Data == null) {
				GameToolPlayerPrefs.SetTestPlayerData (i, null);
			} else {
				// Uses the same "id_level" layout that InitPlayerInfo parses.
				GameToolPlayerPrefs.SetTestPlayerData (i, string.Format ("{0}_{1}", playerInfo.Data.characterID, playerInfo.heroLevel));
			}            
		}
	}

	/// <summary>
	/// Counts filled slots on each side and returns true only when the counts match. startNum
	/// receives the home count, which the caller turns into the game mode.
	/// </summary>
	public bool CheckStartText (out int startNum) {
		int leftSideCount = 0;
		int rightSideCount = 0;
		int listCount = playerInfoList.Length;
		for (int i = 0; i < listCount; i ++) {
			GameToolPlayerInfo playerInfo = playerInfoList [i];
            
			if (playerInfo.Data != null) {
				if (i < selectHeroHalf) {
					leftSideCount ++;
				} else {
					rightSideCount ++;
				}                
			}            
		}
		startNum = leftSideCount;
		return leftSideCount == rightSideCount;
	}

	/// <summary>
	/// Rebuilds both lists from scratch. Empty slots are skipped, so list order follows slot order
	/// among filled slots only.
	/// </summary>
	public void SetHeroList () { 
		selectedHeroList.Clear ();
		awayHeroList.Clear ();
		int listCount = playerInfoList.Length;
		for (int i = 0; i < listCount; i ++) {
			GameToolPlayerInfo playerInfo = playerInfoList [i];
			if (playerInfo.Data != null) {
				if (i < selectHeroHalf) {
					selectedHeroList.Add (playerInfo);
				} else {
					awayHeroList.Add (playerInfo);
				}
			}
		}
	}

	public void OnClickStartTest () {
		int startNum = 0;   
		bool startGame = CheckStartText (out startNum);  
		if (startGame) {            
			// The mode's enum value is the home hero count minus one, so 2 home heroes give value
			// 1. The StartGame methods then check the mode and the list sizes again.
			FBLobby2Game.Instance.gameMode = (FBLobby2Game.GameMode)(startNum - 1);
			CommonData.gameSelectPro = FBLobby2Game.SelectPro.None; 
			PublicGameData.IsStrongestMode = false;            
			// SetHeroList must run before the StartGame methods, which read selectedHeroList and
			// awayHeroList.
			SetHeroList ();
			SaveSetPlayerData ();
            

			if (FBLobby2Game.Instance.gameMode.Equals (FBLobby2Game.GameMode.SINGLE_2ON2)) {
				StartGame_2ON2 ();
			} else {
				StartGame (); 
			}
		} else {            
			// Unequal columns only show an OK popup, and nothing is saved.
			FEPOPWindowUI.instance.ShowOk ("上下两列人数得相同",gameObject, string.Empty);
		}
	}

	/// <summary>
	/// Raises the click hero select event.
	/// </summary>
	/// <param name="gtpi">Gtpi.</param>
	public void OnClickHeroSelect (GameToolPlayerInfo gtpi) {
		// Clicks are ignored while the selector is open, so currentPlayerInfo cannot be switched
		// in the middle of a selection.
		if (!selectHero.gameObject.activeSelf) {
			currentPlayerInfo = gtpi;
			selectHero.Init ();
		}
	}

	/// <summary>
	/// Expects currentPlayerInfo to have been set by OnClickHeroSelect.
	/// </summary>
	public void OnClickSetPlayer (CharacterData data) {
		bool canSet = CheckSetPlayer (data);
		if (canSet) {
			selectHero.Close (); 
			// A newly placed hero always starts at level 1, whatever level the slot held before.
			currentPlayerInfo.SetPlayerData (data, 1);
			// Cleared only on success. After a rejected pick the panel stays open and still
			// targets the same slot.
			currentPlayerInfo = null;            
		} else {            
			FEPOPWindowUI.instance.ShowOk ("同一列不能选相同的角色",selectHero.gameObject, string.Empty);
		}        
	}

	public void OnClickSetAbility (GameToolPlayerInfo gtpi) {
		if (!heroAbility.gameObject.activeSelf) {
			currentPlayerInfo = gtpi;
			// For an empty slot, Data is null when it is passed on to the panel.
			heroAbility.Init (currentPlayerInfo.Data);
		}        
	}

	public void OnClickSetSkill (GameToolPlayerInfo gtpi) {
		if (!heroSkill.gameObject.activeSelf) {
			currentPlayerInfo = gtpi;
			heroSkill.Init (currentPlayerInfo.Data);            
		}
	}

	/// <summary>
	/// Toggles the skill by id: an equipped skill is removed and any other is added. The skill
	/// panel is then refreshed to show the change.
	/// </summary>
	public void OnClickSkillEquip (SkillData data) {
		if (equipSkillList.ContainsKey (data.id)) {
			equipSkillList.Remove (data.id);			
		} else {            
			equipSkillList.Add (data.id, data);           
		}
		heroSkill.SetSkillEquip ();
	}

	public void OnClickBackBtn () {
		// Saves the slots before leaving the scene so InitPlayerInfo can restore them next time.
		SaveSetPlayerData ();
		LoadingUI.Instance.DestroySelf ();
		AssetBundleLoader.UnLoadAssetBundle();
		UISceneMgr.instance.LoadSceneAsync ("gameMain", SceneLoading.LoadingType.FadeInOut,null,null,null);
	}
    
	/// <summary>
	/// Reverses the dropdown text built in Awake. For example, a caption made of the prefix plus
	/// "5" becomes "5" and parses to 5. If the translation is empty, the whole caption is parsed,
	/// and uint.Parse throws on any non-numeric text.
	/// </summary>
	private uint GetBattleField () {
		string areaStr = selectareaDropdown.captionText.text;
		string area = LocalizationManager.GetTranslation ("CustomizeInfo13");
		string areaEnd = areaStr;
		if (!string.IsNullOrEmpty (area)) {
			areaEnd = areaStr.Replace (area, string.Empty);
		}
		return uint.Parse (areaEnd);
	}

	private void StartGame () {
		Debug.Log("3V3 人机");
		// The 3v3 branch needs exactly three home heroes. Because OnClickStartTest only gets here
		// when the columns are equal, the away list also has three entries, which the fixed loop
		// below relies on.
		if(FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3){
			if (selectedHeroList == null || selectedHeroList.Count != 3) {
				FEPOPWindowUI.instance.ShowOk (string.Format (LocalizationManager.GetTranslation ("PVPINFO3")), gameObject, string.Empty);
				return;
			}
            
			FBLobby2Game.Instance.ip = "localhost";
			FBLobby2Game.Instance.port = 0;
			FBLobby2Game.Instance.networkKey = PublicMatchData.Match_Room_Guid;
			FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
			FBLobby2Game.Instance.deepAI = (uint)PublicMatchData.deepAI;
			// Clears the characters left from an earlier launch before this match's roster is
			// added.
			FBLobby2Game.Instance.characters.Clear();	
			PublicDataManager.instance.ResetPlayer();

			for (int i = 0; i < selectedHeroList.Count; i ++) {
                

				GameToolPlayerInfo playerInfo = selectedHeroList [i];                
				int playerLevel = playerInfo.heroLevel;
                
				FBLobby2Game.CharacterInfo info = new FBLobby2Game.CharacterInfo ();
				if (i<3) {
					uint headModel = (uint)CharacterDataManager.instance.GetModelId (playerInfo.Data.characterID);
					info.model = headModel;
				} else {
					info.model = (uint)playerInfo.Data.characterID; 
				}

				info.characterid = (uint)playerInfo.Data.characterID;
				info.skin_index = 1;
				info.height = (uint)selectedHeroList [i].Data.height;
				// The first hero carries the user's name. The rest get a suffix from their
				// position, e.g. "_m2" and "_m3".
				info.nickName = i == 0 ? UsersDataManager.instance.playUserData.userName : UsersDataManager.instance.playUserData.userName + "_m" + (i + 1);

				// Only index 0 is the user-controlled character, and every other home hero is AI.
				if (i == 0) {
					info.type = FBLobby2Game.CharacterType.USER_ORIGINAL;
				} else {
					info.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
				}
				info.uid = (uint)UsersDataManager.instance.playUserData.uid;
				info.team = 0;
				// Home heroes take their position from CharacterDataManager, while away heroes
				// below use Data.position. The last argument marks every home hero except the
				// first as AI.
				LoadProperties (CharacterDataManager.instance.GetCharacterPositionByID (selectedHeroList [i].Data.characterID), ref info, selectedHeroList [i].Data.characterID,playerLevel, i != 0);				
				FBLobby2Game.Instance.characters.Add (info);

			} 
			// Records the three home character ids, in slot order, on PublicDataManager.
			PublicDataManager.instance.battlePlayer1 = selectedHeroList[0].Data.characterID;
			PublicDataManager.instance.battlePlayer2 = selectedHeroList[1].Data.characterID;
			PublicDataManager.instance.battlePlayer3 = selectedHeroList[2].Data.characterID;

			for (int i = 0; i < 3; i ++) {
				GameToolPlayerInfo playerInfo = awayHeroList [i];
				CharacterData charData = playerInfo.Data;
				int playerLevel = playerInfo.heroLevel;
				FBLobby2Game.CharacterInfo info = new FBLobby2Game.CharacterInfo ();
				info.model = (uint)CharacterDataManager.instance.GetModelId (charData.characterID);
				info.characterid = (uint)charData.characterID;
				info.skin_index = 1;
				info.height = (uint)charData.height;
				// Away heroes are all AI on team 1 and are named "AI_" plus the character name.
				info.nickName = "AI_" + charData.characterName;
				info.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
				info.team = 1;
				LoadProperties (charData.position, ref info, charData.characterID,playerLevel, true);
				FBLobby2Game.Instance.characters.Add (info);
			}
            
			// The stage and the roster are stored on FBLobby2Game.Instance and saved before the
			// shared managers are torn down and the match scene loads.
			FBLobby2Game.Instance.stage = GetBattleField();
			FBLobby2Game.Instance.replay = false;
			FBLobby2Game.Instance.Save ();
			MatchManager.SetIsActived (false);

			SingletonMono<AudioManager>.Instance.OnDestroyMgr ();
			Localization.Destroy ();
            
			UsersDataManager.enemyId1 = 0;
			UsersDataManager.enemyId2 = 0;
			UsersDataManager.enemyId3 = 0;
            
			LoadingUI.Instance.DestroySelf ();
			AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
			UsersDataManager.instance.ClearFriendRecentlyMsg ();       

			FEPOPWINMgr.Clear ();
			CharacterView.ClearAll ();        
			UISceneMgr.instance.LoadSceneWithBundlePath ("assets/fblobby/scene/GameTempGoTitle", "GameTempGoTitle");
		}else{
			// The 1v1 branch accepts only a single home hero, and so one away hero as well.
			if (selectedHeroList == null || selectedHeroList.Count != 1) {
				FEPOPWindowUI.instance.ShowOk (string.Format (LocalizationManager.GetTranslation ("PVPINFO1")), gameObject, string.Empty);
				return;
			}
            
			FBLobby2Game.Instance.ip = "localhost";
			FBLobby2Game.Instance.port = 0;
			FBLobby2Game.Instance.networkKey = PublicMatchData.Match_Room_Guid;
			FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
			FBLobby2Game.Instance.deepAI = (uint)PublicMatchData.deepAI;
			FBLobby2Game.Instance.characters.Clear();	
			PublicDataManager.instance.ResetPlayer();

			//add a 能力
			{
				GameToolPlayerInfo playerInfo = selectedHeroList[0];
				int playerLevel = playerInfo.heroLevel;
				FBLobby2Game.CharacterInfo info = new FBLobby2Game.CharacterInfo ();
				uint headModel = (uint)CharacterDataManager.instance.GetModelId (playerInfo.Data.characterID);
				info.model = headModel;
				info.characterid = (uint)playerInfo.Data.characterID;
				info.skin_index = 1;
				info.height = (uint)playerInfo.Data.height;
				info.nickName = UsersDataManager.instance.playUserData.userName;
				info.type = FBLobby2Game.CharacterType.USER_ORIGINAL;
				info.team = 0;
				info.uid = (uint)UsersDataManager.instance.playUserData.uid;
				// No AI flag is passed here, so LoadProperties uses its default of false for the
				// user's hero.
				LoadProperties (CharacterDataManager.instance.GetCharacterPositionByID (playerInfo.Data.characterID), ref info, selectedHeroList[0].Data.characterID,playerLevel);		
				FBLobby2Game.Instance.characters.Add (info);
				PublicDataManager.instance.battlePlayer1 = playerInfo.Data.characterID;
			}          

			//add b 能力
			{
				FBLobby2Game.CharacterInfo info = new FBLobby2Game.CharacterInfo ();
				info.model = (uint)CharacterDataManager.instance.GetModelId (awayHeroList[0].Data.characterID);
				info.characterid = (uint)awayHeroList[0].Data.characterID;
				info.skin_index = 1;
				info.height = (uint)awayHeroList[0].Data.height;
				info.nickName = "AI_" + awayHeroList[0].Data.characterName;
				info.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
				info.team = 1;
				// The opponent is built from the first away slot, using that slot's saved level.
				LoadProperties (awayHeroList[0].Data.position, ref info, awayHeroList[0].Data.characterID, awayHeroList[0].heroLevel, true);
				FBLobby2Game.Instance.characters.Add (info);
			}

			FBLobby2Game.Instance.stage = GetBattleField();
			FBLobby2Game.Instance.replay = false;
			FBLobby2Game.Instance.Save ();
			MatchManager.SetIsActived (false);

			SingletonMono<AudioManager>.Instance.OnDestroyMgr ();
			AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
			UsersDataManager.instance.ClearFriendRecentlyMsg ();        
			LoadingUI.Instance.DestroySelf ();

			FEPOPWINMgr.Clear ();
			CharacterView.ClearAll ();   

			UISceneMgr.instance.LoadSceneWithBundlePath ("assets/fblobby/scene/GameTempGoTitle", "GameTempGoTitle");
		}
	}

	/// <summary>
	/// start 2v2
	/// </summary>
	private void StartGame_2ON2 () {
		// 2v2 needs exactly two home heroes. The equal-column check in OnClickStartTest means two
		// away heroes exist for the fixed loop below.
		if (selectedHeroList.Count != 2) {
			FEPOPWindowUI.instance.ShowOk (string.Format (LocalizationManager.GetTranslation ("PVPINFO3")), gameObject,string.Empty);
			return;
		}
       
		FBLobby2Game.Instance.ip = "localhost";
		FBLobby2Game.Instance.port = 0;
		FBLobby2Game.Instance.networkKey = PublicMatchData.Match_Room_Guid;
		FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_2ON2;
		FBLobby2Game.Instance.deepAI = (uint)PublicMatchData.deepAI;
		FBLobby2Game.Instance.characters.Clear ();	
		PublicDataManager.instance.ResetPlayer ();

		// Same roster rules as 3v3: index 0 is the user on team 0, the others are AI teammates
		// with an "_m" suffix, and away heroes are AI on team 1.
		for (int i = 0; i < selectedHeroList.Count; i ++) {

			int playerLevel = selectedHeroList [i].heroLevel;            
            
			FBLobby2Game.CharacterInfo info = new FBLobby2Game.CharacterInfo ();
			if (i<2) {
				uint headModel = (uint)CharacterDataManager.instance.GetModelId (selectedHeroList [i].Data.characterID);
				info.model = headModel;
			} else {
				info.model = (uint)selectedHeroList [i].Data.characterID; 
			}

			info.characterid = (uint)selectedHeroList [i].Data.characterID;
			info.skin_index = 1;
			info.height = (uint)selectedHeroList [i].Data.height;
			info.nickName = i == 0 ? UsersDataManager.instance.playUserData.userName : UsersDataManager.instance.playUserData.userName + "_m" + (i + 1);

			if (i == 0) {
				info.type = FBLobby2Game.CharacterType.USER_ORIGINAL;
			} else {
				info.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
			}
			info.uid = (uint)UsersDataManager.instance.playUserData.uid;
			info.team = 0;
			LoadProperties (CharacterDataManager.instance.GetCharacterPositionByID (selectedHeroList [i].Data.characterID), ref info, selectedHeroList [i].Data.characterID,playerLevel, i != 0);			
			FBLobby2Game.Instance.characters.Add (info);
		}        
        
		for (int i = 0; i < 2; i ++) {            
			int playerLevel = awayHeroList [i].heroLevel;
			FBLobby2Game.CharacterInfo info = new FBLobby2Game.CharacterInfo ();
			info.model = (uint)CharacterDataManager.instance.GetModelId (awayHeroList [i].Data.characterID);
			info.characterid = (uint)awayHeroList [i].Data.characterID;
			info.skin_index = 1;
			info.height = (uint)awayHeroList [i].Data.height;
			info.nickName = "AI_" + awayHeroList [i].Data.characterName;
			info.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
			info.team = 1;
			LoadProperties (awayHeroList [i].Data.position, ref info, awayHeroList [i].Data.characterID,playerLevel, true);
			FBLobby2Game.Instance.characters.Add (info);
		}

		// The launch and teardown order matches the 3v3 branch: the stage is set, the roster
		// saved, then the managers are cleared before the scene load.
		FBLobby2Game.Instance.stage = GetBattleField();
		FBLobby2Game.Instance.replay = false;
		FBLobby2Game.Instance.Save ();
		MatchManager.SetIsActived (false);

		SingletonMono<AudioManager>.Instance.OnDestroyMgr ();
        
		Localization.Destroy ();
		AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
		UsersDataManager.instance.ClearFriendRecentlyMsg ();           
		LoadingUI.Instance.DestroySelf ();

		FEPOPWINMgr.Clear ();
		CharacterView.ClearAll ();   

		UISceneMgr.instance.LoadSceneWithBundlePath ("assets/fblobby/scene/GameTempGoTitle", "GameTempGoTitle");
	}

	/// <summary>
	/// Parses a saved ability string of the form "key=value&amp;key=value" into a new
	/// PlayerAttributeData. Any field not named in the string keeps the type's default, not the
	/// character's base value. For example, "dunk=70&amp;run=55" sets dunk to 70 and speed to 55.
	/// </summary>
	private PlayerAttributeData GetPlayAttributeData (string idandlevel) {
		PlayerAttributeData pad = new PlayerAttributeData ();
		string saveAbility = GameToolPlayerPrefs.GetTestPlayerAbilityData (idandlevel);
		if (!string.IsNullOrEmpty (saveAbility)) {
			string[] skillDatas = saveAbility.Split ('&');
			int skillDataLen = skillDatas.Length;
			for (int i = 0; i < skillDataLen; i ++) {
				string[] data = skillDatas [i].Split ('=');
				int len = data.Length;
				// Pairs without exactly one '=' are skipped, and unknown keys are ignored. A
				// non-numeric value makes int.Parse throw.
				if (len == 2) {
					string k = data [0];
					int v = int.Parse (data [1]);
					if (k.Equals ("level")) {
						pad.level = v;
					}else if (k.Equals ("dunk")) {
						pad.dunk = v;
					} else if (k.Equals ("closeshot")) {
						pad.layInShot = v;
					} else if (k.Equals ("farshot")) {
						pad.perimeterShot = v;
					} else if (k.Equals ("threepoint")) {
						pad.threepointShot = v;
					} else if (k.Equals ("steal")) {
						pad.steal = v;
					} else if (k.Equals ("block")) {
						pad.block = v;
					} else if (k.Equals ("backboard")) {
						pad.rebound = v;
					} else if (k.Equals ("physial")) {
						pad.body = v;
					} else if (k.Equals ("dribble")) {
						pad.dribble = v;
					} else if (k.Equals ("pass")) {
						pad.pass = v;
					} else if (k.Equals ("jump")) {
						pad.jump = v;
					} else if (k.Equals ("run")) {
						pad.speed = v;
					} else if (k.Equals ("recovery")) {
						pad.spirit = v;
					} else if (k.Equals ("consume")) {
						pad.consume = v;
					}
				}
			}
		}
        
		return pad;
	}

	/// <summary>
	/// Reads the saved skill ids for a character from a '&amp;'-separated string. Empty segments
	/// are skipped, so "101&amp;&amp;205&amp;" gives [101, 205]. Any other non-numeric segment
	/// makes uint.Parse throw.
	/// </summary>
	private List<uint> GetPlayerSaveSkill (int characterID) {
		List<uint> skills = new List<uint> ();
		string saveSkill = GameToolPlayerPrefs.GetTestPlayerSkillData (characterID);
		if (!string.IsNullOrEmpty (saveSkill)) {
			string[] skillDatas = saveSkill.Split ('&');
			int skillDataLen = skillDatas.Length;
			for (int i = 0; i < skillDataLen; i ++) {
				string data = skillDatas [i];
				if(string.IsNullOrEmpty(data)){
					continue;
				}
				uint skillID = uint.Parse(skillDatas [i]);                
				skills.Add (skillID);
			}            
		}
		return skills;
	}

	/// <summary>
	/// Fills level, stats, skills and AI probabilities on the given CharacterInfo. Callers pass it
	/// by ref, then add it to FBLobby2Game.Instance.characters.
	/// </summary>
	public void LoadProperties (string position, ref FBLobby2Game.CharacterInfo charater, int playerid, int heroLevel = 1, bool ifAI = false, int AIhard = 1) {
		charater.level = (uint)heroLevel;
		charater.stat = new FBLobby2Game.StatData ();       
		// Loads the character's base attributes first. initialPlayerAttributeData is then read
		// from the manager as the default source of stats.
		SingletonNoMono<PlayerAttributeDataMgr>.instance.LoadPlayerAttribute (playerid);        
		PlayerAttributeData playerAttributeData = SingletonNoMono<PlayerAttributeDataMgr>.instance.initialPlayerAttributeData;
		// The override key combines character id and level. For example, character 12 at level 3
		// looks up "12_3", so each level can hold its own saved ability set.
		string idandlevel = string.Format ("{0}_{1}", playerid, heroLevel);
		if (GameToolPlayerPrefs.TestPlayerAbilityHasSave (idandlevel)) {            
			// The saved set replaces the base data completely instead of being merged into it.
			playerAttributeData = GetPlayAttributeData (idandlevel);
		}
		charater.stat.dunknLayup = playerAttributeData.dunk;
		charater.stat.near = playerAttributeData.layInShot;
		charater.stat.middle = playerAttributeData.perimeterShot;
		charater.stat.threepoint = playerAttributeData.threepointShot;
		charater.stat.steal = playerAttributeData.steal;
		charater.stat.block = playerAttributeData.block;
		charater.stat.rebound = playerAttributeData.rebound;
		charater.stat.power = playerAttributeData.body;
		charater.stat.dribble = playerAttributeData.dribble;
		charater.stat.pass = playerAttributeData.pass;
		charater.stat.jump = playerAttributeData.jump;
		charater.stat.run = playerAttributeData.speed;
		charater.stat.feverGauge = playerAttributeData.spirit;
		charater.stat.feverRecovery = playerAttributeData.consume;

		//save 技能
		if (GameToolPlayerPrefs.TestPlayerSkillHasSave (playerid)) {
			List<uint> skills = GetPlayerSaveSkill (playerid);
			List<uint> activeSkills = new List<uint> ();
			List<uint> feverSkills = new List<uint> ();
            

			for (int i = 0; i < skills.Count; i ++) {
				uint skillID = skills [i];                
				// An id found in skillList becomes an active skill and also gets a detail entry at
				// level 0.
				SkillData activeskillData = SkillDataManager.instance.skillList.Find (x => x.id == skillID);
				if (activeskillData != null) {
					activeSkills.Add (skillID);
					FBLobby2Game.SkillDetailInfo skillinfo = new FBLobby2Game.SkillDetailInfo ();
					skillinfo.id = skillID;
					skillinfo.level = 0;
					charater.skillinfos.Add (skillinfo);
				}

				// The same id is also checked against fancySkillList, so one id can land in both
				// groups.
				SkillData fancyskillData = SkillDataManager.instance.fancySkillList.Find (x => x.id == skillID);
				if (fancyskillData != null) {
					feverSkills.Add (skillID);
				}                
			}
			if (activeSkills != null) {
				charater.skills = activeSkills;
			}
			if (feverSkills != null) {
				List<uint> newfeverStyles = new List<uint>();
				List<uint> newpassives = new List<uint>();
				for (int i=0;i<feverSkills.Count;i++){
					// Fancy skill ids at or above 20000 go to passives and lower ones go to
					// feverStyles. For example, 19999 becomes a fever style and 20000 a passive.
					if(feverSkills[i] >= 20000){
						newpassives.Add(feverSkills[i]);
					}else{
						newfeverStyles.Add(feverSkills[i]);
					}
				}
				charater.feverStyles = newfeverStyles;
				charater.passives = newpassives;
			}
		} 
        
		//ai设定
		AIAttributeData aiAttributeData = AIAttributeCSVReader.instance.GetAttributeListByID (playerid, AIhard);
		// With no AI row for the character and difficulty, aiProb is left unset.
		if(aiAttributeData != null){
			charater.aiProb = new FBLobby2Game.AIActionProb ();
			charater.aiProb.screen = aiAttributeData.screen;
			charater.aiProb.steal = aiAttributeData.steal;
			charater.aiProb.block = aiAttributeData.block;
			charater.aiProb.threePoint = aiAttributeData.threePoint;

			charater.aiProb.shootFake = aiAttributeData.shootFake;
			charater.aiProb.boxout = aiAttributeData.boxout;
			charater.aiProb.defFaceup = aiAttributeData.defFaceup;
			charater.aiProb.defStance = aiAttributeData.defStance;
			charater.aiProb.defPostSpin = aiAttributeData.defPostSpin;
			charater.aiProb.dodge = aiAttributeData.dodge;
			charater.aiProb.dribble = aiAttributeData.dribble;
			charater.aiProb.threeLineMoving = aiAttributeData.threeLineMoving;
			charater.aiProb.mark = aiAttributeData.mark;
			charater.aiProb.rebound = aiAttributeData.rebound;
			charater.aiProb.middleShoot = aiAttributeData.middleShoot;
			charater.aiProb.insideShoot = aiAttributeData.insideShoot;
            
			charater.aiProb.noMark = aiAttributeData.noMark;
			charater.aiProb.helpTeam = aiAttributeData.helpTeam;
			charater.aiProb.idle = aiAttributeData.idle;
			charater.aiProb.insideDunk = aiAttributeData.insideDunk;
			charater.aiProb.keepArea = aiAttributeData.keepArea;
			charater.aiProb.layup = aiAttributeData.layup;
			charater.aiProb.postup = aiAttributeData.postup;
			charater.aiProb.passRequest = aiAttributeData.passRequest;
			charater.aiProb.pass = aiAttributeData.pass;
			charater.aiProb.pickup = aiAttributeData.pickup;

		}

	}
}
