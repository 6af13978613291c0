/*
 * Shows one character in a selection list: SetData stores the CharacterData and refreshes the
 * portrait, a fixed level of 1 and an owned marker. Clicking the slot tells
 * FBGame_CharacterManager to clear the other selections, show this character's details and load
 * its model, then highlights this slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class CharacterDataSlot : MonoBehaviour, IPointerClickHandler {
	public Image characterIcon; 
	public Text level; 
	public GameObject isHasObj;
	public GameObject selectObj;
	private CharacterData data;
	public CharacterDataSlot(){
	}
	public void SetData(CharacterData data_){
		data = data_;
		UpdateUI ();
	}
	private void UpdateUI(){
		characterIcon.overrideSprite = AssetBundleLoader.LoadSprite ("assets/fblobby/res/unpackedimages/charactericon/Portraits2_"+data.characterID+".jpg");
		level.text = "1";
		isHasObj.SetActive(false);
		// The owned marker turns on when any entry of the manager's playerList shares this
		// character's id.
		for (int i = 0; i < FBGame_CharacterManager.instance.playerList.Count;++i) {
			CharacterData _characterData = FBGame_CharacterManager.instance.playerList[i];
			if(_characterData.characterID == data.characterID){
				isHasObj.SetActive(true);
			}
		}
	}

    public void SetSelectObjDisappear() {
        
        selectObj.SetActive(false);
    }

	public void OnPointerClick(PointerEventData eventData) {
        FBGame_CharacterManager.instance.SetSelectObjDisappear();       
        FBGame_CharacterManager.instance.dataInfo.SetData(data);
        FBGame_CharacterManager.instance.heroView.LoadCharacter(data.characterID);
        selectObj.SetActive(true);
	}
}
