using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using LocalServers;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby's team screens: bob's client as the start runs it; his friend Danny (seeded) is a second
// client on the game server's func socket.
public partial class LobbyScreensTests
{
    NetworkStream Danny(TcpClient client)
    {
        NetworkStream s = client.GetStream();
        Ask(s, 2007, new JObject { ["account"] = "dan", ["pwd"] = "pw4" });
        return s;
    }

    // The next push of the tag on the second client's socket
    static JToken Pushed(NetworkStream s, int tag)
    {
        JObject frame;
        while ((int)(frame = JObject.Parse(GameServer.Read(s)))["tag"] != tag)
        {
        }
        return frame["data"][0]["detail"];
    }

    // Runs frames (doing the actions) until done.
    static void Frames(Func<bool> done, params string[] input)
    {
        List<Func<bool>> actions = Program.ReadInput(input);
        for (int frame = 0; actions.Count > 0 || !done(); frame++)
        {
            Assert.True(frame < 1500, "frame limit; actions left: " + actions.Count);
            PlayerLoop.Tick();
            Program.DoInput(actions);
            System.Threading.Thread.Sleep(5);
        }
    }

    // Team match lists the online friend with an invite; the invite reaches him and, once he agrees, he is in
    // bob's team on the panel; the team's 3v3 with four players searching alone seats bob and Danny on one side, the
    // loading screen's first row (team 0)
    [Fact]
    public void TeamMatchInvitesAFriendIntoTheTeam()
    {
        using (TcpClient client = new TcpClient("127.0.0.1", m_Servers.list[0].funcPort))
        {
            NetworkStream s = Danny(client);
            Run(() => s.DataAvailable, "--wait", "60", "--call", "FBGame_Main.EntergameRookieMode", "--call", "FE_GameRookieMode.OnEnterTeamMatch", "--tap", "Invite");
            Assert.Equal("Bobby Lv.12", Shown("Seat1"));
            Ask(s, 1032, new JObject { ["teamId"] = Pushed(s, 1020)["teamId"], ["fuid"] = Account("Bobby").uid, ["reply"] = 1 });
            Frames(() => Shown("Seat2") == "Danny Lv.14");
            Frames(() => s.DataAvailable, "--tap", "StartBtn");
            List<NetworkStream> players = new List<NetworkStream> { s };
            for (int n = 1; n <= 4; n++)
            {
                players.Add(new TcpClient("127.0.0.1", m_Servers.list[0].funcPort).GetStream());
                Ask(players[n], 2007, new JObject { ["account"] = "solo" + n, ["pwd"] = "p" });
                Ask(players[n], 1000, new JObject { ["mode"] = 3 });
            }
            Pushed(s, 1002);
            foreach (NetworkStream p in players)
            {
                Ask(p, 1001, new JObject());
                Ask(p, 1007, new JObject { ["playerID"] = 14 });
                Ask(p, 1011, new JObject { ["param"] = 102014 });
            }
            bool inGame = false;
            UnityEngine.SceneManagement.SceneManager.RegisterBuilder("Game", () => inGame = true);
            Frames(() => inGame, "--tap", "AcceptBtn", "--tap", "Hero1", "--tap", "Skin1");
            Assert.Equal(new[] { "Bobby", "Danny" }, FBLobby2Game.Instance.characters.Take(2).Select(c => c.nickName));
            Assert.Equal(new uint[] { 0, 0, 0, 1, 1, 1 }, FBLobby2Game.Instance.characters.ConvertAll(c => c.team));
            players.ForEach(p => p.Dispose());
        }
    }

    // A friend's invite shows the invite pop-up; agreeing joins his team (the team-ready panel shows it)
    [Fact]
    public void InviteAgreedJoinsTheFriendsTeam()
    {
        using (TcpClient client = new TcpClient("127.0.0.1", m_Servers.list[0].funcPort))
        {
            NetworkStream s = Danny(client);
            Run(() => Shown("userName") == "Bobby");
            Ask(s, 1022, new JObject { ["fuid"] = Account("Bobby").uid, ["teamId"] = 0, ["type"] = 0 });
            Frames(() => Shown("Content") == "Danny Lv.14");
            Frames(() => Shown("Seat1") == "Danny Lv.14" && Shown("Seat2") == "Bobby Lv.12", "--tap", "AgreeBtn");
        }
    }

    // Custom games: the lobby's custom mode opens the team panel, whose custom games' button opens the Lua
    // custom games' panel, listing the room's seats from the server's team list
    [Fact]
    public void CustomGamesPanelListsTheRoomFromTheServer()
    {
        using (TcpClient client = new TcpClient("127.0.0.1", m_Servers.list[0].funcPort))
        {
            NetworkStream s = Danny(client);
            Run(() => s.DataAvailable, "--call", "FBGame_Main.EnterCustomMode", "--wait", "60", "--tap", "Invite");
            Ask(s, 1032, new JObject { ["teamId"] = Pushed(s, 1020)["teamId"], ["fuid"] = Account("Bobby").uid, ["reply"] = 1 });
            Func<int, string> seat = n => UnityEngine.Object.FindObjectsOfType<FE_CustomGameMain>().Last().transform.Find("SeatList/Seat" + n + "/Name").GetComponent<Text>().text;
            Frames(() => UnityEngine.Object.FindObjectsOfType<FE_CustomGameMain>().Length > 0 && seat(2) == "Danny", "--wait", "30", "--tap", "CustomGamesBtn");
            Assert.Equal("Bobby", seat(1));
        }
    }

    // The custom room seats bob as master and the invited friend who agreed, fills a seat with an AI; its start
    // finds the match for the two players; once both accepted and picked, CreateGameRoomSuccess takes bob into the
    // match scene
    [Fact]
    public void CustomRoomWithAIStartsTheRoomGame()
    {
        Room room = null;
        Action<Room> made = r => room = r;
        GameServer.RoomMade += made;
        bool inGame = false;
        try
        {
            using (TcpClient client = new TcpClient("127.0.0.1", m_Servers.list[0].funcPort))
            {
                NetworkStream s = Danny(client);
                Run(() => s.DataAvailable, "--call", "FBGame_Main.EntergameRookieMode", "--call", "FE_GameRookieMode.OnEnterCustomMode",
                    "--wait", "150", "--call", "CustomModeFriendSlot.OnInvite");
                Ask(s, 1032, new JObject { ["teamId"] = Pushed(s, 1020)["teamId"], ["fuid"] = Account("Bobby").uid, ["reply"] = 1 });
                Frames(() => Shown("Seat4Name") == "AI-中锋", "--wait", "30", "--call", "FE_GameCustomMode.AddAIForTeam2", "--call", "CustomAddAIInfo.ClickTab1");
                Assert.Equal("Bobby (master)", Shown("Seat1Name"));
                Assert.Equal("Danny", Shown("Seat2Name"));
                UnityEngine.SceneManagement.SceneManager.RegisterBuilder("Game", () => inGame = true);
                Frames(() => s.DataAvailable, "--call", "FE_GameCustomMode.OnClickStartGame");
                Pushed(s, 1002);
                Ask(s, 1001, new JObject());
                Ask(s, 1007, new JObject { ["playerID"] = 14 });
                Ask(s, 1011, new JObject { ["param"] = 102014 });
                Frames(() => inGame, "--tap", "AcceptBtn", "--tap", "Hero1", "--tap", "Skin1");
                Assert.Equal(new[] { Account("Bobby").uid, Account("Danny").uid }, room.uids);
            }
        }
        finally
        {
            GameServer.RoomMade -= made;
        }
    }
}
