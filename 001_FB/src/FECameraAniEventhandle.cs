/*
 * Lets callers set the playback speed of the Animator on this object, which Awake caches, so
 * SetAniSpeed relies on Awake having run.
 */
using UnityEngine;

public class FECameraAniEventhandle : MonoBehaviour
{
	private Animator animator;

	private void Awake()
	{
		this.animator = base.GetComponent<Animator>();
	}

	public void SetAniSpeed(float speed)
	{
		this.animator.speed = speed;
	}
}
