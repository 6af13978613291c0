/*
 * Fills one result-screen slot with a player's name, nickname and portrait. A positive model id
 * loads the skin icon, and any other value loads the character's own portrait.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 比赛结果界面的一名球员
/// </summary>
public class MatchCharacterSlot : MonoBehaviour
{
    public Text txt_name;
    public Text txt_nick;
    public Image img_icon;

    /// <summary>
    /// model 为皮肤模型时用皮肤头像，-1 为球员本身
    /// </summary>
    public void SetData(CharacterData data, string nickName, int model, int team)
    {
        txt_name.text = data != null ? data.characterName : string.Empty;
        txt_nick.text = nickName;
        if (data != null)
        {
            // Any model of 0 or less, not only -1, selects the portrait named by characterID.
            AssetBundleLoader.LoadSprite(model > 0 ? string.Format("assets/fblobby/res/images/skinicon/Skin_{0}.png", model)
                : string.Format("assets/fblobby/res/unpackedimages/charactericon/Portraits_{0}.png", data.characterID), img_icon);
        }
    }
}
