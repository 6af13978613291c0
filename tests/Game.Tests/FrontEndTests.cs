using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The front end as the program reaches it: the title, the lobby and its screen stack, a ranking reply, a standings reply, the hand-over into a match.
[Collection("Unity")]
public class FrontEndTests
{
    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 2000, "frame limit");
            PlayerLoop.Tick();
            System.Threading.Thread.Sleep(5);
        }
    }

    // The lobby runs after the title has started the framework and its Lua state.
    public FrontEndTests()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
    }

    // The title scene asks the channel server on this machine for the login servers and feature tags, then
    // starts the framework and pushes the title panel, whose Lua Open shows the chosen server and the account fields.
    [Fact]
    public void TitleReadsTheServerListAndOpensTheTitlePanel()
    {
        int port;
        HttpListener http = FrontNetTests.Listen(out port);
        http.BeginGetContext(ar =>
        {
            HttpListenerContext ctx = http.EndGetContext(ar);
            byte[] reply = Encoding.UTF8.GetBytes("{\"game_server_list\":[{\"id\":\"7\",\"name\":\"S7\",\"out_game_ip\":\"127.0.0.1\",\"http_port\":\"8090\",\"status\":\"1\",\"recommend\":\"1\"}],"
                + "\"funcList\":[{\"tag\":\"1200\"}],\"notice\":\"hello\",\"selfip\":\"127.0.0.1\",\"openSDK\":\"0\"}");
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
        }, null);
        PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + port);
        // A title panel that earlier tests preloaded went with their scene without ever opening; it is not kept as loaded.
        FENoScenceWinMgr.LoadedList.Clear();
        SceneManager.LoadScene("title");
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_TitleContext);
        RunUntil(() => FBGame_Title.instance != null && FBGame_Title.instance.currentServer.text == "S7");
        Assert.True(FBGame_Title.instance.oldLoginObj.activeSelf);
        http.Stop();
        PlayerPrefs.DeleteKey("ChannelServer");
        GameServerData server = PublicGameData.GetGameServerByServerID(7);
        Assert.Equal("S7", server.name);
        Assert.Equal(8090, server.http_port);
        Assert.True(server.recemmend);
        Assert.True(CommonData.FindFunTag(FunTag.Function_Watch));
        Assert.Equal("127.0.0.1", ((FBGame_TitleContext)UIContextMgr.GetCurrentUIContext()).bsi.self_ip);
    }

    // A Lua-driven list: each cell's data goes to the cell's Lua table through its LuaTarget; a screen
    // without a script still builds its cells.
    [Fact]
    public void ListCellsReachTheirLuaTable()
    {
        Directory.CreateDirectory(LuaFramework.Util.LuaPath(""));
        File.WriteAllText(LuaFramework.Util.LuaPath("TestSlot.lua"),
            "local t = {}\nfunction t.OnUpdateUI(self, slot) self.updated = (self.updated or 0) + 1 end\nreturn t");
        ScrollableAreaController list = new GameObject("List").AddComponent<ScrollableAreaController>();
        list.gameObject.AddComponent<UnityEngine.UI.ScrollRect>().content = new GameObject("Content").AddComponent<RectTransform>();
        GameObject cell = new GameObject("Cell");
        LuaCommonSlot slot = cell.AddComponent<LuaCommonSlot>();
        slot.luaTarget = cell.AddComponent<LuaTarget>();
        slot.luaTarget.luaFileName = "TestSlot";
        list.cellPrefab = slot;
        list.InitializeWithData(new List<string> { "a" });
        LuaCommonSlot shown = list.GetContent().GetComponentInChildren<LuaCommonSlot>();
        Assert.Equal("a", shown.luaTable);
        Assert.Equal(1.0, Convert.ToDouble(shown.luaTarget.luaTable["updated"]));

        slot.luaTarget.luaFileName = "NoSuchScreen";
        list.InitializeWithData(new List<string> { "b" });
        PlayerLoop.Tick();
        shown = list.GetContent().GetComponentInChildren<LuaCommonSlot>();
        Assert.Equal("b", shown.luaTable);
        Assert.Null(shown.luaTarget.luaTable);
    }

    // A destroyed panel's Lua table goes to the release queue, which the framework runs each frame: the table's
    // OnDestroy is called once, as is that of a table queued by itself.
    [Fact]
    public void ReleasedLuaTablesGetTheirOnDestroyOnce()
    {
        Directory.CreateDirectory(LuaFramework.Util.LuaPath(""));
        File.WriteAllText(LuaFramework.Util.LuaPath("TestPanel.lua"),
            "local t = {}\nfunction t.OnDestroy(self) self.destroyed = (self.destroyed or 0) + 1 end\nreturn t");
        Assert.NotNull(LuaFramework.GameManager.Instance);
        LuaTarget target = new GameObject("Panel").AddComponent<LuaTarget>();
        target.luaFileName = "TestPanel";
        target.ManualInitLua();
        LuaInterface.LuaTable table = target.luaTable, queued = (LuaInterface.LuaTable)LuaScriptMgr.Instance.lua.DoString(
            "local t = {}\nfunction t.OnDestroy(self) self.destroyed = 1 end\nreturn t")[0];
        UnityEngine.Object.DestroyImmediate(target.gameObject);
        LuaTargetReleaseQueue.PushTable(queued);
        PlayerLoop.Tick();
        PlayerLoop.Tick();
        Assert.Equal(1.0, Convert.ToDouble(table["destroyed"]));
        Assert.Equal(1.0, Convert.ToDouble(queued["destroyed"]));
    }

    // After login the screen stack is cleared and the lobby scene starts the lobby's services and opens the
    // main panel; full screens open on top of it and Pop returns to the one below.
    [Fact]
    public void LobbyOpensTheMainPanelAndScreensStackOnIt()
    {
        UIContextMgr.Clear();
        SceneManager.LoadScene("gameMain");
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_MainContext);
        Assert.NotNull(FEGameMainUIStart.Instance);
        UIContextMgr.Push(new FBGameMailContext());
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGameMailContext);
        UIContextMgr.Pop();
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_MainContext);
    }

    // The lobby asks Lua for its music; a track plays on while it lasts, and when it ends AudioManager asks Lua
    // again, which plays the next of the three lobby tracks.
    [Fact]
    public void LobbyMusicGoesToTheNextTrackWhenOneEnds()
    {
        // The title starts the Lua state that plays the music (with no channel server here it goes on to its panel).
        FENoScenceWinMgr.LoadedList.Clear();
        SceneManager.LoadScene("title");
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_TitleContext);
        UIContextMgr.Clear();
        SceneManager.LoadScene("gameMain");
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_MainContext);
        AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
        music.clip.length = 60;
        string track = music.clip.name;
        PlayerLoop.Tick();
        Assert.Equal(track, music.clip.name);
        music.Stop();
        PlayerLoop.Tick();
        Assert.Equal("Lobby_BG" + (int.Parse(track.Substring(8)) % 3 + 1), music.clip.name);
    }

    // A pop-up's OK or cancel that opens the next pop-up leaves that one on screen.
    [Fact]
    public void PopUpButtonsCanOpenTheNextPopUp()
    {
        UIPopWindow pop = UIPopWindow.Instance;
        pop.ShowOK("first", _okAction: () => UIPopWindow.Instance.ShowOKCancel("second", _cancelAction: () => UIPopWindow.Instance.ShowOK("third")));
        pop.OnClickOK();
        Assert.True(pop.rootCamera.activeSelf);
        Assert.Equal("second", pop.descLabel.text);
        pop.OnClickCancel();
        Assert.True(pop.rootCamera.activeSelf);
        Assert.Equal("third", pop.descLabel.text);
    }

    // The ladder reply sends numbers as strings; the rank user gets them as numbers, absent keys keep defaults.
    [Fact]
    public void RankReplyIsParsedFromStringNumbers()
    {
        UsersDataManager.OnSuccessGetRankUser("[{\"detail\":{\"stage\":\"4\",\"stage_name\":\"Gold\",\"score\":\"1200\",\"star\":\"2\",\"upgrade_status\":\"1\",\"upgrade_win\":\"3\"}}]");
        Assert.Equal(4, UsersDataManager.rankUser.stage);
        Assert.Equal("Gold", UsersDataManager.rankUser.stage_name);
        Assert.Equal(1200, UsersDataManager.rankUser.score);
        Assert.Equal(3, UsersDataManager.rankUser.upgrade_win);
        Assert.Equal(0, UsersDataManager.rankUser.upgrade_lose);
    }

    // The standings reply places the player's own row at the player's place in the list.
    [Fact]
    public void StandingsReplyPlacesThePlayersOwnRow()
    {
        DivisionRankInfo info = new GameObject("DivisionRankInfo").AddComponent<DivisionRankInfo>();
        typeof(DivisionRankInfo).GetField("myData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(info, new GameRankUser());
        int uid = UsersDataManager.instance.playUserData.uid;
        UsersDataManager.instance.playUserData.uid = 10001;
        try
        {
            info.OnSuceessRankGameStageInfo("[{\"detail\":{\"part_list\":[{\"uid\":10002,\"name\":\"Seven\"},{\"uid\":10001,\"name\":\"Bobby\"}]}}]");
            Assert.Equal("2", info.myRankSlot.txt_rank.text);
        }
        finally
        {
            UsersDataManager.instance.playUserData.uid = uid;
            UnityEngine.Object.DestroyImmediate(info.gameObject);
        }
    }
}
