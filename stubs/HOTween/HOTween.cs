// Stand-in for HOTween (Holoville): tweens that move a field or property of their target over the frames
// of the Unity stand-in, with delay, ease, loops, relative and "from" values, paths and callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad,
		EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInQuart, EaseOutQuart, EaseInOutQuart,
		EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseInExpo, EaseOutExpo, EaseInOutExpo,
		EaseInCirc, EaseOutCirc, EaseInOutCirc, EaseInElastic, EaseOutElastic, EaseInOutElastic,
		EaseInBack, EaseOutBack, EaseInOutBack, EaseInBounce, EaseOutBounce, EaseInOutBounce, AnimationCurve
	}

	public enum LoopType { Restart, Yoyo, YoyoInverse, Incremental }

	public enum PathType { Linear, Curved }

	[Flags]
	public enum Axis { X = 2, Y = 4, Z = 8, W = 16 }

	public class TweenEvent
	{
		public Tweener tween;
		public object[] parms;
	}

	/// <summary>The settings of a tween, set in a chain.</summary>
	public class TweenParms
	{
		internal class PropData
		{
			public string name;
			public object value;
			public bool relative;
		}

		internal readonly List<PropData> props = new List<PropData>();
		internal EaseType ease = EaseType.EaseOutQuart;
		internal AnimationCurve curve;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool autoKill = true;
		internal string id = "";
		internal bool paused;
		internal TweenDelegate.TweenCallback onStart, onComplete, onPlay, onPause;
		internal TweenDelegate.TweenCallbackWParms onUpdateWParms;
		internal object[] onUpdateParms;

		public TweenParms Prop(string p_propName, object p_endVal)
		{
			return Prop(p_propName, p_endVal, false);
		}

		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
		{
			props.RemoveAll(p => p.name == p_propName);
			props.Add(new PropData { name = p_propName, value = p_endVal, relative = p_isRelative });
			return this;
		}

		public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
		public TweenParms Ease(AnimationCurve p_animCurve) { ease = EaseType.AnimationCurve; curve = p_animCurve; return this; }
		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
		public TweenParms Loops(int p_loops) { loops = p_loops; return this; }
		public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }
		public TweenParms AutoKill(bool p_active) { autoKill = p_active; return this; }
		public TweenParms Id(string p_id) { id = p_id; return this; }
		/// <summary>Creates the tween paused.</summary>
		public TweenParms Pause() { paused = true; return this; }
		public bool hasProps { get { return props.Count > 0; } }
		public TweenParms OnStart(TweenDelegate.TweenCallback p_function) { onStart = p_function; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
		public TweenParms OnPlay(TweenDelegate.TweenCallback p_function) { onPlay = p_function; return this; }
		public TweenParms OnPause(TweenDelegate.TweenCallback p_function) { onPause = p_function; return this; }

		public TweenParms OnUpdate(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onUpdateWParms = p_function;
			onUpdateParms = p_funcParms;
			return this;
		}
	}

	public class Tweener
	{
		class Prop
		{
			public MemberInfo member;
			public Type type;
			public object start, end;
			public ABSTweenPlugin plugin;
		}

		readonly List<Prop> m_Props = new List<Prop>();
		readonly TweenParms m_Parms;
		readonly object m_Target;
		float m_Time;
		int m_CompletedLoops;
		bool m_Started, m_Paused, m_Reversed;

		public float duration { get; private set; }
		public float elapsed { get; private set; }
		public bool isComplete { get; private set; }
		public string id { get { return m_Parms.id; } }
		public object target { get { return m_Target; } }
		internal bool killed;

		internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
		{
			m_Target = target;
			this.duration = duration;
			m_Parms = parms;
			Type t = target.GetType();
			foreach (TweenParms.PropData p in parms.props)
			{
				Prop prop = new Prop();
				prop.member = (MemberInfo)t.GetProperty(p.name, BindingFlags.Public | BindingFlags.Instance) ?? t.GetField(p.name, BindingFlags.Public | BindingFlags.Instance);
				if (prop.member == null)
				{
					Debug.LogWarning("HOTween: " + t.Name + " has no property " + p.name);
					continue;
				}
				prop.type = prop.member is PropertyInfo ? ((PropertyInfo)prop.member).PropertyType : ((FieldInfo)prop.member).FieldType;
				prop.plugin = p.value as ABSTweenPlugin;
				object current = Get(prop);
				object value = prop.plugin != null ? current : p.relative ? Add(current, p.value) : Convert(p.value, prop.type);
				prop.start = isFrom ? value : current;
				prop.end = isFrom ? current : value;
				if (prop.plugin != null) prop.plugin.Init(current, p.relative);
				m_Props.Add(prop);
			}
			m_Paused = parms.paused;
			if (isFrom) Apply(0f);
		}

		object Get(Prop p)
		{
			return p.member is PropertyInfo ? ((PropertyInfo)p.member).GetValue(m_Target) : ((FieldInfo)p.member).GetValue(m_Target);
		}

		void Set(Prop p, object v)
		{
			if (p.member is PropertyInfo) ((PropertyInfo)p.member).SetValue(m_Target, v);
			else ((FieldInfo)p.member).SetValue(m_Target, v);
		}

		static object Convert(object v, Type t)
		{
			return t.IsInstanceOfType(v) ? v : System.Convert.ChangeType(v, t);
		}

		static object Add(object a, object b)
		{
			if (a is Vector3) return (Vector3)a + (Vector3)b;
			if (a is Vector2) return (Vector2)a + (Vector2)b;
			if (a is Vector4) return (Vector4)a + (Vector4)b;
			if (a is Color) return (Color)a + (Color)b;
			if (a is Quaternion) return (Quaternion)a * (Quaternion)b;
			if (a is int) return (int)a + System.Convert.ToInt32(b);
			return System.Convert.ToSingle(a) + System.Convert.ToSingle(b);
		}

		static object Lerp(object a, object b, float t)
		{
			if (a is Vector3) return Vector3.LerpUnclamped((Vector3)a, (Vector3)b, t);
			if (a is Vector2) return Vector2.LerpUnclamped((Vector2)a, (Vector2)b, t);
			if (a is Vector4) { Vector4 x = (Vector4)a, y = (Vector4)b; return x + (y - x) * t; }
			if (a is Color) return Color.LerpUnclamped((Color)a, (Color)b, t);
			if (a is Quaternion) return Quaternion.SlerpUnclamped((Quaternion)a, (Quaternion)b, t);
			if (a is int) return (int)Math.Round(Mathf.LerpUnclamped((int)a, (int)b, t));
			return Mathf.LerpUnclamped(System.Convert.ToSingle(a), System.Convert.ToSingle(b), t);
		}

		/// <summary>Sets every property to its value at eased position t of one loop.</summary>
		void Apply(float t)
		{
			float e = Easing.Evaluate(m_Parms.ease, m_Parms.curve, t);
			foreach (Prop p in m_Props)
			{
				if (p.plugin != null) { p.plugin.Apply(this, e, v => Set(p, v)); continue; }
				object start = p.start, end = p.end;
				if (m_Parms.loopType == LoopType.Incremental)
					for (int i = 0; i < m_CompletedLoops; i++) { object d = Lerp(end, start, -1f); start = end; end = d; }
				Set(p, Lerp(start, end, e));
			}
		}

		internal void Update(float dt)
		{
			if (m_Paused || isComplete) return;
			m_Time += m_Reversed ? -dt : dt;
			if (m_Time < m_Parms.delay && !m_Reversed) return;
			if (!m_Started)
			{
				m_Started = true;
				if (m_Parms.onStart != null) m_Parms.onStart();
			}
			float loopTime = m_Time - m_Parms.delay;
			if (duration <= 0f) loopTime = 0f;
			int loops = m_Parms.loops;
			m_CompletedLoops = duration > 0f ? (int)(loopTime / duration) : 0;
			bool done = m_Reversed ? loopTime <= 0f : loops >= 0 && (duration <= 0f || m_CompletedLoops >= Math.Max(loops, 1));
			float t;
			if (done)
			{
				m_CompletedLoops = m_Reversed ? 0 : Math.Max(loops, 1) - 1;
				t = m_Reversed ? 0f : 1f;
			}
			else
				t = (loopTime - m_CompletedLoops * duration) / duration;
			bool yoyo = (m_Parms.loopType == LoopType.Yoyo || m_Parms.loopType == LoopType.YoyoInverse) && (m_CompletedLoops & 1) == 1;
			if (yoyo) t = 1f - t;
			elapsed = Mathf.Clamp(loopTime - m_CompletedLoops * duration, 0f, duration);
			Apply(t);
			if (m_Parms.onUpdateWParms != null) m_Parms.onUpdateWParms(new TweenEvent { tween = this, parms = m_Parms.onUpdateParms });
			if (done)
			{
				isComplete = true;
				if (m_Parms.onComplete != null && !m_Reversed) m_Parms.onComplete();
				if (m_Parms.autoKill) killed = true;
			}
		}

		public void Play()
		{
			m_Paused = false;
			if (m_Parms.onPlay != null) m_Parms.onPlay();
		}

		public void Pause()
		{
			m_Paused = true;
			if (m_Parms.onPause != null) m_Parms.onPause();
		}

		public void Restart()
		{
			m_Time = 0f;
			m_Started = m_Reversed = isComplete = false;
			Apply(0f);
			Play();
		}

		public void Rewind()
		{
			m_Time = 0f;
			m_Started = isComplete = false;
			Apply(0f);
			m_Paused = true;
		}

		/// <summary>Plays backwards from where it is.</summary>
		public void Reverse()
		{
			m_Reversed = !m_Reversed;
			isComplete = false;
		}

		public void Complete()
		{
			if (isComplete) return;
			m_Reversed = false;
			m_Paused = false;
			m_Time = m_Parms.loops < 0 ? m_Parms.delay + duration : m_Parms.delay + duration * Math.Max(m_Parms.loops, 1);
			Update(0f);
		}

		public void Kill()
		{
			killed = true;
		}
	}

	public static class HOTween
	{
		static readonly List<Tweener> s_Tweens = new List<Tweener>();
		static GameObject s_Runner;

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (Tweener t in s_Tweens.ToArray())
				{
					if (!t.killed) t.Update(Time.deltaTime);
					if (t.killed) s_Tweens.Remove(t);
				}
			}
		}

		/// <summary>
		/// All three arguments are ignored here. The runner object is always made
		/// DontDestroyOnLoad, its name stays "HOTween", and no overwrite manager is set up. In
		/// HOTween, these arguments choose whether the instance is permanent, whether its name
		/// shows the tween count, and whether the overwrite manager is on.
		/// </summary>
		public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverwriteManager)
		{
			EnsureRunner();
		}

		static void EnsureRunner()
		{
			if (s_Runner != null) return;
			s_Runner = new GameObject("HOTween");
			UnityEngine.Object.DontDestroyOnLoad(s_Runner);
			s_Runner.AddComponent<Runner>();
		}

		static Tweener Add(object target, float duration, TweenParms parms, bool from)
		{
			EnsureRunner();
			Tweener t = new Tweener(target, duration, parms, from);
			s_Tweens.Add(t);
			if (parms.onPlay != null && !parms.paused) parms.onPlay();
			return t;
		}

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms) { return Add(p_target, p_duration, p_parms, false); }
		public static Tweener From(object p_target, float p_duration, TweenParms p_parms) { return Add(p_target, p_duration, p_parms, true); }

		static int Each(Func<Tweener, bool> match, Action<Tweener> action)
		{
			int n = 0;
			foreach (Tweener t in s_Tweens.ToArray())
				if (!t.killed && match(t)) { action(t); n++; }
			return n;
		}

		public static int Restart(string p_id) { return Each(t => t.id == p_id, t => t.Restart()); }
		public static int Restart(object p_target) { return Each(t => t.target == p_target, t => t.Restart()); }
		public static int Reverse(object p_target) { return Each(t => t.target == p_target, t => t.Reverse()); }
		public static int Play(string p_id) { return Each(t => t.id == p_id, t => t.Play()); }
		public static int Pause(string p_id) { return Each(t => t.id == p_id, t => t.Pause()); }
		public static int Play(object p_target) { return Each(t => t.target == p_target, t => t.Play()); }
		public static int Pause(object p_target) { return Each(t => t.target == p_target, t => t.Pause()); }
		public static int Kill() { return Each(t => true, t => t.Kill()); }
		/// <summary>
		/// The nested-tweens flag is ignored here because this stub has no sequences. The list only
		/// holds live tweens whose id matches. In HOTween, true also collects matching tweens
		/// nested inside sequences.
		/// </summary>
		public static List<Tweener> GetTweensById(string p_id, bool p_includeNestedTweens) { List<Tweener> l = new List<Tweener>(); Each(t => t.id == p_id, l.Add); return l; }
		public static int Kill(string p_id) { return Each(t => t.id == p_id, t => t.Kill()); }
	}

	/// <summary>Tweens made in the inspector of the HOTween visual editor; none are made without its data.</summary>
	public class HOTweenComponent : MonoBehaviour
	{
		public List<Tweener> generatedTweeners = new List<Tweener>();
	}

	static class Easing
	{
		internal static float Evaluate(EaseType ease, AnimationCurve curve, float t)
		{
			const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f, c4 = 2f * Mathf.PI / 3f, c5 = 2f * Mathf.PI / 4.5f;
			switch (ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
				case EaseType.EaseOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
				case EaseType.EaseInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutQuad: return 1f - (1f - t) * (1f - t);
				case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
				case EaseType.EaseInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
				case EaseType.EaseInQuart: return t * t * t * t;
				case EaseType.EaseOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
				case EaseType.EaseInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
				case EaseType.EaseInQuint: return t * t * t * t * t;
				case EaseType.EaseOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
				case EaseType.EaseInOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
				case EaseType.EaseInExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
				case EaseType.EaseOutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
				case EaseType.EaseInOutExpo: return t == 0f || t == 1f ? t : t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
				case EaseType.EaseInCirc: return 1f - Mathf.Sqrt(1f - t * t);
				case EaseType.EaseOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
				case EaseType.EaseInOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
				case EaseType.EaseInElastic: return t == 0f || t == 1f ? t : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * c4);
				case EaseType.EaseOutElastic: return t == 0f || t == 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * c4) + 1f;
				case EaseType.EaseInOutElastic: return t == 0f || t == 1f ? t : t < 0.5f ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * c5)) / 2f : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * c5) / 2f + 1f;
				case EaseType.EaseInBack: return c3 * t * t * t - c1 * t * t;
				case EaseType.EaseOutBack: return 1f + c3 * Mathf.Pow(t - 1f, 3f) + c1 * Mathf.Pow(t - 1f, 2f);
				case EaseType.EaseInOutBack: return t < 0.5f ? Mathf.Pow(2f * t, 2f) * ((c2 + 1f) * 2f * t - c2) / 2f : (Mathf.Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (t * 2f - 2f) + c2) + 2f) / 2f;
				case EaseType.EaseInBounce: return 1f - Bounce(1f - t);
				case EaseType.EaseOutBounce: return Bounce(t);
				case EaseType.EaseInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
				case EaseType.AnimationCurve: return curve != null ? curve.Evaluate(t) : t;
				default: return t;
			}
		}

		static float Bounce(float t)
		{
			const float n1 = 7.5625f, d1 = 2.75f;
			if (t < 1f / d1) return n1 * t * t;
			if (t < 2f / d1) return n1 * (t -= 1.5f / d1) * t + 0.75f;
			if (t < 2.5f / d1) return n1 * (t -= 2.25f / d1) * t + 0.9375f;
			return n1 * (t -= 2.625f / d1) * t + 0.984375f;
		}
	}
}
