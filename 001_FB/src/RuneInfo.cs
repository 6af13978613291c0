/*
 * Shows the details of an equipped rune, opened when a filled RuneSlot is clicked. SetData shows
 * this panel and hides the rune list, stores the rune and its slot, then draws the type frame and
 * the name and description from RuneDataManager. TakeOffRune sends an unequip request. On success
 * it reparses rune_list, redraws the list, clears this panel and resets the owning slot.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// 符文信息脚本
/// </summary>
public class RuneInfo : MonoBehaviour {

    public GameObject runeBG;
    public Image runeIcon;
    public Text runeName;
    public Text desc;
    public Button takeOffBtn;

    private RuneData data;
    private RuneBaseData baseData;
    private RuneSlot runeSlot;

    public void SetData(RuneData data_,RuneSlot runeSlot_){

        gameObject.SetActive(true);
        // This panel and the rune list are shown one at a time; RuneSlot's empty-slot click does
        // the reverse.
        FBGameRune.instance.runeListObj.SetActive(false);
        data = data_;
        runeSlot = runeSlot_;
        UpdateUI();
    }

    private void UpdateUI() {
        // Clears everything first, then turns the background and take-off button back on for the
        // rune now shown.
        SetDatEmpty();
        baseData = RuneDataManager.instance.GetBaseDataByID(data.dataid);
        takeOffBtn.gameObject.SetActive(true);
        runeBG.gameObject.SetActive(true);
        string frame_name = string.Empty;
        switch (data.type) {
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

        runeName.text = baseData.name;
        desc.text = baseData.desc;
    }

    public void SetDatEmpty() {
        baseData = null;
        runeBG.gameObject.SetActive(false);
        takeOffBtn.gameObject.SetActive(false);
        runeName.text = string.Empty;
        desc.text = string.Empty;
    }

    public void TakeOffRune() {

        // With no rune set, a message is shown instead of a request being sent.
        if (data == null) {
            FEPOPWindowUI.instance.ShowOk(I2.Loc.LocalizationManager.GetTranslation("RUNEINFO2"), base.gameObject);
            return;
        }
        
        HttpModule.instance.TakeOffRune(UsersDataManager.instance.playUserData.sid, data.insid, null, OnSuccessTakeOffRune);
    }
     
    private void OnSuccessTakeOffRune(string text) {

        // Unity reports a destroyed component as null, and the reply may arrive after the panel is
        // gone.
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
        SetDatEmpty();
        // RuneSlot.UpdateUI calls SetDataEmpty, so the slot loses its rune icon and data and shows
        // its unlocked or locked state again.
        runeSlot.UpdateUI();
    }
}
