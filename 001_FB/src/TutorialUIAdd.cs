using UnityEngine;

/// <summary>
/// Clears this object's children and puts a fresh tutorial prefab loaded from an asset bundle in
/// their place.
/// </summary>
public class TutorialUIAdd : MonoBehaviour
{
    private void Awake()
    {
        // Destroy is deferred, so childCount stays fixed while the loop runs.
        for (int i = 0; i < transform.childCount; i++)
            Destroy(transform.GetChild(i).gameObject);

        var tutorial = AssetBundleLoader.LoadPrefab("assets/fbgame/res/uiresources/prefabs/tutorial.prefab");
        GameObject _tutorial = ObjectExtension.Instantiate<GameObject>(tutorial);
        _tutorial.SetActive(true);
    }
}
