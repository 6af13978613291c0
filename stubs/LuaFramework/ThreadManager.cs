// Stand-in for the LuaFramework template's ThreadManager: downloads and extractions run on a worker thread;
// each finished event is handed back on the main thread to its callback and sent as a facade message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using UnityEngine;

namespace LuaFramework
{
	public class ThreadEvent
	{
		public string Key;
		public List<object> evParams = new List<object>();
	}

	public class NotiData
	{
		public string evName;
		public object evParam;

		public NotiData(string name, object param)
		{
			evName = name;
			evParam = param;
		}
	}

	public class ThreadManager : MonoBehaviour
	{
		/// <summary>Bytes received by the download running now.</summary>
		public static long ReceivdData;
		static readonly HttpClient s_Http = new HttpClient();
		readonly Queue<KeyValuePair<ThreadEvent, Action<NotiData>>> m_Events = new Queue<KeyValuePair<ThreadEvent, Action<NotiData>>>();
		readonly Queue<KeyValuePair<NotiData, Action<NotiData>>> m_Done = new Queue<KeyValuePair<NotiData, Action<NotiData>>>();
		Thread m_Thread;
		volatile bool m_Stop;

		public void AddEvent(ThreadEvent ev, Action<NotiData> func)
		{
			lock (m_Events)
				m_Events.Enqueue(new KeyValuePair<ThreadEvent, Action<NotiData>>(ev, func));
			if (m_Thread == null || !m_Thread.IsAlive)
			{
				m_Stop = false;
				m_Thread = new Thread(Run) { IsBackground = true };
				m_Thread.Start();
			}
		}

		public void StopThread()
		{
			m_Stop = true;
		}

		void Run()
		{
			while (!m_Stop)
			{
				KeyValuePair<ThreadEvent, Action<NotiData>> item;
				lock (m_Events)
				{
					if (m_Events.Count == 0) return;
					item = m_Events.Dequeue();
				}
				NotiData result;
				try
				{
					result = Execute(item.Key);
				}
				catch (Exception e)
				{
					Debug.LogWarning(item.Key.Key + " failed: " + e.Message);
					continue;
				}
				lock (m_Done)
					m_Done.Enqueue(new KeyValuePair<NotiData, Action<NotiData>>(result, item.Value));
			}
		}

		/// <summary>UpdateDownload: (url, file) fetched to file. UpdateExtract: (source, destination) copied.</summary>
		static NotiData Execute(ThreadEvent ev)
		{
			string from = (string)ev.evParams[0], to = (string)ev.evParams[1];
			string dir = Path.GetDirectoryName(to);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			if (ev.Key == "UpdateDownload")
			{
				ReceivdData = 0;
				byte[] data = s_Http.GetByteArrayAsync(from).GetAwaiter().GetResult();
				ReceivdData = data.Length;
				File.WriteAllBytes(to, data);
				return new NotiData(ev.Key, to);
			}
			File.Copy(from, to, true);
			return new NotiData(ev.Key, to);
		}

		void Update()
		{
			while (true)
			{
				KeyValuePair<NotiData, Action<NotiData>> done;
				lock (m_Done)
				{
					if (m_Done.Count == 0) return;
					done = m_Done.Dequeue();
				}
				if (done.Value != null) done.Value(done.Key);
				AppFacade.Instance.SendMessageCommand(done.Key.evName, done.Key.evParam);
			}
		}

		void OnDestroy()
		{
			m_Stop = true;
		}
	}
}
