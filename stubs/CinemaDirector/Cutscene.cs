// Stand-in for Cinema Director's Cutscene: a timeline of Duration seconds that plays over the frames;
// its tracks are not there, so playing only moves its running time.
using UnityEngine;

namespace CinemaDirector
{
	public class Cutscene : MonoBehaviour
	{
		[SerializeField] float duration = 30f;
		float m_RunningTime;
		bool m_Playing;

		public float Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		public void Play()
		{
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
			m_RunningTime = 0f;
		}

		public void SetRunningTime(float time)
		{
			m_RunningTime = Mathf.Clamp(time, 0f, duration);
		}

		void Update()
		{
			if (!m_Playing)
				return;
			m_RunningTime += Time.deltaTime;
			if (m_RunningTime >= duration)
			{
				m_RunningTime = duration;
				m_Playing = false;
			}
		}
	}
}
