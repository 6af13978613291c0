using System.IO;
using FB;
using UnityEngine;
using Xunit;

// E1: a local match records its states into ReplayManager, the match end saves them under
// persistentDataPath/Replays, and replaying that name loads the same states back.
[Collection("Unity")]
public class ReplayTests
{
    [Fact]
    public void RecordedMatchIsSavedAtMatchEndAndLoadsBack()
    {
        ReplayManager replay = new GameObject("ReplayManager").AddComponent<ReplayManager>();
        FBLobby2Game.Instance.replay = false;
        replay.SetReplayConfigurationBy(ReplayManager.Mode.Recording);
        for (int i = 0; i < 3; i++)
        {
            replay.OnGameStateChanged(new GameState { time = i, behaviour = GameBehaviour.ID.Playing });
            replay.OnBallStateChanged(new BallState { time = i + 0.5f });
        }
        new GameObject("Result").AddComponent<MatchEndResult>().ExitToLobbyCoroutine().MoveNext();

        string path = FBLobby2Game.Instance.replayFileName;
        Assert.True(File.Exists(path));
        Assert.Equal(Application.persistentDataPath + "/Replays", Path.GetDirectoryName(path));

        replay.file = new ReplayFile();
        Assert.True(replay.LoadReplay(Path.GetFileNameWithoutExtension(path)));
        replay.SetReplayConfigurationBy(ReplayManager.Mode.Replaying);
        Assert.Equal(new float[] { 0, 1, 2 }, replay.file.gameStates.ConvertAll(s => s.time));
        Assert.Equal(GameBehaviour.ID.Playing, replay.file.gameStates[2].behaviour);
        Assert.Equal(new float[] { 0.5f, 1.5f, 2.5f }, replay.file.ballStates.ConvertAll(s => s.time));
        ReplayManager.mode = ReplayManager.Mode.None;
        File.Delete(path);
    }
}
