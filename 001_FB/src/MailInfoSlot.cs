/*
 * Fills one reward row of a mail. SetData stores the RewardData and redraws at once. The icon item
 * always gets the data, even null. The count and name labels, each drawn as plain and outline
 * text, and the tag image are set only when data is non-null and the field is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MailInfoSlot : MonoBehaviour
{
    public MailRewardItem item;
    public Text RewardItemNumLabel;
    public Text RewardItemNumOutlineLabel;
    public Text RewardItemNameLabel;
    public Text RewardItemNameOutlineLabel;
    private RewardData data;
    public Image Tag;

    public void SetData(RewardData data_)
    {
        data = data_;
        SetInfo();
    }

    private void SetInfo()
    {
        item.SetData(data);
        if (data != null)
        {
            if (RewardItemNumLabel != null)
            {
                // N0 adds culture group separators and no decimals, so a RewardValue of 12345
                // shows as x 12,345 in an English culture.
                RewardItemNumLabel.text = string.Format("x {0:N0}", data.RewardValue);
            }
            if (RewardItemNumOutlineLabel != null)
            {
                RewardItemNumOutlineLabel.text = string.Format("x {0:N0}", data.RewardValue);
            }
            if (RewardItemNameLabel != null)
            {
                RewardItemNameLabel.text = data.Name;
            }
            if (RewardItemNameOutlineLabel != null)
            {
                RewardItemNameOutlineLabel.text = data.Name;
            }
            if (Tag != null)
            {
                data.SetRewardTag(Tag);
            }
        }
    }
}
