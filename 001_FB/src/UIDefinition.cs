/// <summary>
/// UIContext 的 ID（商店相关）
/// </summary>
public static class UIDefinition
{
    public const int UIShopCharacterDetail = 42;
}
