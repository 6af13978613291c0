using System.Collections.Generic;
using System.IO;
using FB;
using LocalServers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The debug lobby as the program runs it: its picks (mode, slot models, match time) and its start button
// load the Game scene; GameManager's load, the characters made from CharacterTable rows, the in-process host behind
// the loopback messenger, and its GameStates applied by the client's PacketHandler.
[Collection("Unity")]
public class MatchRunTests
{
    // The user's picks in the debug lobby: a 1-on-1 of the models 2 (user) and 0 (AI), the match time; then its start.
    static void StartFromDebugLobby(int seconds)
    {
        PlayerLoop.realTime = false;
        LeaveOldMatches();
        FBLobby2Game.Instance.characters.Clear();
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
        Program.RegisterScenes();
        SceneManager.LoadScene("DummyLobby");
        PlayerLoop.Tick();
        PlayerLoop.Tick();
        foreach (string pick in new[] { "gameModeDropdown=SINGLE_3ON3", "gameModeDropdown=SINGLE_1ON1", "slotRoot/0/modelDropdown=2", "gameTimeInput=" + seconds })
        {
            Assert.True(DummyLobbyScene.Pick(pick), pick);
        }
        GameObject.Find("Start").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

    }

    // A match an earlier test made by hand is gone by now in the program (its scene was left).
    static void LeaveOldMatches()
    {
        foreach (GameManager old in Object.FindObjectsOfType<GameManager>())
        {
            Object.DestroyImmediate(old.gameObject);
        }
    }

    static GameManager Game { get { return Singleton<GameManager>.Instance; } }

    // Runs frames until the host's state is the phase (at most the frames given).
    static void RunUntil(GameBehaviour.ID phase, int frames)
    {
        for (int frame = 0; frame < frames && (Game == null || Game.state.behaviour != phase); frame++)
        {
            PlayerLoop.Tick();
        }
        Assert.True(phase == Game.state.behaviour, phase + " awaited; " + Game.state.behaviour + ", " + Game.state.matchRemainTime + " s left, shot clock " + Game.state.attackRemainTime);
    }

    // The ball's recorded jump-ball flight: the ball animations are assets that are not in the sources.
    static void SupplyJumpballAnimation()
    {
        BallAnimation jumpball = (BallAnimation)ScriptableObject.CreateInstance(typeof(BallAnimation));
        jumpball.name = "jumpball";
        jumpball.type = BallBehaviour.Type.JUMPBALL;
        jumpball.posCurve.AddKey(0f, new Vector3(0f, 2f, 8f));
        jumpball.posCurve.AddKey(0.6f, new Vector3(0f, 4.5f, 8f));
        jumpball.posCurve.AddKey(1.2f, new Vector3(0f, 1f, 8f));
        Game.animationContainer.ballAnims["jumpball"] = jumpball;
    }

    // Nobody takes the ball for 20 seconds: the referee calls the shot clock and the ball goes over to the other
    // team; a three by the user's Victor counts when it lands; the clock runs out, the match ends with the host's
    // score, MatchEndResult hands the result to the lobby and the client goes back to the lobby under the result screen.
    [Fact]
    public void LocalMatchRunsToItsEndOnTheReferee()
    {
        // Bob logs in first (the game server stand-in pays the match's end), on a lobby not opened before.
        LeaveOldMatches();
        FENoScenceWinMgr.LoadedList.Clear();
        FEPOPWINMgr.winLoadedList.Clear();
        UIContextMgr.Clear();
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        using GameServers servers = new GameServers(new ServerSettings("servers.txt").AnyPorts());
        PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + servers.channelPort);
        PublicGameData.selectServerID = 0;
        LobbyScreensTests.Run(() => FEGameMainUIStart.Instance != null);
        StartFromDebugLobby(100);
        RunUntil(GameBehaviour.ID.Opening, 600);
        SupplyJumpballAnimation();
        RunUntil(GameBehaviour.ID.Playing, 3000);
        Assert.Equal(-1, Game.state.attackTeam);
        RunUntil(GameBehaviour.ID.ShotclockViolation, 1300);
        RunUntil(GameBehaviour.ID.AttackReady, 400);
        Assert.Equal(0, Game.state.attackTeam);
        RunUntil(GameBehaviour.ID.Playing, 400);
        RunUntil(GameBehaviour.ID.ShotclockViolation, 1300);
        RunUntil(GameBehaviour.ID.AttackReady, 400);
        Assert.Equal(1, Game.state.attackTeam);
        RunUntil(GameBehaviour.ID.Playing, 400);

        // The user's Victor steals the ball: his team must clear it; outside the line his client tells the host.
        Singleton<Ball>.Instance.SendOwnBallRequest(Character.userCharID, GameTime.local, CharacterBehaviour.ID.Pickup);
        RunUntil(GameBehaviour.ID.BallClear, 60);
        Assert.Equal(0, Game.state.attackTeam);
        Character.user.transform.position = new Vector3(0f, 0f, 3f);
        RunUntil(GameBehaviour.ID.Playing, 60);
        // He makes a three, as his Ball sends it.
        float t = GameTime.local;
        Singleton<Ball>.Instance.SendShootRequest(CharacterBehaviour.ID.JumpShotQuick, BallBehaviour.Type.SHOOT, Character.userCharID, t, "jumpball", true, t + 1f, false, true, Character.user.transform.position);
        RunUntil(GameBehaviour.ID.GoalIn, 120);
        Assert.Equal(new List<int> { 3, 0 }, Game.state.scores);

        RunUntil(GameBehaviour.ID.MatchResult, 6000);
        Assert.Equal(new List<int> { 3, 0 }, Game.state.scores);
        Assert.True(GameObject.Find("Game").GetComponentInChildren<MatchEndResult>().IsUserWin());
        for (int frame = 0; frame < 4000 && GameObject.Find("Game") != null; frame++)
        {
            PlayerLoop.Tick();
        }
        Assert.Null(GameObject.Find("Game"));
        Assert.NotNull(Object.FindObjectOfType<FEGameMainUIStart>());
        GameTime.matchDuration = 180f;

        // The lobby comes up under the result: the score from the match, the win's coin and exp from the server's
        // BattleEnd reply (the hero page that shows them stops at the hidden exp table).
        FEGameResultDataLoader loader = null;
        for (int frame = 0; frame < 600 && (loader == null || loader.addCoin == 0); frame++)
        {
            PlayerLoop.Tick();
            System.Threading.Thread.Sleep(5);
            loader = FE_GameResult.instance == null ? null : FE_GameResult.instance.ResultDataLoader;
        }
        GameResultBaseInfo info = FE_GameResult.instance.normalResult.ResultBaseInfo;
        Assert.Equal(new[] { "0", "3", "0", "0" }, new[] { info.HomeScore1.text, info.HomeScore2.text, info.AwayScore1.text, info.AwayScore2.text });
        Assert.Equal(200, loader.addCoin);
        Assert.Equal(60, loader.userAddExp);
        Assert.Equal(REWARDTYPE.COIN, loader.resultRewardList[0].RewardType);
        // In the strongest mode the result sends both sides with their names.
        PublicGameData.IsStrongestMode = true;
        FE_GameResult.instance.GetStrongestGameEnd();
        PublicGameData.IsStrongestMode = false;

        // The result's save button lists the replay; back in the lobby (its first-win box now ready to take, the
        // win counted), the replay library's detail rebuilds the result from the saved entry.
        List<System.Func<bool>> taps = Program.ReadInput(new[] { "--call", "FE_GameResult.OnSaveReplay", "--call", "FE_GameResult.OnExitGame",
            "--call", "FBGame_Main.EnterGameReplay", "--wait", "10", "--call", "FE_GameReplaySlot.OnClickDetailBtn", "--wait", "10" });
        for (int frame = 0; frame < 600 && taps.Count > 0; frame++)
        {
            PlayerLoop.Tick();
            Program.DoInput(taps);
        }
        Assert.Empty(taps);
        for (int frame = 0; frame < 600 && FBGame_Main.instance.firstStatusLabel.text != "ReceiveReward"; frame++)
        {
            PlayerLoop.Tick();
            System.Threading.Thread.Sleep(5);
        }
        Assert.Equal("ReceiveReward", FBGame_Main.instance.firstStatusLabel.text);
        Assert.NotSame(loader, FE_GameResult.instance.ResultDataLoader);
        Assert.Equal("3", FE_GameResult.instance.normalResult.ResultBaseInfo.HomeScore2.text);
        Assert.True(FE_GameResult.instance.normalResult.ResultBaseInfo.obj_backBtn.activeSelf);
        PlayerPrefs.DeleteKey("ReplaysList");
        // Back in the library, emptied: it lists no row, so no detail is there to tap.
        taps = Program.ReadInput(new[] { "--call", "TopMain.OnClickPOP", "--wait", "10" });
        for (int frame = 0; frame < 100 && taps.Count > 0; frame++)
        {
            PlayerLoop.Tick();
            Program.DoInput(taps);
        }
        Assert.True(FE_GameReplay.instance.isActiveAndEnabled);
        Assert.False(Program.ReadInput(new[] { "--call", "FE_GameReplaySlot.OnClickDetailBtn" })[0]());
        PlayerPrefs.DeleteKey("ChannelServer");

        // The saved match is the debug lobby's too.
        string saved = FBLobby2Game.Instance.replayFileName;
        Assert.True(File.Exists(saved), saved);
        SceneManager.LoadScene("DummyLobby");
        PlayerLoop.Tick();
        PlayerLoop.Tick();
        Assert.Contains(Path.GetFileNameWithoutExtension(saved), System.Array.ConvertAll(Object.FindObjectsOfType<UIReplayFile>(), r => r.text));
        File.Delete(saved);
        // The lobby's screens are left as a jump scene leaves them, for the tests that open the lobby afresh.
        FENoScenceWinMgr.LoadedList.Clear();
        FEPOPWINMgr.winLoadedList.Clear();
        UIContextMgr.Clear();
    }

    // A clip of the user's body shape with its ball_in (and ball_out) times: the character animations are assets too.
    static void SupplyCharacterAnimation(string name, float ballIn)
    {
        CharacterAnimation clip = (CharacterAnimation)ScriptableObject.CreateInstance(typeof(CharacterAnimation));
        clip.name = name;
        clip.rootPosition.AddKey(0f, Vector3.zero);
        clip.rootPosition.AddKey(1f, new Vector3(0.5f, 1f, 1.5f));
        clip.ballPosition.AddKey(0f, new Vector3(0.3f, 2f, 0.3f));
        clip.AddEvent("ball_in", ballIn);
        clip.AddEvent("ball_out", ballIn + 0.3f);
        Game.animationContainer.charAnims[Character.user.table.bodyShape][name] = clip;
    }

    // In the jump ball's flight the user's Victor takes the rebound with the second of his two clips (a fever style's),
    // then tips it in: each state sent holds the clip that the ball's timing was taken from, and the dunk's scale is
    // the one for the yaw it is sent with.
    [Fact]
    public void SinglePlayReboundAndTabDunkSendTheirOwnClip()
    {
        StartFromDebugLobby(90);
        RunUntil(GameBehaviour.ID.Opening, 600);
        SupplyJumpballAnimation();
        RunUntil(GameBehaviour.ID.Playing, 3000);
        // The character's model field holds the stand-in's placeholder, so the model is never applied to it: its
        // animator is started here as applying the model would.
        Character user = Character.user;
        user.animator.Initialize(user.model);
        SupplyCharacterAnimation("rebound", 0.3f);
        SupplyCharacterAnimation("rebound_fever", 0.4f);
        SupplyCharacterAnimation("dunk_tabdunk", 0.3f);
        user.transform.position = new Vector3(0.3f, 0f, 8f);
        // The shipped stat rows give a reach of a few centimetres; the ball is 4 m up.
        float reach = StatSetTable.rebound.char_height_add;
        StatSetTable.rebound.char_height_add = 5f;

        Rebound rebound = (Rebound)user.GetFBBehaviour(CharacterBehaviour.ID.Rebound);
        rebound.SetAnimationInventory(true);
        rebound.animationInventory.AddItemToInventory("normal", "rebound_fever", 7);
        rebound.ProcessSingleBehaviour();
        StatSetTable.rebound.char_height_add = reach;
        Assert.True(user.state.success);
        Assert.Equal("rebound_fever", user.state.charanim);
        Assert.Equal(7u, user.state.feverStyle);

        TabDunk tabDunk = (TabDunk)user.GetFBBehaviour(CharacterBehaviour.ID.TabDunk);
        tabDunk.SetAnimationInventory(true);
        Game.animationContainer.DisableBallAnimFind("jumpball");
        user.state.yaw = 0f; // facing away from where the ball will meet his hand
        tabDunk.ProcessSingleBehaviour();
        Assert.NotEqual(0f, user.state.yaw);
        Assert.Equal((Vector3)tabDunk.GetRootAnimScale(), (Vector3)user.state.rootAnimScale);

        GameTime.matchDuration = 180f;
    }

    [Fact]
    public void DebugLobbyStartsALocalMatchWithItsCharacters()
    {
        StartFromDebugLobby(90);

        var seen = new List<GameBehaviour.ID>();
        for (int frame = 0; frame < 2400 && !seen.Contains(GameBehaviour.ID.Jumpball); frame++)
        {
            PlayerLoop.Tick();
            GameManager game = Singleton<GameManager>.Instance;
            if (seen.Count == 0 || seen[seen.Count - 1] != game.state.behaviour)
            {
                seen.Add(game.state.behaviour);
            }
        }
        Assert.Equal(new[] { GameBehaviour.ID.MatchWaiting, GameBehaviour.ID.Opening, GameBehaviour.ID.Jumpball }, seen);
        Assert.True(Singleton<GameManager>.Instance.isLoaded);
        Assert.Equal(90f, Singleton<GameManager>.Instance.state.matchRemainTime);
        // The user's Victor (slot 0, home) against the AI's Anthony (slot 1, away), made from the shipped rows 2 and 0.
        List<Character> made = Singleton<CharacterManager>.Instance.GetAll();
        Assert.Equal(new[] { "Victor", "Anthony" }, made.ConvertAll(c => c.table.name));
        Assert.Equal(new uint[] { 0, 1 }, FBLobby2Game.Instance.characters.ConvertAll(c => c.team));
        Assert.Equal(new[] { 0, 1 }, made.ConvertAll(c => c.team));
        Assert.Equal(made[0].charID, Character.userCharID);

        // With the stick left alone the user's input points nowhere, so not backward from the rim.
        Character.user.input.move = Vector3.zero;
        Assert.False(Character.user.input.isMoveInputBackwardToRim);
        // The user's steal, given its move and its row, finds no layup flight (the ball animations are not here):
        // it does not start.
        SupplyCharacterAnimation("spin_layup", 0.3f);
        string skillProb = File.ReadAllText(SkillProbTable.PATH);
        SkillProbTable.Load(skillProb + "504,DefenseSteal,0,0,0,False,,0\n");
        try
        {
            CharacterBehaviour steal = Character.user.skill.GetFBBehaviour(CharacterBehaviour.ID.DefenseSteal);
            steal.Initialize();
            steal.ProcessBehaviour();
            Assert.Equal(CharacterBehaviour.ID.CharacterMove, Character.user.state.behaviour);
        }
        finally
        {
            SkillProbTable.Load(skillProb);
        }

        GameTime.matchDuration = 180f;
    }

    // The match's cinematic stage packed again, its saved figure list already filled: each figure is listed once, so
    // reversing the teams flips it once.
    [Fact]
    public void CinematicSceneListsEachFigureOnceWhenPackedAgain()
    {
        CinematicScene scene = new GameObject("CinematicScene").AddComponent<CinematicScene>();
        GameObject figure = new GameObject("Figure");
        figure.transform.SetParent(scene.transform);
        figure.AddComponent<CinematicCharacter>().cinematicType = CinematicScene.Type.Opening1on1;
        scene.PackCinematics("Stage003");
        scene.PackCinematics("Stage003");
        scene.ReverseTeam(CinematicScene.Type.Opening1on1);
        Assert.Equal(CinematicCharacter.Team.Away, figure.GetComponent<CinematicCharacter>().team);
        Object.DestroyImmediate(scene.gameObject);
    }
}
