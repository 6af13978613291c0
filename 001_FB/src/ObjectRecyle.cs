/*
 * Calls the stored recycle callback once when the object is disabled. The callback is cleared
 * first, so a disable during the callback does not run it again.
 */
using System;
using UnityEngine;

/// <summary>
/// 物体被停用时调用回收回调（交回对象池）
/// </summary>
public class ObjectRecyle : MonoBehaviour
{
    Action<GameObject> recyle;

    public void SetData(Action<GameObject> _recyle)
    {
        recyle = _recyle;
    }

    void OnDisable()
    {
        if (recyle != null)
        {
            Action<GameObject> r = recyle;
            recyle = null;
            r(gameObject);
        }
    }
}
