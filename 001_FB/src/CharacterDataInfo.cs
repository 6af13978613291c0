/*
 * Fills three labels from a CharacterData, or blanks them for an empty slot; height is shown as a
 * bare integer with no unit.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选人界面的球员信息：名字、位置、身高
/// </summary>
public class CharacterDataInfo : MonoBehaviour
{
    public Text txt_name;
    public Text txt_position;
    public Text txt_height;

    public void SetData(CharacterData data)
    {
        txt_name.text = data.characterName;
        txt_position.text = data.position;
        txt_height.text = data.height.ToString();
    }

    public void SetEmptyData()
    {
        txt_name.text = string.Empty;
        txt_position.text = string.Empty;
        txt_height.text = string.Empty;
    }
}
