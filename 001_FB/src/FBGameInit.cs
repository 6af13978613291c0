/*
 * Publishes the lobby's init object through a static instance, cleared only when this same object
 * is destroyed.
 */
using UnityEngine;

/// <summary>
/// 大厅场景的初始化物体；instance 不为空表示大厅已初始化
/// </summary>
public class FBGameInit : MonoBehaviour
{
    public static FBGameInit instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
