/// <summary>
/// 商店界面的消息名
/// </summary>
public static class MS_GameShop
{
    /// <summary>
    /// Each value repeats its own constant name, so senders and listeners match on that string.
    /// </summary>
    public const string Shop_SetShopInnerTabIndex = "Shop_SetShopInnerTabIndex";
    public const string Shop_UpdateToolsPage = "Shop_UpdateToolsPage";
}
