// Stand-in for the Unity engine: Coroutine and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal readonly IEnumerator m_Root;
		internal string m_MethodName;
		internal bool m_Done;
		object m_Wait;
		float m_WaitUntil;
		int m_StepFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Root = routine; m_Stack.Push(routine); }

		internal void Stop() { m_Done = true; m_Owner.m_Coroutines.Remove(this); }

		// Runs the routine up to its next yield.
		internal void Step()
		{
			m_StepFrame = Time.frameCount;
			m_Wait = null;
			while (!m_Done)
			{
				if (m_Stack.Count == 0) { Stop(); return; }
				IEnumerator e = m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
				if (m_Done) return;
				if (!more) { m_Stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction)) { m_Stack.Push((IEnumerator)y); continue; }
				m_Wait = y;
				if (y is WaitForSeconds) m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}

		// Whether the routine may go on in this phase of the frame (endOfFrame: the phase after LateUpdate).
		internal bool Ready(bool endOfFrame)
		{
			if (m_Done) return false;
			if (m_Wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || m_StepFrame >= Time.frameCount) return false;
			if (m_Wait is WaitForSeconds) return Time.time >= m_WaitUntil;
			if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
			if (m_Wait is CustomYieldInstruction) return !((CustomYieldInstruction)m_Wait).keepWaiting;
			if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
			// WaitForFixedUpdate has no branch above, so it resumes like yield null in the next
			// frame's normal phase, while Unity resumes it after the next FixedUpdate.
			return true;
		}
	}
}
