/*
 * Keeps a pool of short popup UIs on a singleton that is either found in the scene or created on a
 * new empty GameObject. GetShortUI returns a pooled UI whose isActive is false. If none is free,
 * it instantiates the prefab and adds the new UI to the pool.
 */
using UnityEngine;
using System.Collections.Generic;


public class PopWindowShort : View
{
	private static PopWindowShort instance_;
	
	List<POPWindowShortUI > shortUIPool = new List<POPWindowShortUI>();
	
	public static PopWindowShort instance
	{
		get
		{
			if(null == instance_)
			{
				instance_ = FindObjectOfType(typeof(PopWindowShort)) as PopWindowShort;
				if(null == instance_)
				{
					GameObject go = new GameObject("PopWindowShort");
					PopWindowShort pw = go.AddComponent<PopWindowShort>();
					if(pw)
					{
						instance_ = pw;
					}
					
				}
			}
			return instance_;
		}
	}

	/// <summary>
	/// 获取Pop短窗
	/// </summary>
	/// <returns></returns>
	public POPWindowShortUI GetShortUI()
	{
		POPWindowShortUI UI = null;
        
        Debug.Log("----------  " + shortUIPool.Count);
		for (int i = 0; i < shortUIPool.Count; i++) 
		{
            Debug.Log("--->>>>" + shortUIPool[i].isActive + "  ---- " + shortUIPool[i].gameObject.activeSelf);
			// The loop does not break, so when several entries are inactive the last one wins.
			// With three pooled items where items 0 and 2 are inactive, item 2 is returned.
			if(!shortUIPool[i].isActive)
			{
				UI = shortUIPool[i];
			}
		}
		
		if (null != UI) 
		{
			return UI;
		}
		else
		{
			GameObject prefab =  AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/popwin/popwinii/POPShorUI.prefab");
			GameObject go = Instantiate(prefab) as GameObject;
			go.name = "PopShorUI";
            Debug.Log(prefab);
			if(prefab)
			{
				go.transform.localPosition = Vector3.zero;
				UI = go.GetComponent<POPWindowShortUI>();
				
				if (UI) 
				{
					shortUIPool.Add(UI);
				}
				return UI;
			}
            Debug.Log(UI);
			return UI;
		}
	}

	public void PushShortUI()
	{

	}
}
