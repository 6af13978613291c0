using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LocalServers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The title's login jobs and the lobby shell through the title scene as the start builds it, against the game server
// stand-ins on free ports, driven by the start's user input (Program.ReadInput): each test is a start command's input.
[Collection("Unity")]
public class ServerTests : IDisposable
{
    GameServers m_Servers;

    public ServerTests()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        PlayerPrefs.DeleteKey("UserInputAccount");
        PlayerPrefs.DeleteKey("UserPwd");
        PublicGameData.selectServerID = 0;
    }

    public void Dispose()
    {
        m_Servers.Dispose();
        Program.RegisterScenes();
        PlayerPrefs.DeleteKey("ChannelServer");
        UIContextMgr.Clear();
        FENoScenceWinMgr.LoadedList.Clear();
        FEPOPWINMgr.winLoadedList.Clear();
        if (CHFuncSocket.IsCreate())
        {
            CHFuncSocket.instance.CloseAndDestory();
        }
    }

    // The start with these server settings (--server KEY=VALUE), from the title, doing the actions in order until done.
    void Run(string[] settings, Func<bool> done, params string[] input)
    {
        ServerSettings s = new ServerSettings("servers.txt").AnyPorts();
        foreach (string line in settings)
        {
            s.Set(line);
        }
        m_Servers = new GameServers(s);
        PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + m_Servers.channelPort);
        PlayerPrefs.SetString("SauthUrl", m_Servers.signIn.Url);
        List<Func<bool>> actions = Program.ReadInput(input);
        SceneManager.LoadScene("title");
        for (int frame = 0; !(done() & actions.Count == 0); frame++)
        {
            Assert.True(frame < 3000, "frame limit; actions left: " + actions.Count);
            PlayerLoop.Tick();
            Program.DoInput(actions);
            System.Threading.Thread.Sleep(5);
        }
    }

    static string Shown(string name)
    {
        Text text = UnityEngine.Object.FindObjectsOfType<Text>().LastOrDefault(t => t.name == name && t.gameObject.activeInHierarchy);
        return text == null ? "" : text.text;
    }

    static string[] Texts(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == name && t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();
    }

    static readonly string[] Bob = { "--type", "logGameAccountInput=bob", "--type", "logGamePwdInput=pw2", "--tap", "loginBtn1" };

    // The hidden server is left out of the list where this machine is not on its white list.
    [Fact]
    public void HiddenServerIsLeftOutOfTheList()
    {
        Run(new[] { "HIDE_WHITE_IP=10.9.9.9" }, () => Texts("NameLabel").Length > 0, "--call", "FBGame_Title.ShowServerSelectPanel", "--tap", "TitleZone");
        Assert.Equal(new[] { "Server 1" }, Texts("NameLabel"));
    }

    // The white-listed hidden server shows; tapping it makes it the current server.
    [Fact]
    public void SecondServerIsPicked()
    {
        Run(new string[0], () => Shown("currentServer") == "Server 2", "--call", "FBGame_Title.ShowServerSelectPanel", "--tap", "TitleZone", "--tap", "Server 2");
        Assert.Equal(2, PublicGameData.currentServer.id);
    }

    // Account and password log in; the lobby's top bar shows the account's name, level, coin and cash.
    [Fact]
    public void AccountLoginReachesTheLobbyTopBar()
    {
        Run(new string[0], () => Shown("UserNameLabel") == "Bobby", Bob);
        Assert.Equal("12", Shown("level1"));
        Assert.Equal("5,000", Shown("CoinValueLabel"));
        Assert.Equal("100", Shown("CashValueLabel"));
    }

    // Run, keeping what the start and the servers print; done is asked of the text printed so far, which is returned.
    string RunPrinted(Func<string, bool> done, params string[] input)
    {
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out, output = TextWriter.Synchronized(printed);
        Console.SetOut(output);
        try
        {
            Run(new string[0], () => { lock (output) return done(printed.ToString()); }, input);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    // Once the lobby is in, the title's load log reaches the game server (Load_ForSyslog, 2024), which prints it.
    [Fact]
    public void LobbyLoadIsLoggedOnTheGameServer()
    {
        RunPrinted(printed => printed.Contains("log load {\"version\":"), Bob);
    }

    // The repair's update log (Update_ForSyslog, 2027) carries its start and its seconds; the repair's frames are
    // slowed to 0.3 s here, as a repair under half a second is not logged.
    [Fact]
    public void RepairIsLoggedWithItsDuration()
    {
        PublicGameData.isRepair = false;
        string log = RunPrinted(printed => { if (PublicGameData.isRepair) System.Threading.Thread.Sleep(300); return printed.Contains("log update"); },
            "--call", "FBGame_Title.OnClickRepair", "--call", "FEPOPWindowUI.onPressOk");
        Assert.Matches("\"useTime\":\"[1-3]\"", log);
    }

    // The notice pop-up shows the channel server's notice; its close button closes it and goes on to the SDK login.
    [Fact]
    public void NoticeShowsTheChannelServersTextThenTheSdkLogin()
    {
        string notice = null;
        PublicGameData.isSdkLogin = false;
        Run(new[] { "NOTICE=Maintenance at 22:00", "OPEN_SDK=1" }, () => (notice = notice ?? (Shown("Content") != "" ? Shown("Content") : null)) != null && PublicGameData.isSdkLogin,
            "--call", "FBGame_Title.OnClickNoticeBtn", "--tap", "CloseBtn");
        Assert.Equal("Maintenance at 22:00", notice);
        Assert.DoesNotContain(new FE_GameAnnounceContext().LoadPath, FEPOPWINMgr.popWinList);
    }

    // An account that has finished the guides (the server's GetGuideInfo) gets its login bonus pop-up on entering
    // the lobby by itself (the promotion, which would come first, switched off).
    [Fact]
    public void FinishedGuidesOpenTheLoginBonusInTheLobby()
    {
        GamePromotionCtrl.IfShowPromotionTwice = GameProfitLoginCtrl.IfShowProfitLoginTwice = true;
        Run(new[] { "FUNC_OFF=1907,1908" }, () => Texts("State").Contains("Get"), Bob);
        Assert.Contains(new GameProfitLoginContext().LoadPath, FEPOPWINMgr.popWinList);
    }

    // An empty account and password are refused by the title itself.
    [Fact]
    public void EmptyAccountShowsTheTitlesMessage()
    {
        Run(new string[0], () => Shown("msgLabel") != "", "--tap", "loginBtn1");
        Assert.Equal(I2.Loc.LocalizationManager.GetTranslation("GAMERESINFO2"), Shown("msgLabel"));
    }

    // The SDK's session passes the sign-in check; signed in once the title panel is open, the title asks
    // both servers, and each server's role shows its level; the SDK login enters.
    [Fact]
    public void SdkLoginShowsTheRolesAndEnters()
    {
        HashSet<string> levels = new HashSet<string>();
        Run(new[] { "OPEN_SDK=1" }, () => { levels.UnionWith(Texts("num")); return Shown("UserNameLabel") == "Seven"; }, "--call", "FBGame_Title.ShowServerSelectPanel", "--tap", "TitleZone", "--sdk-login", "user7", "--wait", "100",
            "--call", "FBGame_Title.ShowServerSelectPanel", "--tap", "TitleZone", "--call", "FBGame_Title.NewEnterGame");
        Assert.Equal("user7", ZenvalorSDK.getPropStr("UIN"));
        Assert.Contains("20", levels);
        Assert.Contains("3", levels);
    }

    // A new SDK user needs an activation code; an unused code activates the account and logs it in (no name
    // yet); the name pop-up's name (over HTTP: the failed login closed the func socket) names it and the lobby opens.
    [Fact]
    public void ActivationCodeLetsANewSdkUserIn()
    {
        Run(new[] { "OPEN_SDK=1", "OPEN_ACTIVE=1" }, () => Shown("UserNameLabel") == "Nine", "--sdk-login", "user9", "--call", "FBGame_Title.NewEnterGame",
            "--type", "inputField=FB-0003", "--call", "GameActivationCode.OnClickOk", "--call", "FEPOPWindowUI.onPressOk", "--type", "NameInput=Nine", "--tap", "OkButton");
        Account nine = m_Servers.Server(1).state.accounts.Single(a => a.sdkUid == "user9");
        Assert.True(nine.activated);
        Assert.Equal("Nine", nine.name);
    }

    // A first login opens the name pop-up; the name typed there names the account and the lobby opens.
    [Fact]
    public void FirstLoginNamesTheAccountAndEntersTheLobby()
    {
        Run(new string[0], () => Shown("UserNameLabel") == "Alice", "--type", "logGameAccountInput=alice", "--type", "logGamePwdInput=pw1",
            "--tap", "loginBtn1", "--type", "NameInput=Alice", "--tap", "OkButton");
        Assert.Equal("Alice", m_Servers.Server(1).state.accounts.Single(a => a.account == "alice").name);
    }

    // Repair tears the title down, reloads the resources and pushes the title panel again.
    [Fact]
    public void RepairReloadsAndShowsTheTitleAgain()
    {
        PublicGameData.isRepair = false;
        Run(new string[0], () => PublicGameData.isRepair && UIContextMgr.GetCurrentUIContext() is FBGame_TitleContext && FBGame_Title.instance != null,
            "--call", "FBGame_Title.OnClickRepair", "--call", "FEPOPWindowUI.onPressOk");
    }

    // The SDK's logout in the lobby logs the account out on the server and goes back to the title, where another
    // account logs in (the old func socket's reader must not fail the new connection's requests).
    [Fact]
    public void LogoutReturnsToTheTitle()
    {
        Run(new string[0], () => Shown("UserNameLabel") == "Danny", Bob.Concat(new[] { "--sdk-logout", "--type", "logGameAccountInput=dan", "--type", "logGamePwdInput=pw4", "--tap", "loginBtn1" }).ToArray());
        Assert.Null(m_Servers.Server(1).state.accounts.Single(a => a.account == "bob").sid);
    }

    // The lobby's ReturnToTitle goes back to the title too; another account's login opens its lobby's main panel.
    [Fact]
    public void ReturnToTitleLetsAnotherAccountIntoTheLobby()
    {
        Run(new string[0], () => Shown("userName") == "Danny", Bob.Concat(new[] { "--call", "FBGame_Main.ReturnToTitle", "--type", "logGameAccountInput=dan", "--type", "logGamePwdInput=pw4", "--tap", "loginBtn1" }).ToArray());
    }

    // With the multiplayer feature tag off, quick match only shows the tip TipInfo44.
    [Fact]
    public void FeatureTagOffShowsTheTip()
    {
        Run(new[] { "FUNC_OFF=4200" }, () => UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == "TipInfo44"),
            Bob.Concat(new[] { "--call", "FBGame_Main.EntergameRookieMode" }).ToArray());
        Assert.False(MatchManager.IsMatching);
    }

    // Settings and matching: the lobby's settings window opens; a search against AI (mode 5) finds its match: the
    // match-found pop-up shows the player, its accept starts the pick, the hero and its skin are picked, and the room on
    // the match server the settings name is got; the lobby hands over into the match: the client logs in to the match
    // server (the start's process) over the room's protocol (ENET here; TCP: MatchServerTests) with the room's mode (the
    // match is the match tests').
    [Fact]
    public void MatchingGetsTheRoomOnTheMatchServer()
    {
        bool settings = false, found = false;
        string log = "";
        // An earlier match's mode (PersistentData/FBLobby2Game.xml) is not the room's.
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
        using (Process server = Process.Start(new ProcessStartInfo("dotnet", "Start.dll --match-server 7123 --frames 4000") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true }))
        {
            server.OutputDataReceived += (s, e) => { lock (server) log += e.Data + "\n"; };
            server.BeginOutputReadLine();
            try
            {
                Run(new[] { "MATCH_PORT=7123", "MATCH_PROTOCOL=ENET" }, () => (settings |= UIContextMgr.GetCurrentUIContext() is SettingWindowUIContext) & (found |= Shown("Name") == "Bobby  Lv.12") & log.Contains("player Bobby"),
                    Bob.Concat(new[] { "--call", "FBGame_Main.OnShowSetting", "--call", "MatchManager.OnStartSingle3v3", "--tap", "AcceptBtn", "--tap", "Hero1", "--tap", "Skin1" }).ToArray());
            }
            finally
            {
                server.Kill();
                FB.MessengerManager.Instance.mode = FB.MessengerManager.Mode.NONE;
            }
        }
        Assert.True(settings);
        Assert.True(found);
        Assert.Equal("ENET", PublicGameData.InGameProtocol);
        Assert.Contains("player Bobby logged in, peer 1, mode MULTI_3ON3_AI4, key " + PublicMatchData.Match_Room_Guid, log);
        PublicMatchData.Match_Room_Guid = string.Empty;
    }

    // A 1v1 search that finds no other player within the server's wait (MATCH_WAIT) is dropped with InvalidMatch:
    // the search ends and the lobby shows the invalid-match notice with the server's reason until its close button.
    [Fact]
    public void SearchWithoutPlayersEndsWithTheInvalidMatchNotice()
    {
        string reason = null;
        Run(new[] { "MATCH_WAIT=1" }, () => (reason = reason ?? (Shown("txt_content") != "" ? Shown("txt_content") : null)) != null && !MatchInvalidMatch.instance.gameObject.activeSelf,
            Bob.Concat(new[] { "--call", "FBGame_Main.EntergameRookieMode", "--call", "MatchManager.OnStart1v1", "--call", "MatchInvalidMatch.OnClickClosePanel" }).ToArray());
        Assert.StartsWith("Not enough players", reason);
        Assert.False(MatchManager.IsMatching);
    }

    // A search shows its mode under the top bar; the top bar's timer, once shown, runs the search's seconds; its
    // cancel sends CancelMatch and hides the timer and the mode.
    [Fact]
    public void SearchShowsItsModeAndSecondsUntilCancelled()
    {
        HashSet<string> shown = new HashSet<string>();
        Run(new string[0], () => { shown.UnionWith(Texts("modeLabel").Concat(Texts("timeLabel"))); return !MatchManager.IsMatching; },
            Bob.Concat(new[] { "--call", "FBGame_Main.EntergameRookieMode", "--call", "MatchManager.OnStart1v1", "--call", "TopMain.OnShowMatchTimer", "--wait", "90", "--call", "FE_MatchTimer.CloseObj" }).ToArray());
        Assert.Contains("GameModel1", shown);
        Assert.Contains("00:01", shown);
        Assert.False(TopMain.Instance.matchTimer.gameObject.activeSelf);
        Assert.False(TopMain.Instance.MatchModePanel.gameObject.activeSelf);
    }
}
