using UnityEngine;

/// <summary>
/// 垃圾收集器Cell接口
/// </summary>
public interface IGabageCollection
{
    /// <summary>
    /// What GC_Collect releases is left to each implementer.
    /// </summary>
    void GC_Collect();
}
