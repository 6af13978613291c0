/*
 * Runs the match server as a child process on a free loopback port and fills in the lobby hand-off
 * and player prefs that the Game scene reads. It then loads that scene and ticks the player loop
 * until the server's log shows the first player logged in. A second player logs in over a
 * hand-driven TCP socket, and the test ticks until the GameManager reaches Opening, checking
 * character order and the user's character ID. Server stdout and stderr go into one shared string
 * under a lock, and the finally block kills the process and resets the messenger mode for later
 * tests in the Unity collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using FB;
using FB.Network;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// An online match against the match server process (start --match-server PORT): this client's Game scene logs
// in over TCP with the lobby's room data, a second player logs in by hand, and the referee the server hosts sends
// the client its characters and GameStates.
[Collection("Unity")]
public class MatchServerTests
{
    [Fact]
    public void OnlineMatchLogsInAndPlaysTheServersGameStates()
    {
        int port;
        // Binding port 0 lets the OS choose an unused port; the listener is stopped at once so the
        // server process can bind that port itself.
        TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // The working directory is the test output folder, so the relative Start.dll resolves
        // there; both streams are redirected so their lines can be matched below.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Start.dll --match-server " + port + " --frames 4000")
        {
            WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        using (Process server = Process.Start(start))
        {
            string log = "";
            // The handlers run on reader threads, and appending to a string is not atomic, so both
            // handlers take the same lock.
            server.OutputDataReceived += (s, e) => { lock (server) log += e.Data + "\n"; };
            server.ErrorDataReceived += (s, e) => { lock (server) log += e.Data + "\n"; };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            try
            {
                // Waits up to 100 × 100 ms = 10 s for the server's listening line; it does not
                // fail here, and a server that never starts shows up in the assert below.
                for (int i = 0; i < 100 && !log.Contains("TCP on"); i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                // The lobby's room (as CreateGameRoomSuccess and Utile.LobbyGameDataSave leave it).
                PlayerLoop.realTime = false;
                // Removes any GameManager left by an earlier test, so the Opening check below can
                // only pass through the one the Game scene creates.
                foreach (GameManager old in UnityEngine.Object.FindObjectsOfType<GameManager>())
                {
                    UnityEngine.Object.DestroyImmediate(old.gameObject);
                }
                FBLobby2Game.Instance.characters.Clear();
                // uid 7 is the local user on team 0 and matches the playUserData uid set below;
                // uid 8 is the remote player that the hand-made socket logs in as.
                FBLobby2Game.Instance.characters.Add(new FBLobby2Game.CharacterInfo { uid = 7, model = 0, team = 0, nickName = "Alice", type = FBLobby2Game.CharacterType.USER_ORIGINAL });
                FBLobby2Game.Instance.characters.Add(new FBLobby2Game.CharacterInfo { uid = 8, model = 1, team = 1, nickName = "Bobby", type = FBLobby2Game.CharacterType.USER_REMOTE });
                FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.MULTI_1ON1;
                FBLobby2Game.Instance.networkKey = "room1";
                PublicGameData.InGameProtocol = "TCP";
                PlayerPrefs.SetString("NewGameServerIP", "127.0.0.1");
                PlayerPrefs.SetInt("NewGameServerPort", port);
                PlayerPrefs.SetString("UserAccount", "alice");
                UsersDataManager.instance.playUserData.uid = 7;
                UsersDataManager.instance.playUserData.userName = "Alice";
                Program.RegisterScenes();
                SceneManager.LoadScene("Game");
                // Up to 1000 ticks with 5 ms sleeps; each tick lets the scene's messenger make
                // progress on its login.
                for (int frame = 0; frame < 1000 && !log.Contains("player Alice"); frame++)
                {
                    PlayerLoop.Tick();
                    System.Threading.Thread.Sleep(5);
                }
                // On failure the message adds the messenger's status log and the reader's login
                // flag to the server log.
                Assert.True(log.Contains("player Alice"), log + ((TcpMessenger)MessengerManager.Instance.current).statusLog + PacketReader.loginSuccess);

                // The second player of the 1-on-1, logged in by hand, loaded and ready.
                using (TcpClient bob = new TcpClient("127.0.0.1", port))
                {
                    PacketWriter writer = new PacketWriter(bob.GetStream());
                    // The raw login line goes out before any Packet frame, with a two-byte
                    // big-endian length header {0, line.Length}, so it must stay under 256 bytes.
                    byte[] line = Packet.StringToByte("login 8 room room1");
                    writer.RawWrite(new byte[] { 0, (byte)line.Length });
                    writer.RawWrite(line);
                    // Login, loading complete at 100 and ready are sent in that order, as a client
                    // would send them.
                    writer.Write(PacketID.LOGINREQ, 0, new LoginReq { uid = 8, id = "bob", nickName = "Bobby", networkKey = "room1", gameMode = FB.GameMode.MULTI_1ON1 });
                    writer.Write(PacketID.LOADINGCOMPLETE, 0, new LoadingComplete { progress = 100 });
                    writer.Write(PacketID.C2SREADY2PLAY, 0, new C2SReady2Play { data = 0 });

                    GameManager game = null;
                    // Up to 3000 ticks with 2 ms sleeps, re-reading the singleton each time
                    // because the scene creates it during the loop.
                    for (int frame = 0; frame < 3000 && (game == null || game.state.behaviour != GameBehaviour.ID.Opening); frame++)
                    {
                        PlayerLoop.Tick();
                        System.Threading.Thread.Sleep(2);
                        game = Singleton<GameManager>.Instance;
                    }
                    Assert.True(game != null && game.state.behaviour == GameBehaviour.ID.Opening, log);
                    Assert.Equal(new[] { "Alice", "Bobby" }, Singleton<CharacterManager>.Instance.GetAll().ConvertAll(c => c.nickName));
                    // The server gives the local user Alice character ID 1.
                    Assert.Equal(1u, Character.userCharID);
                }
            }
            finally
            {
                // Resetting the messenger mode keeps later tests from picking up the TCP messenger
                // this scene set up.
                server.Kill();
                MessengerManager.Instance.mode = MessengerManager.Mode.NONE;
            }
        }
    }
}
