/*
 * Per-character sound component that plays state voices and sound effects through the character's
 * AudioSource components: source 0 for effects and source 1 for voices. State changes arrive at
 * OnCharacterStateChanged, which picks a voice key and hands it, as ChatSound also does, to
 * CharacterStateSound; that method asks the SoundManager singleton to play it. Every method first
 * checks a static Lua hook. A non-null m_Hook_ function replaces the C# body entirely, while a
 * non-null m_Fix_ function runs first and the C# body then follows. Awake must run before the
 * other methods, because it fills the source array they index.
 */
using LuaInterface;
using System;
using UnityEngine;

namespace FB
{
    /// <summary>
    /// ステート名からボイスを引いて喋らせます
    /// </summary>
    public class CharacterSound : MonoBehaviour
    {
        /// <summary>
        /// The Character on the same GameObject, set in Awake. It is passed to SoundManager and
        /// compared against the user's or the observed character.
        /// </summary>
        private Character character;                // PARENT
        /// <summary>
        /// Holds whether SoundManager reported the last state sound as played.
        /// </summary>
        private bool isPlayed;
        private float elapsedTime;

        /// <summary>
        /// These hook and fix fields are static, so one assignment changes the behaviour of every
        /// character at once. Each receives this as its first argument.
        /// </summary>
        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake;
        private static LuaFunction m_Hook_OnDestroy;
        private static LuaFunction m_Fix_OnDestroy;
        private static LuaFunction m_Hook_Initialize;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_CharacterStateSound;
        private static LuaFunction m_Fix_CharacterStateSound;
        private static LuaFunction m_Hook_ChatSound;
        private static LuaFunction m_Fix_ChatSound;
        private static LuaFunction m_Hook_OnCharacterStateChanged;
        private static LuaFunction m_Fix_OnCharacterStateChanged;
        private static LuaFunction m_Hook_PlaySFX;
        private static LuaFunction m_Fix_PlaySFX;
        private static LuaFunction m_Hook_StopAll;
        private static LuaFunction m_Fix_StopAll;
        private static LuaFunction m_Hook_PlayVoice;
        private static LuaFunction m_Fix_PlayVoice;

        /// <summary>
        /// Starts as two empty slots that Awake replaces with the actual components. StopAll's null
        /// checks cover slots that are still empty.
        /// </summary>
        private AudioSource[] _audioSource = new AudioSource[2];

        /// <summary>
        /// Exposes only the effects source; the voice source at index 1 has no accessor.
        /// </summary>
        public AudioSource audioSource { get { return _audioSource[0]; } }

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(new object[] { this });
                return;
            }
            if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(new object[] { this });
            }
            // 初期化
            character = GetComponent<Character>();
            // ボイス再生用も含め 2 用意する
            _audioSource = GetComponents<AudioSource>();
        }

        /// <summary>
        /// OnDestroy
        /// </summary>
        void OnDestroy()
        {
            if (m_Hook_OnDestroy != null)
            {
                m_Hook_OnDestroy.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnDestroy != null)
            {
                m_Fix_OnDestroy.Call(new object[] { this });
            }
            // Stops both sources and clears their clips when the component is destroyed.
            StopAll();
        }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        public bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                // A hook here must return a value; its first result is converted to the bool that
                // Initialize returns.
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }
            bool result = true;
            if (_audioSource == null)
            {
                result = false;
            }
            // Both sources start at half volume, the same 0.5 base that PlaySFX scales for other
            // characters. The indexing assumes Awake found at least two AudioSource components.
            _audioSource[0].volume = 0.5f;
            _audioSource[1].volume = 0.5f;
            return result;
        }

        private void CharacterStateSound(string state)
        {
            if (m_Hook_CharacterStateSound != null)
            {
                m_Hook_CharacterStateSound.Call(new object[] { this, state });
                return;
            }
            if (m_Fix_CharacterStateSound != null)
            {
                m_Fix_CharacterStateSound.Call(new object[] { this, state });
            }
            // The outcome is stored in isPlayed rather than returned to the caller.
            isPlayed = Singleton<SoundManager>.Instance.CharacterStateSound(state, character, false);
        }

        public void ChatSound(string state)
        {
            if (m_Hook_ChatSound != null)
            {
                m_Hook_ChatSound.Call(new object[] { this, state });
                return;
            }
            if (m_Fix_ChatSound != null)
            {
                m_Fix_ChatSound.Call(new object[] { this, state });
            }

            // Chat reuses the state-voice path, so a chat key is looked up the same way as a state
            // name.
            CharacterStateSound(state);
        }

        public void OnCharacterStateChanged(CharacterState state)
        {
            if (m_Hook_OnCharacterStateChanged != null)
            {
                m_Hook_OnCharacterStateChanged.Call(new object[] { this, state });
                return;
            }
            if (m_Fix_OnCharacterStateChanged != null)
            {
                m_Fix_OnCharacterStateChanged.Call(new object[] { this, state });
            }

            // No state voices play on the match result screen or while the game is quitting.
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.MatchResult)
            {
                return;
            }

            if (Singleton<GameManager>.Instance.onQuitGame)
            {
                return;
            }

            // By default the Mecanim state name is the voice key.
            string state_name = state.mecanim;

            if (state.behaviour == CharacterBehaviour.ID.Ceremony)
            {
                // In a ceremony the key depends on the ball's last play: a three-pointer gives
                // Three Point, otherwise a dunk-category behaviour gives Dunk, otherwise Two
                // Point. With no ball state, the Mecanim name stays.
                var ballState = BallState.GetBallState();
                if (ballState != null)
                {
                    if (ballState.threePoint)
                    {
                        state_name = "Three Point";
                    }
                    else if (ballState.charBehaviour.IsAction(CharacterState.ActionType.Dunk))
                    {
                        state_name = "Dunk";
                    }
                    else
                    {
                        state_name = "Two Point";
                    }
                }
            }
            else if (state.giveMeTheBall)
            {
                // This applies only outside ceremonies, where it replaces the key with the pass
                // request voice.
                state_name = "Pass_Request";
            }
            CharacterStateSound(state_name);
        }

        /// <summary>
        /// SEを再生します。
        /// </summary>
        public void PlaySFX(AudioClip audioClip, float volume)
        {
            if (m_Hook_PlaySFX != null)
            {
                m_Hook_PlaySFX.Call(new object[] { this, audioClip, volume });
                return;
            }
            if (m_Fix_PlaySFX != null)
            {
                m_Fix_PlaySFX.Call(new object[] { this, audioClip, volume });
            }
            // A null clip or muted effects return here, after any fix hook has already run.
            if (audioClip == null) return;
            if (Singleton<SoundManager>.Instance.isSFXMuted) return;
            // In observer mode, characters other than the observed one play at 0.5 times the given
            // volume, so 0.6 becomes 0.3. Outside observer mode, every character except the user's
            // is scaled. The user's or observed character, or a case where the observed one is not
            // found, keeps the source's current volume, and the argument is not applied.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                var characterObserved = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                // 対象キャラ違う場合
                if (characterObserved != null && character != characterObserved)
                {
                    _audioSource[0].volume = 0.5f * volume;
                }
            }
            else if (character != Character.user)
            {
                _audioSource[0].volume = 0.5f * volume;
            }
            // Setting the clip and calling Play restarts source 0, cutting off any effect still
            // playing on it.
            _audioSource[0].clip = audioClip;
            _audioSource[0].Play();
        }

        /// <summary>
        /// 再生を停止して、AudioClip を Null にセットします。
        /// </summary>
        public void StopAll()
        {
            if (m_Hook_StopAll != null)
            {
                m_Hook_StopAll.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopAll != null)
            {
                m_Fix_StopAll.Call(new object[] { this });
            }
            // Null slots are skipped, so this works even if Awake never filled the array.
            for (int i = 0; i < _audioSource.Length; ++i)
            {
                if (_audioSource[i] != null)
                {
                    _audioSource[i].Stop();
                    _audioSource[i].clip = null;
                }
            }
        }

        /// <summary>
        /// ボイスを再生します。
        /// </summary>
        public void PlayVoice(AudioClip audioClip)
        {
            if (m_Hook_PlayVoice != null)
            {
                m_Hook_PlayVoice.Call(new object[] { this, audioClip });
                return;
            }
            if (m_Fix_PlayVoice != null)
            {
                m_Fix_PlayVoice.Call(new object[] { this, audioClip });
            }
            if (audioClip == null) return;
            // Voices follow the effects mute flag as well.
            if (Singleton<SoundManager>.Instance.isSFXMuted) return;

            _audioSource[1].clip = audioClip;
            // Voice volume is a fixed global setting, not scaled per character as PlaySFX does.
            _audioSource[1].volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
            _audioSource[1].Play();
        }
    }
}
