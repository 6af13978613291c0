// Stand-in for the LuaFramework template's TimerManager: every Interval seconds each running TimerInfo's
// target gets TimerUpdate().
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
	public interface ITimerBehaviour
	{
		void TimerUpdate();
	}

	public class TimerInfo
	{
		public long tick;
		public bool stop;
		public bool delete;
		public Object target;
		public string className;

		public TimerInfo(string className, Object target)
		{
			this.className = className;
			this.target = target;
		}
	}

	public class TimerManager : MonoBehaviour
	{
		public float Interval = 1f;
		readonly List<TimerInfo> m_Timers = new List<TimerInfo>();
		float m_Elapsed;
		bool m_Running;

		void Start()
		{
			StartTimer(Interval);
		}

		public void StartTimer(float value)
		{
			Interval = value;
			m_Elapsed = 0f;
			m_Running = true;
		}

		public void StopTimer()
		{
			m_Running = false;
		}

		public void AddTimerEvent(TimerInfo info)
		{
			if (!m_Timers.Contains(info))
				m_Timers.Add(info);
		}

		/// <summary>Adds the timer, first dropping one of the same class name.</summary>
		public void AddOrReplaceEvent(TimerInfo info)
		{
			m_Timers.RemoveAll(t => t.className == info.className);
			m_Timers.Add(info);
		}

		public void RemoveTimerEvent(TimerInfo info)
		{
			if (info != null) info.delete = true;
		}

		public void StopTimerEvent(TimerInfo info)
		{
			if (info != null) info.stop = true;
		}

		public void ResumeTimerEvent(TimerInfo info)
		{
			if (info != null) info.delete = info.stop = false;
		}

		void Update()
		{
			if (!m_Running)
				return;
			m_Elapsed += Time.deltaTime;
			if (m_Elapsed < Interval)
				return;
			m_Elapsed -= Interval;
			foreach (TimerInfo info in m_Timers.ToArray())
			{
				if (info.delete || info.target == null)
				{
					m_Timers.Remove(info);
					continue;
				}
				ITimerBehaviour timer = info.target as ITimerBehaviour;
				if (info.stop || timer == null)
					continue;
				timer.TimerUpdate();
				info.tick++;
			}
		}
	}
}
