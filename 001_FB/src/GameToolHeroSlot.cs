/*
 * A scroll-list cell for one character in the hero picker. When the scroll area configures the
 * cell, it casts the data object to CharacterData and fills in the icon, the position colour and
 * text, and the localized name. A click on the cell passes the character to
 * FB_GameTool.OnClickSetPlayer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class GameToolHeroSlot : ScrollableCell ,IPointerClickHandler
{
    public Image img_Icon;
    public Image img_positon;
    public Text txt_positon;
    public Text txt_name;
    CharacterData data;
    public GameObject obj_check;
    public GameObject obj_back;

    public override void ConfigureCellData()
    {
        if (dataObject == null)
            return;
        
        data = (CharacterData)dataObject;
        UpdateUI();
    }
    void UpdateUI() {
        // The icon file name uses the ID returned by GetIDByID, not characterID directly.
        AssetBundleLoader.LoadSprite("assets/fbshare/images/headicon/" + "Player_" + CharacterDataManager.instance.GetIDByID(data.characterID) + ".png", img_Icon);
        var characterdata = CharacterDataManager.instance.GetCharacterDataByID(data.characterID);
        UsersDataManager.ChangeImgColor(img_positon, characterdata.position);
        txt_positon.text = characterdata.position.ToUpper();

        txt_name.text = LocalizationManager.GetTranslation("playername_" + characterdata.characterID);
        // obj_check marks the character that matches FE_GameMyCharacters.charID; any other
        // character turns on obj_back instead.
        if (data.characterID == FE_GameMyCharacters.charID)
        {
            obj_check.SetActive(true);
        }
        else {
            obj_back.SetActive(true);
        }
    }

    public void OnClickSelectHero()
    {
        FB_GameTool.instance.OnClickSetPlayer(data);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClickSelectHero();
    }
}
