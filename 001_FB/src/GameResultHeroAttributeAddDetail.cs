/*
 * Drives a result popup that shows how a hero's attributes grew between two levels. For one entry
 * of levelUpDataList, UpdateUI resets every bar and label, looks up the skin and character, and
 * loads the attribute rows for the previous and current level. It then fills the bars with the
 * previous values and starts OnShowChangeAndEffect. That coroutine launches one
 * UpdateAttributeProcess per gained attribute, a quarter second apart; each one writes the final
 * value, shows the gain, spawns a pooled effect and grows its bar. OnMoveLeft and OnMoveRight page
 * through the list via moveIndex, and OnClose resets that state, runs callBack and closes the
 * popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Each attribute has four parallel fields: a value label, a gain label, a gain object that is
/// shown only when the gain animates, and a bar. The methods below pass these around together as
/// matching sets.
/// </summary>
public class GameResultHeroAttributeAddDetail : FEWINUIBehaviour
{

	public Text dunkLabel;
	public Text layInShotLabel;
	public Text perimeterShotLabel;
	public Text threepointShotLabel;
	public Text stealLabel;
	public Text blockLabel;
	public Text reboundLabel;
	public Text bodyLabel;
	public Text dribbleLabel;
	public Text passLabel;
	public Text jumpLabel;
	public Text speedLabel;
	public Text spiritLabel;
	public Text consumeLabel;

	public Text AddDunkLabel;
	public Text AddLayinShotLabel;
	public Text AddPerimeterShotLabel;
	public Text AddThreepointShotLabel;
	public Text AddStealLabel;
	public Text AddBlockLabel;
	public Text AddRedboundLabel;
	public Text AddBodyLabel;
	public Text AddDribbleLabel;
	public Text AddPassLabel;
	public Text AddJumpLabel;
	public Text AddSpeedLabel;
	public Text AddSpiritLabel;
	public Text AddConsumeLabel;

	public GameObject AddDunkObj;
	public GameObject AddLayinShotObj;
	public GameObject AddPerimeterShotObj;
	public GameObject AddThreepointShotObj;
	public GameObject AddStealObj;
	public GameObject AddBlockObj;
	public GameObject AddRedboundObj;
	public GameObject AddBodyObj;
	public GameObject AddDribbleObj;
	public GameObject AddPassObj;
	public GameObject AddJumpObj;
	public GameObject AddSpeedObj;
	public GameObject AddSpiritObj;
	public GameObject AddConsumeObj;
	//Slider
	public Slider dunkSlider;
	public Slider layInShotSlider;
	public Slider perimeterSlotSlider;
	public Slider threepointShotSlider;
	public Slider stealSlider;
	public Slider blockSlider;
	public Slider reboundSlider;
	public Slider bodySlider;
	public Slider dribbleSlider;
	public Slider passSlider;
	public Slider jumpSlider;
	public Slider speedSlider;
	public Slider spiritSlider;
	public Slider consumeSlider;

	public Image heroIcon;
	public Text heroName;
	public Text preLevelLabel;
	public Text curLevelLabel;

	//Data
	public Image PositionImg;

	public GameObject rightBtn;
	public GameObject leftBtn;

	/// <summary>
	/// Player ID taken from the matched skin. It drives the name key, the character lookup and the
	/// attribute table load, while id is only matched against the skin's model.
	/// </summary>
	private int charID;
	private int id;         //人物编号
	private int preLevel;    //训练前人物等级
	private int level;       //当前人物等级
	/// <summary>
	/// Attribute rows for the current and previous level. Both must be non-null before any bar or
	/// label is filled.
	/// </summary>
	private PlayerAttributeData curHeroData;
	private PlayerAttributeData preHeroData;
	/// <summary>
	/// Effect prefab, loaded on the first SpawnEffect and reused after that. OnClose destroys its
	/// pool by the prefab's name.
	/// </summary>
	GameObject effect;
	GameResultHeroAttributeAddDetailContext wcontext;
	/// <summary>
	/// Index into levelUpDataList of the entry on screen. OnClose resets it to 0.
	/// </summary>
	private int moveIndex;

	/// <summary>
	/// Entries paged through by UpdateShowUI. Each one supplies a model, a previous level and a
	/// current level.
	/// </summary>
	private List<ResultLevelUpData> levelUpDataList;
	private Action callBack;

	public LuaTarget luatarget;

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void Open()
	{
		base.Open();

		// Hands the paging list and the close callback to the Lua side under the method name Open.
		luatarget.InvokeLuaMethod("Open", callBack, levelUpDataList);
	}

	#region 训练加点
	/// <summary>
	/// Shows the level up attribute.
	/// </summary>
	/// <param name="_id">Identifier.</param>
	/// <param name="_preLevel">Previous level.</param>
	/// <param name="_curLevel">Current level.</param>
	private void ShowLevelUpAttribute(int _id, int _preLevel, int _curLevel)
	{
		id = _id;
		preLevel = _preLevel;
		level = _curLevel;
		UpdateUI();
	}

	private void UpdateUI()
	{
		// Clears bars, labels, gain markers and running animations first, so a page change or an
		// unmatched skin does not leave the previous hero's numbers on screen.
		OnHide();
		SkinData skin = CharacterDataManager.skinList.Find(p => p.model == id);
		// With no skin for this model, the method stops after the reset and the panel stays blank.
		if (skin == null) return;

		charID = skin.playerID;

		// A skin with skinIndex 1 shows the player's own name key. Any other skin shows the skin's
		// name key.
		if (skin.skinIndex == 1)
		{
			heroName.text = I2.Loc.LocalizationManager.GetTranslation("playername_" + charID);
		}
		else
		{
			heroName.text = I2.Loc.LocalizationManager.GetTranslation("skinname_" + skin.id);
		}

		// The head icon path uses the skin id, not the player id, so each skin gets its own
		// portrait.
		AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", skin.id), heroIcon);

		CharacterData character = CharacterDataManager.characterList.Find(p => p.characterID == charID);
		AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/MetalUI/Position_{0}.png", character.position),PositionImg);

		//LoadData
		SingletonNoMono<PlayerAttributeDataMgr>.instance.LoadPlayerAttribute(charID);
		// A previous level of 1 or below, or one missing from the table, falls back to the initial
		// attribute row. For example, going from level 1 to level 2 compares
		// initialPlayerAttributeData with row 2.
		preHeroData = preLevel > 1 && SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic.ContainsKey(preLevel) ?
		SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic[preLevel] : SingletonNoMono<PlayerAttributeDataMgr>.instance.initialPlayerAttributeData;
		// The current level is read straight through the dictionary indexer, so it must be a key
		// after LoadPlayerAttribute, or Dictionary throws KeyNotFoundException.
		curHeroData = SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic[level];

		preLevelLabel.text = preLevel.ToString();
		curLevelLabel.text = level.ToString();

		// Bars are filled and animated only when both rows exist. Otherwise the panel keeps only
		// the name, icon and level numbers.
		if (curHeroData != null && preHeroData != null)
		{
			PreHeroAttributeAddInfo();
			// Started by name, so OnHide's StopAllCoroutines on the next page also halts it.
			StartCoroutine("OnShowChangeAndEffect");
		}
	}
	//初始属性
	private void PreHeroAttributeAddInfo()
	{
		// Each bar's fill is the previous attribute value divided by heroMaxAttribute, one shared
		// cap for every attribute.
		dunkSlider.value = preHeroData.dunk / UsersDataManager.instance.heroMaxAttribute;
		layInShotSlider.value = preHeroData.layInShot / UsersDataManager.instance.heroMaxAttribute;
		perimeterSlotSlider.value = preHeroData.perimeterShot / UsersDataManager.instance.heroMaxAttribute;
		threepointShotSlider.value = preHeroData.threepointShot / UsersDataManager.instance.heroMaxAttribute;
		stealSlider.value = preHeroData.steal / UsersDataManager.instance.heroMaxAttribute;
		blockSlider.value = preHeroData.block / UsersDataManager.instance.heroMaxAttribute;
		reboundSlider.value = preHeroData.rebound / UsersDataManager.instance.heroMaxAttribute;
		bodySlider.value = preHeroData.body / UsersDataManager.instance.heroMaxAttribute;
		dribbleSlider.value = preHeroData.dribble / UsersDataManager.instance.heroMaxAttribute;
		passSlider.value = preHeroData.pass / UsersDataManager.instance.heroMaxAttribute;
		jumpSlider.value = preHeroData.jump / UsersDataManager.instance.heroMaxAttribute;
		speedSlider.value = preHeroData.speed / UsersDataManager.instance.heroMaxAttribute;
		spiritSlider.value = preHeroData.spirit / UsersDataManager.instance.heroMaxAttribute;
		consumeSlider.value = preHeroData.consume / UsersDataManager.instance.heroMaxAttribute;

		//技能名字Label+数值
		dunkLabel.text = SetLabelColor(preHeroData.dunk);
		layInShotLabel.text = SetLabelColor(preHeroData.layInShot);
		perimeterShotLabel.text = SetLabelColor(preHeroData.perimeterShot);
		threepointShotLabel.text = SetLabelColor(preHeroData.threepointShot);
		stealLabel.text = SetLabelColor(preHeroData.steal);
		blockLabel.text = SetLabelColor(preHeroData.block);
		reboundLabel.text = SetLabelColor(preHeroData.rebound);
		bodyLabel.text = SetLabelColor(preHeroData.body);
		dribbleLabel.text = SetLabelColor(preHeroData.dribble);
		passLabel.text = SetLabelColor(preHeroData.pass);
		jumpLabel.text = SetLabelColor(preHeroData.jump);
		speedLabel.text = SetLabelColor(preHeroData.speed);
		spiritLabel.text = SetLabelColor(preHeroData.spirit);
		consumeLabel.text = SetLabelColor(preHeroData.consume);
	}
	//更新属性
	IEnumerator UpdateAttributeProcess(float newValue, float maxValue, Slider slider, Text label, GameObject addObj, Text addLabel)
	{
		// The label jumps straight to the final value while only the bar animates. The gain label
		// gets the raw difference, so going from 40 to 60 shows 20.
		label.text = SetLabelColor(maxValue);
		ShowAddAttribute(addObj, addLabel, maxValue - newValue);
		yield return 0;
		//特效
		SpawnEffect(addObj.transform);

		// The bar grows by one twentieth of the final value per frame. From 40 to 60 the step is
		// 3, giving 43, 46 … 58 and then a clamped 60, which takes seven frames.
		float value = maxValue / 20;

		// If the final value is not above the starting value, the loop never runs. The bar then
		// stays at the previous value while the label already shows the new one.
		while (newValue < maxValue)
		{
			newValue += value;
			// Clamps the last step so the bar ends exactly on the final value.
			if (newValue > maxValue)
			{
				newValue = maxValue;
			}
			slider.value = newValue / UsersDataManager.instance.heroMaxAttribute;
			yield return null;
		}
		yield return 0;
	}

	/// <summary>
	/// Walks the attributes in a fixed order that differs from the field order: dunk, perimeter,
	/// lay-in, three-point, steal, body, block, dribble, rebound, pass, jump, spirit, speed,
	/// consume. The gain test reads addAttributeData, while the animation itself uses the
	/// difference between the two full rows. Each gained attribute costs a 0.25 second pause before
	/// the next one; an attribute without gain costs one frame.
	/// </summary>
	IEnumerator OnShowChangeAndEffect()
	{
		//如果有增加点数，并且加点属性为自己，改变技能条和数值
		if (curHeroData.addAttributeData.dunkAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.dunk, curHeroData.dunk, dunkSlider, dunkLabel, AddDunkObj, AddDunkLabel));
			// The wait only delays the next attribute. The animation already started keeps running
			// on its own, so several bars grow at once in a stagger.
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.perimeterShotAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.perimeterShot, curHeroData.perimeterShot, perimeterSlotSlider, perimeterShotLabel, AddPerimeterShotObj, AddPerimeterShotLabel));
			yield return new WaitForSeconds(0.25f);

		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.layInShotAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.layInShot, curHeroData.layInShot, layInShotSlider, layInShotLabel, AddLayinShotObj, AddLayinShotLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.threepointShotAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.threepointShot, curHeroData.threepointShot, threepointShotSlider, threepointShotLabel, AddThreepointShotObj, AddThreepointShotLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.stealAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.steal, curHeroData.steal, stealSlider, stealLabel, AddStealObj, AddStealLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.bodyAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.body, curHeroData.body, bodySlider, bodyLabel, AddBodyObj, AddBodyLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.blockAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.block, curHeroData.block, blockSlider, blockLabel, AddBlockObj, AddBlockLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.dribbleAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.dribble, curHeroData.dribble, dribbleSlider, dribbleLabel, AddDribbleObj, AddDribbleLabel));
			yield return new WaitForSeconds(0.25f);

		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.reboundAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.rebound, curHeroData.rebound, reboundSlider, reboundLabel, AddRedboundObj, AddRedboundLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.passAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.pass, curHeroData.pass, passSlider, passLabel, AddPassObj, AddPassLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.jumpAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.jump, curHeroData.jump, jumpSlider, jumpLabel, AddJumpObj, AddJumpLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.spiritAdd != 0.0f)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.spirit, curHeroData.spirit, spiritSlider, spiritLabel, AddSpiritObj, AddSpiritLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.speedAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.speed, curHeroData.speed, speedSlider, speedLabel, AddSpeedObj, AddSpeedLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}

		if (curHeroData.addAttributeData.consumeAdd != 0)
		{
			StartCoroutine(UpdateAttributeProcess(preHeroData.consume, curHeroData.consume, consumeSlider, consumeLabel, AddConsumeObj, AddConsumeLabel));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			yield return 0f;
		}
	}

	private void ShowAddAttribute(GameObject addObj, Text label, float value)
	{
		// Activates the gain marker and writes the difference in a fixed rich-text colour. A
		// negative difference is written as it is.
		addObj.SetActive(true);
		label.text = string.Format("<color=#8EEFE6>{0}</color>", value);
	}

	/// <summary>
	/// Formats a value through a localized format string. Exactly 0 gives an empty string, 50 or
	/// more uses the GAMECOLOR_RED entry, and anything else uses GAMECOLOR_WHITE, so 49.5 is white
	/// and 50 is red. The value appears only where the translated text has a {0} placeholder.
	/// </summary>
	private string SetLabelColor(float fValue)
	{
		if (fValue == 0) return string.Empty;
		if (fValue >= 50)
		{
			return string.Format(I2.Loc.LocalizationManager.GetTranslation("GAMECOLOR_RED"), fValue); ;
		}
		return string.Format(I2.Loc.LocalizationManager.GetTranslation("GAMECOLOR_WHITE"), fValue);
	}

	private void OnHide()
	{

		// Resets every bar to 0, clears the value and gain labels, and hides each gain marker that
		// exists and is active.
		dunkSlider.value = 0.0f;
		layInShotSlider.value = 0.0f;
		perimeterSlotSlider.value = 0.0f;
		threepointShotSlider.value = 0.0f;
		stealSlider.value = 0.0f;
		blockSlider.value = 0.0f;
		reboundSlider.value = 0.0f;
		bodySlider.value = 0.0f;
		dribbleSlider.value = 0.0f;
		passSlider.value = 0.0f;
		jumpSlider.value = 0.0f;
		speedSlider.value = 0.0f;
		spiritSlider.value = 0.0f;
		consumeSlider.value = 0.0f;

		dunkLabel.text = string.Empty;
		layInShotLabel.text = string.Empty;
		perimeterShotLabel.text = string.Empty;
		threepointShotLabel.text = string.Empty;
		stealLabel.text = string.Empty;
		blockLabel.text = string.Empty;
		reboundLabel.text = string.Empty;
		bodyLabel.text = string.Empty;
		dribbleLabel.text = string.Empty;
		passLabel.text = string.Empty;
		jumpLabel.text = string.Empty;
		speedLabel.text = string.Empty;
		spiritLabel.text = string.Empty;
		consumeLabel.text = string.Empty;

		AddDunkLabel.text = string.Empty;
		AddLayinShotLabel.text = string.Empty;
		AddPerimeterShotLabel.text = string.Empty;
		AddThreepointShotLabel.text = string.Empty;
		AddStealLabel.text = string.Empty;
		AddBlockLabel.text = string.Empty;
		AddRedboundLabel.text = string.Empty;
		AddBodyLabel.text = string.Empty;
		AddDribbleLabel.text = string.Empty;
		AddPassLabel.text = string.Empty;
		AddJumpLabel.text = string.Empty;
		AddSpeedLabel.text = string.Empty;
		AddSpiritLabel.text = string.Empty;
		AddConsumeLabel.text = string.Empty;

		if (AddDunkObj != null && AddDunkObj.activeSelf)
			AddDunkObj.SetActive(false);

		if (AddLayinShotObj != null && AddLayinShotObj.activeSelf)
			AddLayinShotObj.SetActive(false);

		if (AddPerimeterShotObj != null && AddPerimeterShotObj.activeSelf)
			AddPerimeterShotObj.SetActive(false);

		if (AddThreepointShotObj != null && AddThreepointShotObj.activeSelf)
			AddThreepointShotObj.SetActive(false);

		if (AddStealObj != null && AddStealObj.activeSelf)
			AddStealObj.SetActive(false);

		if (AddBlockObj != null && AddBlockObj.activeSelf)
			AddBlockObj.SetActive(false);

		if (AddRedboundObj != null && AddRedboundObj.activeSelf)
			AddRedboundObj.SetActive(false);

		if (AddBodyObj != null && AddBodyObj.activeSelf)
			AddBodyObj.SetActive(false);

		if (AddDribbleObj != null && AddDribbleObj.activeSelf)
			AddDribbleObj.SetActive(false);

		if (AddPassObj != null && AddPassObj.activeSelf)
			AddPassObj.SetActive(false);

		if (AddJumpObj != null && AddJumpObj.activeSelf)
			AddJumpObj.SetActive(false);

		if (AddSpeedObj != null && AddSpeedObj.activeSelf)
			AddSpeedObj.SetActive(false);

		if (AddSpiritObj != null && AddSpiritObj.activeSelf)
			AddSpiritObj.SetActive(false);

		if (AddConsumeObj != null && AddConsumeObj.activeSelf)
			AddConsumeObj.SetActive(false);

		// StopAllCoroutines halts unfinished bar animations and the stagger coroutine of the
		// previous hero, so they cannot write over the new one. It is called only while this
		// object is active.
		if (gameObject.activeSelf)
		{
			StopAllCoroutines();
		}
	}
	#endregion

	#region 训练加一级升级界面

	/// <summary>
	/// Both arrows change moveIndex first and leave the bounds check to UpdateShowUI.
	/// </summary>
	public void OnMoveRight()
	{
		moveIndex += 1;
		UpdateShowUI(moveIndex);
	}

	public void OnMoveLeft()
	{
		moveIndex -= 1;
		UpdateShowUI(moveIndex);
	}

	private void UpdateShowUI(int index)
	{
		// Ignores a missing or empty list, an index outside 0 to Count-1, and a null entry,
		// leaving the current page unchanged.
		if (levelUpDataList == null
		|| index < 0 || index > levelUpDataList.Count - 1
		|| (levelUpDataList != null && levelUpDataList.Count <= 0)
		|| levelUpDataList[index] == null)
		{
			return;
		}

		ShowLevelUpAttribute(levelUpDataList[index].model, levelUpDataList[index].preLevel, levelUpDataList[index].currentLevel);
		// With three entries, index 0 shows only the right arrow, index 1 shows both, and index 2
		// shows only the left.
		if (rightBtn != null)
		{
			rightBtn.SetActive(index < levelUpDataList.Count - 1);
		}

		if (leftBtn != null)
		{
			leftBtn.SetActive(index > 0);
		}
	}

	private void SpawnEffect(Transform root)
	{
		if (effect == null)
		{
			effect = AssetBundleLoader.LoadPrefab("assets/fbshare/ui_effect/prefab/FX_Result_Levelup.prefab");
		}
		// Tries the pool first. When it returns nothing, a fresh copy is parented to root at zero
		// local position and unit scale.
		GameObject cur = ObjectPool.Instance.Spawn(effect, root);
		if (cur == null)
		{
			cur = GameObject.Instantiate(effect) as GameObject;
			cur.transform.SetParent(root);
			cur.transform.localPosition = Vector3.zero;
			cur.transform.localScale = Vector3.one;
		}
		DeemoSortingObject cursort = CommonFunc.FindChildComponent<DeemoSortingObject>(cur.transform);
		// Sets the sort index on the first DeemoSortingObject found under the effect, when there
		// is one.
		if (cursort != null) cursort.sortIndex = 9;
		ObjectRecyle reObj = cur.GetComponent<ObjectRecyle>();
		// Adds ObjectRecyle when it is missing, so every spawned effect, pooled or new, gets the
		// callback that returns it to ObjectPool.
		if (reObj == null) reObj = cur.AddComponent<ObjectRecyle>();

		// Plays once per spawned effect, so once for each attribute whose bar animates.
		AudioManager.Instance.PlayClip("Reward3", false);
		reObj.SetData((obj) =>
		{
			ObjectPool.Instance.Recycle(obj);
		});
	}
	#endregion

	public void OnClose()
	{
		// Restarts these tweens before any state is torn down.
		CommonFunc.HOTweenRestartById("AttributeAddDetailOut");
		CommonFunc.HOTweenRestartById("AttributeAddDetailColOut");

		moveIndex = 0;
		// Clears the list in place before dropping the reference, so any other holder of this same
		// List object also sees it empty.
		if (levelUpDataList != null)
		{
			levelUpDataList.Clear();
			levelUpDataList = null;
		}
		// callBack runs before the effect pool is destroyed and the popup is closed.
		if (callBack != null)
		{
			callBack.Invoke();
		}
		if (effect != null)
		{
			// Only the pool is destroyed by the prefab's name; the cached effect field itself is
			// kept.
			ObjectPool.Instance.DestroyPool(effect.name);
		}
		FEPOPWINMgr.ClosePOPWIN(context);
	}

}
