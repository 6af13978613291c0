using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using FB.Engine;
using LitJson;

#if UNITY_IPHONE
#endif


public class CLaunchCtrl : MonoBehaviour
{
    public static CLaunchCtrl Inst = null;

    [SerializeField]
    private RawImage m_miveto;
    [SerializeField]
    private RawImage m_dravoro;
    [SerializeField]
    private RawImage m_dravoro_2;
    [SerializeField]
    private RawImage m_alranex;

    [SerializeField]
    private CLaunchPatchWnd m_LaunchWnd;
    [SerializeField]
    private CLaunchProgressBar m_LaunchProgressBar;
     [SerializeField]
    private GameObject m_logoImg;
    Coroutine m_LoadFontCoroutine;


    public const string JF_GAMEID = "JF_GAMEID";
    public const string JF_OPEN_LOG_URL = "JF_OPEN_LOG_URL";
    public const string JF_PAY_LOG_URL = "JF_PAY_LOG_URL";
    public const string JF_LOG_KEY = "JF_LOG_KEY";

    public const string SHARE_WEIXIN_API = "SHARE_WEIXIN_API";
    public const string SHARE_QQ_API = "SHARE_QQ_API";

    public const string MODE_HAS_MANAGER = "FEATURE_HAS_MANAGER";
    public const string MODE_HAS_SWITCH_ACCOUNT = "FEATURE_HAS_SWITCH_ACCOUNT";
	
	private WWW m_WWW;

    //是否显示logo
    private bool isShowLogo = true;
    //是否记录日志
    public bool isLog = true;

	void Awake ()
	{
        Debug.Log("CLaunchCtrl 1");
		Inst = this;

        m_miveto.gameObject.SetActive(false);

        if (m_dravoro && m_dravoro.gameObject.activeSelf)
        {
            m_dravoro.gameObject.SetActive(false);
        }

        m_alranex.gameObject.SetActive(true);

        Debug.Log("CLaunchCtrl 2");

		m_LaunchWnd.gameObject.SetActive(false);
		m_LaunchProgressBar.gameObject.SetActive(false);

        Debug.Log("LaunchDebug 1");
        SdkInit();

        PatchMgr.Inst.StartGameTime = DateTime.Now;

    }

    private void SdkInit()
    {
        GameObject callback = GameObject.Find("sdkCallback");
        if (callback == null)
        {
            callback = new GameObject("sdkCallback");
            callback.AddComponent<SdkCallBack>();
            GameObject.DontDestroyOnLoad(callback);
        }
        Sdk.setCallbackModule("sdkCallback");
    }

	void OnDestroy()
	{
		Inst = null;
	}

	void OnEnable()
	{
        Debug.Log("LaunchDebug OnEnable");

        StartSplash();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

    void OnDisable()
    {
        Debug.Log("LaunchDebug OnDisable");
    }
	
	void StartSplash()
	{
        ResetColor();
		Application.targetFrameRate = 30;

		StartCoroutine(DoLaunchAni());

        m_LoadFontCoroutine = StartCoroutine(LoadDefaultFont("assets/fbshare/res/font/helvetica53extended.ttf", OnLoadFontFinish));
	}

    void ResetColor()
    {
        Color color = m_miveto.color;
        color.a = 1;
        m_miveto.color = color;

        color = m_dravoro.color;
        color.a = 1;
        m_dravoro.color = color;
        m_dravoro_2.color = color;

        color = m_alranex.color;
        color.a = 0;
        m_alranex.color = color;
    }

    private void OnLoadFontFinish(Font font)
    {
        m_LaunchWnd.Init(font);
    }

	IEnumerator DoLaunchAni()
	{
        if (isShowLogo)
        {
Debug.Log("LaunchDebug DoLaunchAni 1");
			if (m_logoImg != null && !m_logoImg.activeSelf)
			{
				m_logoImg.SetActive(true);
			}
			
            m_alranex.gameObject.SetActive(true);
            Color m_Color = m_alranex.color;
            m_Color.a = 0;
            while (m_Color.a < 1)
            {
                m_alranex.color = m_Color;
                m_Color.a += 0.04f;
                yield return null;
            }
            m_Color.a = 1;
            m_alranex.color = m_Color;

            yield return new WaitForSeconds(1.0f);

            while (m_Color.a > 0.1f)
            {
                m_alranex.color = m_Color;
                m_Color.a -= 0.04f;
                yield return null;
            }
			
			m_alranex.gameObject.SetActive(false);
            if (m_logoImg != null && m_logoImg.activeSelf)
			{
				m_logoImg.SetActive(false);
			}
        }

        if (m_LoadFontCoroutine != null)
        {
            yield return m_LoadFontCoroutine;
        }
		
		m_LaunchWnd.gameObject.SetActive(true);
		m_LaunchProgressBar.gameObject.SetActive(true);
		
		m_LaunchWnd.StartLaunch();
Debug.Log("LaunchDebug DoLaunchAni 3");
	}
	
    public IEnumerator LoadDefaultFont(string path, System.Action<Font> OnLoadFinish)
    {
        path = path.ToLower();
        yield return StartCoroutine(LoadFromBundle(path, OnLoadFinish));
        m_LoadFontCoroutine = null;
    }

    public IEnumerator LoadFromResource(string path, System.Action<Font> OnLoadFinish)
    {
        yield return null;
    }

    public IEnumerator LoadFromBundle(string path, System.Action<Font> OnLoadFinish)
    {
        string basePath = Application.streamingAssetsPath;
        m_WWW = new WWW(PluginCommonInfo.WWW_PREFIX + basePath + "/" + path + ".bd");
        yield return m_WWW;
        yield return null;
        var bundle = PatchMgr.AssetBundleFromWWW(m_WWW);
        if (bundle != null)
        {
            Font font = bundle.LoadAsset<Font>(path);
            if (font != null)
            {
                OnLoadFinish(font);
            }

            bundle.Unload(false);
        }
        m_WWW = null;
    }
    /// <summary>
    /// SDK初始化回调
    /// </summary>
    public void OnFinishInit(int code, string msg)
    {
        try
        {
        }
        catch (Exception)
        {
        }
    }

}
