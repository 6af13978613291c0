/*
 * Catalogue row: a skin id and the skin fragments needed to exchange for it. SkinName builds the
 * text shown on the cell.
 */
using UnityEngine;

public class SkinFragShop
{
    public int skinID;
    public int needFrag;

    /// <summary>
    /// Returns an empty string for an unknown skin. Otherwise it returns a yellow label followed by
    /// the translated player name. The label is the player's nickname for the skinIndex 1 skin, and
    /// the translated "skinname_" entry for any other skin.
    /// </summary>
    public string SkinName
    {
        get
        {
            SkinData skinData = CharacterDataManager.instance.GetSkinDataByID(skinID);
            if(skinData != null)
            {
                StringJoiner strName = string.Empty;
                if(skinData.skinIndex != 1)
                {
                    strName = I2.Loc.LocalizationManager.GetTranslation("skinname_" + skinData.id);
                }
                else
                {
                    strName = CharacterDataManager.instance.GetCharacterDataByID(skinData.playerID).characterNick;
                }
                return string.Format("<color=#ffff00>{0}</color>  {1}", strName, I2.Loc.LocalizationManager.GetTranslation("playername_" + skinData.playerID));
            }
            return string.Empty;
        }
        
    }
}
