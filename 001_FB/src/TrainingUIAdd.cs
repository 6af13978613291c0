/*
 * Removes every child of this object on Awake, then instantiates the Training UI prefab from the
 * asset bundle and activates it.
 */
using UnityEngine;
using System;

public class TrainingUIAdd : MonoBehaviour
{
	void Awake()
	{
		for(int i = 0; i < this.transform.childCount; ++i)
		{
			Destroy(this.transform.GetChild(i).gameObject);
		}

		UnityEngine.Object test = AssetBundleManager.instance.Load<UnityEngine.Object>("Assets/FBGame/Resources/UIResources/Prefabs/Training.prefab", true);

		GameObject loadTest = AssetBundleLoader.LoadPrefab("Assets/FBGame/Res/UIResources/Prefabs/Training.prefab");

		GameObject newUI = ObjectExtension.Instantiate<GameObject>(loadTest);
		newUI.SetActive(true);
	}
}
