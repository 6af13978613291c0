/*
 * Reward popup that shows either one reward in its template slot or a row of cloned slots for a
 * list; OnClickOK hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestRewardWin : MonoBehaviour
{
	public void SetData(RewardData data)
	{
		base.gameObject.SetActive(true);
		this.rewardItem.gameObject.SetActive(true);
		this.rewardItem.SetData(data, false, null);
		this.txt_reward.gameObject.SetActive(false);
	}

	/// <summary>
	/// Old clones under obj_parent are destroyed first, so repeated calls don't pile up; the
	/// template is hidden and is only the source copied for each entry.
	/// </summary>
	public void SetData(List<RewardData> datalist)
	{
		this.txt_reward.gameObject.SetActive(true);
		base.gameObject.SetActive(true);
		this.rewardItem.gameObject.SetActive(false);
		Utile.DestroySlotAllChild(this.obj_parent);
		for (int i = 0; i < datalist.Count; i++)
		{
			GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.rewardItem.gameObject);
			clone.SetActive(true);
			clone.transform.localPosition = new Vector3(i + 40f, 0f, 0f);
			clone.transform.localScale = Vector3.one;
			// With worldPositionStays false, the position and scale set above are kept as local
			// values under the new parent.
			clone.transform.SetParent(this.obj_parent.transform, false);
			clone.GetComponent<RewardItem>().SetData(datalist[i], false, null);
		}
	}

	public void OnClickOK()
	{
		base.gameObject.SetActive(false);
	}

	public RewardItem rewardItem;

	public GameObject obj_parent;

	private RewardData rewardData;

	public Text txt_reward;
}
