/*
 * Shows the player's characters as a grid of slots. On enable it blanks the detail panel and calls
 * HttpModule.GetPlayers with the user's sid. The success callback rebuilds the grid from
 * CharacterDataManager.characterList, sizes the grid and hides each slot's selection marker. The
 * static instance points at the most recently awakened manager, and OnSuccessBuyPlayer repeats the
 * rebuild before it shows a result panel for curCharacterData.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class FBGame_CharacterManager : MonoBehaviour 
{
	public static FBGame_CharacterManager instance;

	public GameObject prefab;
	public GridLayoutGroup uiGrid;
	public CharacterDataInfo dataInfo;
	public CharacterView heroView;
	public GameObject settingObj;
	public GameObject signUpSuccessObj;
	public static CharacterData curCharacterData = null;
	//签到成功后显示球员信息
	public Image playerIcon;
	public Text playerPositon;
	public Text playerName;

    public List<CharacterData> playerList = new List<CharacterData>();

	void Awake ()
	{
		instance = this;
	}
		
	void OnEnable()
	{
		dataInfo.SetEmptyData ();
        GetPlayersInfo();
	}

    void GetPlayersInfo()
    {
        HttpModule.instance.GetPlayers(UsersDataManager.instance.playUserData.sid,
            null,
            new CHSocket.CallBackData(OnSuccessGetPlayers),
            null,
            null);
    }

	void OnSuccessGetPlayers(string text)
	{
	    // Unity's overloaded equality makes this true once the component has been destroyed, so a
	    // response that arrives after that skips the rebuild.
	    if (this == null)
            return;
		UpdateCharacterList();
	}

	void UpdateCharacterList()
	{
		for (int i = 0; i < uiGrid.transform.childCount; i++) 
		{
			// Destroy takes effect at the end of the frame, so the old children still count in
			// childCount for the rest of this update, including the loop in SetSelectObjDisappear
			// below.
			Destroy (uiGrid.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < CharacterDataManager.characterList.Count; i++) 
		{
			CharacterData data = CharacterDataManager.characterList [i];
			GameObject go = Instantiate (prefab, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.SetParent (uiGrid.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<CharacterDataSlot> ().SetData (data);
		}
		uiGrid.transform.localPosition = Vector3.zero;
		uiGrid.GetComponent<RectTransform> ().sizeDelta = SetGridLocalPositionY (uiGrid, CharacterDataManager.characterList.Count);

		SetSelectObjDisappear ();
	}

	Vector2 SetGridLocalPositionY(GridLayoutGroup grid, int length)
	{
		// The row count uses integer division. With 7 items, 3 columns, a cell height of 100 and a
		// spacing of 10, the height is (7/3+1)*100 + 6*10 = 300 + 60 = 360.
		return new Vector2 (0, (length / uiGrid.constraintCount + 1) * grid.cellSize.y + (length - 1) * grid.spacing.y);
	}

	public void SetSelectObjDisappear()
	{
		for (int i = 0; i < uiGrid.transform.childCount; i++) 
		{
			CharacterDataSlot slot = uiGrid.transform.GetChild(i).GetComponent<CharacterDataSlot> ();
			slot.SetSelectObjDisappear ();
		}
	}

	public void ShowSetting()
	{
		UIContextMgr.Push (new SettingWindowUIContext (), null, null);
	}

	public void SignUpPlayer()
	{
		if (curCharacterData != null) 
		{
		}
	}

	void OnSuccessBuyPlayer(string text)
	{
		Debug.Log ("&&&&&&&&&&&  OnSuccessBuyPlayer " + text);
		OnSuccessGetPlayers (text);

		signUpSuccessObj.SetActive (true);
		// The portrait path is built from curCharacterData, so a character must have been chosen
		// before this callback runs.
		playerIcon.overrideSprite = AssetBundleLoader.LoadSprite ("assets/fblobby/res/unpackedimages/charactericon/Portraits2_" + curCharacterData.characterID + ".jpg");
		playerName.text = curCharacterData.characterName;
		playerPositon.text = curCharacterData.position;
		heroView.characterCamera.gameObject.SetActive (false);
	}

	public void CloseNewPlayerWindow()
	{
		signUpSuccessObj.SetActive (false);
		playerIcon.overrideSprite = AssetBundleLoader.LoadSprite ("assets/fblobby/res2/images/gris.png");
		playerName.text = string.Empty;
		playerPositon.text = string.Empty;
		// The detail panel shows the chosen character again when the result panel closes.
		dataInfo.SetData (curCharacterData);

		heroView.characterCamera.gameObject.SetActive (true);

	}
}
