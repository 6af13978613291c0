/*
 * Shows one rune in the rune list and equips it when clicked. SetData stores the rune and picks
 * its frame icon by type. A click needs a slot position already chosen in FBGameRune. It sends an
 * equip request for that position, and on success it reparses rune_list, redraws the list and
 * clears the chosen position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// 右侧符文槽物体脚本
/// </summary>
public class RightRuneSlot : MonoBehaviour, IPointerClickHandler {

    public Image runeIcon;
    private RuneData data;
    
    public void SetData(RuneData data_) {

        data = data_;

        UpdateUI();
    }

    private void UpdateUI() {

        string frame_name = string.Empty;

        // Types other than 1 to 3 leave frame_name empty.
        switch(data.type){
            case 1:
                frame_name = "f_03";
                break;
            case 2:
                frame_name = "f_04";
                break;
            case 3:
                frame_name = "f_05";
                break;
        }

        runeIcon.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/runeicon/" + frame_name + ".png", true);

    }

    public void OnPointerClick(PointerEventData eventData)
    {

        // 0 means the player has not picked a slot yet, so a message is shown instead of a request
        // being sent.
        if (FBGameRune.instance.curRunePosition == 0) {
            FEPOPWindowUI.instance.ShowOk(I2.Loc.LocalizationManager.GetTranslation("RUNEINFO3"), base.gameObject);

            return;
        }

        HttpModule.instance.EquipRune(UsersDataManager.instance.playUserData.sid, data.insid, FBGameRune.instance.curRunePosition, null, OnSuccessEquipRune);
    }

    private void OnSuccessEquipRune(string text) {

        // Unity's overloaded == reports a destroyed component as null; the reply can arrive after
        // this slot has been destroyed.
        if (this == null) {
            return;
        }

        JsonReader reader = new JsonReader(text);
        while (reader.Read()) {
            //array
            if ("ArrayEnd" == reader.Token.ToString())
                break;

            if ("PropertyName" == reader.Token.ToString()) {
                if (JsonUtil.IsPropertyName(reader, "rune_list")) {

                    FBGameRune.instance.ParseRuneData(reader);
                }
            }
        }
        FBGameRune.instance.ShowRuneList();
        // Reset to 0 so the next equip needs a slot to be picked again.
        FBGameRune.instance.curRunePosition = 0;
        
    }


}
