/*
 * Shows one quest as a marker whose mask covers it until the quest is done and its reward is
 * claimed.
 */
using UnityEngine;

public class QuestFinishedBall : MonoBehaviour
{
	public void SetData(QuestData data)
	{
		this.questData = data;
		this.Id = this.questData.questID;
		this.UpdateUI();
	}

	private void UpdateUI()
	{
		// Only complete == 1 together with getreward == 1 hides the mask; complete 1 with
		// getreward 0, for example, keeps it shown.
		if (this.questData.complete == 1 && this.questData.getreward == 1)
		{
			this.obj_mask.SetActive(false);
		}
		else
		{
			this.obj_mask.SetActive(true);
		}
	}

	public QuestData GetDate()
	{
		return this.questData;
	}

	public void SetMask(bool isMask)
	{
		this.obj_mask.SetActive(isMask);
	}

	public GameObject obj_mask;

	public int Id;

	private QuestData questData;
}
