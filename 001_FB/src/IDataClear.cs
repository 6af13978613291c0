using UnityEngine;

/// <summary>
/// 用于数据列表的缺省清除
/// </summary>
public interface IDataClear
{
    /// <summary>
    /// Returns nothing, so callers cannot tell whether anything was cleared.
    /// </summary>
    void Clear();
}
