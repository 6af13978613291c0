/// <summary>
/// 大厅球员模型的展示特效：挂在哪根骨骼上的哪个特效
/// </summary>
public class OutEffectData
{
    /// <summary>
    /// The prefab, bone and effect path are plain strings, and nothing here checks them.
    /// </summary>
    public string prefab;
    public string bone_name;
    public string effect_path;
}
