/// <summary>
/// 按钮/界面消息ID
/// </summary>
public enum FEMessageIDDefine
{
    FEMIDD_BTN_USERPROFILE_HEADFRAME = 68,
}
