/*
 * Keeps the most recently awakened loading bar in a static field, so DestroyInstance can remove it
 * without a reference.
 */
using UnityEngine;

/// <summary>
/// 场景切换时的加载条（常驻），进入比赛前销毁
/// </summary>
public class LoadingBarUI : MonoBehaviour
{
    static LoadingBarUI instance;

    void Awake()
    {
        instance = this;
    }

    public static void DestroyInstance()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }
}
