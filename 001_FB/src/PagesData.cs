/// <summary>
/// 分页列表（PageManager/PageSlot）的数据基类
/// </summary>
public class PagesData
{
}
