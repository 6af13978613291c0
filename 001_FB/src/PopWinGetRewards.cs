/*
 * Shows a list of rewards by cloning a template RewardItem under a parent, one clone per entry.
 * Show runs ShowBeforeAction first. OnClickClose runs ShowAfterAction and then deactivates the
 * window, and both actions stay set until ClearAction.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopWinGetRewards : MonoBehaviour
{
    public GameObject parrent;
	public RewardItem rewardItem;

	List<RewardData> rewards;
	public System.Action ShowBeforeAction;
	public System.Action ShowAfterAction;

	public void Show(List<RewardData> _list)
	{
		if (ShowBeforeAction != null)
		{
			ShowBeforeAction();
		}
		rewards = _list;
		UpdateUI();
	}

	// update ui
	void UpdateUI()
	{
		// Previous clones are destroyed first, so repeated Show calls don't stack, and an empty
		// list leaves the parent empty.
		Utile.DestroySlotAllChild(parrent);

		for (int i = 0; i < rewards.Count; i++)
		{
			GameObject go = GameObject.Instantiate<GameObject>(rewardItem.gameObject);
			if (go != null)
			{
				go.SetActive(true);
				go.transform.SetParent(parrent.transform);
				go.transform.localScale = Vector3.one;
				
				RewardItem tmpItem = go.GetComponent<RewardItem>();
				if (tmpItem != null)
				{
					tmpItem.SetData(rewards[i], false);
				}
			}
		}
	}

	public void OnClickClose()
	{
		if (ShowAfterAction != null)
		{
			ShowAfterAction();
		}
		gameObject.SetActive(false);
	}

	public void ClearAction()
	{
		ShowBeforeAction = null;
		ShowAfterAction = null;
	}
}
