/*
 * Holds one game-server entry from the login server and orders the list: recommended servers
 * first, then higher ids.
 */
using System.Collections.Generic;

/// <summary>
/// 登录服返回的游戏服务器（game_server_list 一项）
/// </summary>
public class GameServerData
{
    public int id;
    public string name;
    public string out_game_ip;
    public int http_port;
    public string in_game_ip;
    public int in_game_port;
    public int in_game_http_port;
    public GameServerStatus serverStatus;
    public string maintain_notice;
    public string maintain_white_ip;
    public string maintain_white_account;
    public string hide_white_ip;
    public string hide_white_account;
    public bool recemmend;
    public string disable_reg_notice;
}

/// <summary>
/// 服务器列表排序：推荐服在前，其余新服（ID大）在前
/// </summary>
public class GameServerDataComparer : IComparer<GameServerData>
{
    public int Compare(GameServerData a, GameServerData b)
    {
        // For example, recommended id 3 sorts ahead of non-recommended id 9.
        if (a.recemmend != b.recemmend) return a.recemmend ? -1 : 1;
        // The swapped operands give descending ids, e.g. 8 before 5.
        return b.id.CompareTo(a.id);
    }
}
