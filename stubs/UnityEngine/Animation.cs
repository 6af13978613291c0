// Stand-in for the Unity engine (animation): clips, curves and controllers keep their data; an Animator keeps its
// parameters and the state last played, whose normalized time runs with Time.time. No pose is computed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorCullingMode { AlwaysAnimate }

	public struct Keyframe
	{
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		readonly List<Keyframe> m_Keys = new List<Keyframe>();
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys { get { return m_Keys.ToArray(); } set { m_Keys.Clear(); m_Keys.AddRange(value); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); } }
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd == timeStart ? 0 : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, slope), new Keyframe(timeEnd, valueEnd, slope, 0));
		}

		// Adds a key with tangents along its neighbours; returns its index, or -1 when a key is already at that time.
		public int AddKey(float time, float value)
		{
			int i = m_Keys.FindIndex(k => k.time >= time);
			if (i >= 0 && m_Keys[i].time == time) return -1;
			if (i < 0) i = m_Keys.Count;
			m_Keys.Insert(i, new Keyframe(time, value));
			float slope = 0;
			if (i > 0 && i < m_Keys.Count - 1) slope = (m_Keys[i + 1].value - m_Keys[i - 1].value) / (m_Keys[i + 1].time - m_Keys[i - 1].time);
			m_Keys[i] = new Keyframe(time, value, slope, slope);
			return i;
		}

		// Hermite interpolation between the keys around time; clamped to the first and last key outside them.
		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0) return 0;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}

	public class AnimationEvent
	{
		public float time { get; set; }
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public bool isLooping { get; set; }
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); m_Events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); m_Events.Sort((a, b) => a.time.CompareTo(b.time)); }
	}

	public class Avatar : Object { }

	public class RuntimeAnimatorController : Object
	{
		public virtual AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimationClip this[string name]
		{
			get { AnimationClip c; if (m_Overrides.TryGetValue(name, out c)) return c; return Array.Find(Base(), x => x != null && x.name == name); }
			set { m_Overrides[name] = value; }
		}
		AnimationClip[] Base() { return runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0]; }
		// The controller's clips with the overrides put in their place.
		public override AnimationClip[] animationClips { get { return Array.ConvertAll(Base(), c => c != null && m_Overrides.ContainsKey(c.name) ? m_Overrides[c.name] : c); } }
	}

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		public int shortNameHash { get { return m_Hash; } }
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; internal set; }
		public bool loop { get; internal set; }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Hash; }
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
		int m_State;
		string m_StateName;
		float m_StateStart, m_StateOffset;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public bool applyRootMotion { get; set; }
		public float speed { get; set; } = 1f;
		public bool isInitialized { get { return runtimeAnimatorController != null; } }

		// CRC-32 of the name, so equal names give equal hashes.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		T Get<T>(int id) { object v; return m_Params.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
		public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
		/// <summary>
		/// dampTime and deltaTime are ignored, so the parameter takes the value at once, where
		/// Unity would move it toward the value over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
		/// <summary>
		/// The trigger stays true until it is set again, since no transition here uses it up as one
		/// would in Unity.
		/// </summary>
		public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }

		AnimationClip StateClip()
		{
			if (runtimeAnimatorController == null || m_StateName == null) return null;
			return Array.Find(runtimeAnimatorController.animationClips, c => c != null && c.name == m_StateName);
		}
		void Enter(string stateName, int hash, float normalizedTime)
		{
			m_StateName = stateName; m_State = hash; m_StateStart = Time.time;
			m_StateOffset = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
		}
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, StringToHash(stateName), normalizedTime); }
		/// <summary>
		/// No state name is kept, so no clip is found for the state: the clip info comes back empty
		/// and the length falls back to 1.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime) { Enter(null, stateNameHash, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1, float.NegativeInfinity); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { CrossFade(stateName, transitionDuration, layer, float.NegativeInfinity); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Enter(stateName, StringToHash(stateName), normalizedTime); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer) { CrossFade(stateName, transitionDuration, layer); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer, float fixedTime) { CrossFade(stateName, transitionDuration, layer); }
		/// <summary>
		/// Always false, and the next state below is always empty, because CrossFade enters its
		/// state at once with no blend, unlike Unity, which reports the transition while it lasts.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
		public void Stop() { m_StateName = null; m_State = 0; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimationClip clip = StateClip();
			float length = clip != null && clip.length > 0 ? clip.length : 1f;
			// Normalized time is worked out from Time.time; for example, an offset of 0, 2 s since
			// entering, speed 1 and a clip of length 4 give 0.5. It keeps growing past 1 with no
			// clamp.
			return new AnimatorStateInfo { m_Hash = m_State, length = length, speed = speed, loop = clip != null && clip.isLooping, normalizedTime = m_StateOffset + (Time.time - m_StateStart) * speed / length };
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			AnimationClip clip = StateClip();
			return clip != null ? new[] { new AnimatorClipInfo { clip = clip, weight = 1 } } : new AnimatorClipInfo[0];
		}
		public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// Legacy Animation: keeps its clip and when it was started.
	public class Animation : Behaviour
	{
		float m_Started = -1;
		public AnimationClip clip { get; set; }
		/// <summary>
		/// It only checks the clip's length, so it turns false even for a looping clip, which Unity
		/// would keep playing.
		/// </summary>
		public bool isPlaying { get { return m_Started >= 0 && clip != null && Time.time - m_Started < clip.length; } }
		public bool Play() { m_Started = Time.time; return clip != null; }
	}
}
