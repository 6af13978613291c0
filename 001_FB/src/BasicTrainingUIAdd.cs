/*
 * Destroys every child of this object when it wakes, then loads the basic training UI prefab from
 * an asset bundle, instantiates it and activates the copy.
 */
using UnityEngine;
public class BasicTrainingUIAdd : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        GameObject ui = AssetBundleLoader.LoadPrefab("Assets/FBGame/Res/UIResources/Prefabs/BasicTraining.prefab");
        GameObject uiObject = ui.Instantiate();
        uiObject.SetActive(true);
    }
}
