/*
 * Holds the tutorial's audio sources and clips, which are set in the inspector, and plays a given
 * clip on a given source unless sound effects are muted.
 */
using UnityEngine;

namespace FB
{
    /// <summary>The tutorial's sound effects: one source a kind of sound, and the clips they play.</summary>
    public class TutorialSFXController : MonoBehaviour
    {
        [System.Serializable]
        public class AudioSources
        {
            public AudioSource button, mcu, others, popup, success, turnOver;
        }

        [System.Serializable]
        public class AudioClips
        {
            public AudioClip buttonClick, exitButtonClick, popup, success, turnOver;
            /// <summary>
            /// These arrays default to empty rather than null.
            /// </summary>
            public AudioClip[] rewards = new AudioClip[0];
            public AudioClip[] mcVoices = new AudioClip[0];
        }

        public AudioSources audioSources = new AudioSources();
        public AudioClips audioClips = new AudioClips();

        /// <summary>
        /// Does nothing when either argument is null or SoundManager reports SFX muted. Otherwise
        /// the clip replaces the source's current clip before playing.
        /// </summary>
        public void Play(AudioSource source, AudioClip clip)
        {
            if (source != null && clip != null && !Singleton<SoundManager>.Instance.isSFXMuted)
            {
                source.clip = clip;
                source.Play();
            }
        }
    }
}
