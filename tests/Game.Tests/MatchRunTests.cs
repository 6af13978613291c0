using System.Collections.Generic;
using FB;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The match scene run as the program runs it: the lobby's hand-off, the Game scene's objects, GameManager's load, the
// in-process host behind the loopback messenger, and its GameStates applied by the client's PacketHandler.
[Collection("Unity")]
public class MatchRunTests
{
    [Fact]
    public void LocalMatchAdvancesThroughItsPhases()
    {
        PlayerLoop.realTime = false;
        // A match an earlier test made by hand is gone by now in the program (its scene was left).
        foreach (GameManager old in Object.FindObjectsOfType<GameManager>())
        {
            Object.DestroyImmediate(old.gameObject);
        }
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        // No characters: their models are assets that are not in the sources.
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
        FBLobby2Game.Instance.replay = false;
        FBLobby2Game.Instance.characters.Clear();
        SceneManager.LoadScene("Game");
        PlayerLoop.Tick();

        var seen = new List<GameBehaviour.ID>();
        for (int frame = 0; frame < 2400 && !seen.Contains(GameBehaviour.ID.Jumpball); frame++)
        {
            PlayerLoop.Tick();
            GameManager game = GameObject.Find("Game").GetComponentInChildren<GameManager>();
            if ((seen.Count == 0 || seen[seen.Count - 1] != game.state.behaviour))
            {
                seen.Add(game.state.behaviour);
            }
        }
        Assert.Equal(new[] { GameBehaviour.ID.MatchWaiting, GameBehaviour.ID.Opening, GameBehaviour.ID.Jumpball }, seen);
        Assert.True(GameObject.Find("Game").GetComponentInChildren<GameManager>().isLoaded);
    }
}
