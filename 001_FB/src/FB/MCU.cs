/*
 * Loads character voice clips from an asset bundle path, indexes them by behaviour and voice type
 * in static dictionaries, and plays a random matching clip on this object's AudioSource.
 * Initialize must run first: its coroutine finds each clip's MCVoiceTable row by file name, builds
 * a Voice and files it through AddVoice under the lower-case behaviour string and, when the name
 * maps to one, a CharacterBehaviour.ID. The PlaySound and PlaySoundMore overloads check CanPlay,
 * pick a clip through Find and hand it to PlayAudioClip. Because the collections are static, every
 * MCU instance shares them, and Uninitialize empties them for all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    /// <summary>
    /// Manager Character Voice 캐릭터 음성 관련 매니져
    /// (Players, Bench, Coach)
    /// </summary>
    public class MCU : MonoBehaviour
    {
        /// <summary>
        /// Maps a lower-case behaviour name, then a voice type, to the clips for that pair; it is
        /// filled only by AddVoice and emptied by Uninitialize.
        /// </summary>
        public static Dictionary<string, Dictionary<Voice.Type, List<Voice>>> voiceCollection = new Dictionary<string, Dictionary<Voice.Type, List<Voice>>>();
        /// <summary>
        /// Becomes true for a behaviour once any of its voices has DEFAULT timing; entries are
        /// never set to false, so a missing key is the only false case.
        /// </summary>
        public static Dictionary<string, bool> voiceDefaultTiming = new Dictionary<string, bool>();

        /// <summary>
        /// Holds the same flag as voiceDefaultTiming but keyed by behaviour ID, and is set only
        /// when CharacterBehaviour.name2ID resolves the name.
        /// </summary>
        public static Dictionary<CharacterBehaviour.ID, bool> behaviourVoiceDefaultTiming = new Dictionary<CharacterBehaviour.ID, bool>(new FastEnumIntEqualityComparer<CharacterBehaviour.ID>());
        /// <summary>
        /// Its values are the same bundle instances stored in voiceCollection, so a voice added
        /// later under either key is visible through both.
        /// </summary>
        public static Dictionary<CharacterBehaviour.ID, Dictionary<Voice.Type, List<Voice>>> behaviourVoiceCollection = new Dictionary<CharacterBehaviour.ID, Dictionary<Voice.Type, List<Voice>>>(new FastEnumIntEqualityComparer<CharacterBehaviour.ID>());

        public AudioSource audioSource;
        public GameObject model;

        /// <summary>
        /// 보이스 내용
        /// </summary>
        public class Voice
        {
            /// <summary>
            /// DEFAULT is value 0, which AddVoice tests with _timing == 0 and _Initialize uses when
            /// the table's Timing cell is empty.
            /// </summary>
            public enum Timing
            {
                DEFAULT,
                CUSTOM,
            }

            /// <summary>
            /// Null is value 0 and acts as the fallback bucket: Find uses it when the requested
            /// type has no clips, and an empty Type cell maps to it.
            /// </summary>
            public enum Type
            {
                Null,

                TwoPoint,
                ThreePoint,

                OneHanded,
                TwoHanded,

                OurTieScore,
                YourTieScore,
                Reversal,

                Five,
                Four,
                Three,
                Two,
                One,

                BuzzerBeater,
                OurBuzzerBeater,
                YourBuzzerBeater,

                Win,
                Lose,

                DunkFail,
            }

            public string _behaviour;
            public AudioClip _audioClip;
            public Timing _timing;
            public Type _type;

            public AudioSource _audioSource;

            public Voice(string behaviour, AudioClip audioClip, Timing timing, Type type)
            {
                // Loads the clip's sample data now rather than on first playback; a null clip
                // throws here before any field is set.
                audioClip.LoadAudioData();

                // Stored lower-case so it matches the keys used by voiceCollection and by
                // Find(string).
                _behaviour = behaviour.ToLower();
                _audioClip = audioClip;
                _timing = timing;
                _type = type;
            }
        }

        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            // Turning off auto-play keeps the source silent until PlayAudioClip assigns and starts
            // a clip.
            audioSource.playOnAwake = false;
        }

        /// <summary>
        /// Returns the coroutine so a caller can yield on it and wait until every clip has been
        /// indexed.
        /// </summary>
        public Coroutine Initialize()
        {
            return StartCoroutine(_Initialize());
        }

        /// <summary>
        /// Creates the behaviour bundle and type list on first use; the first time a behaviour
        /// appears, the new bundle is also registered under its CharacterBehaviour.ID if the name
        /// maps to one and that ID has no bundle yet. Example: two clips of one behaviour with
        /// types TwoPoint and Null produce one bundle holding two single-clip lists.
        /// </summary>
        private void AddVoice(MCVoiceTable.Row row, Voice voice)
        {
            Dictionary<Voice.Type, List<Voice>> voiceBundle;
            if (!voiceCollection.TryGetValue(row.Behaviour, out voiceBundle))
            {
                voiceBundle = new Dictionary<Voice.Type, List<Voice>>(new FastEnumIntEqualityComparer<Voice.Type>());
                voiceCollection.Add(row.Behaviour, voiceBundle);

                CharacterBehaviour.ID behaviourType;
                if (CharacterBehaviour.name2ID.TryGetValue(row.Behaviour, out behaviourType))
                {
                    // If another behaviour string already claimed this ID, the first bundle stays
                    // and this one is reachable only by name.
                    if (!behaviourVoiceCollection.ContainsKey(behaviourType))
                    {
                        behaviourVoiceCollection.Add(behaviourType, voiceBundle);
                    }
                }
            }

            List<Voice> voiceSet;
            if (!voiceBundle.TryGetValue(voice._type, out voiceSet))
            {
                voiceSet = new List<Voice>();
                voiceBundle.Add(voice._type, voiceSet);
            }

            voiceSet.Add(voice);

            // Sets the flag in both maps and never clears it here, so one DEFAULT voice marks the
            // whole behaviour.
            if (voice._timing == 0)
            {
                voiceDefaultTiming[row.Behaviour] = true;

                CharacterBehaviour.ID behaviourType;
                if (CharacterBehaviour.name2ID.TryGetValue(row.Behaviour, out behaviourType))
                {
                    behaviourVoiceDefaultTiming[behaviourType] = true;
                }
            }
        }

        /// <summary>
        /// Runs through every clip under the path synchronously and yields once at the end, so the
        /// coroutine finishes on the frame after Initialize starts it.
        /// </summary>
        private IEnumerator _Initialize()
        {
            string path = "Assets/FBCharacterSystem/Res/AudioClip/MCU";

            foreach (AudioClip audioClip in AssetBundleLoader.LoadAllAsset<AudioClip>(path))
            {
                // Clips whose name has no row in the voice table are skipped and never indexed.
                MCVoiceTable.Row row = MCVoiceTable.Find_FileName(audioClip.name);
                if (row == null)
                {
                    continue;
                }

                // Changes the table's own Row object, so other readers of MCVoiceTable rows also
                // see the lower-case Behaviour.
                row.Behaviour = row.Behaviour.ToLower();

                // Empty cells fall back to value 0, meaning DEFAULT timing and Null type.
                // Non-empty cells are parsed case-insensitively, and a name missing from the enum
                // makes Enum.Parse throw, which stops the coroutine.
                Voice.Timing timing = string.IsNullOrEmpty(row.Timing) ? 0 : (Voice.Timing)Enum.Parse(typeof(Voice.Timing), row.Timing, true);
                Voice.Type type = string.IsNullOrEmpty(row.Type) ? 0 : (Voice.Type)Enum.Parse(typeof(Voice.Type), row.Type, true);
                Voice voice = new Voice(row.Behaviour, audioClip, timing, type);
                // Each Voice records the AudioSource of the instance that loaded it.
                voice._audioSource = audioSource;

                AddVoice(row, voice);
            }

            Singleton<GameManager>.Instance.ui.loading.UpdateInfo("MCU Sound Resources Loading Complete");

            yield return null;
        }

        /// <summary>
        /// Stops playback, drops the clip references, then clears every nested list and dictionary.
        /// Since the ID map shares its bundles with voiceCollection, those bundles are already
        /// empty before behaviourVoiceCollection is cleared.
        /// </summary>
        public void Uninitialize()
        {
            StopSound();

            if (audioSource != null)
            {
                audioSource.clip = null;
            }

            foreach (KeyValuePair<string, Dictionary<Voice.Type, List<Voice>>> voice in voiceCollection)
            {
                foreach (KeyValuePair<Voice.Type, List<Voice>> type in voice.Value)
                {
                    foreach (Voice clip in type.Value)
                    {
                        clip._audioClip = null;
                    }

                    type.Value.Clear();
                }

                voice.Value.Clear();
            }

            voiceCollection.Clear();
            voiceDefaultTiming.Clear();

            behaviourVoiceCollection.Clear();
            behaviourVoiceDefaultTiming.Clear();
        }

        /// <summary>
        /// Returns a random clip from the requested type's list. If that list is missing or empty
        /// it falls back to the Null list, and it returns null when neither has clips. Example:
        /// asking for Three when the bundle holds only two Null clips returns one of those two.
        /// </summary>
        private AudioClip Find(Dictionary<Voice.Type, List<Voice>> voiceBundle, Voice.Type type = Voice.Type.Null)
        {
            List<Voice> voiceSet;
            if (!voiceBundle.TryGetValue(type, out voiceSet) || voiceSet.Count <= 0)
            {
                if(type != Voice.Type.Null)
                {
                    if(!voiceBundle.TryGetValue(Voice.Type.Null, out voiceSet) || voiceSet.Count <= 0)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            // Random.Range with int arguments excludes the upper bound, so the index always lies
            // in 0..Count-1.
            int index = UnityEngine.Random.Range(0, voiceSet.Count);
            return voiceSet[index]._audioClip;
        }

        /// <summary>
        /// An unknown behaviour yields null.
        /// </summary>
        private AudioClip Find(string key, Voice.Type type = Voice.Type.Null)
        {
            key = key.ToLower();

            Dictionary<Voice.Type, List<Voice>> voiceBundle;
            if (!voiceCollection.TryGetValue(key, out voiceBundle))
            {
                return null;
            }

            return Find(voiceBundle, type);
        }

        /// <summary>
        /// Reaches only behaviours whose name resolved to an ID during loading.
        /// </summary>
        private AudioClip Find(CharacterBehaviour.ID id, Voice.Type type = Voice.Type.Null)
        {
            Dictionary<Voice.Type, List<Voice>> voiceBundle;
            if (!behaviourVoiceCollection.TryGetValue(id, out voiceBundle))
            {
                return null;
            }

            return Find(voiceBundle, type);
        }

        public bool PlayDefaultTimingSound(CharacterBehaviour.ID behaviour)
        {
            Array array = Enum.GetValues(typeof(CharacterBehaviour.ID));
            foreach (object obj in array)
            {
                CharacterBehaviour.ID id = (CharacterBehaviour.ID)obj;
            }

            return true;
        }

        /// <summary>
        /// Returns false both when the behaviour is unknown and when it has no DEFAULT voice.
        /// </summary>
        public bool IsDefaultTiming(string key)
        {
            key = key.ToLower();
            bool result;
            if (!voiceDefaultTiming.TryGetValue(key, out result))
            {
                return false;
            }
            return result;
        }

        public bool IsDefaultTiming(CharacterBehaviour.ID id)
        {
            bool result;
            if (!behaviourVoiceDefaultTiming.TryGetValue(id, out result))
            {
                return false;
            }
            return result;
        }

        public void PlaySound(string key, Voice.Type type = Voice.Type.Null)
        {
            PlaySoundMore(key, type);
        }

        public void PlaySound(CharacterBehaviour.ID id, Voice.Type type = Voice.Type.Null)
        {
            PlaySoundMore(id, type);
        }

        /// <summary>
        /// Blocks voices during highlight replay, outside the main game mode, while sound effects
        /// are muted, and when no AudioSource exists, checking in that order.
        /// </summary>
        private bool CanPlay()
        {
            if (ReplayManager.isHighlightMode)
            {
                return false;
            }

            if (GameModeHelper.isNotMainMode == true)
            {
                return false;
            }

            if (Singleton<SoundManager>.Instance.isSFXMuted == true)
            {
                return false;
            }

            if (this.audioSource == null)
                return false;

            return true;
        }

        /// <summary>
        /// Does nothing when CanPlay fails or Find returns no clip, so callers need not check for a
        /// missing behaviour or type.
        /// </summary>
        public void PlaySoundMore(string key, Voice.Type type = Voice.Type.Null, bool isStopPlaying = true, bool isIgnorePlaying = false)
        {
            if (CanPlay() == false)
            {
                return;
            }

            AudioClip audioClip = Find(key, type);
            if (audioClip == null)
            {
                return;
            }

            PlayAudioClip(audioClip, isStopPlaying, isIgnorePlaying);
        }

        public void PlaySoundMore(CharacterBehaviour.ID id, Voice.Type type = Voice.Type.Null, bool isStopPlaying = true, bool isIgnorePlaying = false)
        {
            if (CanPlay() == false)
            {
                return;
            }

            AudioClip audioClip = Find(id, type);
            if (audioClip == null)
            {
                return;
            }

            PlayAudioClip(audioClip, isStopPlaying, isIgnorePlaying);
        }

        /// <summary>
        /// When a clip is playing: with isStopPlaying true it is stopped; with it false and
        /// isIgnorePlaying true the new clip is dropped; with both false the new clip is assigned
        /// over it and Play is called.
        /// </summary>
        private void PlayAudioClip(AudioClip audioClip, bool isStopPlaying = true, bool isIgnorePlaying = false)
        {
            if (audioSource.isPlaying == true)
            {
                if (isStopPlaying == true)
                {
                    audioSource.Stop();
                }
                else if (isIgnorePlaying == true)
                {
                    return;
                }
            }

            audioSource.clip = audioClip;

            // On an inactive or disabled source the clip is only assigned, not played, and the
            // volume is left unchanged.
            if (audioSource.isActiveAndEnabled)
            {
                audioSource.Play();

                audioSource.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
            }
        }

        public void StopSound()
        {
            if (audioSource.isPlaying == true)
            {
                audioSource.Stop();
            }
        }
    }
}
