/*
 * Shows the player's own hero after a match: its name, position and head icons, the exp gained,
 * and an animated exp bar. The bar runs from the level and exp recorded before the match, held in
 * resultDataLoader dictionaries keyed by charID, to the hero's current values from
 * UsersDataManager. If the hero rose a level, the bar first fills the old span, then
 * OnUpdateLastEffect plays a level-up effect and animates the remaining exp. After a level-up,
 * OnClickBtn opens the attribute gain details. The level object is hidden when the Lua GameData
 * table's IsShieldGrade is true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using I2.Loc;

public class GameResultMyHeroInfoSlot : MonoBehaviour
{
	public Text level1;
	public Text level2;

	public Text heroNameLabel;
	public Slider levelUpSlider;
	public GameObject checkTipObj;
	public GameObject levelUpObj;
	public Text expTxt;
    public Slider userExpSlider;
	public Image headIcon;
	public GameObject lightObj;
    [SerializeField]
    public Image PositionImg;
    public GameObject levelObj;

	bool doubleActivityOpenFlag = false;

    public GameObject doubleObj;

    private GameResultHeroSlot.GameResultHeroSlotData data;

	private int curHeroID;

	private int preLevel;
	private int curLevel;
	/// <summary>
	/// Set only when the level rose from a recorded level above 0; it gates OnClickBtn.
	/// </summary>
	private bool isShow;
	/// <summary>
	/// Seconds waited between exp bar steps.
	/// </summary>
	private float costTime = 0.02f;

	public void SetData(GameResultHeroSlot.GameResultHeroSlotData data_, Hashtable table = null)
    {
		data = data_;
		if(table != null)
        {
			// Boolean.Parse needs "True" or "False" text here and throws on anything else.
			if(table.ContainsKey("doubleActivity"))
				doubleActivityOpenFlag = Boolean.Parse( table["doubleActivity"].ToString());
		}
		UpdateUI ();
	}
    
	void UpdateUI()
    {
		// The exp text is shown only when some exp was gained.
		if (expTxt.gameObject.activeSelf != (data.addexp>0))
			expTxt.gameObject.SetActive (data.addexp>0);
        
        // Skins with skinIndex 1 use the player name key; every other skin uses its own skin name
        // key.
        SkinData skin = CharacterDataManager.skinList.Find(x => x.model == data.charID);
        if (skin.skinIndex != 1)
            heroNameLabel.text = LocalizationManager.GetTranslation("skinname_" + skin.id);
        else
            heroNameLabel.text = LocalizationManager.GetTranslation("playername_" + skin.playerID);
        CharacterData character = CharacterDataManager.characterList.Find(
                (CharacterData character1)
               => (character1.characterID == CharacterDataManager.skinList.Find(
                x => x.id == CharacterDataManager.instance.GetIDByLastID(data.charID)).playerID));
        AssetBundleLoader.LoadSprite (string.Format ("assets/fbshare/images/common/MetalUI/Position_{0}.png", character.position.ToUpper()), PositionImg);

        this.curHeroID = CharacterDataManager.instance.GetSkinDataByID(1000+data.charID).playerID;
        AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", skin.id), headIcon);
        if (levelUpObj.activeSelf) {
			levelUpObj.SetActive (false);
		}

		if (lightObj.activeSelf) {
			lightObj.SetActive (false);
		}

		if (checkTipObj.activeSelf) {
			checkTipObj.SetActive (false);
		}

		// If charID is absent, preLevel keeps its value from an earlier call, which is 0 on a
		// fresh slot.
		if(FE_GameResult.instance.resultDataLoader.myHeroIDDictionary.ContainsKey (data.charID)){
			preLevel = FE_GameResult.instance.resultDataLoader.myHeroIDDictionary [data.charID];
		}

        CharacterData characterMe = UsersDataManager.instance.GetPlayerById(curHeroID);
		// A hero missing from the user's list is treated as level 1.
		if(characterMe != null){
			curLevel = characterMe.level;
		}
		else{
			curLevel = 1;
		}
		

		level2.text = level1.text = preLevel.ToString ();

		int preExp = 0;
		if(FE_GameResult.instance.resultDataLoader.myHeroExpDictionary.ContainsKey(data.charID)){
			preExp = FE_GameResult.instance.resultDataLoader.myHeroExpDictionary[data.charID];
		}

		int curExp = 0;
		int nextExp = 0;
		// Any failure leaves curExp and nextExp at 0 and is swallowed.
		try
		{
			curExp = UsersDataManager.instance.GetPlayerById (curHeroID).exp;
			nextExp = ExpDataManager.instance.GetHeroExpByLevel (curLevel + 1);
		}
		catch
		{
		}

		// At max level the bar is shown full with "MAX" and nothing is animated.
		if (curLevel >= ExpDataManager.instance.GetPlayerMaxLevel) {
			userExpSlider.value = 1f;
			expTxt.text = "MAX";
		} else {
			expTxt.text = "+" + String.Format("{0:N0}", data.addexp) + " Exp";
			// Values are taken relative to the level's base exp. With base 1000, preExp 1200,
			// curExp 1500 and nextExp 2000, the bar animates from 200 to 500 out of 1000, that is
			// from 0.2 to 0.5.
			if (preLevel == curLevel) {
				int preBaseExp = ExpDataManager.instance.GetHeroExpByLevel (preLevel);

				if (gameObject.activeInHierarchy)
				{
					StartCoroutine (OnUpdateExp (preExp - preBaseExp, curExp - preBaseExp, nextExp - preBaseExp, userExpSlider, curLevel,costTime));
				}
			}
			else if (preLevel < curLevel) {
				if (preLevel > 0) {
					isShow = true;
				}

				// First pass fills up to the threshold of curLevel. With preLevel 3 based at 1000,
				// a threshold of 2000, preExp 1500, curExp 2300 and nextExp 3000, the bar goes
				// from 0.5 to 1.0, then the callback animates from 0 to 0.3.
				int curBaseExp = ExpDataManager.instance.GetHeroExpByLevel (preLevel);
				int preNextLvExp = ExpDataManager.instance.GetHeroExpByLevel (curLevel);

				if (gameObject.activeSelf) {
					StartCoroutine (OnUpdateExp (preExp - curBaseExp, preNextLvExp - curBaseExp, preNextLvExp - curBaseExp, userExpSlider, curLevel,costTime,delegate {
						OnUpdateLastEffect(preNextLvExp,curExp,nextExp,userExpSlider,curLevel,(preNextLvExp- preExp) * costTime*0.6f,costTime);
					}));
				}
			}
		}

        if (LuaScriptMgr.Instance != null)
        {
            LuaInterface.LuaTable game = LuaScriptMgr.Instance.GetLuaTable("GameData");
            levelObj.SetActive(!(bool)game.rawget("IsShieldGrade")); 
        }
	}

	/// <summary>
	/// Each step adds one hundredth of newValue, not of the remaining distance, and clamps at
	/// newValue, so 200 to 500 takes 60 steps of 5. If newValue is not above curValue it only sets
	/// the final value. The level labels update and the callback runs after the bar stops.
	/// </summary>
	IEnumerator OnUpdateExp(int curValue ,int newValue,int dValue,Slider slider,int level,float timer,Action callBack = null){
		float cur = curValue;
		float max = newValue;
		float rate = max / 100;
		while (cur < max) {
			cur = cur + rate;
			if (cur >= max) {
				cur = max;
			}
			slider.value = cur / dValue;
			yield return new WaitForSeconds (timer);
		}
		slider.value = cur / dValue;
		level2.text = level1.text = level.ToString();
		if (callBack != null) {
			callBack ();
		}
	}

	/// <summary>
	/// Empties the bar and shows levelUpObj. The effect prefab loads asynchronously and its first
	/// object is placed at levelUpObj's origin. Below max level the remaining exp animates from 0
	/// to now minus pre over next minus pre, with cost as the step delay.
	/// </summary>
	void OnUpdateLastEffect(int pre,int now,int next,Slider slider,int level,float timer,float cost){
		slider.value = 0f;
		levelUpObj.SetActive (true);
		AssetBundleLoader.LoadPrefab("assets/fblobby/res/effect/Levelup_Character.prefab",  delegate(UnityEngine.Object[] objs) {
			if (objs != null && objs.Length > 0) {
				var nit = Instantiate (objs[0]) as GameObject;
				if (nit != null) {
					nit.transform.SetParent (levelUpObj.transform);
					nit.transform.localScale = Vector3.one;
					nit.transform.localPosition = Vector3.zero;
				}
			}
		});
		if (level >= ExpDataManager.instance.GetPlayerMaxLevel) {
			level2.text = level1.text = ExpDataManager.instance.GetPlayerMaxLevel.ToString ();
			slider.value = 1f;
		} else {
			StartCoroutine (OnUpdateExp (pre - pre, now - pre, next - pre, slider, level, cost));
		}
	}

	public void OnShowLevelUpHeroAttributeAdd(){
		FEPOPWINMgr.ShowPOPWin (new GameResultHeroAttributeAddDetailContext( data.charID, preLevel, curLevel));
	}

	public void OnClickBtn(){
		if (isShow) {
			OnShowLevelUpHeroAttributeAdd ();
		}
	}
}
