/*
 * Plays OpenSoundName through AudioManager when the object is enabled and CloseSoundName when it
 * is disabled; an empty name skips that sound.
 */
using UnityEngine;

public class PanelSoundHelp : MonoBehaviour
{
    public string OpenSoundName;
    public string CloseSoundName;

    void OnEnable()
    {
        if (!string.IsNullOrEmpty(OpenSoundName))
        {
            AudioManager.Instance.PlayClip(OpenSoundName, false, null);
        }
    }

    void OnDisable()
    {
        // Checks IsCreated before using Instance, and any exception is swallowed, so disabling
        // never throws from here.
        try
        {
            if (!string.IsNullOrEmpty(CloseSoundName))
            {
                if (AudioManager.IsCreated())
                {
                    AudioManager.Instance.PlayClip(CloseSoundName, false, null);
                }
            }
        }
        catch
        {
        }
    }
}
