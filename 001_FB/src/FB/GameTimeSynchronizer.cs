/*
 * Tracks match timing and measures network round trips to a game server, showing a network-delay
 * popup when latency gets high. GameTime is shared static state: AcumulateTimes advances its
 * clocks, while match and attack remaining times are read live from the GameManager state.
 * Repeated calls to GameTimeSynchronizer.SynchronizeServerTime throttle and send Ping messages,
 * recording each send time in a bounded queue. ProcessPing matches a reply to its send time,
 * derives one-way latency and server time, then passes the latency to HandleBadNetUser, which
 * toggles the popup through SetVisibleBadNetDisplayUI only while display is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using FB;
using FB.Network;


namespace FB
{
    public static class GameTime {
        public const float MATCH_DURATION = 180; // 3 min
        public const float EXTRA_MATCH_DURATION = 60; // 1 min
        public const float ATTACK_DURATION = 20; // 20 sec

        public static float originMatchRemainTime = 0;
        public static float now;
        public static float local;
        
        public static float serverTime;
        public static float pingLatency;

        /// <summary>
        /// Both now and local are advanced and reset together below, so those two methods leave
        /// this difference unchanged; it moves only when one of the public fields is assigned
        /// directly.
        /// </summary>
        public static float localDiff{ get { return now - local; } }
        public static float matchRemain{ get {return  Singleton<GameManager>.Instance.state.matchRemainTime; }}
        public static float attackRemain{ get {return  Singleton<GameManager>.Instance.state.attackRemainTime; }}

		public static float matchDuration = MATCH_DURATION;
		
		
		public static string ui_matchRemain
		{
			get
			{
				// The (int) cast applies to matchRemain before dividing, so whole seconds are
				// split into minutes and seconds; for example 125.7 becomes 125, giving "02:05".
				return string.Format( "{0:00}:{1:00}", (int)matchRemain/60, (int)matchRemain%60 );
			}
		}
		
		/// <summary>
		/// Clears the accumulated clocks and the original match time; matchDuration, serverTime and
		/// pingLatency keep their values.
		/// </summary>
		public static void ResetAcumulateTimes()
		{
			now = 0;
			local = 0;
			originMatchRemainTime = 0;
		}

		public static void AcumulateTimes( float deltaTime )
		{
			now += deltaTime;
			local += deltaTime;
		}
    }

	public class GameTimeSynchronizer
	{
		/// <summary>
		/// Half of the last measured round trip, in seconds; it is also copied into
		/// Messenger.m_fLatency and sent with the next Ping.
		/// </summary>
		public float serverLatency;
		float pingInterval = 1.0f;
		float sendTime;
		uint pingIndex;

		public bool m_bPingSend;  // 핑을 보냈는가
		float pingPacketReceiveTime;	 // 핑을 받은 시간
		List<float> listLatency = new List<float>();
        List<float> listLatencyForBadNet = new List<float>();

        public bool isBadNetUIDisplaying;
        public bool enabledBadNetDisplay;

		/// <summary>
		/// Caps m_SendPingTimeQueue; each send beyond this count drops the oldest send time, so at
		/// the default of 5 only the five most recent pings can be matched to their exact send
		/// time.
		/// </summary>
		public int 		m_MaxSendPingTimeQueueCount  	= 5;		// 큐의 사이즈
		public float 	pingIntervalMin = 0.98f;
		Queue<float> 	m_SendPingTimeQueue 			= new Queue<float>(5);

        /// <summary>
        /// Each method below first checks two Lua function fields: a non-null hook replaces the C#
        /// body entirely, while a non-null fix is called and the C# body still runs afterwards.
        /// </summary>
        static LuaInterface.LuaFunction m_Fix_EnableBadNetDisplayUI = null;
        [LuaInterface.NoToLua]
        public void EnableBadNetDisplayUI()
        {
            if (m_Hook_EnableBadNetDisplayUI != null)
            {
                m_Hook_EnableBadNetDisplayUI.Call(this);
                return;
            }
            if (m_Fix_EnableBadNetDisplayUI != null)
            {
                m_Fix_EnableBadNetDisplayUI.Call(this);
            }
            this.enabledBadNetDisplay = true;
        }

        private static LuaInterface.LuaFunction m_Hook_EnableBadNetDisplayUI = null;
        static LuaInterface.LuaFunction m_Hook_DisableBadNetDisplayUI = null;
        static LuaInterface.LuaFunction m_Fix_DisableBadNetDisplayUI = null;
        [LuaInterface.NoToLua]
        public void DisableBadNetDisplayUI()
        {
            if (m_Hook_DisableBadNetDisplayUI != null)
            {
                m_Hook_DisableBadNetDisplayUI.Call(this);
                return;
            }
            if (m_Fix_DisableBadNetDisplayUI != null)
            {
                m_Fix_DisableBadNetDisplayUI.Call(this);
            }
            this.enabledBadNetDisplay = false;
            // HandleBadNetUser returns early once display is disabled, so an open popup has to be
            // hidden here or nothing in this class would close it.
            if (this.isBadNetUIDisplaying)
            {
                SetVisibleBadNetDisplayUI(false);
            }
        }

        static LuaInterface.LuaFunction m_Hook_SetVisibleBadNetDisplayUI = null;
        static LuaInterface.LuaFunction m_Fix_SetVisibleBadNetDisplayUI = null;
        [LuaInterface.NoToLua]
        public void SetVisibleBadNetDisplayUI(bool visible)
        {
            if (m_Hook_SetVisibleBadNetDisplayUI != null)
            {
                m_Hook_SetVisibleBadNetDisplayUI.Call(this, visible);
                return;
            }
            if (m_Fix_SetVisibleBadNetDisplayUI != null)
            {
                m_Fix_SetVisibleBadNetDisplayUI.Call(this, visible);
            }
            if (visible)
            {
                Singleton<GameManager>.Instance.ui.popUp.PopUp(PopUpController.PopUpType.type0, true, new PopUpDetails(Localization.Localize("NETWORK_DELAY_TITLE")
                    , Localization.Localize("NETWORK_DELAY_DESC")), true);
                // While the popup is up, the combined button and bulletin board are hidden and the
                // chat list is closed with its expand button disabled.
                Singleton<GameManager>.Instance.ui.commons.combinedButton.SetActive(false);
                Singleton<GameManager>.Instance.ui.commons.bulletinBoard.gameObject.SetActive(false);
                Singleton<GameManager>.Instance.ui.plays.controls.chatList.OffChatList();
                Singleton<GameManager>.Instance.ui.plays.controls.chatList.ExpandButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
            }
            else
            {
                Singleton<GameManager>.Instance.ui.popUp.PopUp(PopUpController.PopUpType.type0, false, null, false);
                Singleton<GameManager>.Instance.ui.commons.combinedButton.SetActive(true);
                Singleton<GameManager>.Instance.ui.plays.controls.chatList.ExpandButton.GetComponent<UnityEngine.UI.Button>().enabled = true;
            }
            this.isBadNetUIDisplaying = visible;
        }

        static LuaInterface.LuaFunction m_Hook_SynchronizeServerTime = null;
        static LuaInterface.LuaFunction m_Fix_SynchronizeServerTime = null;
        [LuaInterface.NoToLua]
		public void SynchronizeServerTime() {
            if (m_Hook_SynchronizeServerTime != null)
            {
                m_Hook_SynchronizeServerTime.Call(this);
                return;
            }
            if (m_Fix_SynchronizeServerTime != null)
            {
                m_Fix_SynchronizeServerTime.Call(this);
            }
			// Single play skips pinging entirely, leaving the queue and sendTime untouched.
			if( GameModeHelper.singlePlay )
				return;

			// if disconnect pinging stop and clear queue
			if(Messenger.IsConnected() == false) {
				// Clearing on disconnect means later throttling checks and reply matching only see
				// send times from the current connection.
				if(m_SendPingTimeQueue.Count > 0)
					m_SendPingTimeQueue.Clear();
				return;
			}

			// 최소 주기보다 덜 지났다면 ping 보내지 않는다.
			if( Time.realtimeSinceStartup < sendTime + pingIntervalMin )
				return;

			// local Lost 		->		서버와 로컬의 시간차이가 발생한 경우
			if( Time.realtimeSinceStartup < sendTime + pingInterval ) // 현재 시간이 마지막 핑을 체크 시간 + 핑 간격 보다 작을 경우
			{
				// Between pingIntervalMin and pingInterval after the last send, a ping goes out
				// only when earlier pings are still queued and enough time has passed since the
				// oldest; from pingInterval onward a ping is always sent.
				if ( m_SendPingTimeQueue.Count <= 0 ) // 핑을 보내지 않았을 경우면 -> 보낸다
					return;
				else											// 핑을 보냈지만
				{
					// The wait grows with the number of queued sends; e.g. with five queued, the
					// oldest at 10 s and pingInterval 1, no early ping is sent before 15 s.
					if( Time.realtimeSinceStartup <  (m_SendPingTimeQueue.Peek()  + (pingInterval*m_SendPingTimeQueue.Count) )) // 보낸 핑들의 시간이 훨씬 큰 경우면   
						return;
				}
			}

			// The send time is queued before the message goes out, so the newest queue entry
			// always belongs to index pingIndex minus one, which ProcessPing relies on.
			m_SendPingTimeQueue.Enqueue(Time.realtimeSinceStartup);
			if( m_SendPingTimeQueue.Count > m_MaxSendPingTimeQueueCount )
				m_SendPingTimeQueue.Dequeue();

			Ping ping = new Ping();
			ping.peerID = Message.Channel.peerID;

			ping.index = pingIndex++;
			ping.latency = Messenger.m_fLatency;
			// The client's local clock goes in the serverTime field, and the current latency
			// estimate in latency.
			ping.serverTime = GameTime.local;

			Messenger.Send(Message.Channel.THIS_GAME_CLIENT, ping);

			// ProcessPing uses this latest send time when the reply's own send time is not queued.
			sendTime = Time.realtimeSinceStartup;
		}

        static LuaInterface.LuaFunction m_Hook_ProcessPing = null;
        static LuaInterface.LuaFunction m_Fix_ProcessPing = null;
        [LuaInterface.NoToLua]
		public void ProcessPing( Packet packet )
		{
            if (m_Hook_ProcessPing != null)
            {
                m_Hook_ProcessPing.Call(this, packet);
                return;
            }
            if (m_Fix_ProcessPing != null)
            {
                m_Fix_ProcessPing.Call(this, packet);
            }
			Ping ping = (Ping)packet.message;
			float serverTime = ping.serverTime; 
			float receiveTime = Time.realtimeSinceStartup;
			float sentAt = sendTime;
			// age counts how many pings were sent after this one; e.g. with pingIndex 7 and a
			// reply for index 4, age is 2, and with five queued times that selects sentTimes[2].
			// The subtraction is unsigned, so an index newer than any sent wraps to a huge age,
			// and any age past the queue length falls back to the last sendTime.
			uint age = pingIndex - 1 - ping.index;
			float[] sentTimes = m_SendPingTimeQueue.ToArray();
			if( age < sentTimes.Length )
				sentAt = sentTimes[sentTimes.Length - 1 - (int)age];
			// Halving the round trip treats the outbound and return legs as taking equal time.
			serverLatency = (receiveTime - sentAt) / 2;

			// 서버와 클라이언트 사이 레이턴시를 저장한다.
			Messenger.m_fLatency = serverLatency;

			listLatency.Add (serverLatency );

			// Server time is estimated as the reply's timestamp plus one-way latency, giving the
			// server clock as of arrival.
			GameTime.serverTime = serverTime + serverLatency ;

			// 클라이언트에서 핑을 받은 시간 
			pingPacketReceiveTime = Time.realtimeSinceStartup;
			
			// The history is emptied, not trimmed, once it reaches eleven entries, so it holds at
			// most ten after this method returns.
			if( listLatency.Count > 10 )
				listLatency.Clear();

			HandleBadNetUser(serverLatency);
		}

        static LuaInterface.LuaFunction m_Hook_HandleBadNetUser = null;
        static LuaInterface.LuaFunction m_Fix_HandleBadNetUser = null;
        [LuaInterface.NoToLua]
        void HandleBadNetUser(float latency)
        {
            if (m_Hook_HandleBadNetUser != null)
            {
                m_Hook_HandleBadNetUser.Call(this, latency);
                return;
            }
            if (m_Fix_HandleBadNetUser != null)
            {
                m_Fix_HandleBadNetUser.Call(this, latency);
            }
            // No popup decision is made for observers, in manual mode, in single play or while
            // display is disabled, and the latency is not recorded in those cases.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                return;
            if (!this.enabledBadNetDisplay)
                return;
            if (Singleton<GameManager>.Instance.manual)
                return;
            if (GameModeHelper.singlePlay)
                return;

            listLatencyForBadNet.Add (latency);

			if (listLatencyForBadNet.Count >= 1) {
				
				float avgLatency = 0;
                // After sorting ascending, more than three samples drop the largest one from the
                // average; with three or fewer, all are used.
                listLatencyForBadNet.Sort((float x1, float x2) =>
                {
                    return x1.CompareTo(x2);
                });

				int latencyCount = (listLatencyForBadNet.Count > 3) ? listLatencyForBadNet.Count -1 : listLatencyForBadNet.Count;

				for (int i = 0; i < latencyCount; i++) {
					avgLatency += listLatencyForBadNet [i];
				}

				// Converted to milliseconds for the 250 ms threshold; because the list is cleared
				// at the end of every call, each evaluation sees only the sample just added, so
				// 0.3 s gives 300 and shows the popup while 0.2 s gives 200 and hides it.
				avgLatency *= 1000;
				avgLatency /= latencyCount;
				// 핑체크 
                if ((int)avgLatency >= 250)
                {
                    if (!this.isBadNetUIDisplaying)
                    {
                        this.SetVisibleBadNetDisplayUI(true);
                    }
                }
                else if (this.isBadNetUIDisplaying)
                {
                    this.SetVisibleBadNetDisplayUI(false);
                }

				listLatencyForBadNet.Clear (); // 핑 계산이 끝났다면 지워주는 과정이 필요하다.
			}

        }
	}
}
