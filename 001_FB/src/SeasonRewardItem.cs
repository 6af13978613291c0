/*
 * Displays one season reward. It runs RewardItem's SetData, then links the long-press trigger to
 * this item and its data. It hides the base count label in favour of two labels that share one
 * text, sets the description, and loads an effect prefab placed under the icon.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SeasonRewardItem : RewardItem
{
	public Transform iconTran;

	public Text RewardCountLabel_Mesh;

	public Text RewardCountLabel_Mesh2;

	private int rewardType;

	public Text desText;

	public LongPressOrClickRewardTrigger seasonReward;

	public void SetData(RewardData data, bool showName = false, Hashtable table = null)
	{
		base.SetData(data, showName, table);
		seasonReward.item = this;
		seasonReward.m_rewardData = data;
		// Either label may be unassigned in the prefab, so each is checked before use.
		if (null != RewardCountLabel)
		{
			RewardCountLabel.gameObject.SetActive(value: false);
		}
		if (null != RewardCountLabel_Mesh && null != RewardCountLabel_Mesh2)
		{
			RewardCountLabel_Mesh.text = RewardCountLabel_Mesh2.text = string.Format("x {0:N0}", data.RewardValue.ToString());
		}
		desText.text = GetRewardNameByType(data);
		// Only the first loaded object is instantiated, with its scale and local position reset so
		// it sits at the icon's origin.
		AssetBundleLoader.LoadPrefab("assets/fblobby/res/effect/Result_Reward.prefab", delegate(Object[] objs)
		{
			if (objs != null && objs.Length > 0)
			{
				GameObject effect = Object.Instantiate(objs[0]) as GameObject;
				effect.transform.SetParent(iconTran);
				effect.transform.localScale = Vector3.one;
				effect.transform.localPosition = Vector3.zero;
			}
		});
	}
}
