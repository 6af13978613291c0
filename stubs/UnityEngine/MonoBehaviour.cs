// Stand-in for the Unity engine: MonoBehaviour, with the life cycle called by reflection, coroutines, Invoke and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		const BindingFlags k_Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal bool m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal readonly List<PlayerLoop.Invocation> m_Invokes = new List<PlayerLoop.Invocation>();


		// The method of this name a script declares (in its class or a base class), with 0 or 1 parameter.
		internal MethodInfo Method(string name, int args = 0)
		{
			Type type = GetType();
			(Type, string, int) key = (type, name, args);
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(k_Flags | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethodDefinition) { m = mi; break; }
			s_Methods[key] = m;
			return m;
		}

		// Calls a message; an exception is logged and the frame goes on, as in the engine.
		internal object Call(string name)
		{
			MethodInfo m = Method(name);
			if (m == null) return null;
			try { return m.Invoke(this, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}
		internal bool Receive(string name, object value)
		{
			MethodInfo m = Method(name, 1);
			if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			{
				try { m.Invoke(this, new[] { value }); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				return true;
			}
			m = Method(name);
			if (m == null) return false;
			try { m.Invoke(this, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal override void OnAwake() { PlayerLoop.Register(this); Call("Awake"); }
		internal override void OnEnabled() { Call("OnEnable"); }
		internal override void OnDisabled() { Call("OnDisable"); if (!m_GameObject.activeInHierarchy || m_Destroyed) StopAllCoroutines(); }
		internal override void OnDestroyed() { StopAllCoroutines(); CancelInvoke(); Call("OnDestroy"); }
		internal override void DestroyComponent(bool live) { StopAllCoroutines(); base.DestroyComponent(live); PlayerLoop.Unregister(this); }
		internal void RunStart()
		{
			m_Started = true;
			object r = Call("Start");
			if (r is IEnumerator) StartCoroutine((IEnumerator)r);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			m_Coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = value == null ? Method(methodName) ?? Method(methodName, 1) : Method(methodName, 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			Coroutine c = StartCoroutine(e);
			if (c != null) c.m_MethodName = methodName;
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Root == routine) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_MethodName == methodName) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// Any repeat rate is stored here, whereas Unity throws when InvokeRepeating gets a
			// rate not above 0.00001.
			m_Invokes.Add(new PlayerLoop.Invocation { m_Method = methodName, m_Time = Time.time + time, m_Repeat = repeatRate });
		}
		public void CancelInvoke() { m_Invokes.Clear(); }
		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.m_Method == methodName); }
		public bool IsInvoking(string methodName) { return m_Invokes.Exists(i => i.m_Method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
