/*
 * Keeps one TCP connection to a game server, runs a login handshake over it, then offers typed
 * send, receive and subscribe calls through a PacketReader and PacketWriter built on the socket
 * stream. Enabling the component starts the Connect coroutine. On each physics step, FixedUpdate
 * checks the socket; when the socket is gone or forceDisconnect is set, it calls OnDisconnect
 * after a delay that grows with m_nConnectCount. OnDisconnect either records an error through
 * ProcessConectionError, which sets reconnect so a later FixedUpdate restarts Connect, or, once
 * retrying has lasted longer than RECONNECT_TRY_TIME, hands off to a popup or scene load. The
 * ready flag is set only after an accepted LoginRes, and IsConnected requires it, so sends and
 * subscribes are dropped until login completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

using UnityEngine;
using UnityEngine.SceneManagement;


using FB;
using FB.Network;

using ProtoBuf;

using Newtonsoft.Json;

namespace FB
{
    public class TcpMessenger : MonoBehaviour, IMessenger
    {
        public int m_nDisConnectCount;
        /// <summary>
        /// Counts Connect attempts since the last successful login. FixedUpdate multiplies it by
        /// DISCONNECT_DELAY_TIME: with the defaults, counts 1, 2 and 3 give waits of 0.3, 0.6 and
        /// 0.9 seconds, and from 4 on the wait is capped at MAX_RECON_DELAY_TIME, 1 second.
        /// </summary>
        public int m_nConnectCount;

        /// <summary>
        /// True while a Connect coroutine is running. It stops a second Connect from starting and
        /// keeps FixedUpdate from calling OnDisconnect during a handshake.
        /// </summary>
        public bool m_bOnConnection;
        public float m_fLastConnectionTime;
        public float m_fLastDiksConnectionTime;
        /// <summary>
        /// Real time of the first disconnect in the current streak; zero means no streak. It is
        /// reset to zero after a successful login.
        /// </summary>
        public float m_fFirstReconTime;

        public int DENY_COUNT = 40;
        public float DISCONNECT_DELAY_TIME = 0.3f;
        public float MAX_RECON_DELAY_TIME = 1f;
        /// <summary>
        /// Seconds after the first disconnect during which OnDisconnect keeps requesting
        /// reconnects; after that it stops retrying and shows UI instead.
        /// </summary>
        public float RECONNECT_TRY_TIME = 200f;

        /// <summary>
        /// Set when FixedUpdate calls OnDisconnect and cleared when the reconnect is started or
        /// login succeeds. This keeps OnDisconnect from running again while a reconnect is pending.
        /// </summary>
        public bool m_bOnDisConnect;

        public enum Error
        {
            NONE,
            TIMEOUT,
            LOGIN_FAIL,
            DISCONNECTED,
        }
        public Error lastError;
        public string statusLog = string.Empty;

        public int sendCount;

        bool ready;
        PacketReader reader;
        PacketWriter writer;
        /// <summary>
        /// Started in OnEnable and shared with the PacketReader; Ping also measures latency with
        /// it.
        /// </summary>
        ThreadSafeStopwatch watch = new ThreadSafeStopwatch();
        uint pingIndex;

        public float beginConnectElapsed;
        /// <summary>
        /// Seconds Connect waits for BeginConnect. Elapsed time is summed from Time.deltaTime, so
        /// it follows scaled frame time.
        /// </summary>
        public float beginConnectTimeout = 5.0f;
        public TcpClient tcp;
        string ip;
        int port;

        /// <summary>
        /// Set by ProcessConectionError and consumed by FixedUpdate, which clears it when it starts
        /// Connect.
        /// </summary>
        public bool reconnect;
        /// <summary>
        /// Reset to MAX_RECONNECT_COUNT on enable and after each successful TCP connect; each
        /// ProcessConectionError call decrements it.
        /// </summary>
        int maxReconnectNum;
        static int MAX_RECONNECT_COUNT = 3;

        /// <summary>
        /// Set by ConnectCallback on the async callback thread. Connect polls it after the async
        /// result completes and before it checks tcp.Connected.
        /// </summary>
        bool isConnectCallback;

        /// <summary>
        /// Set by ReconnectCall and OnReadFail. FixedUpdate treats it like a lost socket, and every
        /// wait loop in Connect aborts on it; Connect clears it right after BeginConnect.
        /// </summary>
        public bool forceDisconnect;

        bool isPOPWindowUIEnabled;
        bool isReconnect;

        /// <summary>
        /// Invoked at the very end of a successful Connect, after all counters are reset.
        /// </summary>
        System.Action onConnected;

        [Serializable]
        public class SubscribeInfo
        {
            public int channel;
            public string result = "requested";
        }

        /// <summary>
        /// The stopwatch must run before Connect, because the PacketReader is built with it and
        /// Ping reads it.
        /// </summary>
        void OnEnable()
        {
            watch.Start();
            maxReconnectNum = MAX_RECONNECT_COUNT;
            StartCoroutine (Connect ());
            forceDisconnect = false;
        }

        void OnDisable ()
        {
            Close ();
        }

        /// <summary>
        /// Drops the client reference and clears ready. FixedUpdate then sees a null tcp and, after
        /// the backoff delay, runs OnDisconnect.
        /// </summary>
        public void ReconnectCall()
        {
            tcp = null;
            ready = false;
            forceDisconnect = true;
        }

        void FixedUpdate()
        {
            // Starts a reconnect requested by ProcessConectionError only when no Connect is
            // running and OnDisconnect has fired. Both flags are cleared first, so Connect is
            // started only once per request.
            if (ready == false && reconnect == true && m_bOnConnection == false) 
            {
                if(m_bOnDisConnect == true)
                {
                    reconnect = false;
                    m_bOnDisConnect = false;

                    if (tcp == null || tcp.Connected == false) 
                    {
                        StartCoroutine (Connect ());
                    }
                }
            }

            // A live socket that is not yet ready is in the middle of the login handshake, so the
            // disconnect checks below are skipped to avoid tearing it down.
            if (ready == false && tcp != null && tcp.Connected == true) 
            {
                return;
            }
        
            if (tcp == null || tcp.Connected == false || forceDisconnect == true) 
            {
                // Example: m_nConnectCount 2 gives ft = 0.6, so OnDisconnect fires once more than
                // 0.6 real seconds have passed since the previous call.
                float dTime = (Time.realtimeSinceStartup - m_fLastDiksConnectionTime);
                float ft = DISCONNECT_DELAY_TIME * m_nConnectCount;
                if (ft >= MAX_RECON_DELAY_TIME)
                    ft = MAX_RECON_DELAY_TIME;

                if (dTime > ft && m_bOnConnection == false && m_bOnDisConnect == false) 
                {
                    m_fLastDiksConnectionTime = Time.realtimeSinceStartup;
                    m_bOnDisConnect = true;
                    OnDisconnect ();
                } 
            }
        }

        void OnDestroy ()
        {
            Close ();
        }

        //* 서버 강제 접속 종료.
        public void SocketClose()
        {
            isReconnect = true;

            Close ();
        }

        /// <summary>
        /// Can be called repeatedly. Afterwards tcp is null and ready is false, so IsConnected
        /// returns false.
        /// </summary>
        void Close ()
        {
            if (tcp != null) 
            {
                tcp.Close ();
                tcp = null;
            }

            ready = false;
        }

        /// <summary>
        /// Reached from FixedUpdate after the backoff delay. It closes the socket, then chooses
        /// between asking for another reconnect and giving up, based on how long the current
        /// disconnect streak has lasted.
        /// </summary>
        public void OnDisconnect ()
        {
            isPOPWindowUIEnabled = true;

            Close ();

            m_nDisConnectCount++;

            if ( m_fFirstReconTime <= 0.0f )
                m_fFirstReconTime = Time.realtimeSinceStartup;
             
            // Example: if the first disconnect was at 100 s, a call at 250 s gives d = 150, which
            // is at most 200, so a reconnect is requested; a call at 320 s gives d = 220 and
            // reaches the give-up branch.
            float d = Time.realtimeSinceStartup - m_fFirstReconTime;

            if ( d <= RECONNECT_TRY_TIME )
            {
                ProcessConectionError (Error.DISCONNECTED, "Can't Connect Remote Server!");
            }
            else if ( d > RECONNECT_TRY_TIME )
            {
                // The give-up branch never sets reconnect, and m_bOnDisConnect stays true, so
                // FixedUpdate makes no further attempts. During MatchWaiting it shows
                // IngameMessage1, in other states except Title it shows IngameMessage2, in Title
                // it shows nothing, and with no game state it loads the main scene from its
                // bundle.
                if ( Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.state != null )
                {
                    if ( Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.MatchWaiting )
                    {                        
                        POPWindowUI_InGame.instance.ShowOk ( Localization.Localize("IngameMessage1"), this.gameObject, "OnGoToLobby");
                    }
                    else if ( Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.Title  && Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.MatchWaiting)
                    {
                        POPWindowUI_InGame.instance.ShowOk (Localization.Localize("IngameMessage2"), this.gameObject, "OnGoToLobby" );
                    }
                }
                else
                {
                    UISceneMgr.instance.LoadSceneWithBundlePath ("assets/fbgame/scenes/gameMain", "gameMain", LoadSceneMode.Single);
                }
            }
        }

        /// <summary>
        /// Invoked by name from the popup's OK button, so renaming it breaks that button.
        /// </summary>
        void OnGoToLobby()
        {
            UISceneMgr.instance.LoadSceneAsync ("gameMain", SceneLoading.LoadingType.FadeInOut);
        }

        /// <summary>
        /// Passed to the PacketReader as its failure callback. Setting the flag aborts Connect's
        /// wait loops and makes FixedUpdate treat the socket as lost.
        /// </summary>
        void OnReadFail()
        {
            forceDisconnect = true;
        }

        IEnumerator Connect()
        {
            // Only one handshake may run at a time; a second call returns immediately.
            if (m_bOnConnection == true)
                yield break;

            m_bOnConnection = true;

            m_fLastConnectionTime = Time.realtimeSinceStartup;

            m_nConnectCount++;

            // A still-connected client is closed so the new TcpClient replaces it.
            if (tcp != null && tcp.Connected == true) 
            {
                m_bOnConnection = false;
                Close ();
            }

            lastError = Error.NONE;
            // Address and port come from PlayerPrefs under fixed keys, so they must be stored
            // before the component is enabled.
            ip = PlayerPrefs.GetString("NewGameServerIP");
            AddressFamily family = AddressFamily.InterNetwork;

            family = AddressFamily.InterNetwork;


            tcp = new TcpClient (family);

            reader = null;
            writer = null;
            ready = false;
            //* Game Server Port 조절
            port = PlayerPrefs.GetInt("NewGameServerPort");
            statusLog = string.Format ("Begin connect. IP={0}, Port={1}", ip, port);

            // ConnectCallback runs on another thread; this coroutine only polls the result and the
            // isConnectCallback flag.
            IAsyncResult ar = tcp.BeginConnect (ip, port, new AsyncCallback (ConnectCallback), null);

            beginConnectElapsed = 0.0f;

            forceDisconnect = false;

            while (ar.IsCompleted == false) 
            {
                // On timeout the socket is only closed and reconnect stays false. Recovery then
                // goes through FixedUpdate seeing a null tcp, calling OnDisconnect and, from
                // there, ProcessConectionError.
                if (beginConnectElapsed > beginConnectTimeout)
                {
                    lastError = Error.TIMEOUT;
                    m_bOnConnection = false;
                    Close ();
                    yield break;
                }

                beginConnectElapsed += Time.deltaTime;
                yield return null;
            }

            //* BeginConnect 끝나면 isConnectCallback = true; 된다.
            while(isConnectCallback == false )
                yield return null;

            if (tcp == null || tcp.Connected == false) 
            {
                m_bOnConnection = false;

                CCLog.LogError ("tcp가 null이거나 연결이 되지 않았습니다. beginConnectElapsed : " + beginConnectElapsed);

                // This sets reconnect, but m_bOnDisConnect is false here, so FixedUpdate first
                // calls OnDisconnect again after the delay, and Connect is restarted on the
                // following step.
                ProcessConectionError (Error.DISCONNECTED, "Can't Connect Remote Server!");
                yield break;
            }

            maxReconnectNum = MAX_RECONNECT_COUNT;

            reader = new PacketReader (tcp.GetStream (), watch, OnReadFail);
            writer = new PacketWriter (tcp.GetStream ());

            // The raw text login goes out before any protobuf packet. The protobuf LoginReq is
            // sent only after the static login flag and a SkyCallBack packet arrive.
            var rawLogin = MakeRawLoginReq ();
            writer.RawWrite (rawLogin);

            // Waiting for server response
            while (PacketReader.loginSuccess == false)
            {
                yield return null;

                // Each wait loop polls once per frame. On a lost socket or forceDisconnect it
                // closes and sets DISCONNECTED, and recovery again goes through FixedUpdate.
                if (tcp == null || tcp.Connected == false || forceDisconnect == true)
                {
                    lastError = Error.DISCONNECTED;
                    statusLog = "Disconnected";
                    m_bOnConnection = false;
                    Close();
                    yield break;
                }

            }

            // The first read is tried immediately in the same frame; after that the loop reads
            // once per frame until a packet arrives.
            SkyCallBack.last = reader.Read <SkyCallBack> (0, PacketID.SKYCALLBACK);
            while (SkyCallBack.last == null)
            {
                yield return null;

                if (tcp == null || tcp.Connected == false || forceDisconnect == true)
                {
                    lastError = Error.DISCONNECTED;
                    statusLog = "Disconnected";
                    m_bOnConnection = false;
                    Close ();
                    yield break;
                }
                SkyCallBack.last = reader.Read <SkyCallBack> (20000, PacketID.SKYCALLBACK);
            }
            // The skycallback flag only changes statusLog; the handshake continues either way.
            if ( SkyCallBack.last.skycallback == true )
            {
                statusLog = "skycallback";
            }


            LoginReq req = MakeLoginReq();
            writer.Write (PacketID.LOGINREQ, 0, req);
            statusLog = "LoginRes waiting...";

            LoginRes.last = reader.Read <LoginRes> (0, PacketID.LOGINRES);
            while (LoginRes.last == null)
            {
                yield return null;

                if (tcp == null || tcp.Connected == false || forceDisconnect == true)
                {
                    lastError = Error.DISCONNECTED;
                    statusLog = "Disconnected";
                    m_bOnConnection = false;
                    Close ();
                    yield break;
                }

                LoginRes.last = reader.Read <LoginRes> (0, PacketID.LOGINRES);

            }

            // Both a fresh success and a game-resume success are accepted; any other result closes
            // the socket with LOGIN_FAIL.
            if (LoginRes.last.result != LoginRes.ID.SUCCESS && LoginRes.last.result != LoginRes.ID.SUCCESS_GAME_RESUME )
            {
                lastError = Error.LOGIN_FAIL;
                statusLog = "Login Failed: " + LoginRes.last.result;
                m_bOnConnection = false;
                Close ();
                yield break;
            }
            else 
            {
                // The returned ids are stored globally, and Ping copies the peer id into every
                // request.
                Message.Channel.peerID = LoginRes.last.peerid;
                Character.userCharID = LoginRes.last.charid;

                statusLog = "Connected";
                ready = true;
            }

            m_bOnConnection = false;

            // Clearing the counters restarts the backoff from zero and starts a new
            // RECONNECT_TRY_TIME window for the next disconnect.
            m_nConnectCount = 0;
            m_nDisConnectCount = 0;

            m_fFirstReconTime = 0.0f;
            m_bOnDisConnect = false;

            // 접속시 타임싱크문제가 생길경우 처음접속시 타임싱크를 맞추기위해서
            Singleton<GameManager>.Instance.gameTimeSynchronizer.m_bPingSend = false;


            if (onConnected != null)
                onConnected (); 
        }

        public void SetOnConnected(Action onConnected)
        {
            this.onConnected = onConnected;
        }

        public void SetOnLoginFail(Action onLoginFail)
        {
        }

        public void SetOnJoinFail(Action onJoinFail)
        {
        }

        public void EndConnection()
        {
        }


        /// <summary>
        /// Closes the socket, records the error for display and sets reconnect so FixedUpdate can
        /// start Connect again.
        /// </summary>
        void ProcessConectionError (Error error, string errorLog )
        {
            lastError = error;
            statusLog = errorLog;
            Close ();

            beginConnectElapsed = 0.0f;

            maxReconnectNum -- ;
            reconnect = true;
        }

        void ConnectCallback (IAsyncResult result )
        {
            // The flag is set before EndConnect, which is where a failed connect reports its
            // error.
            isConnectCallback = true;
            tcp.EndConnect (result);
        }


        /// <summary>
        /// About once per second while connected, runs one Ping to completion before the next wait,
        /// so pings never overlap.
        /// </summary>
        IEnumerator PingLoop ()
        {
            while (true) 
            {
                if (IsConnected() == false) 
                {
                    yield return new WaitForSeconds (1.0f);
                    continue;
                }

                yield return new WaitForSeconds (1.0f);

                if (IsConnected ()) 
                {
                    yield return StartCoroutine (Ping ());
                }
            }
        }

        /// <summary>
        /// Samples the reader and writer counters one second apart; the differences are bytes and
        /// packets per second.
        /// </summary>
        IEnumerator LogLoop()
        {
            while (true) {
                if (IsConnected() == false) {
                    yield return new WaitForSeconds (1.0f);
                    continue;
                }

                int readBytes = reader.totalBytes;
                int readPackets = reader.totalPackets;
                int writeBytes = writer.totalBytes;
                int writePackets = writer.totalPackets;

                yield return new WaitForSeconds (1.0f);

                if (IsConnected() == false) {
                    yield return new WaitForSeconds (1.0f);
                    continue;
                }

                int readBPS = reader.totalBytes - readBytes;
                int readPPS = reader.totalPackets - readPackets;
                int writeBPS = writer.totalBytes - writeBytes;
                int writePPS = writer.totalPackets - writePackets;
            }
        }

        /// <summary>
        /// Sends a Ping with a new index, then checks each frame for a reply with the same peer id
        /// and index. Latency is updated every frame as the time elapsed so far and holds the
        /// round-trip time once the reply matches. The loop ends only on a match or when the reader
        /// or writer becomes null.
        /// </summary>
        IEnumerator Ping ()
        {
            Ping ping = new Ping ();
            ping.peerID = Message.Channel.peerID;
            ping.index = pingIndex++;
            ping.serverTime = GameTime.local;
            writer.Write (PacketID.PING, Message.Channel.THIS_GAME_CLIENT, ping);
            double sendTime = watch.ElapsedSeconds ();

            Ping ans = null;
            while (reader != null && writer != null)
            {
                ans = reader.Read <Ping> (Message.Channel.THIS_GAME_CLIENT, PacketID.PING);
                if (ans != null) 
                {
                    if (ans.peerID == Message.Channel.peerID && ans.index == ping.index) 
                    {
                        Messenger.m_fLatency = (float)(watch.ElapsedSeconds () - sendTime);
                        break;
                    }
                }

                Messenger.m_fLatency = (float)(watch.ElapsedSeconds () - sendTime);        
                DebugUI.Text ("PingLatency", Messenger.m_fLatency);
                yield return null;
            }
        }

        /// <summary>
        /// Requires ready as well as a connected socket, so it stays false for the whole login
        /// handshake.
        /// </summary>
        public bool IsConnected ()
        {
            return tcp != null && tcp.Connected && ready;
        }

        /// <summary>
        /// Silently drops the message when not connected. The packet id is derived from T, and obj
        /// must implement IExtensible or the cast throws InvalidCastException. Debug logging skips
        /// Ping and HeartBeat traffic.
        /// </summary>
        public void Send<T> (uint channel, T obj) where T : class
        {
            if (IsConnected () == false)
                return;
            
            IExtensible extensible = (IExtensible)obj;
            writer.Write (Message.ToID <T> (), channel, extensible);

            if (Define.IN_TYPE_DEBUG && Define.OUT_TYPE_DEBUG)
            {
                var jsonstring =  JsonConvert.SerializeObject(obj);
                if((obj.GetType().Name+jsonstring).Contains("Ping{") == false && (obj.GetType().Name+jsonstring).Contains("HeartBeat{") == false)
                    CCLog.LogGreen("Send [" + obj.GetType().Name + "]" + jsonstring);
            }
        }

        /// <summary>
        /// Returns null when there is no socket, no reader or no pending packet of T's id on the
        /// channel. Otherwise it returns the packet's message cast with as, which gives null on a
        /// type mismatch.
        /// </summary>
        public T Receive<T> (uint channel) where T : class
        {
            if (tcp == null || tcp.Connected == false)
                return null;

            PacketID packetID = Message.ToID <T> ();
            if (reader == null)
                return null;

            Packet packet = reader.Read (channel, packetID);
            if (packet != null) 
            {
                var obj = packet.ToObj <T> ();

                return packet.message as T;
            }

            return null;
        }

        /// <summary>
        /// The reader exists only after Connect has reached the TCP stream, so this must not be
        /// called before then.
        /// </summary>
        public void ReadAll (List<Packet> pool)
        {
            reader.PopAll (pool);
        }

        /// <summary>
        /// Ignored until login completes. The request itself goes out on channel 0, the same
        /// channel as the login request.
        /// </summary>
        public void Subscribe (uint channel)
        {
            if (IsConnected () == false)
                return;

            SubscribeChannel req = new SubscribeChannel ();
            req.channel = channel;
            writer.Write (PacketID.SUBSCRIBECHANNEL, 0, req);
        }

        /// <summary>
        /// When the game's connect state is none of the three listed, connectSate keeps its default
        /// value.
        /// </summary>
        public static LoginReq MakeLoginReq ()
        {
            LoginReq req = new LoginReq ();
            
            string key = FBLobby2Game.Instance.networkKey;
            GameMode gameMode = (GameMode)FBLobby2Game.Instance.gameMode;
            int stage = (int)FBLobby2Game.Instance.stage;

            req.uid = UsersDataManager.instance.playUserData.uid;
            req.id = PlayerPrefs.GetString("UserAccount");
            req.nickName = UsersDataManager.instance.playUserData.userName;
            req.networkKey = key;
            req.gameMode = gameMode;
            req.stage = stage;

            //* 게임이 실행되고 있는 상태에서 Connect가 끊어지므로서 접속. ( 재접속.
            if ( Singleton<GameManager>.Instance.m_nConnectState == ConnectionState.Login )
            {
                req.connectSate = LoginReq.ConnectState.MatchStart;
            }
            else if ( Singleton<GameManager>.Instance.m_nConnectState == ConnectionState.Loading )
            {
                req.connectSate = LoginReq.ConnectState.Loading;
            }
            else if ( Singleton<GameManager>.Instance.m_nConnectState == ConnectionState.Playing )
            {
                req.connectSate = LoginReq.ConnectState.Playing;
            }

            return req;
        }

        /// <summary>
        /// Builds the text "login &lt;uid&gt; &lt;room key&gt; &lt;network key&gt;" with a two-byte
        /// big-endian length prefix. Example: a 300-byte body gives prefix bytes 1 and 44, since 1
        /// × 256 + 44 = 300.
        /// </summary>
        public byte [] MakeRawLoginReq()
        {
            string key = FBLobby2Game.Instance.networkKey;
            GameMode gameMode = (GameMode)FBLobby2Game.Instance.gameMode;
            int stage = (int)FBLobby2Game.Instance.stage;

            int minPeerNum = 0;

            // Only zero versus nonzero matters here: game modes not listed leave minPeerNum at 0,
            // and the method returns null.
            switch (gameMode)
            {
                case GameMode.MULTI_1ON1:
                case GameMode.MULTI_2ON2_AI2:
                case GameMode.MULTI_3ON3_AI4:
                case GameMode.MULTI_3ON3_TEAMCONTROL:
                    minPeerNum = 2;
                    break;
                case GameMode.MULTI_2ON2:
                case GameMode.MULTI_3ON3_AI2:
                    minPeerNum = 4;
                    break;
                case GameMode.MULTI_3ON3_AI0:
                    minPeerNum = 6;
                    break;
            }
            if (0 == minPeerNum)
                return null;

            string loginPacket = "login ";
            loginPacket += UsersDataManager.instance.playUserData.uid;
            var UID = " " + PublicMatchData.My_Match_Room_Key;
            loginPacket += UID;
            loginPacket += " ";
            loginPacket += key;

            var b = Packet.StringToByte(loginPacket);
            var stream = new MemoryStream();
            var bodySize = b.Length;
            stream.WriteByte((byte)(bodySize / 256));
            stream.WriteByte((byte)(bodySize % 256));
            stream.Write(b, 0, b.Length);

            var ret = stream.ToArray();
            stream.Close();

            return ret;
        }
    }
}
