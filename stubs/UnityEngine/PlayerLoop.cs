// Stand-in for the Unity engine: the frame loop that the program's start drives (the engine's own main loop).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal class Invocation { public string m_Method; public float m_Time, m_Repeat; }

		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<float, Action>> s_Timers = new List<KeyValuePair<float, Action>>();
		static readonly List<Action> s_MainThread = new List<Action>();
		static readonly List<Func<bool>> s_EndOfFrame = new List<Func<bool>>();
		internal static bool s_Quit;

		// Frame length in seconds when Application.targetFrameRate is not set.
		public static float frameStep = 1f / 60f;
		// Run waits so that frames follow the clock; false runs frames back to back.
		public static bool realTime = true;
		public static bool quitting { get { return s_Quit; } }

		internal static void Register(MonoBehaviour b) { if (!s_Behaviours.Contains(b)) s_Behaviours.Add(b); }
		internal static void Unregister(MonoBehaviour b) { s_Behaviours.Remove(b); }
		internal static void After(float seconds, Action a) { s_Timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, a)); }
		// Work done after the frame's destroys (a scene load); kept for the next frame while it answers false.
		internal static void EndOfFrame(Func<bool> work) { s_EndOfFrame.Add(work); }
		// Work from another thread (a finished download, a log line) runs in the next frame on the loop's thread.

		static bool Live(MonoBehaviour b) { return !b.m_Destroyed && b.m_Enabled && b.m_GameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_Started && Live(b) && b.Method(message) != null) b.Call(message);
		}

		// One frame: Start of new behaviours, FixedUpdate, Update, coroutines, Invoke, LateUpdate, end of frame, destroys.
		// Answers whether the game goes on (Application.Quit not called).
		public static bool Tick()
		{
			Time.Advance(Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : frameStep);
			Action[] posted;
			lock (s_MainThread) { posted = s_MainThread.ToArray(); s_MainThread.Clear(); }
			foreach (Action a in posted) Guard(a);
			foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (!b.m_Started && Live(b)) b.RunStart();
			Each("FixedUpdate");
			Each("Update");
			Coroutines(false);
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				foreach (Invocation i in b.m_Invokes.ToArray())
				{
					if (i.m_Time > Time.time || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) continue;
					if (i.m_Repeat > 0f) i.m_Time += i.m_Repeat; else b.m_Invokes.Remove(i);
					b.Call(i.m_Method);
				}
			}
			Each("LateUpdate");
			foreach (KeyValuePair<float, Action> t in s_Timers.ToArray())
				if (t.Key <= Time.time) { s_Timers.Remove(t); Guard(t.Value); }
			Coroutines(true);
			Object.FlushDestroys();
			foreach (Func<bool> w in s_EndOfFrame.ToArray())
			{
				bool done = true;
				try { done = w(); } catch (Exception e) { Debug.LogException(e); }
				if (done) s_EndOfFrame.Remove(w);
			}
			Object.FlushDestroys();
			return !s_Quit;
		}

		static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		static void Coroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				foreach (Coroutine c in b.m_Coroutines.ToArray())
					if (!b.m_Destroyed && c.Ready(endOfFrame)) c.Step();
		}

		// Runs frames until Application.Quit or maxFrames frames; returns the number of frames run.
		public static int Run(int maxFrames)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double start = Time.time;
			int n = 0;
			while (!s_Quit && n < maxFrames)
			{
				Tick();
				n++;
				if (realTime)
				{
					int wait = (int)((Time.time - start) * 1000.0 - clock.ElapsedMilliseconds);
					if (wait > 0) Thread.Sleep(wait);
				}
			}
			return n;
		}
	}
}
