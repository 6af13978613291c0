// Stand-in for the Unity engine (audio and particles): no sound is heard and no particle drawn; what plays, and for
// how long by its clip or duration, is kept.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_Start;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return m_Playing ? Time.time - m_Start : 0; } }
		public bool isPlaying { get { return m_Playing && clip != null && (loop || time < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f)); } }
		/// <summary>A source starts a clip (Play, PlayOneShot): what the host's speaker would sound; the start logs it</summary>
		public static event System.Action<AudioSource, AudioClip> started;
		public void Play() { m_Playing = true; m_Start = Time.time; if (started != null && clip != null) started(this, clip); }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip) { if (started != null && clip != null) started(this, clip); }
	}

	public enum ParticleSystemSimulationSpace { Local, Custom }

	public class ParticleSystem : Component
	{
		bool m_Playing;
		float m_Start;
		public Color startColor { get; set; } = Color.white;
		public ParticleSystemSimulationSpace simulationSpace { get; set; }
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float time { get { return m_Playing ? Time.time - m_Start : 0; } }
		public bool isPlaying { get { return m_Playing && (loop || time < duration); } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = true; p.m_Start = Time.time; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.m_Playing = false; }
		public void Clear() { }
		ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
	}
}
