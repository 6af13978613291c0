/*
 * Backpack screen that keeps the selected item in Current_Backpack. The nested ItemInfo reads that
 * field through its backpack reference and fills name, description and icon, while
 * PlaySwitchBackpack restarts a HOTween animation by id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包界面：Current_Backpack 为选中的物品，itemInfo 显示其说明
/// </summary>
public class FEBackpack : FEUIBehaviour
{
    /// <summary>
    /// 选中物品的说明区域
    /// </summary>
    public class ItemInfo : MonoBehaviour
    {
        public FEBackpack backpack;
        public Image img_icon;
        public Text txt_name;
        public Text txt_desc;

        public void UpdateUI()
        {
            BackPackData data = backpack.Current_Backpack;
            // With no selection the info panel is hidden and its fields keep their previous
            // values.
            gameObject.SetActive(data != null);
            if (data == null) return;
            txt_name.text = data.name;
            txt_desc.text = data.des;
            // The icon loads from the toolicon folder, using data.icon as the file name.
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/toolicon/{0}.png", data.icon), img_icon);
        }
    }

    public BackPackData Current_Backpack;
    public ItemInfo itemInfo;

    /// <summary>
    /// 切换选中物品时说明区域重新播放进入动画
    /// </summary>
    public void PlaySwitchBackpack()
    {
        CommonFunc.HOTweenRestartById("BackpackItemInfoIn");
    }
}
