using System.Collections.Generic;
using FB;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A9 and A2 as the program runs them: the debug lobby's picks (mode, slot models, match time) and its start button
// load the Game scene; GameManager's load, the characters made from CharacterTable rows, the in-process host behind
// the loopback messenger, and its GameStates applied by the client's PacketHandler.
[Collection("Unity")]
public class MatchRunTests
{
    [Fact]
    public void DebugLobbyStartsALocalMatchWithItsCharacters()
    {
        PlayerLoop.realTime = false;
        // A match an earlier test made by hand is gone by now in the program (its scene was left).
        foreach (GameManager old in Object.FindObjectsOfType<GameManager>())
        {
            Object.DestroyImmediate(old.gameObject);
        }
        FBLobby2Game.Instance.characters.Clear();
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
        Program.RegisterScenes();
        SceneManager.LoadScene("DummyLobby");
        PlayerLoop.Tick();
        PlayerLoop.Tick();
        foreach (string pick in new[] { "gameModeDropdown=SINGLE_3ON3", "gameModeDropdown=SINGLE_1ON1", "slotRoot/0/modelDropdown=1", "gameTimeInput=90" })
        {
            Assert.True(DummyLobbyScene.Pick(pick), pick);
        }
        GameObject.Find("Start").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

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
        // The user's Victor (slot 0, home) against the AI's Charles (slot 1, away), made from the shipped rows 1 and 0.
        List<Character> made = Singleton<CharacterManager>.Instance.GetAll();
        Assert.Equal(new[] { "Victor", "Charles" }, made.ConvertAll(c => c.table.name));
        Assert.Equal(new uint[] { 0, 1 }, FBLobby2Game.Instance.characters.ConvertAll(c => c.team));
        Assert.Equal(new[] { 0, 1 }, made.ConvertAll(c => c.team));
        Assert.Equal(made[0].charID, Character.userCharID);

        GameTime.matchDuration = 180f;
    }
}
