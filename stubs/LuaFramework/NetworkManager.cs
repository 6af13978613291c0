// Stand-in for the LuaFramework template's NetworkManager, PanelManager and ByteBuffer. Socket events are
// queued and handed to the scripts' Network.OnSocket on the main thread; no socket server is reached from here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace LuaFramework
{
	public class ByteBuffer
	{
		readonly MemoryStream m_Stream = new MemoryStream();

		public ByteBuffer()
		{
		}


		public byte[] ToBytes()
		{
			return m_Stream.ToArray();
		}
	}

	public class NetworkManager : MonoBehaviour
	{
		static readonly Queue<KeyValuePair<int, ByteBuffer>> s_Events = new Queue<KeyValuePair<int, ByteBuffer>>();

		public void OnInit()
		{
			CallMethod("Start");
		}

		public void Unload()
		{
			CallMethod("Unload");
		}

		public object[] CallMethod(string func, params object[] args)
		{
			return Util.CallMethod("Network", func, args);
		}

		public static void AddEvent(int key, ByteBuffer value)
		{
			lock (s_Events)
				s_Events.Enqueue(new KeyValuePair<int, ByteBuffer>(key, value));
		}

		void Update()
		{
			while (true)
			{
				KeyValuePair<int, ByteBuffer> ev;
				lock (s_Events)
				{
					if (s_Events.Count == 0) return;
					ev = s_Events.Dequeue();
				}
				CallMethod("OnSocket", ev.Key, ev.Value);
			}
		}

		/// <summary>There is no socket server: the scripts get the disconnect event.</summary>
		public void SendConnect()
		{
			Debug.LogWarning("NetworkManager: no socket server to connect to");
			AddEvent(102, new ByteBuffer());
		}

		public void SendMessage(ByteBuffer buffer)
		{
			Debug.LogWarning("NetworkManager: not connected, message of " + buffer.ToBytes().Length + " bytes dropped");
		}

		/// <summary>A request the socket cannot carry: its failure callback runs.</summary>
		public void SendMessage(string message, LuaInterface.LuaFunction success, LuaInterface.LuaFunction fail)
		{
			Debug.LogWarning("NetworkManager: not connected, request dropped: " + message);
			if (fail != null) fail.Call(message);
		}

		public void SocketGet(string message, LuaInterface.LuaFunction success, LuaInterface.LuaFunction fail)
		{
			SendMessage(message, success, fail);
		}

		/// <summary>Going back into the socket session after a pause: there is no session here.</summary>
		public void GetBackinto(string message)
		{
			Debug.LogWarning("NetworkManager: no socket session to get back into: " + message);
		}

		public void GetBackinfoAfter()
		{
			Debug.LogWarning("NetworkManager: no socket session to get back into");
		}
	}

	public class PanelManager : MonoBehaviour
	{
		/// <summary>Creates the panel object under the UI root and hands it to the callback.</summary>
		public void CreatePanel(string name, LuaInterface.LuaFunction func, bool isAsync, bool keep)
		{
			GameObject panel = new GameObject(name + "Panel");
			GameObject root = GameObject.Find("Canvas");
			if (root != null)
				panel.transform.SetParent(root.transform, false);
			if (func != null)
				func.Call(panel);
		}
	}
}
