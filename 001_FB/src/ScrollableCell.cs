/*
 * Base class for one list cell: Init stores the controller, data item, index and extra arguments,
 * then calls the overridable ConfigureCellData so subclasses can read them.
 */
using UnityEngine;

/// <summary>
/// 滚动列表的一格：controller 赋予 dataObject（及 InitializeWithData 的附加参数 objects）后调用 ConfigureCellData
/// </summary>
public class ScrollableCell : MonoBehaviour
{
    protected ScrollableAreaController controller;
    protected object dataObject;
    protected object[] objects;
    public int dataIndex;

    public void Init(ScrollableAreaController _controller, object _data, int _index, object[] _objects)
    {
        controller = _controller;
        dataObject = _data;
        dataIndex = _index;
        // The same objects array is handed to every cell built by one InitializeWithData call.
        objects = _objects;
        ConfigureCellData();
    }

    public virtual void ConfigureCellData()
    {
    }

    /// <summary>
    /// 列表通知刷新（如选中项变化）
    /// </summary>
    public virtual void NotifyAction()
    {
    }
}
