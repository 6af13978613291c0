/*
 * Runs a test lobby screen that fills the shared FBLobby2Game settings and then loads the Game
 * scene, or lists saved replays that UIReplayFile rows can open or delete. Start builds the mode
 * and stage dropdowns, six player slot rows and the replay list. The UI callbacks then write the
 * chosen server, mode, match time, slot count, stage and music flag into FBLobby2Game,
 * LocalUserData or GameTime. The start button gives each character an ID, a name and a height,
 * saves, and changes scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

#pragma warning disable 108,114

namespace FB
{
public class UIDummyLobby : Singleton< UIDummyLobby >
{
	/// <summary>
	/// Holds the six slot rows created in Start. It is null before Start runs, which
	/// ChangeSlotCount checks for.
	/// </summary>
	UISlotInfo[] uiSlotInfoList;		//・・・スロット情報UI用オブジェクト

    public GameObject loginPanel;
    public Dropdown serverSelectDropdown;			//・・・サーバー接続先のドロップダウンリスト

    public GameObject gameModePanel;
    public Dropdown gameModeDropdown;

    public GameObject matchRoomPanel;
	public Transform slotRoot;			//・・・プレイヤー情報UI親オブジェクトのTransform
	public GameObject slotInfoPrefab;		//・・・プレイヤー情報UIを生成するときのコピー元プレハブ(UI)
    public Dropdown stageDropdown;	//・・・ステージを選択ドロップダウン
    public Toggle bgm;

	public InputField slotCountInput;	//・・・スロット数入力のない場合は6（1on1と3on3はドロップダウン切り替え時に固定的に変更）
	public InputField gameTimeInput;	//・・・試合時間

    public Transform replaySlotRoot;
    public GameObject replayFilePrefab;

	/// <summary>
	/// One Lua hook pair per method. When a Hook is set, the method calls it with this and returns.
	/// When only a Fix is set, it is called with this and the C# body then runs as well.
	/// </summary>
	static LuaInterface.LuaFunction m_Hook_Start = null;

	static LuaInterface.LuaFunction m_Fix_Start = null;

	static LuaInterface.LuaFunction m_Hook_OnServerSelected = null;

	static LuaInterface.LuaFunction m_Fix_OnServerSelected = null;

	static LuaInterface.LuaFunction m_Hook_OnGameModeSelected = null;

	static LuaInterface.LuaFunction m_Fix_OnGameModeSelected = null;

	static LuaInterface.LuaFunction m_Hook_OnGameTimeChanged = null;

	static LuaInterface.LuaFunction m_Fix_OnGameTimeChanged = null;

	static LuaInterface.LuaFunction m_Hook_OnSlotCountChanged = null;

	static LuaInterface.LuaFunction m_Fix_OnSlotCountChanged = null;

	static LuaInterface.LuaFunction m_Hook_OnStartButtonClick = null;

	static LuaInterface.LuaFunction m_Fix_OnStartButtonClick = null;

	static LuaInterface.LuaFunction m_Hook_OnSaveButtonClick = null;

	static LuaInterface.LuaFunction m_Fix_OnSaveButtonClick = null;

    void Start()
    {
        if (m_Hook_Start != null)
        {
            m_Hook_Start.Call(new object[] { this });
            return;
        }
        else if (m_Fix_Start != null)
        {
            m_Fix_Start.Call(new object[] { this });
        }
        // Replay mode is cleared on entering the lobby, so the next start runs a live match unless
        // a replay row sets the flag again.
        FBLobby2Game gameData = FBLobby2Game.Instance;

        gameData.replay = false;

        // 旧サーバーリストからクリーン
        serverSelectDropdown.ClearOptions();

        gameModeDropdown.ClearOptions();
		// The dropdown index is used directly as the GameMode value, both here and in
		// OnGameModeSelected.
		gameModeDropdown.AddOptions(System.Enum.GetNames(typeof(FBLobby2Game.GameMode)).ToList());
		gameModeDropdown.value = (int)(gameData.gameMode);		//・・・FBLobby2Gameクラス（静的で使いまわす）
		uiSlotInfoList = new UISlotInfo[6];					//・・・スロット情報UI用オブジェクト（サイズは6）

        for (int i = 0; i < uiSlotInfoList.Length; i++)			//・・・６回ループ
		{
			uiSlotInfoList[i] =
				Instantiate<GameObject>(slotInfoPrefab).GetComponent<UISlotInfo>();	//・・・コピー元PrfebからInstantiate(複写して)、UISlotInfoコンポーネントを取得

			uiSlotInfoList[i].transform.SetParent(slotRoot);								//・・・UISlotInfoを子としてレベルデザインにおいて作成したPanelにLinkする
			uiSlotInfoList[i].transform.Reset();
			uiSlotInfoList[i].SetCharacterCreateCmd(i);

		}

        // SetCharacterCreateCmd内で非アクティブ化するのでタイミングに注意
        // スロット情報のプレハブを非表示
        slotInfoPrefab.SetActive(false);
	

        // Seven stage names. The selected index, not the name, is stored in FBLobby2Game.stage, so
        // index 0 means Stage000.
        string[] stageList = { "Stage000", "Stage001", "Stage002" ,"Stage003","Stage004", "Stage005","Stage006" };

        stageDropdown.ClearOptions();
		stageDropdown.AddOptions(stageList.ToList());
		stageDropdown.value = (int)(gameData.stage);  //・・・FBLobby2Game.Instance.stage値で、ドロップダウンの中の値を参照

		bgm.isOn = FBLobby2Game.Instance.bgm;

        // リプレイ読み込み
        string replayPath = Application.persistentDataPath + "/Replays";
        // The Replays folder under persistentDataPath is created if absent, so GetFiles has a
        // folder to read on a first run.
        bool exists = System.IO.Directory.Exists(replayPath);
        if (!exists)
            System.IO.Directory.CreateDirectory(replayPath);
        System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(replayPath);
        // Only files ending in .FB are listed. Each becomes a row labelled with the name minus
        // .FB, so match01.FB shows as match01. That label is later passed on as the replay file
        // name.
        System.IO.FileInfo[] files = info.GetFiles("*.FB");
        foreach (var file in files)
        {
            UIReplayFile item = Instantiate<GameObject>(replayFilePrefab).GetComponent<UIReplayFile>();
            item.SetFileInfo(file);
            item.transform.SetParent(replaySlotRoot.transform);
            // Scale is forced to one after reparenting, because SetParent keeps world scale by
            // default and could otherwise resize the row under a scaled canvas.
            item.transform.localScale = Vector3.one;
            item.text = file.Name.Replace(".FB", string.Empty);
        }

        // プレハブ非表示
        replayFilePrefab.SetActive(false);


		PublicGameData.isLuaState = true;

    }

    public void OnServerSelected()
    {
        if (m_Hook_OnServerSelected != null)
        {
            m_Hook_OnServerSelected.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnServerSelected != null)
        {
            m_Fix_OnServerSelected.Call(new object[] { this });
        }
        // Stores the dropdown index, not a server name or address.
        FE.LocalUserData.server = serverSelectDropdown.value;
	}

    public void OnGameModeSelected()
    {
        if (m_Hook_OnGameModeSelected != null)
        {
            m_Hook_OnGameModeSelected.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnGameModeSelected != null)
        {
            m_Fix_OnGameModeSelected.Call(new object[] { this });
        }
        // Only the 3on3 and 1on1 modes change the slot count. Any other mode keeps the current
        // characters and the current input text.
        FBLobby2Game.Instance.gameMode = (FBLobby2Game.GameMode)gameModeDropdown.value;
		if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)		//・・・ドロップダウンが3on3の場合
		{
            slotCountInput.text = 6.ToString();
            ChangeSlotCount(FBLobby2Game.GameMode.SINGLE_3ON3, 6);
        }
        else if(FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)		//・・・ドロップダウンが1on1の場合
		{
            slotCountInput.text = 2.ToString();
            ChangeSlotCount(FBLobby2Game.GameMode.SINGLE_1ON1, 2);
		}
	}


    public void OnGameTimeChanged()
    {
        if (m_Hook_OnGameTimeChanged != null)
        {
            m_Hook_OnGameTimeChanged.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnGameTimeChanged != null)
        {
            m_Fix_OnGameTimeChanged.Call(new object[] { this });
        }

        // Convert.ToInt32 throws on text that is not an integer, leaving matchDuration unchanged.
        // Zero and negative times are also ignored.
        int time = System.Convert.ToInt32(gameTimeInput.text);
        if (time <= 0)
            return;
        GameTime.matchDuration = time;
    }

	public void OnSlotCountChanged()
	{
        if (m_Hook_OnSlotCountChanged != null)
        {
            m_Hook_OnSlotCountChanged.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnSlotCountChanged != null)
        {
            m_Fix_OnSlotCountChanged.Call(new object[] { this });
        }

        // Accepts counts from 0 to 6, matching the six slot rows; any other value returns without
        // change.
        int num = System.Convert.ToInt32(slotCountInput.text);
		if (num > 6 || num < 0)
			return;

		int diff = num - FBLobby2Game.Instance.characters.Count;	//・・・入力値と設定値を比較して
		if (diff > 0)
		{
			for (int i = 0; i < diff; i++)
				FBLobby2Game.Instance.characters.Add(new FBLobby2Game.CharacterInfo());	//・・・足りない場合はキャラクター情報を追加
			
		}
		else if (diff < 0)
		{
			// Surplus entries are removed from the end. With 4 characters and input 2, diff is -2
			// and first is 3, so the loop removes indexes 3 and 2.
			int first = FBLobby2Game.Instance.characters.Count - 1;
			for (int i = first; i > first + diff; i--)
				FBLobby2Game.Instance.characters.RemoveAt(i);	//・・・足りすぎている場合はキャラクター情報を削除
			
		}

		foreach (var uiSlotInfo in uiSlotInfoList)
		{
			uiSlotInfo.UpdateUI();	//・・・ユーザー数を変更したら、変更後のユーザー数分の名前を再構築
		}
	}

    /// <summary>
    /// Does the same resize as OnSlotCountChanged, then applies preset teams and types, but only
    /// when the count actually changed and only once Start has made the rows. For 1on1, slot 0 gets
    /// team 0 and type 0, and slot 1 gets team 1 and type 2. For 3on3, slots 0-2 go to team 0 and
    /// slots 3-5 to team 1, with type 0 for slot 0 and type 2 for the rest.
    /// </summary>
    void ChangeSlotCount(FBLobby2Game.GameMode mode,int num)
    {
        int diff = num - FBLobby2Game.Instance.characters.Count;    //・・・入力値と設定値を比較して
        if (diff > 0)
        {
            for (int i = 0; i < diff; i++)
                FBLobby2Game.Instance.characters.Add(new FBLobby2Game.CharacterInfo()); //・・・足りない場合はキャラクター情報を追加

        }
        else if (diff < 0)
        {
            int first = FBLobby2Game.Instance.characters.Count - 1;
            for (int i = first; i > first + diff; i--)
                FBLobby2Game.Instance.characters.RemoveAt(i);   //・・・足りすぎている場合はキャラクター情報を削除

        }
        if(diff != 0)
        {
            if(uiSlotInfoList == null)
            {
                return;
            }
            if(mode == FBLobby2Game.GameMode.SINGLE_1ON1)
            {
                uiSlotInfoList[0].teamDropdown.value = 0;
                uiSlotInfoList[0].typeDropdown.value = 0;
                uiSlotInfoList[1].teamDropdown.value = 1;
                uiSlotInfoList[1].typeDropdown.value = 2;
            }
            else if (mode == FBLobby2Game.GameMode.SINGLE_3ON3)
            {
                int index = 0;
                foreach (var uiSlotInfo in uiSlotInfoList)
                {
                    if(index < 3 )
                    {
                        uiSlotInfo.teamDropdown.value = 0;
                    }
                    else
                    {
                        uiSlotInfo.teamDropdown.value = 1;
                    }
                    if(index  == 0 )
                    {
                        uiSlotInfo.typeDropdown.value = 0;
                    }
                    else
                    {
                        uiSlotInfo.typeDropdown.value = 2;
                    }
                    index++;
                }
            }

            foreach (var uiSlotInfo in uiSlotInfoList)
            {
                uiSlotInfo.UpdateUI(); //・・・ユーザー数を変更したら、変更後のユーザー数分の名前を再構築
            }
        }
    }

    public void OnStartButtonClick()
    {
        if (m_Hook_OnStartButtonClick != null)
        {
            m_Hook_OnStartButtonClick.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnStartButtonClick != null)
        {
            m_Fix_OnStartButtonClick.Call(new object[] { this });
        }
        // Server address and port come from PlayerPrefs. With no stored keys, PlayerPrefs returns
        // an empty string and port 0.
        string customip = PlayerPrefs.GetString ("NewGameServerIP");
		int customport = PlayerPrefs.GetInt ("NewGameServerPort");

		FBLobby2Game.Instance.replay = false;
		FBLobby2Game.Instance.ip	    = customip;
		FBLobby2Game.Instance.port    = (uint)customport;
		FBLobby2Game.Instance.networkKey = "key";
		FBLobby2Game.Instance.stage     = (uint)stageDropdown.value;
		FBLobby2Game.Instance.bgm = bgm.isOn;

        // User-controlled characters get Character.userCharID, and every other character takes the
        // next ID counting from 5000 in list order. For example, types user, AI, AI give
        // userCharID, 5000, 5001.
        uint aiUid = 5000;	//・・・AIのユーザーID
		foreach (var character in FBLobby2Game.Instance.characters)	//・・・キャラクターの数だけループ
		{
			var _character = character;	//・・・送信用ユーザーID、ニックネーム、キャラクター身長変数を作る
			uint uid;
			if (character.type == FBLobby2Game.CharacterType.USER_ORIGINAL)
				uid = Character.userCharID;
			else
				uid = aiUid++;
			
			_character.uid = uid;	//・・・ユーザーID
			
			_character.nickName = character.type == FBLobby2Game.CharacterType.USER_ORIGINAL ? UsersDataManager.instance.playUserData.userName : "AI";	//・・・操作キャラクターならプレイヤー名を、AIなら「AI」という名前を送信用ニックネーム変数に入れる
			_character.height = (uint)CharacterTable.Find_id((int)_character.model).height;	//・・・送信用キャラクター身長変数に、キャラクターの種類ID配下のキャラクターテーブル（CharacterTable）から身長（height）の値を取得して入れておく
		}

		FBLobby2Game.Instance.Save();	//・・・転送用キャラクターリストオブジェクトの保存
		
		UISceneMgr.instance.LoadSceneWithBundlePath("assets/fbgame/scenes/Game", "Game", UnityEngine.SceneManagement.LoadSceneMode.Single);  //・・・ゲームのシーンへ移動

	}
    public void OnSaveButtonClick()
    {
        if (m_Hook_OnSaveButtonClick != null)
        {
            m_Hook_OnSaveButtonClick.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnSaveButtonClick != null)
        {
            m_Fix_OnSaveButtonClick.Call(new object[] { this });
        }
        // Saves only the stage and music choices; the mode, slot and server settings are left as
        // they already stand in FBLobby2Game.
        FBLobby2Game.Instance.stage = (uint)stageDropdown.value;
        FBLobby2Game.Instance.bgm = bgm.isOn;
        FBLobby2Game.Instance.Save();
    }

}
}
