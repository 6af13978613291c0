/*
 * Displays one seat in the match list: SetData fills in the portrait, hero name and position from
 * character data, SetEmpty shows the empty background, and SetReady turns on the ready marker.
 * Only the character data passed to SetData is kept. The name and position are read from a fresh
 * lookup by characterID, and the portrait path is built from that same id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 匹配界面使用的英雄图标
/// 这个显示的第几号位置的英雄icon
/// </summary>
public class MatchHeroSlot : MonoBehaviour
{
	public Image heroIcon;
	public Text heroName;
	public Text userName;
	public Text position;
	public Text heroLevel;
	public GameObject readyObj;

	public GameObject bgObj;

	private CharacterData data;

	public void SetData(CharacterData data_, MatchUser user_)
	{
		data = data_;

		UpdateUI ();
	}

	private void UpdateUI()
	{
		bgObj.SetActive (false);
		heroIcon.gameObject.SetActive (true);

		heroIcon.overrideSprite = AssetBundleLoader.LoadSprite ("assets/fblobby/res/unpackedimages/charactericon/Portraits2_" + data.characterID + ".png", true);

		CharacterData tmpCharacterData = CharacterDataManager.instance.GetCharacterDataByID (data.characterID);
		Debug.Log ("character name==>" + tmpCharacterData.characterName);
		heroName.text = tmpCharacterData.characterName;

		position.text = tmpCharacterData.position;
	}

	public void SetEmpty()
	{
		heroIcon.gameObject.SetActive (false);
		bgObj.SetActive (true);

		heroName.text = string.Empty;
		position.text = string.Empty;
	}

	public void SetReady()
	{
		if (!readyObj.activeSelf) {
			readyObj.SetActive (true);
		}
	}
}
