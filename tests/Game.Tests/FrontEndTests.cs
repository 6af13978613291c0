using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The lobby's own pieces as the screens call them: screen stack, ranking reply parsing, hand-over into a match.
[Collection("Unity")]
public class FrontEndTests
{
    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 500, "frame limit");
            PlayerLoop.Tick();
        }
    }

    // The lobby runs after the title has started the framework and its Lua state.
    public FrontEndTests()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
    }

    static GameObject Root(string name, string child)
    {
        GameObject root = GameObject.Find(name) ?? new GameObject(name);
        new GameObject(child).transform.SetParent(root.transform, false);
        return root;
    }

    // Full screens open on top of each other under their roots and Pop returns to the one below.
    [Fact]
    public void UIContextMgrPushesAndPopsScreens()
    {
        Root("Client", "WIN");
        Root("FBGame_Main", "BP");
        UIContextMgr.Push(new FBGame_MainContext());
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_MainContext);
        UIContextMgr.Push(new FBGameMailContext());
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGameMailContext);
        UIContextMgr.Pop();
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_MainContext);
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

    // An offline match is handed over: the lobby saves the match for the game scene and loads the jump scene.
    [Fact]
    public void LobbyGameDataSaveHandsTheMatchOver()
    {
        FBLobby2Game.Instance.characters.Clear();
        FBLobby2Game.Instance.characters.Add(new FBLobby2Game.CharacterInfo { characterid = 17, team = 0, type = FBLobby2Game.CharacterType.USER_ORIGINAL });
        FBLobby2Game.Instance.replay = true;
        Utile.LobbyGameDataSave(3);
        FBLobby2Game saved = (FBLobby2Game)FBLobby2Game.Load(typeof(FBLobby2Game), FBLobby2Game.path);
        Assert.Equal(3u, saved.stage);
        Assert.False(saved.replay);
        Assert.Equal(17u, saved.characters[0].characterid);
        RunUntil(() => GameObject.Find("FBInGameTempJump") != null);
    }
}
