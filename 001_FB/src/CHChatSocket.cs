/// <summary>
/// 聊天长连接（out_game_ip:chat_port），帧格式同CHSocket；收到的消息经ChatSocketData交给Lua
/// </summary>
public class CHChatSocket : CHSocket.CHSocket
{
    static CHChatSocket s_Instance;
    /// <summary>
    /// The first access creates a persistent socket object through the base Create.
    /// </summary>
    public static CHChatSocket instance { get { return Create(ref s_Instance); } }

    /// <summary>登录后与每次回到大厅时调用，已连接则不重连</summary>
    public void ChatInit()
    {
        // Does nothing until a server has been selected.
        if (!IsOpen && PublicGameData.currentServer != null)
            Connect(PublicGameData.currentServer.out_game_ip, PublicGameData.auto_chat_port);
    }

    /// <summary>组队后切到队伍频道</summary>
    public void SetTeamChannel()
    {
        // The frame is built by string concatenation; if it is sent before the connection is up,
        // Send queues it.
        Send("{\"channel\":\"team\",\"team_id\":" + PublicGameData.teamId + "}");
    }

    protected override void OnReceive(string text)
    {
        ChatSocketData.AddStr(text);
    }

    public void CloseAndDestory()
    {
        // Clearing s_Instance makes the next instance access build a fresh socket object.
        Close();
        s_Instance = null;
        Destroy(gameObject);
    }
}
