using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The title's jobs that need no game server, through the title scene as the start builds it; no channel server answers.
[Collection("Unity")]
public class TitleTests : IDisposable
{
    public TitleTests()
    {
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port);
        probe.Stop();
    }

    public void Dispose()
    {
        PlayerPrefs.DeleteKey("ChannelServer");
        UIContextMgr.Clear();
        Program.RegisterScenes();
    }

    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 2000, "frame limit");
            PlayerLoop.Tick();
            System.Threading.Thread.Sleep(5);
        }
    }

    // The server-list request fails; the title shows its server-list error and still goes on to the title panel.
    [Fact]
    public void FailedServerListShowsTheTitleErrorAndOpensTheTitlePanel()
    {
        SceneManager.LoadScene("title");
        RunUntil(() => GameObject.Find("Client/WIN/PopWin/Message") != null);
        Assert.Equal(I2.Loc.LocalizationManager.GetTranslation("start_json_data_error"), GameObject.Find("Client/WIN/PopWin/Message").GetComponent<Text>().text);
        RunUntil(() => UIContextMgr.GetCurrentUIContext() is FBGame_TitleContext);
    }

    // The title's AI button saves a 1-on-1 match (character 17 against the AI's 14) and asks for the game scene.
    [Fact]
    public void AIButtonHandsAOneOnOneMatchToTheGameScene()
    {
        bool asked = false;
        SceneManager.RegisterBuilder("Game", () => asked = true);
        // The two rows of the hidden CharacterData table, which does not ship.
        CharacterDataManager.characterList.Add(new CharacterData { characterID = 17, height = 201, position = "PF" });
        CharacterDataManager.characterList.Add(new CharacterData { characterID = 14, height = 190, position = "SG" });
        SceneManager.LoadScene("title");
        RunUntil(() => GameObject.Find("AITraining") != null);
        ExecuteEvents.Execute(GameObject.Find("AITraining"), null, ExecuteEvents.pointerClickHandler);
        RunUntil(() => asked);
        CharacterDataManager.characterList.RemoveAll(c => c.characterID == 17 || c.characterID == 14);
        FBLobby2Game saved = (FBLobby2Game)FBLobby2Game.Load(typeof(FBLobby2Game), FBLobby2Game.path);
        Assert.Equal(FBLobby2Game.GameMode.SINGLE_1ON1, saved.gameMode);
        Assert.Equal(new uint[] { 17, 14 }, saved.characters.Select(c => c.characterid));
        Assert.Equal(FBLobby2Game.CharacterType.AI_ORIGINAL, saved.characters[1].type);
        Assert.Equal(30u, saved.characters[1].level);
    }
}
