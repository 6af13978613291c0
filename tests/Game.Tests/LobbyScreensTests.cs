using System;
using System.Collections.Generic;
using System.Linq;
using LocalServers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The lobby's screens as a user reaches them: the start's login (bob of the seeded accounts) against the game server
// stand-ins, then the taps of the start's input (Program.ReadInput), then what the screen shows or the server holds.
[Collection("Unity")]
public partial class LobbyScreensTests : IDisposable
{
    readonly GameServers m_Servers;

    public LobbyScreensTests()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        m_Servers = new GameServers(new ServerSettings("servers.txt").AnyPorts());
        PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + m_Servers.channelPort);
        // The screens an earlier test left (its lobby's main panel) would keep this login's lobby from opening its own;
        // its recharge tap would hold this one's back.
        UIContextMgr.Clear();
        FENoScenceWinMgr.LoadedList.Clear();
        FEPOPWINMgr.winLoadedList.Clear();
        PublicGameData.canClickPayButton = true;
    }

    public void Dispose()
    {
        m_Servers.Dispose();
        PlayerPrefs.DeleteKey("ChannelServer");
        UIContextMgr.Clear();
        FENoScenceWinMgr.LoadedList.Clear();
        FEPOPWINMgr.winLoadedList.Clear();
    }

    // Logs in from the title and does the actions in order; then runs until done.
    internal static void Run(Func<bool> done, params string[] input)
    {
        string[] login = { "--type", "logGameAccountInput=bob", "--type", "logGamePwdInput=pw2", "--tap", "loginBtn1" };
        List<Func<bool>> actions = Program.ReadInput(login.Concat(input).ToArray());
        SceneManager.LoadScene("title");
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

    // The lobby's division standings: the friends' (only bobby has none), then the whole ladder, Seven above Bobby.
    [Fact]
    public void DivisionStandingsListTheLadder()
    {
        Run(() => Shown("totalRankLevel").EndsWith(":2"), "--call", "FBGame_Main.ShowRank", "--wait", "60", "--call", "DivisionRank.ClickTanb3");
        Assert.EndsWith(":1", Shown("friendRankLabel"));
        DivisionRank rank = UnityEngine.Object.FindObjectsOfType<DivisionRank>().Last();
        Assert.Equal(new[] { "Seven", "Bobby" }, rank.uiGrid.GetComponentsInChildren<DivisionRankSlot>().Select(s => s.playerName.text));
    }

    // The leaderboards open on the MVP list; the wins tab lists the players by wins; the C position only Seven,
    // whose row opens his card with his records (9 MVPs, stage 1; the card's rank text stops at the division table) and club
    [Fact]
    public void LeaderboardsListThePlayersByTheChosenTabAndPosition()
    {
        Run(() => RankPanel.instance != null && RankPanel.instance.fbGameChatUiInfo.txt_Name.text == "Seven", "--call", "FBGame_Main.ShowRanking",
            "--call", "RankPanel.OnClickRankTab3", "--wait", "30", "--call", "RankPanel.OnClickProfessionTab2", "--wait", "30", "--tap", "Seven");
        Assert.Equal("Seven", Rows<RankPanelSlot>().Single().userName.text);
        Assert.Equal("21", Rows<RankPanelSlot>().Single().winNum.text);
        Assert.Equal("0", Shown("myWinNum"));
        TeamUserData card = (TeamUserData)typeof(RankUserInfo).GetField("userData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(RankPanel.instance.fbGameChatUiInfo);
        Assert.Equal(9, card.MVPNum);
        Assert.Equal(1, card.rankStage);
        Assert.Equal("FBGAMECHAT12Night Owls", RankPanel.instance.fbGameChatUiInfo.txt_Club.text);
    }

    // Back from the wins tab, the MVP tab shows no win count, the user's or a row's.
    [Fact]
    public void TheMvpTabShowsNoWinCount()
    {
        Run(() => RankPanel.instance != null && RankPanel.instance.mvpObj.activeSelf, "--call", "FBGame_Main.ShowRanking", "--wait", "30",
            "--call", "RankPanel.OnClickRankTab3", "--wait", "30", "--call", "RankPanel.OnClickRankTab1", "--wait", "30");
        Assert.False(RankPanel.instance.myWinNum.gameObject.activeSelf);
        Assert.Equal(new[] { false, false }, Rows<RankPanelSlot>().Select(r => r.winNum.gameObject.activeSelf));
    }

    static IEnumerable<T> Rows<T>() where T : ScrollableCell
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(r => r.transform.parent.name == "Content");
    }

    // The ladder hub opens with the player's season record; starting a ranked search asks the activity schedule
    // (not in the scripts) whether the ladder is open, and says when it opens.
    [Fact]
    public void LadderHubShowsTheSeasonRecord()
    {
        Run(() => Shown("msgLabel") == "ActivityOpenTime", "--call", "FBGame_Main.OnEnterGameLadderTournament", "--wait", "30",
            "--call", "FE_GameLadderTournamentMain.OnSingleStartRank");
        Assert.Equal("12", Shown("totalLabel"));
        Assert.Equal("8", Shown("winLabel"));
        Assert.Equal("4", Shown("loseLabel"));
    }

    // Play against the AI opens its panel: a start with no team picked asks for one; the C filter stops at the
    // hidden hero rows (the tap's exception logged, the user goes on); back, the story mode opens its map.
    [Fact]
    public void PlayAgainstTheAIAsksForATeamAndStoryModeOpensItsMap()
    {
        Run(() => FBGameStoryMap.instance != null, "--call", "FBGame_Main.OnSingleOneGame", "--wait", "30", "--call", "FE_GameThreeTrainingMode.OnStartGame",
            "--call", "FE_GameThreeTrainingMode.OnClickFilterC", "--call", "FE_GameThreeTrainingMode.OnReturnMain", "--wait", "30", "--call", "FBGame_Main.OnOpenStory");
        Assert.Equal("ChooseTeamMemeber", Shown("template(Clone)"));
        // With map 2's part 3 open, map 1's part 5 is open too; map 2's part 4 is not yet.
        Story opened = PublicGameData.CurrentOpenedStory;
        PublicGameData.CurrentOpenedStory = new Story { map = 2, part = 3 };
        Assert.False(new Story { map = 1, part = 5 }.IsChapterLimited);
        Assert.True(new Story { map = 2, part = 4 }.IsChapterLimited);
        PublicGameData.CurrentOpenedStory = opened;
    }

    // The quests button loads the quests' scene, which opens the quests: the daily and weekly quests with the
    // player's progress. The login's quest, done, is claimed: its coins on the top bar, its points on the activity, whose
    // box then gives its coins; claiming it again, or an unfinished quest, is refused (the coins stay).
    [Fact]
    public void QuestsListTheDailyAndWeeklyQuestsAndTheDoneOneIsClaimedOnce()
    {
        Run(() => Shown("CoinValueLabel") == "5,200", "--call", "FBGame_Main.EnterQuest", "--tap", "Log in today", "--tap", "SubmitBtn",
            "--wait", "30", "--call", "QuestRewardWin.OnClickOK", "--tap", "Log in today", "--tap", "SubmitBtn", "--wait", "30",
            "--tap", "Win a match", "--tap", "SubmitBtn", "--wait", "30", "--tap", "ActiveBox1");
        Assert.Equal(new[] { "Log in today", "Play 3 matches", "Win a match", "Win 10 matches this week" },
            UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == "Name" && t.text != "").Select(t => t.text));
        Assert.Equal("0/10", Shown("Progress"));
        Assert.Equal("10", Shown("ActivePoint"));
        Assert.Equal(5200, m_Servers.list[0].state.accounts.Find(a => a.name == "Bobby").coin);
    }

    // A lobby sub-scene's back (its top bar's, which the scene binds to its Lua table's ReturnMain) loads the lobby
    // scene again, whose start reopens the screen on top: the quests are off the stack, the hero map goes back to my
    // heroes; the lobby's loading ends under either.
    [Theory]
    [InlineData(typeof(FBGame_MainContext), "--call FBGame_Main.EnterQuest")]
    [InlineData(typeof(FEGameMyCharacterContext), "--call FBGame_Main.EnterMyPlayer --wait 30 --call FE_GameMyCharacters.OnEnterMap")]
    public void BackBringsTheLobbySceneBack(Type top, string enter)
    {
        Run(() => UISceneMgr.isEmpty, (enter + " --wait 60 --tap returnBtn").Split(' '));
        Assert.IsType(top, UIContextMgr.GetCurrentUIContext());
    }
}
