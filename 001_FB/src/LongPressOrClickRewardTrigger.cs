/*
 * On pointer down, shows the tip for the assigned reward through Utile.ShowRewardTip, anchored to
 * this transform; with no reward assigned, a press does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按下奖励图标时显示奖励说明
/// </summary>
public class LongPressOrClickRewardTrigger : MonoBehaviour, IPointerDownHandler
{
    public RewardData m_rewardData;
    public MonoBehaviour item;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_rewardData != null)
        {
            Utile.ShowRewardTip(transform, m_rewardData, eventData);
        }
    }
}
