/*
 * Static shortcuts that forward sound requests to the SoundManager singleton, letting callers play
 * a clip globally, on a character or through a given AudioSource, and start background music.
 */
using UnityEngine;

namespace FB{
    public static class Sound{
        static LuaInterface.LuaFunction m_Fix_PlayBGM_1 = null;
        public static void Play(string clip, bool allowedPlaywhileInPlaying = true){
            Singleton<SoundManager>.Instance.Play(clip, allowedPlaywhileInPlaying); }
        public static void Play(string clip, Character character)
        { Singleton<SoundManager>.Instance.Play(clip, character); }
        /// <summary>
        /// This overload always passes true for isUser.
        /// </summary>
        public static void Play(string clip, AudioSource audioSource)
        { Singleton<SoundManager>.Instance.Play(clip, audioSource, true); }
        public static void Play(string clip, AudioSource audioSource, bool isUser)
        { Singleton<SoundManager>.Instance.Play(clip, audioSource, isUser); }

        /// <summary>
        /// A non-null hook replaces the call entirely; a non-null fix runs first and the music
        /// still starts afterwards.
        /// </summary>
        public static void PlayBGM()
        {
            if (m_Hook_PlayBGM_1 != null)
            {
                m_Hook_PlayBGM_1.Call();
                return;
            }
            if (m_Fix_PlayBGM_1 != null)
            {
                m_Fix_PlayBGM_1.Call();
            }
            Singleton<SoundManager>.Instance.PlayBGM();
        }

        private static LuaInterface.LuaFunction m_Hook_PlayBGM_1 = null;
    }
}
