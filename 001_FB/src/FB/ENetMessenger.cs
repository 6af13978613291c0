/*
 * Unity component that owns an ENetConnection and runs the game-server login sequence over it. It
 * then exposes send and receive of protobuf packets through a PacketReader. Enabling the component
 * starts Connect. Connect builds a fresh connection, waits for the transport, sends a raw text
 * login, and waits for the "loginsucc" reply, after which all messages go to the reader. It then
 * waits for a SkyCallBack packet, sends a LoginReq, and marks itself ready on a successful
 * LoginRes. A Disconnected status from the connection triggers OnDisconnect. OnDisconnect
 * schedules reconnects with a growing delay until RECONNECT_TRY_TIME seconds have passed since the
 * first reconnect, then sends the player back to the lobby.
 */
using UnityEngine;
using System.Collections;
using FB.Network;
using System;
using ProtoBuf;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace FB {
public class ENetMessenger : MonoBehaviour, IMessenger
{
    [System.Serializable]
    public class SubscribeInfo{
        public int channel;
        public string result = "requested";
    }

    public enum Error {
        NONE = 0,
        TIMEOUT,
        LOGIN_FAIL,
        DISCONNECTED
    }

	/// <summary>
	/// Counts disconnects since the last successful login, and is reset to 0 there.
	/// </summary>
	public int m_nDisConnectCount = 0;			// 연결 실패 회수
    public int reconnectCount = 0;
    /// <summary>
    /// Guards Connect so only one attempt runs at a time. It is cleared on a Connected or
    /// Disconnected status and after a successful login.
    /// </summary>
    public bool m_bOnConnection = false;		// 사용자가 OnConnect 함수에 접근 했는자 여부
	public float m_fLastConnectionTime = 0;
	/// <summary>
	/// Zero means no reconnect window is open. The first disconnect stamps it, and a successful
	/// login resets it to 0.
	/// </summary>
	public float firstReconTime = 0; //서버와의 첫번째 Reconnect 시간
    public int DENY_COUNT = 40;
    public float DISCONNECT_DELAY_TIME = 0.3f;
    public float MAX_RECON_DELAY_TIME = 1.0f;
    private const int MAX_TRY_LOGIN_COUNT = 2;
    public float RECONNECT_TRY_TIME = 200;		//reconnect 시도 시간
    /// <summary>
    /// Set only after LoginRes succeeds. IsConnected requires it, so Send&lt;T&gt; and Subscribe
    /// stay idle during login.
    /// </summary>
    private bool ready = false;
    public Error lastError = Error.NONE;
    /// <summary>
    /// Once set by EndConnection, Connect and Reconnect exit immediately, which stops all further
    /// reconnects.
    /// </summary>
    private bool connectionEnded = false;

    /// <summary>
    /// The stopwatch is shared with each new PacketReader.
    /// </summary>
    private ThreadSafeStopwatch watch = new ThreadSafeStopwatch ();
    private PacketReader reader;
    public ENetConnection connection; 
    private string ip;
    private int port;
    public string statusLog = string.Empty;
    public float beginConnectTimeout = 10f;
    Coroutine reconnecting = null;
	int tryLoginCount;
    public bool useRangeCoder = true;
    public uint rangeCoderCompressFlag;
    System.Action onConnected = null;
    System.Action onJoinFail = null;
    /// <summary>
    /// Starts the stopwatch and the first connection attempt each time the component is enabled.
    /// </summary>
    void OnEnable()
    {
        watch.Start ();
        StartCoroutine (Connect ());
    }

    void OnDisable()
    {
        Close ();
    }

    /// <summary>
    /// The callbacks are cleared before Close. Otherwise the Disconnected status raised by Close
    /// would run OnDisconnect and schedule a reconnect on a destroyed object.
    /// </summary>
    void OnDestroy() {
        connection.onMessage = null;
        connection.onStatusChanged = null;
        Close();
    }

    /// <summary>
    /// Clears ready and asks the connection to disconnect, unless it already reports Disconnected.
    /// </summary>
    void Close ()
    {
        ready = false;
        if (!connection.Disconnected) {
            connection.Disconnect ();
        }
    }

    /// <summary>
    /// Called from the status listener. If the first disconnect happened more than
    /// RECONNECT_TRY_TIME seconds ago, it stops retrying and returns to the lobby. A popup is shown
    /// first while a game state with a behaviour other than NONE exists, and its OK button calls
    /// OnGoToLobby by name. Otherwise, any pending reconnect is stopped and a new one is started.
    /// </summary>
    void OnDisconnect()
    {
        Close ();
        m_nDisConnectCount++;
        if (firstReconTime <= 0) {
			firstReconTime = Time.realtimeSinceStartup;
            reconnectCount = 0;
        }
		float realtime = Time.realtimeSinceStartup - firstReconTime;
        if (realtime > RECONNECT_TRY_TIME) {
            if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.state != null) {
                if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.MatchWaiting) {
                        POPWindowUI_InGame.instance.ShowOk(Localization.Localize("IngameMessage1"), gameObject, "OnGoToLobby");
                } else if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.NONE && Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.MatchWaiting) {
                    POPWindowUI_InGame.instance.ShowOk(Localization.Localize("IngameMessage2"), gameObject, "OnGoToLobby");
                } else {
                    OnGoToLobby();
                }
            } else {
                OnGoToLobby();
            }
		} else {
            if (reconnecting != null) {
                StopCoroutine(reconnecting);
                reconnecting = null;
            }
            // StartCoroutine runs Reconnect up to its first yield at once, so the delay uses
            // reconnectCount before this increment.
            reconnecting = StartCoroutine(Reconnect());
            reconnectCount++;
        }
    }

    /// <summary>
    /// The delay grows linearly and is capped. With 0.3 s steps and a 1.0 s cap, counts 0, 1, 2, 3
    /// and 4 give 0, 0.3, 0.6, 0.9 and 1.0 seconds, because 1.2 is clamped.
    /// </summary>
    private IEnumerator Reconnect() {
        if (connectionEnded) {
            yield break;
        }
        float fDelayTime = DISCONNECT_DELAY_TIME * reconnectCount;
        if (fDelayTime >= MAX_RECON_DELAY_TIME) {
            fDelayTime = MAX_RECON_DELAY_TIME;
        }
        yield return new WaitForSeconds(fDelayTime);
        StartCoroutine(Connect());
        reconnecting = null;
    }

    void OnGoToLobby() {
        UISceneMgr.instance.LoadSceneAsync("gameMain", SceneLoading.LoadingType.FadeInOut);
    }

    /// <summary>
    /// Every exit after the transport wait calls Close. Close moves the connection to Disconnected,
    /// and through the status listener that leads to OnDisconnect and another reconnect, unless
    /// EndConnection has been called.
    /// </summary>
    IEnumerator Connect()
    {
        if (connectionEnded) {
            yield break;
        }
        if(m_bOnConnection) {
            yield break;
        }
        m_bOnConnection = true;
        ready = false;
		m_fLastConnectionTime	= Time.realtimeSinceStartup;		// OnConnect() 시도 시간 

        // The previous native host and peer are released before a new connection object replaces
        // them.
        if (connection != null) {
            connection.Finallize();
        }
        connection = new ENetConnection(useRangeCoder, rangeCoderCompressFlag);
        // onJoinFail fires on disconnect only after at least MAX_TRY_LOGIN_COUNT logins were sent
        // with no reply. For example, the count goes 0 to 1, then a disconnect with 1 below 2
        // leads to a reconnect, the count becomes 2, and the next disconnect fires it.
        connection.onStatusChanged = (ENetConnection.Status status) => {
            if (status == ENetConnection.Status.Disconnected) {
                if ((tryLoginCount >= MAX_TRY_LOGIN_COUNT) && (onJoinFail !=null)) {
                    onJoinFail();
                }
                m_bOnConnection = false;
                OnDisconnect();
            }
            if (status == ENetConnection.Status.Connected) {
                m_bOnConnection = false;
            }
        };
        reader = new PacketReader (watch);
        // The server address comes from PlayerPrefs. The port is narrowed to ushort.
        ip = PlayerPrefs.GetString("NewGameServerIP");
        port = PlayerPrefs.GetInt("NewGameServerPort");
        connection.setRemoteAddress(ip, (ushort)port);
        StartCoroutine (connection.Connect ());
        lastError = Error.NONE;
        statusLog = string.Format("Begin connect. IP={0}, Port={1}", ip, port);
		float beginConnectTime = Time.realtimeSinceStartup;
        // If the transport does not reach Connected within beginConnectTimeout seconds, or it
        // disconnects first, the attempt is abandoned.
        while (!connection.Connected) {
            if (connection.Disconnected || Time.realtimeSinceStartup - beginConnectTime > beginConnectTimeout) {
                Close();
                yield break;
            }
            yield return null;
        }
        bool loginSucc = false;
        // The first server message decides the login. "loginsucc" swaps in a handler that feeds
        // every later message to the reader, and any other text reports join failure and closes.
        connection.onMessage = (byte[] data, int length, byte channelID) => {            
            tryLoginCount = 0;
            string s = Encoding.ASCII.GetString(data, 0, length);
            if (s.Equals("loginsucc")) {
                loginSucc = true;
                connection.onMessage = (byte[] d, int l, byte c) => {
                    reader.PushData(d, 0, l);
                };
            } else {
                loginSucc = false;
                if (onJoinFail != null) {
                    onJoinFail();
                }
                Close();
            }
        };
        byte[] rawLogin = MakeRawLoginReq();
		// Counted before sending, so it measures logins that got no reply. Any server reply resets
		// it to 0.
		tryLoginCount++;
        SendRaw(rawLogin);
        while (!loginSucc) {
            yield return null;
            if (!connection.Connected) {
                lastError = Error.DISCONNECTED;
                statusLog = "Disconnected";
                Close();
                yield break;
            }
        }
		
        // Polls each frame until a SkyCallBack packet is read, or stops if the connection drops.
        SkyCallBack.last = reader.Read<SkyCallBack>(0, PacketID.SKYCALLBACK);
        while (SkyCallBack.last == null) {
            yield return null;
            if (!connection.Connected) {
                lastError = Error.DISCONNECTED;
                statusLog = "Disconnected";
                Close();
                yield break;
            }
            SkyCallBack.last = reader.Read<SkyCallBack>(20000 , PacketID.SKYCALLBACK);
        }
        if (SkyCallBack.last.skycallback) {
            statusLog = "skycallback";
        }

        // Uses the untyped Send, because IsConnected is still false at this point and Send<T>
        // would drop the request.
        LoginReq req = MakeLoginReq();
        Send(PacketID.LOGINREQ, 0, req);
        statusLog = "LoginRes waiting...";
        LoginRes.last = reader.Read<LoginRes>(0, PacketID.LOGINRES);
        while (LoginRes.last == null) {
            yield return null;
            if (!connection.Connected) {
                lastError = Error.DISCONNECTED;
                statusLog = "Disconnected";
                Close();
                yield break;
            }
            LoginRes.last = reader.Read<LoginRes>(0, PacketID.LOGINRES);
        }
        // Both a fresh success and a resumed game count as a successful login. Any other result is
        // recorded in lastError and statusLog.
        if (LoginRes.last.result != LoginRes.ID.SUCCESS && LoginRes.last.result != LoginRes.ID.SUCCESS_GAME_RESUME) {
            lastError = Error.LOGIN_FAIL;
            statusLog = "Login Failed: " + LoginRes.last.result.ToString();
            Close();
            yield break;
        }
		
        Message.Channel.peerID = LoginRes.last.peerid;
        Character.userCharID = LoginRes.last.charid;
        statusLog = "Connected";
        ready = true;
        m_bOnConnection = false;
        m_nDisConnectCount = 0;
        // Resetting this closes the reconnect window, so a later disconnect starts a new
        // RECONNECT_TRY_TIME period.
        firstReconTime = 0;
        Singleton<GameManager>.Instance.gameTimeSynchronizer.m_bPingSend = false;
        if (onConnected != null) {
            onConnected();
        }
    }

    public void SetOnConnected(System.Action onConnected) {
        this.onConnected = onConnected;
    }

    public void SetOnJoinFail(System.Action onJoinFail) {
        this.onJoinFail = onJoinFail;
    }

    public void EndConnection() {
        connectionEnded = true;
        Close();
    }

    /// <summary>
    /// Sends the bytes unencoded on ENet channel 0.
    /// </summary>
    public void SendRaw(byte[] bytes) {
        connection.Send(bytes, (byte)0);
    }

    /// <summary>
    /// The channel argument is only written into the encoded packet. The transport always uses ENet
    /// channel 0. An empty or null encoding is dropped.
    /// </summary>
    public void Send (PacketID packetID, uint channel, IExtensible message)
    {
		byte[] bytes = Packet.Encode (packetID, channel, message, true);
        if (bytes == null || bytes.Length == 0) {
            return;
        }
        connection.Send(bytes, (byte)0);
    }

    /// <summary>
    /// True only when the transport is connected and the login sequence has completed.
    /// </summary>
    public bool IsConnected ()
    {
        return connection.Connected && ready;
    }

    public void Send<T> (uint channel, T obj) where T : class
    {
        if (!IsConnected()) return;

        IExtensible iex = (IExtensible)obj;
        Send(Message.ToID<T>(), channel, iex);
		return;
    }

    /// <summary>
    /// Returns null when not connected, before the first Connect has created a reader, or when no
    /// packet of T's ID is queued for the channel.
    /// </summary>
    public T Receive<T> (uint channel) where T : class
    {
        if (!connection.Connected) {
            return null;
        }
		PacketID packetID = Message.ToID<T> ();
        if (reader == null) {
            return null;
        }
		Packet packet = reader.Read (channel, packetID);
		if (packet != null) {
			T obj = packet.ToObj<T>();
			return (T)packet.message;
		}
		return null;
    }

    /// <summary>
    /// Moves every packet the reader holds into the caller's list.
    /// </summary>
    public void ReadAll (List<Packet> pool) {
        reader.PopAll(pool); 
    }

    public void Subscribe(uint channel) {
        if (!IsConnected()) {
            return;
        }
        SubscribeChannel info = new SubscribeChannel();
        info.channel = channel;
        Send(PacketID.SUBSCRIBECHANNEL, 0, info);
    }

    /// <summary>
    /// Builds the protobuf login request from lobby handoff data, stored user data and the account
    /// name in PlayerPrefs.
    /// </summary>
    public static LoginReq MakeLoginReq()
    {
        LoginReq loginReq = new LoginReq ();

        var networkKey = FBLobby2Game.Instance.networkKey;

        var reqMode = (FB.GameMode)FBLobby2Game.Instance.gameMode;
        var reqStage = (int)FBLobby2Game.Instance.stage;

        loginReq.uid = UsersDataManager.instance.playUserData.uid;
        loginReq.id = PlayerPrefs.GetString("UserAccount");
        loginReq.nickName = UsersDataManager.instance.playUserData.userName;

        loginReq.networkKey = networkKey;
        loginReq.gameMode = reqMode;
        loginReq.stage = reqStage;

        // Connection states other than MatchStart, Loading and Playing leave connectSate at its
        // default.
        if (Singleton<GameManager>.Instance.m_nConnectState == ConnectionState.MatchStart)
        {
            loginReq.connectSate = LoginReq.ConnectState.MatchStart;
        }
        else if (Singleton<GameManager>.Instance.m_nConnectState == ConnectionState.Loading)
        {
            loginReq.connectSate = LoginReq.ConnectState.Loading;
        }
        else if (Singleton<GameManager>.Instance.m_nConnectState == ConnectionState.Playing)
        {
            loginReq.connectSate = LoginReq.ConnectState.Playing;
        }

        return loginReq;
    }

    /// <summary>
    /// Builds the text line "login &lt;uid&gt; &lt;matchKey&gt; &lt;networkKey&gt;", with the watch
    /// parameter appended in watch mode. The line is encoded with Packet.StringToByte.
    /// </summary>
    public byte[] MakeRawLoginReq()
    {
        var networkKey = FBLobby2Game.Instance.networkKey;

        var mode = (FB.GameMode)FBLobby2Game.Instance.gameMode;
        var reqStage = (int)FBLobby2Game.Instance.stage;

        // 매치 룸 정원 가져오기
        int maxPlayer = 0;
        // The room capacity is computed here, but only used to reject game modes not listed.
        switch (mode) {
            case FB.GameMode.MULTI_1ON1:
            case FB.GameMode.MULTI_2ON2_AI2:
            case FB.GameMode.MULTI_3ON3_AI4:
            case FB.GameMode.MULTI_3ON3_TEAMCONTROL:
                maxPlayer = 2;
                break;
            case FB.GameMode.MULTI_2ON2:
            case FB.GameMode.MULTI_3ON3_AI2:
                maxPlayer = 4;
                break;
            case FB.GameMode.MULTI_3ON3_AI0:
                maxPlayer = 6;
                break;
        }

        // Modes outside the listed multiplayer ones return null.
        if (maxPlayer == 0) return null;
        
        string data = "login ";
        data += UsersDataManager.instance.playUserData.uid;

        var myMatchKey = PublicMatchData.My_Match_Room_Key;  // 매칭룸의 matchKey
        var key = " " + myMatchKey;
        data += key;

        data += " " + networkKey;

        if (PublicMatchData.Watch_Mode) {
            data += " " + PublicMatchData.Watch_Param;
        }

        var strEncode = Packet.StringToByte(data);
        MemoryStream ms = new MemoryStream ();
        ms.Write(strEncode, 0, strEncode.Length);
        byte[] bytes = ms.ToArray ();
        ms.Close ();        
        return bytes;
    }
}
}
