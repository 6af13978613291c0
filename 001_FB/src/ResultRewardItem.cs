/*
 * Fills a reward item on the result screen. After the base RewardItem sets its fields, the plain
 * count label is hidden and its text is copied into both mesh labels, which happens only when both
 * mesh labels exist.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResultRewardItem : RewardItem{
	public Transform iconTran;
	public Text RewardCountLabel_Mesh;
    public Text RewardCountLabel_Mesh2;
    
    public void SetData(RewardData data,bool showName = false, System.Collections.Hashtable table=null)
	{
		base.SetData(data, showName,table);
		if (null != RewardCountLabel) {
			RewardCountLabel.gameObject.SetActive(false);
		}
		if (null != RewardCountLabel_Mesh && null != RewardCountLabel_Mesh2) {
			RewardCountLabel_Mesh.text = RewardCountLabel_Mesh2.text = RewardCountLabel.text;
		}
		    
        // A reward effect prefab is loaded and placed under iconTran at local origin with unit
        // scale; each call adds another instance, and an empty load result adds nothing.
        AssetBundleLoader.LoadPrefab("assets/fblobby/res/effect/Result_Reward.prefab",(objs)=>{
            if(objs != null && objs.Length > 0)
            {
                GameObject go=Instantiate(objs[0]) as GameObject;
                go.transform.SetParent(iconTran);
                go.transform.localScale=Vector3.one;
                go.transform.localPosition=Vector3.zero;
            }
         },null);
	}
}
