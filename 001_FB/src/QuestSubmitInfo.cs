using UnityEngine;

public class QuestSubmitInfo : MonoBehaviour
{
	public void ShowQuestInfo(QuestData data_)
	{
		base.gameObject.SetActive(true);
		this.data = data_;
		this.UpdateUI();
	}

	/// <summary>
	/// rewardItems needs at least as many entries as rewardList. Slots beyond the list are hidden.
	/// </summary>
	private void UpdateUI()
	{
		for (int i = 0; i < this.data.rewardList.Count; i++)
		{
			this.rewardItems[i].gameObject.SetActive(true);
			this.rewardItems[i].SetData(this.data.rewardList[i], false, null);
		}
		for (int i = this.data.rewardList.Count; i < this.rewardItems.Length; i++)
		{
			this.rewardItems[i].gameObject.SetActive(false);
		}
	}

	public void OnClose()
	{
		base.gameObject.SetActive(false);
	}

	public RewardItem[] rewardItems;

	private QuestData data;
}
