using System.Collections;
using System.Collections.Generic;
using FB;
using FB.Network;
using UnityEngine;
using Xunit;

// A single-player match hosted in process: the client's requests go over the loopback messenger
// to the first commit's Host and BallServer, and the host's GameState comes back the same way.
[Collection("Unity")]
public class MatchTests
{
    [Fact]
    public void LocalHostCallsTheShotClockAndScoresAThree()
    {
        // The tables the ball reads (no skill cancels, a global row of defaults).
        GlobalTable.Load("header\n" + new string(',', 69));
        SkillCommonTable.Load("header\n");
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.state.behaviour = GameBehaviour.ID.Playing;
        new GameObject("CharacterManager").AddComponent<CharacterManager>();
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<CountingMachine>();
        ball.AddComponent<Ball>();
        MessengerManager.Instance.mode = MessengerManager.Mode.LOCAL;
        FB.Messenger.Subscribe(10000u);

        Host host = new Host(true);
        IEnumerator start = host.Start(FB.GameMode.SINGLE_1ON1);
        start.MoveNext();
        float t = host.state.time;
        host.state.behaviour = GameBehaviour.ID.Playing;
        host.state.attackTeam = 0;

        // Nobody shoots for 20 seconds: a violation.
        host.Update(t += 20.5f);
        Assert.Equal(GameBehaviour.ID.ShotclockViolation, host.state.behaviour);

        // Team 0 shoots; a block that comes while the shot can still be cancelled is held, and it takes the ball
        // once the cancel window has passed.
        FB.Messenger.Subscribe(11100u);
        host.state.behaviour = GameBehaviour.ID.Playing;
        host.state.attackRemainTime = 20f;
        FB.Messenger.Send(11000u, new OwnBallReq { charID = 1, time = t, charBehaviour = CharacterBehaviour.ID.Pickup });
        host.Update(t += 0.1f);
        FB.Messenger.Send(11000u, new ShootReq { charID = 1, time = t, goalIn = true, loseballTime = t + 1f, animation = "shot", cancelTime = t + 0.3f });
        FB.Messenger.Send(11000u, new PhysicsBallReq { charID = 2, time = t + 0.1f, charBehaviour = CharacterBehaviour.ID.ShotBlock, position = new Vector3(0f, 3f, 8f), velocity = Vector3.zero });
        host.Update(t += 0.1f);
        host.Update(t += 0.1f);
        host.Update(t += 0.2f);
        var blocked = new List<Packet>();
        FB.Messenger.ReadAll(blocked);
        BallState blockedBall = (BallState)blocked.FindLast(p => p.message is BallState).message;
        Assert.Equal(BallBehaviour.ID.PHYSICS, blockedBall.behaviour);
        Assert.Equal(2u, blockedBall.charID);

        // Back in play, team 0 picks the ball up and makes a three; it counts when the ball lands.
        host.state.behaviour = GameBehaviour.ID.Playing;
        host.state.attackRemainTime = 20f;
        FB.Messenger.Send(11000u, new OwnBallReq { charID = 1, time = t, charBehaviour = CharacterBehaviour.ID.Pickup });
        host.Update(t += 0.1f);
        FB.Messenger.Send(11000u, new ShootReq { charID = 1, time = t, goalIn = true, threePoint = true, loseballTime = t + 1f, animation = "shot" });
        host.Update(t += 0.5f);
        Assert.Equal(GameBehaviour.ID.Playing, host.state.behaviour);
        host.Update(t += 0.6f);
        Assert.Equal(GameBehaviour.ID.GoalIn, host.state.behaviour);
        Assert.Equal(new List<int> { 3, 0 }, host.state.scores);

        var pool = new List<Packet>();
        FB.Messenger.ReadAll(pool);
        GameState last = (GameState)pool.FindLast(p => p.message is GameState).message;
        Assert.Equal(3, last.scores[0]);
    }

    // A point of the ball's predicted path is past once its reach time has gone by, and not before.
    [Fact]
    public void TrajectoryPointIsPastOnceItsReachTimeHasGone()
    {
        Assert.True(new TrajectoryPoint(Vector3.zero, Vector3.zero, Time.time - 1f, false).IsPast);
        Assert.False(new TrajectoryPoint(Vector3.zero, Vector3.zero, Time.time + 1f, false).IsPast);
    }
}
