/*
 * Fills one scroll-list cell for a character. ConfigureCellData takes the cell's CharacterData and
 * loads its head icon. It colours the background red when the characterID equals
 * FE_GameMyCharacters.charID, and light peach otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FESkillHeroSelectSlot : ScrollableCell {

    public Text txt_name;
    public Image img_heroIcon;
    public Image img_BG;

    private bool bl_isSlected;
    private CharacterData data;

    public override void ConfigureCellData()
    {
        // An empty cell keeps its previous data and look.
        if (dataObject == null) { return; }
        data = dataObject as CharacterData;

        UpdateUI();
    }

    private void UpdateUI()
    {
        SetCharacterIcon();
        SetSlect();
    }

    private void SetSlect()
    {
        if(IsSelect())
        {
            Select();
        }
        else
        {
            Diselect();
        }
    }

    private void SetName()
    { }

    private void SetCharacterIcon()
    {
        // The flag chooses between loading the sprite into the image by an id from
        // GetIDByIDAndIndex(..., 1) and assigning a returned sprite by an id from GetIDByID.
        if (CommonData.isAssetLoad)
        {
            AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", CharacterDataManager.instance.GetIDByIDAndIndex(data.characterID, 1)), img_heroIcon);
        }
        else
        {
            img_heroIcon.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", CharacterDataManager.instance.GetIDByID(data.characterID)), false);
        }
    }

    private bool IsSelect()
    {
        return data.characterID == FE_GameMyCharacters.charID;
    }

    private void Select()
    {
        img_BG.color = SetBGSlect();
    }

    private void Diselect()
    {
        img_BG.color = SetBGNormal();
    }

    private Color SetBGNormal()
    {
        // RGB 255, 229, 204, each divided by 255 into Unity's 0 to 1 range.
        return new Color(255 / 255.0f, 229 / 255.0f, 204 / 255.0f);
    }

    private Color SetBGSlect()
    {
        return new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
    }

    public void OnClickSelectHero()
    {
        Debug.Log("----- is click");
    }
}
