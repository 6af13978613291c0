using System;
using System.Collections.Generic;
using System.IO;
using LocalServers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The hero and growth screens as a user reaches them: log in on the title against the game server stand-ins, open the
// screen from the lobby, act in it (the start's input: --call, --tap, --type) and read the screen and the server.
[Collection("Unity")]
public class HeroesTests : IDisposable
{
    static GameServers s_Servers;

    public HeroesTests()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        if (s_Servers == null)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "CHANNEL_PORT=0", "SERVER1_PORTS=0,0,0", "SERVER2_PORTS=0,0,0", "SAUTH_PORT=0", "STARTER_HEROES=11,14,17", "STARTER_SKINS=102008",
                "SERVER1_ACCOUNTS=hero/pw/Hero/5;coach/pw/Coach/5;skill/pw/Skill/5;crest/pw/Crest/5" });
            s_Servers = new GameServers(new ServerSettings(file));
        }
    }

    // The login's func socket goes with the test.
    public void Dispose()
    {
        CHFuncSocket.instance.CloseAndDestory();
        PlayerPrefs.DeleteKey("ChannelServer");
    }

    static Account Account(string login)
    {
        return s_Servers.Server(1).state.accounts.Find(a => a.account == login);
    }

    // Runs frames doing the user's actions in order, until they are done and the screen shows what is awaited.
    static void Run(Func<bool> done, params string[] input)
    {
        List<Func<bool>> actions = Program.ReadInput(input);
        for (int frame = 0; actions.Count > 0 || !done(); frame++)
        {
            Assert.True(frame < 3000, "frame limit");
            PlayerLoop.Tick();
            Program.DoInput(actions);
            System.Threading.Thread.Sleep(5);
        }
    }

    static string Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        Text text = go != null ? go.GetComponentInChildren<Text>() : null;
        return text != null && text.gameObject.activeInHierarchy ? text.text : null;
    }

    // The title's account login; the lobby then has the heroes owned. Actions given after the login are done right
    // after its tap, with no wait for the lobby's replies.
    static void EnterLobby(string login, params string[] then)
    {
        FENoScenceWinMgr.LoadedList.Clear();
        UIContextMgr.Clear();
        PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + s_Servers.channelPort);
        PlayerPrefs.DeleteKey("UserInputAccount");
        PlayerPrefs.DeleteKey("UserPwd");
        UsersDataManager.instance.playerList.Clear();
        SceneManager.LoadScene("title");
        List<string> input = new List<string> { "--wait", "10", "--type", "logGameAccountInput=" + login, "--type", "logGamePwdInput=pw", "--tap", "loginBtn1" };
        input.AddRange(then);
        Run(() => then.Length > 0 || FBGame_Main.instance != null && UsersDataManager.instance.playerList.Count == 3, input.ToArray());
    }

    // My heroes lists the heroes owned (the All tab stops on the hidden CharacterData rows); a hero
    // is marked as often used; a skin bought is refused on another hero and worn by its own, an ornament tapped goes on the worn skin, the training
    // shows the hero's level and books and stops on the hidden TrainingBook rows.
    [Fact]
    public void MyHeroesWearsASkinPutsOnAnOrnamentAndOpensTraining()
    {
        EnterLobby("hero");
        Run(() => Shown("Skin1") == "102008", "--call", "FBGame_Main.EnterMyPlayer");
        Assert.Equal("Charles  Lv.1", Shown("Hero3"));
        Run(() => true, "--tap", "Skin1", "--wait", "20");
        Assert.False(Account("hero").worn.ContainsKey(11));
        Run(() => Shown("Marked") == "Charles: marked", "--tap", "Hero3", "--tap", "Mark");
        Assert.Contains(17, Account("hero").marked);
        Run(() => Shown("Selected") == "Charles  102008", "--tap", "Skin1");
        Assert.Equal(102008, Account("hero").worn[17]);
        Run(() => Shown("Ornament1") == "1: on", "--call", "FE_GameMyCharacters.OnEnterAccessory", "--wait", "10", "--tap", "Ornament1");
        Assert.Equal(102008, Account("hero").ornaments[1]);
        Run(() => Shown("Book2") != null, "--call", "FE_GameMyCharacters.OnEnterCharacterTrain");
        Assert.Equal("Lv.1  0/100", Shown("Level"));
        Assert.Empty(Config.TrainingBook.configs);
    }

    // The hero's story shows with its reviews; an empty review is refused, a written one is listed and praised once.
    [Fact]
    public void HeroInfoShowsTheStoryAndTakesAReview()
    {
        EnterLobby("hero");
        Run(() => Shown("backgroundLabel") != null, "--call", "FBGame_Main.EnterMyPlayer", "--tap", "Hero3", "--tap", "Info");
        Assert.Equal("A power forward who lives on the glass.", Shown("backgroundLabel"));
        Run(() => Shown("Review1") == "Hero: Strong (1)", "--tap", "Send", "--wait", "10", "--type", "ReviewInput=Strong", "--tap", "Send", "--wait", "10", "--tap", "Review1");
        Assert.Single(s_Servers.Server(1).state.reviews);
    }

    // The hero-manager scene lists the heroes owned with their level and worn skin.
    [Fact]
    public void HeroManagerSceneListsTheHeroesOwned()
    {
        EnterLobby("hero");
        Run(() => Shown("Hero3") == "Charles  Lv.1  " + GameServer.Worn(Account("hero"), 17), "--call", "FBGame_Main.EnterMyPlayer", "--wait", "10", "--call", "FE_GameMyCharacters.OnEnterMap");
    }

    // The skill manager, opened as soon as the lobby shows, lists the heroes owned; it learns skills for coins and
    // equips them until the hero's slots are full.
    [Fact]
    public void SkillManagerLearnsAndEquipsUntilTheSlotsAreFull()
    {
        EnterLobby("skill", "--call", "FBGame_Main.EnterSkillManager");
        Run(() => Shown("Equip3") != null, "--tap", "Hero3", "--wait", "10",
            "--tap", "Learn1", "--wait", "10", "--tap", "Learn1", "--wait", "10", "--tap", "Learn1");
        Run(() => true, "--tap", "Equip1", "--wait", "10", "--tap", "Equip2", "--wait", "10", "--tap", "Equip3", "--wait", "20");
        Assert.Equal(3500, Account("skill").coin);
        Assert.Equal(2, Account("skill").Skills(17).equipped.Count);
    }

    // The heroes reply (GetPlayers) puts a hero's fancy slots in its fancy skills, its skill slots in its normal ones.
    [Fact]
    public void HeroesReplyKeepsFancySkillsApart()
    {
        UsersDataManager.instance.GetCharacterInfo("[{\"detail\":{\"nowdt\":0,\"player_list\":[{\"id\":17,\"level\":1,\"exp\":0,\"end_time\":0,\"skin\":102008," +
            "\"skill_slots\":[{\"id\":108}],\"fancy_slots\":[{\"id\":501}]}],\"skin_list\":[],\"mark_list\":[]}}]");
        Assert.Equal(new uint[] { 108 }, UsersDataManager.instance.playerList[0].equipSkills);
        Assert.Equal(new uint[] { 501 }, UsersDataManager.instance.playerList[0].equipFancySkills);
    }

    // The lobby's train button opens the advanced-training track with its three sections, none finished.
    [Fact]
    public void TrainButtonShowsTheThreeTrainingSections()
    {
        EnterLobby("skill");
        Run(() => UnityEngine.Object.FindObjectsOfType<AdvanceTrainningSlot>().Length == 3 && Array.TrueForAll(UnityEngine.Object.FindObjectsOfType<AdvanceTrainningSlot>(), slot => slot.data != null), "--tap", "trainbtn");
        Assert.Equal(3, UsersDataManager.advancelist.Count);
        Assert.False(UsersDataManager.advancelist[0].IsFinished);
    }

    // Coaches are bought for coins until the coins run short (the server refuses, the coins stay), and one is put
    // on the page.
    [Fact]
    public void CoachesAreBoughtUntilTheCoinsRunShortAndOneGoesOnThePage()
    {
        EnterLobby("coach");
        Run(() => Shown("Coach3") != null, "--call", "FBGame_Main.OnEnterCoach", "--wait", "10", "--tap", "BuyCoach", "--wait", "10", "--tap", "BuyCoach");
        Run(() => true, "--wait", "10", "--tap", "BuyCoach", "--wait", "20");
        Assert.Equal(3, Account("coach").coaches.Count);
        Assert.Equal("1000", Shown("Coin"));
        Run(() => Shown("Coach2") == "Coach 2 (on the page)", "--tap", "Coach2");
        Assert.Equal(2, Account("coach").coachOn);
    }

    // A crest tapped goes in its page's slot; the page's new name is refused empty (the window's own tip), then kept.
    [Fact]
    public void CrestsGoInTheirSlotAndThePageIsRenamed()
    {
        EnterLobby("crest");
        Run(() => Shown("Crest1") == "Shooter Emblem (slot 1)", "--call", "FBGame_Main.OnEnterGameCrest", "--wait", "10", "--tap", "Crest1");
        Assert.Equal(1, Account("crest").runes[0].pos);
        Run(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.text == "请输入徽章页名字"), "--tap", "Rename", "--call", "ChangeNameWin.OnClickOK");
        Run(() => Shown("PageName") == "Shooters", "--wait", "10", "--tap", "Rename", "--type", "inputField=Shooters", "--call", "ChangeNameWin.OnClickOK");
        Assert.Equal("Shooters", Account("crest").runePageName);
    }
}
