/// <summary>
/// 列表相关的消息名
/// </summary>
public static class FELIST
{
    public const string RESETLIST = "RESETLIST";
}
