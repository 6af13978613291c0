/*
 * Reward slot that passes its data unchanged to the base RewardItem.
 */
using System.Collections;
using UnityEngine;

public class QuestRewardItem : RewardItem
{
	public void SetData(RewardData data, bool showName = false, Hashtable table = null)
	{
		base.SetData(data, showName, table);
	}
}
