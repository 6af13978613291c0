/*
 * Destroys any object that collides with this one, in 3D or 2D, and replays the effect object by
 * switching it off and on. Awake hides the effect at start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ennemy : MonoBehaviour
{
    public GameObject effectPrefab;

    // 起動時に実行
    void Awake()
    {
        if (effectPrefab.activeInHierarchy)
        {
            effectPrefab.SetActive(false);
        }
    }

    void OnCollisionEnter(Collision input)
    {        
        Destroy(input.gameObject);
        // Deactivating before activating makes the effect's OnEnable run again on each hit, even
        // when it is still active from an earlier hit.
        if (effectPrefab.activeInHierarchy)
        {
            effectPrefab.SetActive(false);
        }
        effectPrefab.SetActive(true);
    }

    void OnCollisionEnter2D(Collision2D input)
    {
        Destroy(input.gameObject);
        if (effectPrefab.activeInHierarchy)
        {
            effectPrefab.SetActive(false);
        }
        effectPrefab.SetActive(true);
    }
}
