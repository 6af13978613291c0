/// <summary>
/// 登录后大厅自动弹出促销窗口：每次登录只弹一次
/// </summary>
public static class GamePromotionCtrl
{
    public static bool IfShowPromotionTwice = true;
}
