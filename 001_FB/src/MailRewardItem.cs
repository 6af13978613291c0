/*
 * Reward icon for a mail that also shows a press-and-hold tip. SetData keeps the reward, fills the
 * base RewardItem, then writes the raw count. Pressing shows a tip only when isShowClickEvent is
 * set; releasing always closes the tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MailRewardItem : RewardItem, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public bool isShowClickEvent = false;
    private RewardData reward;
    public void SetData(RewardData data)
    {
        reward = data;
        this.SetData(data, false, null);
        if (RewardCountLabel != null)
        {
            RewardCountLabel.text = reward.RewardValue.ToString();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isShowClickEvent)
        {
            Utile.ShowRewardTip(this.transform, reward, eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        UGUIToolTip.Instance.OnClose();
    }
}
