/*
 * One entry in the training character list. Initialize loads the head icon, position icon and
 * localized name from the character's table row and wires the button. A click makes that character
 * the training character and reinitializes the fever button.
 */
using UnityEngine;
namespace FB{
public class UITrainingCharacterItem : MonoBehaviour {
	private const string PATH_POSITION = "FBGame/Res/UIResources/PositionIcons/New/position_";

	[SerializeField]
	UnityEngine.UI.Button button;
	public UnityEngine.UI.Image position;
	public UnityEngine.UI.Text characterName;
	public UnityEngine.UI.Image model;
	public GameObject selectImg;

	public CharacterData data;
	public CharacterTable.Row table;

	public void Initialize(CharacterData characterData) {
		data = characterData;
		table = Singleton<GameManager>.Instance.trainingManager.GetCharTable(characterData);
		// With no table row the item keeps its default sprites and name and gets no click
		// listener.
		if (table == null) {
			return;
		}
        
		// The head icon number is the row id plus 1000, so id 7 loads Player_1007.png.
		model.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", 1000+table.id ));
		position.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/metalui/position_{0}.png", table.position));
		characterName.text = Localization.Localize("playername_" + characterData.characterID);

		button.onClick.AddListener(OnCharacterItemClicked);
	}

	public void OnCharacterItemClicked() {
		Singleton<GameManager>.Instance.trainingManager.UpdateCharacterData(this.data);
		Singleton<GameManager>.Instance.ui.plays.controls.feverButton.Initialize();
	}
}
}
