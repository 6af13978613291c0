/*
 * Loads audio clips from asset bundles into lookup tables and plays them through shared
 * AudioSources or through a character's own sound component. Effect and ETC clips are grouped
 * under the sound table's gameSound name. Effect lookups can prefer a clip that matches the
 * character's body type, which is derived from court position. Background music cycles randomly
 * through the loaded tracks by rescheduling itself after each track's length. Character voice
 * lines are built from the characters present and filtered by audience, and a per-character state
 * blocks the same behaviour from repeating until its term elapses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    public partial class SoundManager : Singleton<SoundManager>
    {
        /// <summary>
        /// Selects the table Find searches: EFFECT uses soundBundle and ETC uses soundETCBundle.
        /// </summary>
        public enum SOUND_TYPE { EFFECT, ETC }
        /// <summary>
        /// Audience of a character voice line, parsed from the voice table's type text; ALL is
        /// value 0, so it is the default when that text is null or empty.
        /// </summary>
        enum Type { ALL, MY, TEAM }

        /// <summary>
        /// Read at play time by SoundEffect.Play, ETC_Sound, Gallery_Play and the voice coroutines,
        /// so changing it takes effect on the next play without reloading.
        /// </summary>
        public bool isSFXMuted;
        public bool isBGMMuted;

        /// <summary>
        /// Shared source used by PlaySFX, the common Play overload and result voice lines; a new
        /// clip on it replaces whatever it was playing.
        /// </summary>
        public AudioSource se;

        /// <summary>
        /// Maps a gameSound name to every clip listed under it; several clips under one name let
        /// Find choose by body type.
        /// </summary>
        Dictionary<string, List<SoundEffect>> soundBundle = new Dictionary<string, List<SoundEffect>>();

        #region Initialize
        /// <summary>
        /// Returns the started coroutine so a loading sequence can yield until the effect clips and
        /// BGM are loaded.
        /// </summary>
        public Coroutine Initialize()
        {
            return StartCoroutine(_Initialize());
        }

        public IEnumerator _Initialize()
        {
            // Mute is the inverse of the environment music option, so a closed option mutes every
            // effect play.
            Singleton<SoundManager>.Instance.isSFXMuted = !GlobalConfigureManager.OPEN_ENVIRONMENT_MUSIC;
            LoadBGM();
            SettingEffectSounds();
            Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Sound Resources Loading Complete");
            yield return null;
        }

        /// <summary>
        /// Coroutines are stopped first so the BGM rescheduling and any pending voice or state
        /// coroutine cannot run against the cleared tables and sources.
        /// </summary>
        public void Uninitialize()
        {
            StopAllCoroutines();
            UnloadBGM();
            UnloadEffectSounds();
            UnloadCharacterSounds();
            if (mcu != null) mcu.Uninitialize();
            UnloadAudioSource();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Fills soundBundle; a clip with no row in SoundTable is skipped and can never be found.
        /// </summary>
        void SettingEffectSounds()
        {
            AudioClip[] clips = AssetBundleLoader.LoadAllAsset<AudioClip>("Assets/FBGame/Res/SoundEffects");
            for (int i = 0; i < clips.Length; i++)
            {
                SoundTable.Row row = SoundTable.Find_clipName(clips[i].name);
                if (row == null) continue;
                // A null bodyType gives None (0); otherwise the text is parsed case-insensitively,
                // so "heavy" gives Heavy, and a name outside the enum throws from Enum.Parse.
                SoundEffect.BodyType bodyType = (SoundEffect.BodyType)(row.bodyType == null ? 0 : Enum.Parse(typeof(SoundEffect.BodyType), row.bodyType, true));
                // The volume stored with each effect is the environment volume read at load time,
                // not at play time.
                SoundEffect _sound = new SoundEffect(clips[i], GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME, bodyType);
                if (soundBundle.ContainsKey(row.gameSound)) soundBundle[row.gameSound].Add(_sound);
                else
                {
                    List<SoundEffect> _Clips = new List<SoundEffect>();
                    _Clips.Add(_sound);
                    soundBundle.Add(row.gameSound, _Clips);
                }
            }
        }

        /// <summary>
        /// Drops each entry's clip reference and empties every list before clearing the table, so
        /// any list still held elsewhere no longer points at a clip.
        /// </summary>
        void UnloadEffectSounds()
        {
            List<string> list = new List<string>(soundBundle.Keys);
            for (int i = 0; i < list.Count; i++)
            {
                List<SoundEffect> _soundEffectList = soundBundle[list[i]];
                if (_soundEffectList == null) continue;
                for (int j = 0; j < _soundEffectList.Count; j++)
                {
                    if (_soundEffectList[j]._audioClip == null) continue;
                    _soundEffectList[j]._audioClip = null;
                }
                _soundEffectList.Clear();
            }
            soundBundle.Clear();
        }

        #endregion


        #region FIND
        //FIND Clip
        SoundEffect Find(SOUND_TYPE type, string clip, Character character = null)
        {
            // Returns null when the name is not in the chosen table; callers treat null as nothing
            // to play.
            Dictionary<string, List<SoundEffect>> selectBundle = null;
            switch (type)
            {
                case SOUND_TYPE.EFFECT: selectBundle = soundBundle; break;
                case SOUND_TYPE.ETC: selectBundle = soundETCBundle; break;
            }
            if (selectBundle.ContainsKey(clip))
            {
                // Position to body type: C and PF give Heavy, SF, PG and SG give Light, and no
                // character or any other position gives None.
                SoundEffect.BodyType _type = SoundEffect.BodyType.None;
                if (character != null)
                {
                    switch (character.gamePosition)
                    {
                        case Character.GamePosition.C:
                        case Character.GamePosition.PF: _type = SoundEffect.BodyType.Heavy; break;
                        case Character.GamePosition.SF:
                        case Character.GamePosition.PG:
                        case Character.GamePosition.SG: _type = SoundEffect.BodyType.Light; break;
                    }
                }
                List<SoundEffect> tempList = selectBundle[clip].FindAll(x => x.bodyType == _type);
                SoundEffect result = RandomEx.Select<SoundEffect>(tempList);
                // With None, the first clip of the list is always used. Example: the list is [A
                // None, B Heavy, C Heavy]. A character at C draws B or C at random, while a PG
                // finds no Light clip, gets a null draw and falls back to A.
                return _type == SoundEffect.BodyType.None ? selectBundle[clip][0] : result == null ? selectBundle[clip][0] : result;
            }
            else return null;
        }
        #endregion

        #region Play Effect Sound
        /// <summary>
        /// Base volume per AudioSource, recorded from the environment volume setting the first time
        /// that source is used and kept until UnloadAudioSource.
        /// </summary>
        Dictionary<AudioSource, float> audioSourceDictionary = new Dictionary<AudioSource, float>();

        /// <summary>
        /// Passes isUser as true, so the base volume for se is used without scaling by the effect's
        /// own volume.
        /// </summary>
        public void PlaySFX(string clip)
        {
            Play(clip, se, true);
        }

        /// <summary>
        /// Chooses by the character's body type and plays through that character's sound component
        /// at the effect's stored volume; a null character plays nothing.
        /// </summary>
        public void Play(string clip, Character character)
        {
            SoundEffect sound = Find(SOUND_TYPE.EFFECT, clip, character);

            if (sound != null)
            {
                if (character != null)
                {
                    character.sound.PlaySFX(sound._audioClip, sound.volume);
                }
            }
        }

        public void Play(string clip, AudioSource audioSource, bool isUser)
        {
            SoundEffect sound = Find(SOUND_TYPE.EFFECT, clip);

            if (sound != null)
            {
                if (audioSource != null)
                {
                    if (!audioSourceDictionary.ContainsKey(audioSource))
                        audioSourceDictionary.Add(audioSource, GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME);

                    float volume = audioSourceDictionary[audioSource];
                    // Sounds not played by the user are scaled by the effect's stored volume, for
                    // example a base of 0.8 times 0.5 gives 0.4.
                    if (!isUser) volume *= sound.volume;

                    audioSource.volume = volume;
                    sound.Play(audioSource);
                }
            }
        }

        /// <summary>
        /// Clearing the table makes the next use of each source read the current volume setting
        /// again.
        /// </summary>
        void UnloadAudioSource()
        {
            audioSourceDictionary.Clear();

            if (gallery != null)
            {
                gallery.Stop();
                gallery.clip = null;
            }
        }
        #endregion


        #region Common Sound

        /// <summary>
        /// With true, a playing sound on se is replaced at once; with false, the request is dropped
        /// while se is busy.
        /// </summary>
        public void Play(string clip, bool allowedPlaywhileInPlaying)
        {
            SoundEffect sound = Find(SOUND_TYPE.EFFECT, clip);

            if (sound != null)
            {
                if (allowedPlaywhileInPlaying) sound.Play(se);
                else
                    if (se.isPlaying == false)
                    sound.Play(se);
                //************************************************
                // * 2014-12-09
                // * 중복 재생 방지 코드 추가
                // * 사운드를 새로 재생하기 전에, 다른 사운드가 재생중
                // * 이면 재생을 막음. 단 중요한 소리는 통과 시킴
                //************************************************
            }
        }

        public AudioSource bgm
        {
            get { return _bgm; }
        }
        [SerializeField]
        AudioSource _bgm;

        /// <summary>
        /// Filled by LoadBGM and emptied by UnloadBGM; PlayBGM draws a random track from it.
        /// </summary>
        List<AudioClip> bgmList = new List<AudioClip>();

        void LoadBGM()
        {
            bgmList.AddRange(AssetBundleLoader.LoadAllAsset<AudioClip>("Assets/FBGame/Res/BGM"));
        }

        void UnloadBGM()
        {
            for (int i = 0; i < bgmList.Count; i++)
            {
                if (bgmList[i] != null)
                    bgmList[i] = null;
            }
            bgmList.Clear();
            // Resetting the flag lets PlayBGM start again after a new initialize.
            isPlayingBGM = false;

            if (_bgm != null)
            {
                _bgm.Stop();
                _bgm.clip = null;
            }
        }

        /// <summary>
        /// Guards against a second PlayBGM starting another track and another timer while one track
        /// is running; it is cleared only when the track's wait ends or on unload.
        /// </summary>
        bool isPlayingBGM = false;
        public void PlayBGM()
        {
            if (isPlayingBGM) return;
            isPlayingBGM = true;

            AudioClip clip = RandomEx.Select<AudioClip>(bgmList);
            // Draws again until the track differs from the current one, so the same track does not
            // play twice in a row, unless it is the only one.
            while (clip == _bgm.clip && bgmList.Count > 1)
                clip = RandomEx.Select<AudioClip>(bgmList);
            _bgm.clip = clip;
            _bgm.Play();

            // Schedules the next draw after the clip's length; for a 120 s track, the flag is
            // cleared and a new track is drawn 120 s later in scaled game time.
            StartCoroutine(YieldPlayTime(_bgm.clip.length, PlayBGM));
        }

        /// <summary>
        /// Waits with WaitForSeconds, so a time scale of 0 pauses the playlist.
        /// </summary>
        IEnumerator YieldPlayTime(float playTime, Action callbackAction)
        {
            yield return new WaitForSeconds(playTime);
            isPlayingBGM = false;
            PlayBGM();
        }
        #endregion
    }

    #region BGM
    public partial class SoundManager
    {
        /// <summary>
        /// Source for ETC and gallery clips; UnloadAudioSource stops it and clears its clip.
        /// </summary>
        public AudioSource gallery;

        /// <summary>
        /// Every ETC entry is given body type None, so Find always returns the first clip listed
        /// under a name.
        /// </summary>
        Dictionary<string, List<SoundEffect>> soundETCBundle = new Dictionary<string, List<SoundEffect>>();

        #region Initialize
        public Coroutine InitializeETC()
        {
            return StartCoroutine(_InitializeETC());
        }

        /// <summary>
        /// Applies the background music option and volume to the bgm source, so _bgm must be
        /// assigned before this runs.
        /// </summary>
        public IEnumerator _InitializeETC()
        {
            Singleton<SoundManager>.Instance.isBGMMuted = !GlobalConfigureManager.OPEN_BACKGROUND_MUSIC;
            Singleton<SoundManager>.Instance.bgm.mute = Singleton<SoundManager>.Instance.isBGMMuted;
            Singleton<SoundManager>.Instance.bgm.volume = GlobalConfigureManager.SET_BACKGROUND_MUSIC_VOLUME;
            SettingETCSounds();
            Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Sound ETC Resources Loading Complete");
            yield return null;
        }

        void SettingETCSounds()
        {
            AudioClip[] clips = AssetBundleLoader.LoadAllAsset<AudioClip>("Assets/FBGame/Res/SoundEffects/Etc");
            for (int i = 0; i < clips.Length; i++)
            {
                ETCSoundTable.Row row = ETCSoundTable.Find_clipName(clips[i].name);
                if (row == null) continue;
                SoundEffect.BodyType bodyType = SoundEffect.BodyType.None;

                // ETC clips also store the environment volume, although the ETC players below set
                // volume from the current setting.
                SoundEffect _sound = new SoundEffect(clips[i], GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME, bodyType);
                if (soundETCBundle.ContainsKey(row.gameSound))
                    soundETCBundle[row.gameSound].Add(_sound);
                else
                {
                    List<SoundEffect> _Clips = new List<SoundEffect>();
                    _Clips.Add(_sound);
                    soundETCBundle.Add(row.gameSound, _Clips);
                }
            }
        }

        /// <summary>
        /// This is public, and Uninitialize does not call it, so the ETC table stays loaded until
        /// this is called directly.
        /// </summary>
        public void UnloadETCSounds()
        {
            List<string> list = new List<string>(soundETCBundle.Keys);
            for (int i = 0; i < list.Count; i++)
            {
                List<SoundEffect> _soundEffectList = soundETCBundle[list[i]];
                if (_soundEffectList == null) continue;
                for (int j = 0; j < _soundEffectList.Count; j++)
                {
                    if (_soundEffectList[j]._audioClip == null) continue;
                    _soundEffectList[j]._audioClip = null;
                }
                _soundEffectList.Clear();
            }
            soundETCBundle.Clear();
        }

        #endregion

        #region Play Effect Sound (public)
        /// <summary>
        /// The clip is assigned even when muted, so the gallery source always holds the latest
        /// request; only volume and playback are skipped.
        /// </summary>
        public void ETC_Sound(string clip)
        {

            SoundEffect sound = Find(SOUND_TYPE.ETC, clip);

            if (sound != null)
            {
                gallery.clip = sound._audioClip;
                if (Singleton<SoundManager>.Instance.isSFXMuted) { return; }
                gallery.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
                gallery.Play();
            }
        }

        public void Gallery_Play(string clip)
        {

            SoundEffect sound = Find(SOUND_TYPE.ETC, clip);

            if (sound != null)
            {
                gallery.clip = sound._audioClip;
                if (Singleton<SoundManager>.Instance.isSFXMuted) { return; }
                gallery.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
                gallery.Play();
            }
        }


        /// <summary>
        /// Puts an ETC clip on the BGM source and follows the BGM mute flag rather than the effect
        /// flag.
        /// </summary>
        public void Loading_Sound(string clip)
        {

            SoundEffect sound = Find(SOUND_TYPE.ETC, clip);

            if (sound != null)
            {
                _bgm.clip = sound._audioClip;
                if (Singleton<SoundManager>.Instance.isBGMMuted) { return; }
                _bgm.Play();
            }
        }


        /// <summary>
        /// Works the same as Loading_Sound: it replaces the BGM source's clip and starts it unless
        /// BGM is muted.
        /// </summary>
        public void Training_Sound(string clip)
        {

            SoundEffect sound = Find(SOUND_TYPE.ETC, clip);

            if (sound != null)
            {
                _bgm.clip = sound._audioClip;
                if (Singleton<SoundManager>.Instance.isBGMMuted) { return; }
                _bgm.Play();
            }
        }
        #endregion
    }
    #endregion


    #region Character Sound
    public partial class SoundManager
    {
        /// <summary>
        /// True once a build has found at least one character; while it is true,
        /// SettingCharacterSounds returns at once without rebuilding.
        /// </summary>
        bool bCharacterSounds = false;
        /// <summary>
        /// Character table name, then behaviour, then the voice lines for it; this stays null until
        /// the first build.
        /// </summary>
        Dictionary<string, Dictionary<string, List<C_Sound>>> characterSoundBundle = null;
        /// <summary>
        /// One current-behaviour state per character name, created alongside that name's voice
        /// table.
        /// </summary>
        Dictionary<string, CharacterSound_State> prev_state = new Dictionary<string, CharacterSound_State>();

        #region Initialize
        public Coroutine CharacterInitialize()
        {
            return StartCoroutine(_CharacterInitialize());
        }

        public IEnumerator _CharacterInitialize()
        {
            SettingCharacterSounds();
            Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Character Sound Resources Loading Complete");
            yield return null;
        }

        /// <summary>
        /// Clears the guard flag so the tables are rebuilt from the characters present now.
        /// </summary>
        public void ResetSettingCharacterSounds()
        {
            bCharacterSounds = false;
            SettingCharacterSounds();
        }

        void SettingCharacterSounds()
        {
            if (bCharacterSounds) return;

            // On a rebuild, both tables are cleared together so each name can be added again
            // without a duplicate-key error.
            if (characterSoundBundle == null)
                characterSoundBundle = new Dictionary<string, Dictionary<string, List<C_Sound>>>();
            else
            {
                characterSoundBundle.Clear();
                prev_state.Clear();
            }

            List<Character> characters = Character.GetAll();
            // With no characters the flag stays false, so the next call tries the build again.
            bCharacterSounds = characters.Count > 0 ? true : false;

            for (int i = 0; i < characters.Count; i++)
            {
                // Characters sharing a table name share one entry; skipping repeats also keeps
                // prev_state.Add from throwing.
                if (characterSoundBundle.ContainsKey(characters[i].table.name)) continue;
                Dictionary<string, List<C_Sound>> _sound = new Dictionary<string, List<C_Sound>>();
                AudioClip[] clips = AssetBundleLoader.LoadAllAsset<AudioClip>("Assets/FBGame/Res/CharacterSound/" + characters[i].table.name);
                if (clips != null)
                {
                    foreach (AudioClip clip in clips)
                    {
                        // One clip can appear in several rows; each row makes its own C_Sound with
                        // its own behaviour, delay, audience and term.
                        List<CharacterVoiceTable.Row> rows = CharacterVoiceTable.FindAll_FileName(clip.name);
                        AudioClip _audioclip = clip;
                        if (rows == null) continue;

                        foreach (CharacterVoiceTable.Row row in rows)
                        {
                            C_Sound c_sound = new C_Sound(_audioclip, row.Time, row.Type, row.Term);
                            if (_sound.ContainsKey(row.Behaviour))
                                _sound[row.Behaviour].Add(c_sound);
                            else
                            {
                                List<C_Sound> songList = new List<C_Sound>();
                                songList.Add(c_sound);
                                _sound.Add(row.Behaviour, songList);
                            }
                        }
                    }
                }
                characterSoundBundle.Add(characters[i].table.name, _sound);
                prev_state.Add(characters[i].table.name, new CharacterSound_State());
            }
        }

        void UnloadCharacterSounds()
        {
            // prev_state is left as it is here; the next build clears it because the table object
            // still exists.
            if (characterSoundBundle == null) return;
            List<string> characterList = new List<string>(characterSoundBundle.Keys);
            for (int i = 0; i < characterList.Count; i++)
            {
                Dictionary<string, List<C_Sound>> _behaviour = characterSoundBundle[characterList[i]];
                List<string> state = new List<string>(_behaviour.Keys);
                for (int j = 0; j < state.Count; j++)
                {
                    List<C_Sound> _sound = _behaviour[state[j]];
                    if (_sound == null) continue;
                    for (int k = 0; k < _sound.Count; k++)
                    {
                        if (_sound[k]._audioClip == null) continue;
                        _sound[k]._audioClip = null;
                    }
                    _sound.Clear();
                }
                _behaviour.Clear();
            }
            characterSoundBundle.Clear();
            bCharacterSounds = false;
        }
        #endregion

        #region PlayStateSound (For Character)
        /// <summary>
        /// Returns true only when a voice line was started. It returns false for a null state or
        /// character, an unknown character, a behaviour equal to the one still active for that
        /// character, a behaviour with no lines, or a failed audience check.
        /// </summary>
        public bool CharacterStateSound(string state, Character character, bool bResult = false)
        {
            SettingCharacterSounds();
            if (state == null || null == character) return false;
            if (!prev_state.ContainsKey(character.table.name)) return false;
            if (prev_state[character.table.name]._state.Equals(state)) return false;

            CharacterVoiceTable.Row row = CharacterVoiceTable.Find_Behaviour(state);

            // Indexing by name is safe here because the build adds each name to both tables
            // together, and the prev_state check above has passed.
            if (characterSoundBundle != null && characterSoundBundle[character.table.name].ContainsKey(state))
            {
                List<C_Sound> _sound = characterSoundBundle[character.table.name][state];
                // The integer overload of Range excludes its maximum, so the index runs from 0 to
                // Count - 1.
                int _rand = UnityEngine.Random.Range(0, _sound.Count);
                bool bPlay = false;
                switch (_sound[_rand]._type)
                {
                    case Type.ALL: bPlay = true; break;
                    // In observer mode the observed team decides; otherwise only lines for the
                    // user's team are heard.
                    case Type.TEAM:
                        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                            bPlay = Singleton<CharacterManager>.Instance.m_nObserverTargetTeam == character.team ? true : false;
                        else
                        bPlay = Character.user.team == character.team ? true : false;
                    break;
                    case Type.MY: bPlay = Character.userCharID == character.charID ? true : false; break;
                }

                if (bPlay)
                {
                    // One voice coroutine and one state coroutine are shared by all characters, so
                    // a new accepted line cancels any pending one, whichever character it belongs
                    // to.
                    if (soundPlayCoroutine != null)
                        StopCoroutine(soundPlayCoroutine);

                    // Result lines play on the shared se source instead of through the character.
                    if (bResult)
                    {
                        soundPlayCoroutine = Play(se, _sound[_rand]._audioClip, _sound[_rand]._time);
                        StartCoroutine(soundPlayCoroutine);
                    }
                    else
                    {
                        soundPlayCoroutine = PlayVoice(character, _sound[_rand]._audioClip, _sound[_rand]._time);
                        StartCoroutine(soundPlayCoroutine);
                    }

                    
                    if (stateCoroutine != null)
                        StopCoroutine(stateCoroutine);

                    // Blocks this behaviour for the line's term, measured in tenths of a second
                    // like its delay.
                    stateCoroutine = prev_state[character.table.name].SetState(state, _sound[_rand]._term);
                    StartCoroutine(stateCoroutine);
                }
                return bPlay;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The delay is in tenths of a second, so a time of 15 waits 1.5 s. Mute is checked only
        /// before the wait.
        /// </summary>
        IEnumerator Play(AudioSource audioSource, AudioClip clip, float time)
        {
            if (Singleton<SoundManager>.Instance.isSFXMuted) { yield break; }
            if (time > 0) yield return new WaitForSeconds(time / 10);
            audioSource.clip = clip;
            audioSource.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
            audioSource.Play();
            yield return null;
        }

        /// <summary>
        /// Works the same as Play above, but hands the clip to the character's PlayVoice after the
        /// delay.
        /// </summary>
        IEnumerator PlayVoice(Character character, AudioClip clip, float time)
        {
            if (Singleton<SoundManager>.Instance.isSFXMuted) { yield break; }
            if (time > 0) yield return new WaitForSeconds(time / 10);
            character.sound.PlayVoice(clip);
            yield return null;
        }

        /// <summary>
        /// An effect clip with the volume read at load and the body type Find filters on; Play
        /// checks both mute and match-waiting before starting.
        /// </summary>
        [Serializable]
        public class SoundEffect
        {
            public enum BodyType { None, Heavy, Light }
            SoundEffect.BodyType _bodyType;
            public SoundEffect(AudioClip audioClip, float volume, SoundEffect.BodyType bodyType = BodyType.None)
            {
                this.volume = volume;
                _audioClip = audioClip;
                _bodyType = bodyType;
            }

            public SoundEffect.BodyType bodyType { get { return _bodyType; } }
            public AudioClip _audioClip;
            public float volume;


            public void Play(AudioSource audioSource)
            {
                if (Singleton<SoundManager>.Instance.isSFXMuted)
                    return;

                // In the main mode nothing plays while the game is in MatchWaiting; other modes
                // are not held back.
                if (!GameModeHelper.isNotMainMode && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.MatchWaiting)
                    return;
                
				audioSource.clip = _audioClip;
                audioSource.Play();
                // Volume is set from the current environment setting each time, not from the
                // stored volume.
                audioSource.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
            }
        }

        /// <summary>
        /// One voice line: its clip, a start delay and a blocking term, both in tenths of a second,
        /// and the audience it is played for.
        /// </summary>
        class C_Sound
        {
            public AudioClip _audioClip;
            public int _time;
            public int _term;
            public Type _type;
            public C_Sound(AudioClip audioClip, int time, string type, int term)
            {
                _audioClip = audioClip;
                _time = time;
                _term = term;
                // An empty or null type means ALL; text outside the enum throws, which would stop
                // the character table build.
                _type = (Type)(string.IsNullOrEmpty(type) ? 0 : Enum.Parse(typeof(Type), type, true));
            }
        }

        /// <summary>
        /// Holds the behaviour a character last voiced; CharacterStateSound refuses that same
        /// behaviour while it is set.
        /// </summary>
        private class CharacterSound_State
        {
            public string _state = string.Empty;

            /// <summary>
            /// Stores the state, waits term/10 seconds (a term of 30 waits 3 s), then clears it.
            /// </summary>
            public IEnumerator SetState(string state, float _term)
            {
                _state = state;
                if (_term > 0) yield return new WaitForSeconds(_term / 10);
                // It clears the state only if no newer behaviour has replaced it during the wait.
                if (_state.Equals(state))
                    _state = string.Empty;
                yield return null;
            }
        }
        #endregion
    }
    #endregion


    #region IK
    public partial class SoundManager : Singleton<SoundManager>
    {
        /// <summary>
        /// Handles of the running voice and state coroutines, kept so CharacterStateSound can stop
        /// them before starting new ones.
        /// </summary>
        IEnumerator soundPlayCoroutine = null;
        IEnumerator stateCoroutine = null;
    }
    #endregion

    #region IK
    public partial class SoundManager : Singleton<SoundManager>
    { 
        /// <summary>
        /// Taken from the same GameObject in Awake; Uninitialize calls its Uninitialize when it is
        /// present.
        /// </summary>
        public MCU mcu;

        void Awake()
        {
            mcu = GetComponent<MCU>();
        }
    }
    #endregion
}
