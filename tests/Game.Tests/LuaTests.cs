using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The shipped Lua scripts as the program runs them: the lobby's main panel through its Lua table, against a game
// server on this machine.
[Collection("Unity")]
public class LuaTests
{
    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 2000, "frame limit");
            PlayerLoop.Tick();
            Thread.Sleep(5);
        }
    }

    // The lobby's Lua Open shows the player and asks for the lobby's news; the reply's finished quests reach
    // the Lua listener of "DailyTask_Mark" (sent from C#), which shows the quest mark.
    [Fact]
    public void LobbyMainPanelShowsThePlayerAndTheQuestMarkFromTheReply()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        LuaScriptMgr.Instance.DoFile("Logic/Game");
        int port;
        HttpListener http = FrontNetTests.Listen(out port);
        new Thread(() =>
        {
            while (http.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = http.GetContext(); }
                catch (Exception) { return; }
                byte[] reply = Encoding.UTF8.GetBytes(ctx.Request.Url.AbsolutePath == "/GameMainInfo" ? "[{\"detail\":{\"quest_complete\":\"2\"}}]" : "[{\"detail\":{}}]");
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        PublicGameData.gameServerDataList.Add(new GameServerData { id = 99, name = "S99", out_game_ip = "127.0.0.1", http_port = port });
        PublicGameData.selectServerID = 99;
        UsersDataManager.instance.playUserData.userName = "Ann";
        UsersDataManager.instance.playUserData.level = 7;
        UIContextMgr.Clear();
        SceneManager.LoadScene("gameMain");
        RunUntil(() => FBGame_Main.instance != null && FBGame_Main.instance.myUserInfo.userName.text == "Ann");
        Assert.Equal("7", FBGame_Main.instance.myUserInfo.userLevel.text);
        RunUntil(() => FBGame_Main.instance.obj_questMark.activeSelf);
        http.Stop();
        PublicGameData.gameServerDataList.RemoveAll(s => s.id == 99);
        PublicGameData.selectServerID = 0;
        UIContextMgr.Clear();
        // The title panel preloaded by OnResourceInited went with the scene, as the lobby's ReturnToTitle leaves it.
        FENoScenceWinMgr.LoadedList.Clear();
    }
}
