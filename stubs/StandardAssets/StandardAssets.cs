// Stand-in for Unity Standard Assets: the ScreenOverlay image effect (keeps its settings, draws nothing) and
// the pivot-based camera rig that calls FollowTarget every frame for its target.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ScreenOverlay : MonoBehaviour
	{
		public float intensity = 1f;
	}
}

public abstract class PivotBasedCameraRig : MonoBehaviour
{
	[SerializeField] protected Transform m_Target;
	protected Transform m_Cam;
	protected Transform m_Pivot;

	/// <summary>The rig's camera is its child camera; the pivot is that camera's parent.</summary>
	protected virtual void Awake()
	{
		Camera cam = GetComponentInChildren<Camera>();
		m_Cam = cam != null ? cam.transform : transform;
		m_Pivot = m_Cam.parent != null ? m_Cam.parent : transform;
	}

	protected abstract void FollowTarget(float deltaTime);

	void LateUpdate()
	{
		if (m_Target != null && m_Target.gameObject.activeInHierarchy)
			FollowTarget(Time.deltaTime);
	}

	public virtual void SetTarget(Transform newTransform)
	{
		m_Target = newTransform;
		targetRigidbody = newTransform != null ? newTransform.GetComponent<Rigidbody>() : null;
	}

	/// <summary>The target's rigidbody, if it has one.</summary>
	public Rigidbody targetRigidbody { get; private set; }
}
