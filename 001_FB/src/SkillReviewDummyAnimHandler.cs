/*
 * Empty receivers for the model's animation event, effect and sound callbacks.
 */
using UnityEngine;

public class SkillReviewDummyAnimHandler : MonoBehaviour {


	void OnAnimEvent(string evt)
	{
	}

	void OnAnimEffect(string evt)
	{
	}

	void OnAnimSound(string clip)
	{
	}
}
