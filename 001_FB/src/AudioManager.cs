/*
 * Manages game audio on a singleton: one background-music source, a growing pool of sound-effect
 * sources under a child root, and a separate source for character voices. Clips under
 * Resources/sounds are cached by name at Awake. Clips missing from that cache are fetched through
 * AssetBundleLoader or ResourceManager, and LoadSound adds what it finds to the same cache. On/off
 * switches live in PlayerPrefs, where 0 means enabled, so a fresh install plays everything.
 * Several methods first consult static Lua function slots: a Hook slot replaces the C# body, while
 * a Fix slot runs first and the C# body then continues. OnDestroyMgr tears everything down and
 * clears inited so Initialize can rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LuaInterface;
using LuaFramework;
#pragma warning disable 0414
public class AudioManager : SingletonMono<AudioManager> {
    /// <summary>
    /// Background-music source, assigned lazily on the first PlayBGM(clip, loop, isPlay) call.
    /// Several members below read it without a null check and therefore require that call to have
    /// happened.
    /// </summary>
    private AudioSource audioSource;
    /// <summary>
    /// Current background clip, shared by all BGM methods. TryGetValue's out parameter overwrites
    /// it, setting it to null on a miss before the asset-bundle fallback runs.
    /// </summary>
    private AudioClip audioClip;
    /// <summary>
    /// Cache of clips by name, filled from Resources at Awake and extended by LoadSound with names
    /// that were not present yet.
    /// </summary>
    private Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Effect sources that are reused when idle. It only grows, through GetAudioSource, and is
    /// emptied only by OnDestroyMgr.
    /// </summary>
    private List<AudioSource> audioSourcePool;
    private AudioSource _characterAudio;
    //音效播放根节点
    private GameObject efeect_root;
    private float _effectVolumn = 1f;

    private bool inited = false;

    /// <summary>
    /// Lua override slots. When a Hook slot is set, the matching method calls it and returns at
    /// once, using its first result where one is needed.
    /// </summary>
    private static LuaFunction m_Hook_LoadSound;
    private static LuaFunction m_Fix_LoadSound;
    private static LuaFunction m_Hook_PlayCharacterClip1;
    private static LuaFunction m_Fix_PlayCharacterClip1;
    private static LuaFunction m_Hook_PlayCharacterClip2;
    private static LuaFunction m_Fix_PlayCharacterClip2;
    private static LuaFunction m_Hook_GetCharacterLobbySound;
    private static LuaFunction m_Fix_GetCharacterLobbySound;

    public static float BG_volumn = 0;  // audiosource初始bgm音量

    private string predex = "Lobby_";
    
    public AudioManager()
    {
        audioSourcePool = new List<AudioSource>();
    }

    /// <summary>
    /// Lazily resolves the voice source. It adds an AudioSource to an existing
    /// AudioManager/Character object, or creates a Character child under this manager when none is
    /// found. Any exception is swallowed, so the result can be null.
    /// </summary>
    private AudioSource characterAudio
    {
        get
        {
            if (_characterAudio == null)
            {
                try
                {
                    GameObject go = GameObject.Find("AudioManager/Character");
                    if (go == null)
                    {
                        GameObject new_go = new GameObject("Character");
                        new_go.transform.SetParent(transform);
                        _characterAudio = new_go.AddComponent<AudioSource>();
                    }
                    else
                    {
                        _characterAudio = go.AddComponent<AudioSource>();
                    }
                }
                catch
                {

                }


                return _characterAudio;
            }
            return _characterAudio;
        }
    }

    void Awake()
    {
        // Awake and Initialize both load clips and create the effect root; the inited flag keeps
        // Initialize from doing it twice, and OnDestroyMgr resets the flag so the next Initialize
        // rebuilds.
        LoadAllAudioClip();
        CreateEffectRoot();
        inited = true;
    }

    public void Initialize()
    {
        if (!inited) {
            LoadAllAudioClip();
            CreateEffectRoot();
            inited = true;
        }
    }

    void Update()
    {
        if (audioSource != null)
        {
            if (audioSource.clip != null)
            {
                // A finished, non-looping background clip, such as one from PlayLobbyBGMClip, is
                // cleared and handed back to the Game Lua module's PlayLobbySound. That only
                // happens while the main UI instance exists, and clearing the clip stops the check
                // from firing every frame.
                if (audioSource.isPlaying == false && FEGameMainUIStart.Instance != null)
                {
                    audioSource.clip = null;
                    Util.CallMethod("Game", "PlayLobbySound");
                }
            }

        }

    }
    void LoadAllAudioClip()//加载所有音效
    {
        // Every clip under Resources/sounds is loaded at once and keyed by clip name, the same key
        // PlayClip and the BGM methods look up.
        AudioClip[] clips = Resources.LoadAll<AudioClip>("sounds");
        for (int i = 0; i < clips.Length; i++)
        {
            audioClipDic.AddOrReplace(clips[i].name, clips[i]);
        }
    }
    #region "新增方法"
    //创建音效根节点
    private void CreateEffectRoot()
    {
        if (efeect_root == null)
        {
            efeect_root = new GameObject("efeect_root");
            efeect_root.transform.SetParent(this.transform);
        }
    }
    public float Effect_volumn
    {
        set
        {
            // Stores the value but applies it only to pooled sources that are playing right now;
            // idle sources keep their old volume.
            _effectVolumn = value;
            foreach (AudioSource item in audioSourcePool)
            {
                if (item.isPlaying == true)
                {
                    item.volume = value;
                }
            }

        }
        get
        {
            return _effectVolumn;
        }
    }
    //直接播放音效
    public static void PlaySFX(AudioClip audioClip)
    {
        // PlayOneShot on the manager's own AudioSource layers the effect over the background music
        // without replacing its clip.
        AudioSource audioSource = SingletonMono<AudioManager>.Instance.GetComponent<AudioSource>();
        audioSource.PlayOneShot(audioClip);
    }

    public static void PlaySFX(string audioName, float delay)
    {
        if(delay > 0f){
            // With a positive delay the coroutine runs by name; a delay of zero or less loads from
            // the sounds folder and plays right away.
            SingletonMono<AudioManager>.Instance.StartCoroutine("PlaySFXRoutine", new KeyValuePair<string, float>(audioName, delay));
        }else{
            
            AudioClip audioClip = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<AudioClip>("assets/fbshare/res/sounds/" + audioName + ".ogg", true);
            PlaySFX(audioClip);
        }
    }
    //等待delay秒
    IEnumerator PlaySFXRoutine(KeyValuePair<string, float> pair) {
        yield return new WaitForSeconds(pair.Value);
        string audioname = pair.Key;
        AudioClip audioClip = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<AudioClip>("assets/fbshare/res/sounds/" + audioname + ".ogg", true);
        PlaySFX(audioClip);
    }
    public void PlayBGM()
    {
        // Falls back to the "lobby" clip only when no background clip is set yet; otherwise the
        // current one is restarted.
        if (audioClip == null)
        {
            if (audioClipDic.TryGetValue("lobby", out audioClip) == false)
            {
                audioClip = AssetBundleLoader.LoadAsset<AudioClip>("assets/fbshare/res/sounds/lobby.ogg");
            }
        }
        SingletonMono<AudioManager>.Instance.PlayBGM(audioClip, true, IsPlayBGM());
    }

    public void PlayBGMLogin()
    {
        // The login track is Lobby_BG1, and the audio data of the other two lobby tracks, BG2 and
        // BG3, is unloaded to free memory while it plays.
        if (audioClipDic.TryGetValue("Lobby_BG1", out audioClip) == false)
        {
            audioClip = AssetBundleLoader.LoadAsset<AudioClip>("assets/fbshare/res/sounds/Lobby_BG1.ogg");
        }
        AudioClip hot_audio;
        if (audioClipDic.TryGetValue("Lobby_BG2", out hot_audio))
        {
            hot_audio.UnloadAudioData();
        }
        AudioClip cute_audio;
        if (audioClipDic.TryGetValue("Lobby_BG3", out cute_audio))
        {
            cute_audio.UnloadAudioData();
        }
        SingletonMono<AudioManager>.Instance.PlayBGM(audioClip, true, IsPlayBGM());
        
    }
    //关卡中大厅界面，使用的是正常的大厅背景音乐
    public void PlayBGMNormal()
    {
        // Picks Lobby_BG1 only if no clip is set. If PlayBGMFightReady had set BG3 earlier, BG3
        // keeps playing and nothing is unloaded.
        if (audioClip == null)
        {
            if (audioClipDic.TryGetValue("Lobby_BG1", out audioClip) == false)
            {
                audioClip = AssetBundleLoader.LoadAsset<AudioClip>("assets/fbshare/res/sounds/Lobby_BG1.ogg");
            }
            AudioClip hot_audio;
            if (audioClipDic.TryGetValue("Lobby_BG2", out hot_audio))
            {
                hot_audio.UnloadAudioData();
                hot_audio = null;
            }
            AudioClip cute_audio;
            if (audioClipDic.TryGetValue("Lobby_BG3", out cute_audio))
            {
                cute_audio.UnloadAudioData();
            }
        }
        SingletonMono<AudioManager>.Instance.PlayBGM(audioClip, true, IsPlayBGM());
        GlobalConfigureManager.OPEN_BACKGROUND_MUSIC = IsPlayBGM();
    }
    /// <summary>
    /// 播放非循环的背景音乐的背景音乐
    /// </summary>
    public void PlayLobbyBGMClip(string name)
    {
        // The cache is tried first, then an .ogg and then an .mp3 from the asset bundles. Playback
        // does not loop, so Update hands control back to Lua when the track ends.
        if (audioClipDic.TryGetValue(name,out audioClip) ==false)
        {
            audioClip = AssetBundleLoader.LoadAsset<AudioClip>(string.Format("assets/fbshare/res/sounds/{0}.ogg",name));
            if (null == audioClip)
            {
                audioClip = AssetBundleLoader.LoadAsset<AudioClip>(string.Format("assets/fbshare/res/sounds/{0}.mp3", name));
            }
        }
        SingletonMono<AudioManager>.Instance.PlayBGM(audioClip, false, IsPlayBGM());
        GlobalConfigureManager.OPEN_BACKGROUND_MUSIC = IsPlayBGM();
    }

    public void PlayBGMClip(string name)
    {
        if (audioClipDic.TryGetValue(name, out audioClip) == false)
        {
            audioClip = AssetBundleLoader.LoadAsset<AudioClip>(string.Format("assets/fbshare/res/sounds/{0}.ogg", name));
        }
        SingletonMono<AudioManager>.Instance.PlayBGM(audioClip, true, IsPlayBGM());
        GlobalConfigureManager.OPEN_BACKGROUND_MUSIC = IsPlayBGM();
    }

    public void UnLoadBGMClip(string name)
    {
        AudioClip tmp = null;
        // Only the cached clip's audio data is released; it stays in the dictionary and can be
        // played again later.
        if (audioClipDic.TryGetValue(name, out tmp) == true)
        {
            tmp.UnloadAudioData();
            tmp = null;
        }
      
    }
    //关卡中大厅界面，使用的是战斗准备的背景音乐
    public void PlayBGMFightReady()
    {
        // Mirrors PlayBGMLogin: Lobby_BG3 plays while the audio data of BG1 and BG2 is unloaded.
        if (audioClipDic.TryGetValue("Lobby_BG3", out audioClip) == false)
        {
            audioClip = AssetBundleLoader.LoadAsset<AudioClip>("assets/fbshare/res/sounds/Lobby_BG3.ogg");
        }
        AudioClip hot_audio;
        if (audioClipDic.TryGetValue("Lobby_BG2", out hot_audio))
        {
            hot_audio.UnloadAudioData();
        }
        AudioClip cute_audio;
        if (audioClipDic.TryGetValue("Lobby_BG1", out cute_audio))
        {
            cute_audio.UnloadAudioData();
        }
        SingletonMono<AudioManager>.Instance.PlayBGM(audioClip, true, IsPlayBGM());
    }

    public void PlayBGM(int play)
    {
        // Persists the switch, where 0 means on, then applies it through PlayBGMNormal.
        PlayerPrefs.SetInt("SetBackgroundAudio", play);
        PlayBGMNormal();
    }

    public bool IsPlayBGM()
    {

        // PlayerPrefs.GetInt returns 0 for a missing key, so background music is on until the
        // player turns it off.
        return PlayerPrefs.GetInt("SetBackgroundAudio") == 0 ? true : false;

    }
    public void PlayBGM(AudioClip audioClip, bool loop, bool isPlay)
    {
        // A clip that failed to load leaves the current music and source untouched.
        if (null == audioClip)//暂时未加载
        {
            return;
        }
        if (null == audioSource)
        {
            audioSource = SingletonMono<AudioManager>.Instance.GetComponent<AudioSource>();
        }
        if (null == audioSource)
        {
            audioSource = SingletonMono<AudioManager>.Instance.gameObject.AddComponent<AudioSource>();
        }
        audioSource.loop = loop;
        if (audioSource.clip != null)
        {
            // The old clip is paused before the swap, so assigning the new clip never cuts off
            // mid-sample through a playing source.
            audioSource.Pause();
        }
        audioSource.clip = audioClip;
        audioSource.playOnAwake = false;
        if (isPlay)
        {
            audioSource.mute = false;
            audioSource.Play();
            // Volume comes from the global setting after Play. When isPlay is false the source is
            // only muted and the new clip is not started.
            audioSource.volume = GlobalConfigureManager.SET_BACKGROUND_MUSIC_VOLUME;
        }
        else
        {
            audioSource.mute = true;
        }
    }
    public void StopAudio()
    {
        // Requires a prior PlayBGM call, because audioSource is assigned only there.
        audioSource.Stop();
    }
    //判断背景音乐是否为空
    public bool BGMAudioSource()
    {
        return audioSource != null ? true : false;
    }
    //继续播放背景音乐
    public void PlayAudio()
    {
        if (audioSource != null)
        {
            if (audioSource.clip != null)
            {
                audioSource.Play();
            }

        }
    }
    public void AudioPause()
    {
        audioSource.Pause();
    }

    public void FakeAudioPause()
    {
        // Zeroing the volume, unlike a real pause, lets the track keep advancing, and
        // FakeAudioReStart restores the global volume.
        audioSource.volume = 0;
    }

    public void FakeAudioReStart()
    {
        audioSource.volume = GlobalConfigureManager.SET_BACKGROUND_MUSIC_VOLUME;
    }

    public bool IfAuioPlaying()
    {
        return audioSource != null && audioSource.isPlaying;
    }

    public float AudioSourceVolume
    {
        set
        {
            if (audioSource != null)
            {
                audioSource.volume = value;
            }
        }

        get
        {
            return audioSource.volume;
        }
    }

    public bool IsMute
    {
        set
        {
            audioSource.mute = value;
        }

        get
        {
            return audioSource.mute;
        }
    }

    //简单的播放
    public void PlayClip(string audioClip, bool loop = false, string name = null)
    {
        if (string.IsNullOrEmpty(audioClip))
        {
            return;
        }

        // The environment-sound switch gates every effect; the PlayerPrefs value 0, which is also
        // the default, means enabled.
        if (CanPlaySoundEffect() == false)
        {
            return;
        }

        if (audioClipDic == null)
        {
            return;
        }
        // Takes an idle pooled source, or a new one on the effect root. It is null if the pool
        // search threw or the root has been destroyed.
        AudioSource targetAudio = GetAudioSource();
        if (targetAudio == null)
        {
            return;
        }
        AudioClip tempClip = null;
        if (audioClipDic.TryGetValue(audioClip, out tempClip))
        {
            tempClip = audioClipDic[audioClip];
            targetAudio.loop = loop;
            targetAudio.pitch = 1.0f;
            targetAudio.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
            targetAudio.clip = tempClip;
            targetAudio.Play();
        }
        else
        {
            // For a name not in the cache, LoadSound is tried once, and nothing plays if it
            // returns null.
            tempClip = LoadSound(audioClip);
            if (tempClip != null)
            {
                targetAudio.loop = loop;
                targetAudio.pitch = 1.0f;
                targetAudio.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
                targetAudio.clip = tempClip;
                targetAudio.Play();
            }
        }
    }

    private AudioClip LoadSound(string name)
    {
        if (m_Hook_LoadSound != null)
        {
            // A Lua hook fully replaces loading, and its first return value is taken as the clip.
            return m_Hook_LoadSound.Call(this, name)[0] as AudioClip;
        }
        if (m_Fix_LoadSound != null)
        {
            m_Fix_LoadSound.Call(this, name);
        }
        AudioClip ac = null;
        // A name starting with "assets/" is used as a full bundle path; any other name maps to
        // assets/fbshare/res/Sounds/<name>.ogg.
        if (name.StartsWith("assets/"))
        {
            ac = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<AudioClip>(name, false);
        }
        else {
            ac = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<AudioClip>(string.Format("assets/fbshare/res/Sounds/{0}.ogg", name), false);
        }
        if (audioClipDic == null)
        {
            audioClipDic = new Dictionary<string, AudioClip>();
        }

        if (ac != null && audioClipDic != null)
        {
            // Only a successful first load is cached under the requested name. Callers invoke this
            // only after a cache miss, so the key is new.
            audioClipDic.Add(name, ac);
        }
        else
        {
            if (ac == null)
            {
                if (name.StartsWith("assets/"))
                {
                    ac = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<AudioClip>(name, false);
                }
                else {
                    // Fallback variant: the last character is replaced with "1", so "Lobby_BG3"
                    // retries as "Lobby_BG1". A clip found this way is returned but not cached.
                    var nameReplace = name.Substring(0, name.Length - 1) + 1;
                    ac = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<AudioClip>(string.Format("assets/fbshare/res/Sounds/{0}.ogg", nameReplace), false);
                }
            }
        }
        return ac;
    }
    /// <summary>
    /// 播放完成自动销毁
    /// </summary>
    public IEnumerator PlayClipEndDestroy(AudioClip audioclip, GameObject soundobj)
    {
        if (soundobj == null || audioclip == null)
        {
            yield break;
        }
        // WaitForSeconds runs on scaled time, so multiplying by timeScale waits the clip's real
        // length. A 2 s clip at timeScale 0.5 yields WaitForSeconds(1), which takes 2 real
        // seconds.
        yield return new WaitForSeconds(audioclip.length * Time.timeScale);
        Destroy(soundobj);
    }

    public void StopSpecialAudio()
    {
        // Covers every source under the effect root, which includes all pooled effect sources. The
        // root must exist, so this cannot run after OnDestroyMgr and before the next Initialize.
        AudioSource[] asArr = efeect_root.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < asArr.Length; i++)
        {
            asArr[i].Stop();
        }
    }
    public void ReStartSpecialAudio()
    {
        AudioSource[] asArr = efeect_root.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < asArr.Length; i++)
        {
            asArr[i].Play();
        }
    }

    public void SetSpecialAudioVolume(float v)
    {
        AudioSource[] asArr = efeect_root.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < asArr.Length; i++)
        {
            asArr[i].volume = v;
        }
    }

    public void PlayCharacterClip(CharacterData cd, int index = 1) {
        // The Hook slot replaces the whole method; the Fix slot runs and then the C# path
        // continues. The same pattern holds in the two methods below.
        if (m_Hook_PlayCharacterClip1 != null) {
            m_Hook_PlayCharacterClip1.Call(this, cd, index);
            return;
        }
        if (m_Fix_PlayCharacterClip1 != null) {
            m_Fix_PlayCharacterClip1.Call(this,cd,index);
        }
        if (cd == null) {
            return;
        }
        // The character's skin entry for this index supplies the voice clip name, and an empty
        // name plays nothing.
        PlayCharacterClip(GetCharacterLobbySound(cd, index));
    }

    private void PlayCharacterClip(string audioClip) {
        if (m_Hook_PlayCharacterClip2 != null) {
            m_Hook_PlayCharacterClip2.Call(this,audioClip);
            return;
        }
        if (m_Fix_PlayCharacterClip2 != null) {
            m_Fix_PlayCharacterClip2.Call(this,audioClip);
        }
        if (string.IsNullOrEmpty(audioClip))
        {
            return;
        }

        if (CanPlaySoundEffect() == false)
        {
            return;
        }

        if (audioClipDic == null)
        {
            return;
        }
        // Voices use their own source, so they never take an effect pool slot and a new line cuts
        // off the previous one.
        AudioSource targetAudio = characterAudio;
        AudioClip tempClip = null;
        if (audioClipDic.TryGetValue(audioClip, out tempClip))
        {
            tempClip = audioClipDic[audioClip];
            targetAudio.loop = false;
            targetAudio.pitch = 1.0f;
            targetAudio.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
            targetAudio.clip = tempClip;
            targetAudio.Play();

        }
        else
        {
            tempClip = LoadSound(audioClip);
            if (tempClip != null)
            {
                targetAudio.loop = false;
                targetAudio.pitch = 1.0f;
                targetAudio.volume = GlobalConfigureManager.SET_ENVIRONMENT_MUSIC_VOLUME;
                targetAudio.clip = tempClip;
                targetAudio.Play();
            }
            else
            {
                // If the clip cannot be found, the voice currently on the source is paused rather
                // than left playing.
                targetAudio.Pause();
            }
        }
    }

    private string GetCharacterLobbySound(CharacterData cd,int index = 1) {
        if (m_Hook_GetCharacterLobbySound != null) {
            return m_Hook_GetCharacterLobbySound.Call(this,cd,index)[0].ToString();
        }
        if (m_Fix_GetCharacterLobbySound != null) {
            m_Fix_GetCharacterLobbySound.Call(this,cd,index);
        }
        if (cd == null) {
            return string.Empty;
        }
        var data = CharacterDataManager.instance.GetSkinDataByCharacterIDAndPlayID(cd.characterID, index);
        // An empty or null audio field becomes string.Empty, which PlayCharacterClip treats as
        // nothing to play.
        return string.IsNullOrEmpty(data.audio) == true ? string.Empty : data.audio;
    }

    public bool CanPlaySoundEffect()
    {
        return PlayerPrefs.GetInt("SetEnvironmentAudio") == 0 ? true : false;
    }
    /// <summary>
    /// 设置环境音效开关
    /// </summary>
    public void SetIsPlayEffect(int ON_OFF)
    {
        // Stores the switch, where 0 means on, and then applies it to pooled sources that still
        // hold a clip. Turning it on starts any of them that is not playing, including one that
        // had already finished; turning it off stops those that are playing.
        PlayerPrefs.SetInt("SetEnvironmentAudio", ON_OFF);
        for (int i = 0; i < audioSourcePool.Count; i++)
        {
            AudioSource targetAudio = audioSourcePool[i];
            if (targetAudio != null)
            {
                if (targetAudio.clip != null)
                {
                    if (CanPlaySoundEffect() == true)
                    {
                        if (targetAudio.isPlaying == false)
                        {
                            targetAudio.Play();
                        }
                    }
                    else
                    {
                        if (targetAudio.isPlaying == true)
                        {
                            targetAudio.Stop();
                        }
                    }

                }
            }
        }

    }

    private AudioSource GetAudioSource()//获取空闲的AudioSource
    {
        AudioSource audioSource = null;
        try
        {
            // The first source that is not playing is reused. Only when all are busy is a new
            // AudioSource added to the effect root and registered in the pool.
            audioSource = audioSourcePool.Find(x => !x.isPlaying);
            if (!audioSource && efeect_root != null)
            {
                audioSource = efeect_root.AddComponent<AudioSource>();
                audioSourcePool.Add(audioSource);
            }
        }
        catch
        {

        }
        return audioSource;
    }
    private void ClearNoUseAudioSource()
    {
    }
    protected override void OnDispose()
    {
        
    }
    public void OnDestroyMgr()
    {
        if (audioClip != null)
        {
            audioClip = null;
        }

        if (audioSource != null)
        {
            if (audioSource.clip != null)
            {
                audioSource.clip = null;
            }
        }

        if (_characterAudio != null)
        {
            if (_characterAudio.clip != null)
            {
                _characterAudio.clip = null;
            }
        }

        if (audioSourcePool != null)
        {
            for (int i = 0; i < audioSourcePool.Count; i++)
            {
                if (audioSourcePool[i] != null)
                {
                    if (audioSourcePool[i].clip != null)
                    {
                        audioSourcePool[i].clip = null;
                    }
                }
            }
        }

        if (audioClipDic != null)
        {
            // Clips are detached from every source above before this step, then released: clips
            // without preloaded audio data have their data unloaded, and the rest are unloaded as
            // assets.
            foreach (KeyValuePair<string, AudioClip> tempKey in audioClipDic)
            {
                if (tempKey.Value != null)
                {
                    if (tempKey.Value.preloadAudioData == false)
                    {
                        tempKey.Value.UnloadAudioData();
                    }
                    else
                    {
                        Resources.UnloadAsset(tempKey.Value);
                    }
                }
            }
        }
        if (audioClipDic != null)
        {
            audioClipDic.Clear();
        }
        if (audioSourcePool != null)
        {
            audioSourcePool.Clear();
        }
        // Destroying the root also destroys every pooled effect source, which is why the pool list
        // is cleared above.
        if (efeect_root != null)
        {
            Destroy(efeect_root);
            efeect_root = null;
        }
        if (_characterAudio != null) {
            // Only the voice AudioSource component is destroyed; the characterAudio getter adds a
            // new one on next use.
            Destroy(_characterAudio);
            _characterAudio = null;
        }
        OnDispose();
        Resources.UnloadUnusedAssets();
        // With the flag reset, a later Initialize reloads clips and recreates the effect root.
        inited = false;
    }

    public static void ClearChach()
    {
        
    }
    #endregion
}
#pragma warning restore 0414
