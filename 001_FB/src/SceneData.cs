/// <summary>
/// 界面操作记录：LayoutOperation 为最近一次进入的界面/操作编码（LastOperationType、LayoutType）
/// </summary>
public static class SceneData
{
    public static string LayoutOperation = string.Empty;
}
