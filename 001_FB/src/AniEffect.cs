/*
 * Base component for one effect: Play starts the sound named clipName through AudioManager when it
 * is set, and subclasses add the rest.
 */
using UnityEngine;

public abstract class AniEffect : MonoBehaviour{

	public string clipName;
	public float duration = 0f;
	public float delay = 0f;
	
	public virtual void Init()
	{
	}

	public virtual void Play(System.Action actionDone = null)
	{
		if(!string.IsNullOrEmpty(clipName))
			SingletonMono<AudioManager>.Instance.PlayClip(clipName);  
	}

	public virtual void Pause(System.Action actionDone = null)
	{

	}
}
