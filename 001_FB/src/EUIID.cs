/// <summary>
/// UIRoot 根节点类型
/// </summary>
public enum EUIRootType
{
    /// <summary>
    /// popup.
    /// </summary>
    Popup,

    /// <summary>
    /// normal.
    /// </summary>
    Normal,

    /// <summary>
    /// fixed.
    /// </summary>
    Fixed,
}

/// <summary>
/// 界面id
/// </summary>
public enum EUIID
{
    /// <summary>
    /// None is 0, the default any unset EUIID field holds.
    /// </summary>
    None = 0,

    GameMode = 1,//游戏模式

    /// <summary>
    /// Implicitly 2 and 3; inserting a member above shifts later values.
    /// </summary>
    RewardsWindow,
    WeakNetWindow,

}

/// <summary>
/// Implicit 0 to 2, so DoNothing is the default.
/// </summary>
public enum EShowUIMode
{
    //不操作
    DoNothing,
    //隐藏其他
    HideOther,
    //不显示栈结构
    NoReturn
}

public delegate void DelAfterHideUI();
