/// <summary>
/// 技能预览（大厅）用的球员动画：按体型与动画名查找
/// </summary>
public static class FECharAnim
{
    /// <summary>
    /// Delegates to FEAnimManager.instance, which must be set before any call, keyed by body type
    /// and animation name.
    /// </summary>
    public static FB.CharacterAnimation Find(string bodyType, string animName)
    {
        return FEAnimManager.instance.FindCharAnim(bodyType, animName);
    }
}
