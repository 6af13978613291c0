/*
 * Implements IMessenger in-process by looping sent messages back, with no network. Send queues a
 * deep-cloned message only for subscribed channels. Receive takes the first message matching both
 * channel and packet id. ReadAll moves every queued message out to the caller except those on
 * channels 11000 and 10100, which stay until Receive takes them. A Start coroutine periodically
 * raises isLag to simulate delay. Each public method with Lua fields can be replaced by its Hook
 * function, or preceded by its Fix function.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FB.Network;
using ProtoBuf;
using UnityEngine;
using LuaInterface;

namespace FB
{
	public class LocalMessenger : MonoBehaviour, IMessenger
	{
		[Serializable]
		public class HeaderAndMessage
		{
			public ushort packetID;

			public uint channel;

			public IExtensible message;

			/// <summary>
			/// Static and shared by every instance. It holds the last ToObj failure and is not
			/// reset when a later call succeeds.
			/// </summary>
			public static string error = string.Empty;

			public HeaderAndMessage(ushort packetID, uint channel, IExtensible m)
			{
				this.packetID = packetID;
				this.channel = channel;
				message = Serializer.DeepClone(m);
			}

			public T ToObj<T>() where T : class
			{
				return (T)ToObj(typeof(T));
			}

			public object ToObj(Type type)
			{
				try
				{
					string typeName = type.Name.ToLower();
					// The type is checked instead of cast, so a mismatch gives null plus an error
					// message rather than an exception.
					object value = type.IsInstanceOfType(message) ? message : null;
					if (value == null)
					{
						error = "Message." + typeName + " is null.";
					}
					return value;
				}
				catch (Exception ex)
				{
					error = ex.Message;
					return null;
				}
			}
		}

		public List<HeaderAndMessage> localPool = new List<HeaderAndMessage>();

		public List<uint> subscribes = new List<uint>();

		/// <summary>
		/// When this is zero or less, isLag never becomes true.
		/// </summary>
		public float maxDelay;

		public bool isLag;

		private static LuaFunction m_Hook_Start;

		private static LuaFunction m_Fix_Start;

		private System.Action onConnected;

		private static LuaFunction m_Hook_SetOnConnected;

		private static LuaFunction m_Fix_SetOnConnected;

		private static LuaFunction m_Hook_EndConnection;

		private static LuaFunction m_Fix_EndConnection;

		private static LuaFunction m_Hook_IsConnected;

		private static LuaFunction m_Fix_IsConnected;

		private static LuaFunction m_Hook_ReadAll;

		private static LuaFunction m_Fix_ReadAll;

		private static LuaFunction m_Hook_Subscribe;

		private static LuaFunction m_Fix_Subscribe;

		/// <summary>
		/// Each cycle spends 1 s with isLag false, then, if maxDelay is positive, a random
		/// 0..maxDelay seconds with isLag true. Example: maxDelay 0.5 gives about 1 s of normal
		/// traffic, then up to 0.5 s of lag.
		/// </summary>
		private IEnumerator Start()
		{
			if (m_Hook_Start != null)
			{
				m_Hook_Start.Call(this);
				yield break;
			}
			if (m_Fix_Start != null)
			{
				m_Fix_Start.Call(this);
			}
			while (true)
			{
				isLag = false;
				yield return new WaitForSeconds(1f);
				if (maxDelay > 0f)
				{
					isLag = true;
					yield return new WaitForSeconds(UnityEngine.Random.Range(0f, maxDelay));
				}
			}
		}

		public void SetOnConnected(System.Action onConnected)
		{
			if (m_Hook_SetOnConnected != null)
			{
				m_Hook_SetOnConnected.Call(this, onConnected);
				return;
			}
			if (m_Fix_SetOnConnected != null)
			{
				m_Fix_SetOnConnected.Call(this, onConnected);
			}
			this.onConnected = onConnected;
		}

		public void SetOnLoginFail(System.Action onLoginFail)
		{
		}

		public void SetOnJoinFail(System.Action onJoinFail)
		{
		}

		public void EndConnection()
		{
			if (m_Hook_EndConnection != null)
			{
				m_Hook_EndConnection.Call(this);
				return;
			}
			if (m_Fix_EndConnection != null)
			{
				m_Fix_EndConnection.Call(this);
			}
		}

		public bool IsConnected()
		{
			if (m_Hook_IsConnected != null)
			{
				return Convert.ToBoolean(m_Hook_IsConnected.Call(this)[0]);
			}
			if (m_Fix_IsConnected != null)
			{
				m_Fix_IsConnected.Call(this);
			}
			// Reports true unless a hook returns otherwise.
			return true;
		}

		public void Send<T>(uint channel, T obj) where T : class
		{
			// The id comes from Message.ToID<T>() narrowed to ushort. Messages for unsubscribed
			// channels are dropped without notice. obj must implement IExtensible or the cast
			// throws.
			ushort packetID = (ushort)Message.ToID<T>();
			if (subscribes.Contains(channel))
			{
				if (Define.IN_TYPE_DEBUG && Define.OUT_TYPE_DEBUG && packetID != 140)
				{
					Newtonsoft.Json.JsonConvert.SerializeObject(obj);
				}
				localPool.Add(new HeaderAndMessage(packetID, channel, (IExtensible)obj));
			}
		}

		public void ReadAll(List<Packet> pool)
		{
			if (m_Hook_ReadAll != null)
			{
				m_Hook_ReadAll.Call(this, pool);
				return;
			}
			if (m_Fix_ReadAll != null)
			{
				m_Fix_ReadAll.Call(this, pool);
			}
			for (int i = 0; i < localPool.Count; i++)
			{
				// Messages on these two channels are never handed to pool. They stay in localPool
				// for Receive.
				if (localPool[i].channel != 11000 && localPool[i].channel != 10100)
				{
					Packet item = new Packet(localPool[i].packetID, (int)localPool[i].channel, localPool[i].message);
					pool.Add(item);
				}
			}
			// The predicate matches the copy filter above, so exactly the copied messages are
			// removed.
			localPool.RemoveAll((HeaderAndMessage x) => x.channel != 11000 && x.channel != 10100);
		}

		/// <summary>
		/// While isLag is true this returns null and leaves the queue untouched. Otherwise it takes
		/// the oldest message with this channel and type, removing it so it is delivered once.
		/// </summary>
		public T Receive<T>(uint channel) where T : class
		{
			if (isLag)
			{
				return null;
			}
			PacketID packetID = Message.ToID<T>();
			HeaderAndMessage headerAndMessage = null;
			int index = -1;
			for (int i = 0; i < localPool.Count; i++)
			{
				HeaderAndMessage headerAndMessage2 = localPool[i];
				if (headerAndMessage2.channel == channel && headerAndMessage2.packetID == (int)packetID)
				{
					headerAndMessage = headerAndMessage2;
					index = i;
					break;
				}
			}
			if (headerAndMessage != null)
			{
				localPool.RemoveAt(index);
				return (T)headerAndMessage.message;
			}
			return null;
		}

		public void Subscribe(uint channel)
		{
			if (m_Hook_Subscribe != null)
			{
				m_Hook_Subscribe.Call(this, channel);
				return;
			}
			if (m_Fix_Subscribe != null)
			{
				m_Fix_Subscribe.Call(this, channel);
			}
			// Subscribing again to the same channel has no effect.
			if (!subscribes.Contains(channel))
			{
				subscribes.Add(channel);
			}
		}
	}
}
