using System;
using System.Collections.Generic;
using System.Linq;
using LocalServers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// After the lobby tests: the lobby's scene and cached screens go, so the tests after start from nothing.
public class LobbyLeft : IDisposable
{
    public void Dispose()
    {
        SceneManager.RegisterBuilder("none", () => { });
        SceneManager.LoadScene("none");
        PlayerLoop.Tick();
        UIContextMgr.Clear();
        UIContextMgr.ClearAll();
        FENoScenceWinMgr.LoadedList.Clear();
        CHFuncSocket.instance.Close();
        LobbyScreensTests.servers.Dispose();
        LobbyScreensTests.servers = null;
        PlayerPrefs.DeleteKey("ChannelServer");
        PlayerLoop.Tick();
    }
}

// The lobby's screens as a user reaches them: the start's login (bob of the seeded accounts) against the game server
// stand-ins, once for all these tests (a second login in the same process finds the first one's sockets), then from
// the lobby's main panel the taps of the start's input (Program.ReadInput), then what the screen shows or the server
// holds.
[Collection("Unity")]
public class LobbyScreensTests : IDisposable, IClassFixture<LobbyLeft>
{
    internal static GameServers servers;

    public LobbyScreensTests()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        if (servers == null)
        {
            servers = new GameServers(new ServerSettings("servers.txt"));
            PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + servers.channelPort);
            // Screens cached by the tests before are gone with their scenes.
            UIContextMgr.Clear();
            UIContextMgr.ClearAll();
            FENoScenceWinMgr.LoadedList.Clear();
            SceneManager.LoadScene("title");
            Run(InLobby, "--type", "logGameAccountInput=bob", "--type", "logGamePwdInput=pw2", "--tap", "loginBtn1");
        }
    }

    // Back to the lobby's main panel, with the screens' loads done.
    public void Dispose()
    {
        UIContextMgr.GotoRoot();
        int frames = 30;
        Run(() => InLobby() && --frames < 0);
    }

    static bool InLobby()
    {
        return UnityEngine.Object.FindObjectOfType<FBGame_Main>() != null;
    }

    // Does the actions in order, then runs until done.
    static void Run(Func<bool> done, params string[] input)
    {
        List<Func<bool>> actions = Program.ReadInput(input);
        for (int frame = 0; actions.Count > 0 || !done(); frame++)
        {
            Assert.True(frame < 3000, "frame limit; actions left: " + actions.Count);
            PlayerLoop.Tick();
            Program.DoInput(actions);
            System.Threading.Thread.Sleep(5);
        }
    }

    static string Shown(string name)
    {
        Text text = UnityEngine.Object.FindObjectsOfType<Text>().LastOrDefault(t => t.name == name);
        return text == null ? "" : text.text;
    }

    // H2: the lobby's division standings: the friends' (only bobby has none), then the whole ladder, Seven above Bobby.
    [Fact]
    public void DivisionStandingsListTheLadder()
    {
        Run(() => Shown("totalRankLevel").EndsWith(":2"), "--call", "FBGame_Main.ShowRank", "--wait", "60", "--call", "DivisionRank.ClickTanb3");
        Assert.EndsWith(":1", Shown("friendRankLabel"));
        DivisionRank rank = UnityEngine.Object.FindObjectsOfType<DivisionRank>().Last();
        Assert.Equal(new[] { "Seven", "Bobby" }, rank.uiGrid.GetComponentsInChildren<DivisionRankSlot>().Select(s => s.playerName.text));
    }

    // H1: the leaderboards open on the MVP list; the wins tab lists the players by wins, then the C position only Seven.
    [Fact]
    public void LeaderboardsListThePlayersByTheChosenTabAndPosition()
    {
        Run(() => Shown("myWinNum") == "8", "--call", "FBGame_Main.ShowRanking", "--call", "RankPanel.OnClickRankTab3");
        Assert.Equal(new[] { "21", "8" }, Rows<RankPanelSlot>().Select(r => r.winNum.text));
        Run(() => Rows<RankPanelSlot>().Count() == 1, "--call", "RankPanel.OnClickProfessionTab2");
        Assert.Equal("Seven", Rows<RankPanelSlot>().Single().userName.text);
        Assert.Equal("0", Shown("myWinNum"));
    }

    // J8: the ladder hub opens with the player's season record; starting a ranked search asks the (absent) activity
    // schedule whether the ladder is open, and says when it opens.
    [Fact]
    public void LadderHubShowsTheSeasonRecord()
    {
        Run(() => Shown("totalLabel") == "12", "--call", "FBGame_Main.OnEnterGameLadderTournament");
        Assert.Equal("8", Shown("winLabel"));
        Assert.Equal("4", Shown("loseLabel"));
        Run(() => Shown("msgLabel") == "ActivityOpenTime", "--call", "FE_GameLadderTournamentMain.OnSingleStartRank");
    }

    // I3: the day's first win (bob won one today) is claimed from the lobby: the server adds its coins; the next box
    // needs three wins, so a tap shows what it holds.
    [Fact]
    public void FirstWinBoxIsClaimedOnce()
    {
        Account bob = servers.list[0].state.accounts.Find(a => a.name == "Bobby");
        int coin = bob.coin;
        Run(() => FBGame_Main.instance.firstWinLabel.text == "1/3", "--call", "FBGame_Main.OnShowFirstWinReward");
        Assert.Equal(coin + 200, bob.coin);
        Run(() => UnityEngine.Object.FindObjectsOfType<FEWINUIBehaviour>().Any(w => w.name == "FirstWinRewardInfo"), "--call", "FBGame_Main.OnShowFirstWinReward");
        Assert.Equal(coin + 200, bob.coin);
    }

    static IEnumerable<T> Rows<T>() where T : ScrollableCell
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(r => r.transform.parent.name == "Content");
    }
}
