using System.Collections.Generic;
using System.IO;
using FB;
using UnityEngine;
using Xunit;

// A local match records its states into ReplayManager, the match end saves them under
// persistentDataPath/Replays, and replaying that name loads the same states back.
[Collection("Unity")]
public class ReplayTests
{
    [Fact]
    public void RecordedMatchIsSavedAtMatchEndAndLoadsBack()
    {
        ReplayManager replay = new GameObject("ReplayManager").AddComponent<ReplayManager>();
        CharacterManager characters = new GameObject("CharacterManager").AddComponent<CharacterManager>();
        FBLobby2Game.Instance.replay = false;
        replay.SetReplayConfigurationBy(ReplayManager.Mode.Recording);
        for (int i = 0; i < 6; i++)
        {
            replay.OnGameStateChanged(new GameState { time = i, behaviour = GameBehaviour.ID.Playing });
            replay.OnBallStateChanged(new BallState { time = i + 0.5f });
        }
        // A block at 4 s: its highlight runs from 2 s before to 1 s after.
        replay.highlightConfig.startOffset_blocknRebound = 2;
        replay.highlightConfig.endOffset_blocknRebound = 1;
        replay.AddHighlightMomentData(ReplayManager.HighlightSectionType.Block, new CharacterState { time = 4 }, new BallState { time = 4 }, 0);
        MatchEndResult end = new GameObject("Result").AddComponent<MatchEndResult>();
        end.ExitToLobbyCoroutine().MoveNext();

        string path = FBLobby2Game.Instance.replayFileName;
        Assert.True(File.Exists(path));
        Assert.Equal(Application.persistentDataPath + "/Replays", Path.GetDirectoryName(path));

        replay.file = new ReplayFile();
        Assert.True(replay.LoadReplay(Path.GetFileNameWithoutExtension(path)));
        Assert.Equal(new float[] { 0, 1, 2, 3, 4, 5 }, replay.file.gameStates.ConvertAll(s => s.time));
        Assert.Equal(GameBehaviour.ID.Playing, replay.file.gameStates[2].behaviour);
        Assert.Equal(new float[] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f }, replay.file.ballStates.ConvertAll(s => s.time));

        // The highlight reel plays only the section's states, from its start.
        replay.SetReplayConfigurationBy(ReplayManager.Mode.HighlightReplaying);
        Assert.Equal(2f, GameTime.local);
        Assert.Equal(new float[] { 2, 3, 4, 5 }, replay.file.GetGameStates().ConvertAll(s => s.time));
        Assert.Equal(new float[] { 2.5f, 3.5f, 4.5f }, replay.file.GetBallStates().ConvertAll(s => s.time));
        ReplayManager.mode = ReplayManager.Mode.None;
        File.Delete(path);
        Object.Destroy(replay.gameObject);
        Object.Destroy(end.gameObject);
        Object.Destroy(characters.gameObject);
    }

    // The skill training's demo: the inputs recorded while the user plays come back, in order, to the feeds that
    // TrainingManager.PlayRecord subscribes before it sets the recorder to Play.
    [Fact]
    public void RecorderPlaysRecordedInputsBack()
    {
        Recorder recorder = new GameObject("Recorder").AddComponent<Recorder>();
        recorder.mode = Recorder.Mode.Record;
        for (int i = 0; i < 3; i++)
        {
            PlayerLoop.Tick();
            recorder.Record("Move", new Vec3(i, 0, 1), true);
        }
        recorder.Record("Cross", true);
        recorder.mode = Recorder.Mode.Stop;

        List<float> moves = new List<float>();
        bool cross = false;
        recorder.Subscribe_v("Move", v => moves.Add(v.x));
        recorder.Subscribe_b("Cross", b => cross = b);
        recorder.mode = Recorder.Mode.Play;
        PlayerLoop.Tick();
        Assert.Equal(new float[] { 0 }, moves);
        for (int i = 0; i < 3; i++)
        {
            PlayerLoop.Tick();
        }
        Assert.Equal(new float[] { 0, 1, 2 }, moves);
        Assert.True(cross);
        Object.Destroy(recorder.gameObject);
    }
}
