/// <summary>
/// 选择服务器类型
/// </summary>
public enum EnumServerType
{
   /// <summary>
   /// 韩服
   /// </summary>
    KoreaServer,
   /// <summary>
   /// 国际服
   /// </summary>
    OutServer

}
