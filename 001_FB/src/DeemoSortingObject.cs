/*
 * Setting sortIndex stores the value and writes it to the sortingOrder of every Renderer under
 * this object, inactive ones included.
 */
using UnityEngine;

/// <summary>
/// UI 上特效的渲染顺序：子物体 Renderer 的 sortingOrder
/// </summary>
public class DeemoSortingObject : MonoBehaviour
{
    int _sortIndex;

    public int sortIndex
    {
        get { return _sortIndex; }
        set
        {
            _sortIndex = value;
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            {
                r.sortingOrder = value;
            }
        }
    }
}
