// Stand-in for the Unity engine: AsyncOperation, the handle of a load that finishes in a later frame.
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		bool m_Done;
		Action<AsyncOperation> m_Completed;

		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : m_Progress; } }

		internal void Complete()
		{
			if (m_Done) return;
			m_Done = true;
			if (m_Completed != null) m_Completed(this);
		}
	}
}
