using UnityEngine;

/// <summary>
/// CenterView 中的一页；数据通过 InitSlotData/GetSlotData 存取
/// </summary>
public abstract class CenterViewScrollRectSlot : MonoBehaviour
{
    protected abstract void InitSlotData(object data);

    protected abstract object GetSlotData();
}
