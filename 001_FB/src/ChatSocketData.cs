/*
 * Friend messages go into a static queue that AddFriendMsg fills under a lock on that queue, while
 * AddStr hands chat text straight to Util.CallMethod without queuing it.
 */
using System.Collections.Generic;
using LuaFramework;

/// <summary>
/// Chat socket data.用于socket线程到unity线程的数据转移
/// </summary>
public class ChatSocketData
{
    public static Queue<string> friendMsgQue = new Queue<string>();  //好友消息缓存        

    public static void AddFriendMsg(string msg)
    {
        lock (friendMsgQue)
        {
            friendMsgQue.Enqueue(msg);
        }
    }

    public static void AddStr(string getMsg)
    {
        Util.CallMethod("Game", "SocketGetMessage", "ChatChannel", getMsg);
    }
}
