using System.Collections.Generic;
using FB;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

[Collection("Unity")]
public class ScratchMatch
{
    readonly ITestOutputHelper o;
    public ScratchMatch(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Run()
    {
        PlayerLoop.realTime = false;
        AppFacade.Instance.StartUp();
        Program.RegisterScenes();
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
        FBLobby2Game.Instance.replay = false;
        FBLobby2Game.Instance.characters.Clear();
        uint[] ids = { 17, 16, 15, 14, 11, 18 };
        for (int i = 0; i < 6; i++)
        {
            var info = new FBLobby2Game.CharacterInfo { uid = (uint)(1000 + i), characterid = ids[i], model = ids[i], level = 30, height = 200, nickName = "p" + i,
                type = i == 0 ? FBLobby2Game.CharacterType.USER_ORIGINAL : FBLobby2Game.CharacterType.AI_ORIGINAL, team = (uint)(i / 3), skin_index = 1 };
            FBLobby2Game.Instance.characters.Add(info);
        }
        var w = new System.IO.StringWriter();
        var old = System.Console.Out;
        System.Console.SetOut(w);
        try
        {
            SceneManager.LoadScene("Game");
            var seen = new List<GameBehaviour.ID>();
            for (int frame = 0; frame < 3000; frame++)
            {
                PlayerLoop.Tick();
                GameManager game = GameObject.Find("Game").GetComponentInChildren<GameManager>();
                if (game.state != null && (seen.Count == 0 || seen[seen.Count - 1] != game.state.behaviour)) seen.Add(game.state.behaviour);
            }
            System.Console.SetOut(old);
            o.WriteLine(string.Join(",", seen));
            foreach (var c in Object.FindObjectsOfType<Character>()) o.WriteLine(c.name + " " + c.modelIndex + " " + (c.table?.name));
        }
        finally { System.Console.SetOut(old); System.IO.File.WriteAllText("/tmp/scratch.log", w.ToString()); }
    }
}
