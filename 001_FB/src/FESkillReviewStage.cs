/*
 * Registers the most recently awakened stage in a static field that the review manager polls.
 */
using UnityEngine;

public class FESkillReviewStage : MonoBehaviour
{
	public Transform modelRoot;
	public Transform targetRim;
	public Camera mainCamera;

	public static FESkillReviewStage instance = null;

	void Awake()
	{
		instance = this;
	}
}
