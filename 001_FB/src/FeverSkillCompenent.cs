/*
 * Fills a fever-skill panel from a FeverSkillData, showing the empty-state object instead when
 * there is none.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 爆发技能展示：图标、名称、说明；effect_root 为没有爆发技能时显示的空状态
/// </summary>
public class FeverSkillCompenent : MonoBehaviour
{
    public Image img_icon;
    public Text txt_name;
    public Text txt_desc;
    public GameObject effect_root;

    public void SetData(FeverSkillData data)
    {
        // effect_root is active only when data is null; the other fields then keep their old
        // values.
        effect_root.SetActive(data == null);
        if (data == null) return;
        txt_name.text = data.name;
        txt_desc.text = data.des;
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/{0}.png", data.icon), img_icon);
    }
}
