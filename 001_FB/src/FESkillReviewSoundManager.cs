/*
 * Indexes this GameObject's AudioSources by lower-cased clip name at Start, so Play finds a sound
 * case-insensitively; an unknown name only logs a warning.
 */
using UnityEngine;
using System.Collections.Generic;

public class FESkillReviewSoundManager : MonoBehaviour
{
	public AudioClip bgm;
	public Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();
	void Start()
	{
		AudioSource[] tempSounds = GetComponents<AudioSource>();
		foreach(AudioSource source in tempSounds)
		{
			if (source.clip == null)
			{
				continue;
			}
			 // If two sources share a clip name, Dictionary.Add throws.
			 sounds.Add(source.clip.name.ToLower(), source);
		}
	}
	public AudioSource Find(string clip)
	{
		if (sounds.ContainsKey(clip.ToLower()))
		{
			return sounds[clip.ToLower()];
		}
		return null;
	}

	public void Play(string clip, bool allowedPlaywhileInPlaying = true)
	{
		AudioSource audio = Find(clip);
		if (audio)
		{
			if (allowedPlaywhileInPlaying)
			{
				audio.Play();
			}
			else if (!audio.isPlaying)
			{
				audio.Play();
			}
		}
		else
		{
			Debug.LogWarning("can't find sound " + clip);
		}
	}
}
