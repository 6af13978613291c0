/*
 * Data holder; tagList starts as an empty list, not null.
 */
using System.Collections.Generic;

/// <summary>
/// 登录服返回的公共信息：本机外网IP、功能标签
/// </summary>
public class BaseServerInfo
{
    public string self_ip;
    public List<int> tagList = new List<int>();
}
