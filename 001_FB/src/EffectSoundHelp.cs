/*
 * Plays the sound named by SoundName through the AudioManager singleton when this object is
 * clicked. Awake hooks PlayAudio into a Button's onClick and into an EventTrigger's PointerClick,
 * whichever of them are on the object. Nothing plays while SoundName is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class EffectSoundHelp : MonoBehaviour
{
	public string SoundName = null;

	private Button btn;

	private EventTrigger et;

	private void Awake()
	{
		this.btn = base.gameObject.GetComponent<Button>();
		if (this.btn != null)
		{
			this.btn.onClick.AddListener(new UnityAction(this.PlayAudio));
		}
		this.et = base.gameObject.GetComponent<EventTrigger>();
		if (this.et != null)
		{
			// This entry is added to the existing triggers at runtime, so no inspector setup of
			// the EventTrigger is needed.
			EventTrigger.Entry entry = new EventTrigger.Entry();
			entry.callback.AddListener(delegate(BaseEventData a)
			{
				this.PlayAudio();
			});
			entry.eventID = EventTriggerType.PointerClick;
			this.et.triggers.Add(entry);
		}
	}

	private void PlayAudio()
	{
		if (!string.IsNullOrEmpty(this.SoundName))
		{
			AudioManager audioManager = SingletonMono<AudioManager>.Instance;
			string soundName = this.SoundName;
			// Click sounds play once, not looped, with no completion callback.
			bool isLoop = false;
            audioManager.PlayClip(soundName, isLoop, null);
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
		if (this.btn != null && this.btn.onClick != null)
		{
			// Removes every listener on onClick, not only the one added in Awake.
			this.btn.onClick.RemoveAllListeners();
		}
	}
}
