using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using FB.Engine;
using LitJson;
using System;

#if UNITY_IPHONE
#endif

public class CLaunchPatchWnd : MonoBehaviour
{
    public static string PUBLIC_NEW_VERSION_URL_TEMPLATE = "http://" + PlayerPrefs.GetString("ChannelServer", "127.0.0.1:8080") + "/get_channel_package_url?channel={0}";
    public static string BACKUP_PUBLIC_NEW_VERSION_URL_TEMPLATE = "http://update-backup.example:8888/get_channel_package_url?channel={0}";

    [SerializeField]
    private Text m_PatchMessageText;
    [SerializeField]
    private CLaunchMessageBox m_MessageBox;
    [SerializeField]
    private CLaunchProgressBar m_ProgressBar;
    [SerializeField]
    private GameObject m_Root;

    private const string Key_AppStoreReviewed = "AppStoreReviewed";

    public TextAsset languageInternal;
    Coroutine m_TryDownLoadCoroutine;

    void Start()
    {
        LocalStringInternal.Init(languageInternal);
    }

	void OnEnable()
	{
		RectTransform tr = GetComponent<RectTransform>();
		Canvas tempcanvas = GetComponentInParent<Canvas>();
		if (tr == null || tempcanvas == null)
		{
			return;
		}
		RectTransform canvastr = tempcanvas.GetComponent<RectTransform>();
		if (canvastr == null)
		{
			return;
		}
		float scale_W_H = 16.0f / 9.0f;
		float cur_scale = Screen.width * 1.0f / Screen.height;
		float f = cur_scale > scale_W_H ? canvastr.rect.width / 1280 : 1.0f;
		tr.localScale = new Vector3(f, f, f);
	}

    IEnumerator ActiveMessageBoxCoroutine()
    {
        m_MessageBox.gameObject.SetActive(true);
        yield return null;
        m_MessageBox.gameObject.SetActive(false);
    }

    public void Init(Font m_Font)
    {
        if (m_Font != null)
        {
            m_PatchMessageText.font = m_Font;
            m_MessageBox.Init(m_Font);
            m_ProgressBar.Init(m_Font);
        }

        m_PatchMessageText.text = string.Empty;

    }

    void OnDestroy()
    {
        if (m_PatchMessageText != null)
        {
            m_PatchMessageText.font = null;
        }
        m_MessageBox = null;
    }

    public void StartLaunch()
    {

        if (string.IsNullOrEmpty(Application.persistentDataPath))
        {
            ShowMessageBox(LocalStringInternal.GetString("Your device needs to be restarted after installation"), Quit, Quit);
            return;
        }

        StartCoroutine(StartLaunchCoroutine());
    }

    IEnumerator StartLaunchCoroutine()
    {
        yield return StartCoroutine(PatchMgr.Inst.LoadBuildConfig());

        Debug.logger.logEnabled = PatchMgr.Inst.GetBuildConfig("OPEN_LOG") == "1";

        CheckPatch();
    }

    IEnumerator CheckPatchCoroutine()
    {
        if (FB.Engine.CClientVersion.g_VersionInfo == "DevelopmentBuild")
        {
			LaunchGame();
            yield break;
        }

        StartCoroutine(PatchMgr.Inst.StartUp(this));

		bool patched = false;
        while (true)
        {
            if (PatchMgr.Inst.Status == EnumPatchStatus.Done)
            {
                break;
            }
            switch (PatchMgr.Inst.Status)
            {
                case EnumPatchStatus.CheckVersion:
                    SetPatchMessage(LocalStringInternal.GetString("Checking for updates"));
                    SetProgress(0);
                    break;
                case EnumPatchStatus.CheckPatchList:
                    SetPatchMessage(LocalStringInternal.GetString("Downloading update list"));
                    SetProgress(0);
                    break;
                case EnumPatchStatus.ConfirmDownloadPatch:
                {
                    if (PatchMgr.Inst.NeedDownloadSize < 1048576)
                    {
                        ShowMessageBox(string.Format(LocalStringInternal.GetString("Need to download the update resource for {0}KB, continue?"), (PatchMgr.Inst.NeedDownloadSize / 1024f).ToString("0.0")), PatchMgr.Inst.ConfirmDownloadPatch, Quit);
                    }
                    else
                    {
                        ShowMessageBox(string.Format(LocalStringInternal.GetString("Need to download the update resource of {0}MB, continue?"), (PatchMgr.Inst.NeedDownloadSize / 1024f / 1024f).ToString("0.0")), PatchMgr.Inst.ConfirmDownloadPatch, Quit);
                    }
                    
					patched = true;
                    SetProgress(0.1f);

                    while (PatchMgr.Inst.Status == EnumPatchStatus.ConfirmDownloadPatch)
                    {
                        yield return null;
                    }
                    break;
                }
                case EnumPatchStatus.DownloadPatch:
                {
                    float progress = PatchMgr.Inst.NeedDownloadSize <= 0 ? 1f : PatchMgr.Inst.DownloadedSize * 1f / PatchMgr.Inst.NeedDownloadSize;
                    
                    if (PatchMgr.Inst.NeedDownloadSize < 1048576)
                    {
                        SetPatchMessage(string.Format(LocalStringInternal.GetString("Downloading update ({0}KB / {1}KB)"), (PatchMgr.Inst.DownloadedSize / 1024f).ToString("0.0"), (PatchMgr.Inst.NeedDownloadSize / 1024f).ToString("0.0")));
                    }
                    else
                    {
                        SetPatchMessage(string.Format(LocalStringInternal.GetString("Downloading updates ({0}MB / {1}MB)"), (PatchMgr.Inst.DownloadedSize / 1024f / 1024f).ToString("0.0"), (PatchMgr.Inst.NeedDownloadSize / 1024f / 1024f).ToString("0.0")));    
                    }
                    
                    SetProgress(0.1f + progress * 0.9f);
                    break;
                }
            }
            yield return null;
        }
        if(PatchMgr.Inst.Result == EnumPatchResult.Succeeded)
        {
            PatchMgr.Inst.UpdateSuccessTime = DateTime.Now;
            SdkCallBack.DownLoad_ForTrack(1);
        }
        else
        {
            PatchMgr.Inst.UpdateFailTime = DateTime.Now;
        }

        if (PatchMgr.Inst.Status != EnumPatchStatus.Done)
        {
            ShowMessageBox(LocalStringInternal.GetString("Unknown error, retry"), CheckPatch, Quit);
            yield break;
        }
        switch (PatchMgr.Inst.Result)
        {
            case EnumPatchResult.Succeeded:
                SetPatchMessage(LocalStringInternal.GetString("update completed"));
                SetProgress(patched ? 1 : 0);
                LaunchGame();
                break;
            case EnumPatchResult.FailedNeedReinstall:
                ShowMessageBox(LocalStringInternal.GetString("The current client version is too old, please re-download the new version."), TryDownLoadNewVersion, Quit);
                break;
            case EnumPatchResult.FailedDownloadRemoteVersion:
                if (OutGame.NativeUtility.GetNetworkInfo() == OutGame.NetworkInfo.NotReachable)
                {
                    ShowMessageBox(LocalStringInternal.GetString("There is no network available on the current device, please check"),
                        CheckPatch, Quit);
                }
                else
                {
                    ShowMessageBox(LocalStringInternal.GetString("Get version file error, retry"), CheckPatch, Quit);
                }
                break;
            case EnumPatchResult.FailedDownloadPatchList:
                ShowMessageBox(LocalStringInternal.GetString("Get update list error, retry"), CheckPatch, Quit);
                break;
            case EnumPatchResult.FailedParsePatchList:
                ShowMessageBox(LocalStringInternal.GetString("Parse update list error, retry"), CheckPatch, Quit);
                break;
            case EnumPatchResult.FailedDownloadPatch:
               
                ShowMessageBox(LocalStringInternal.GetString("Download update file error, retry"), CheckPatch, Quit);
                break;
            case EnumPatchResult.FailedUnknown:
              
                ShowMessageBox(LocalStringInternal.GetString("unknown error"), CheckPatch, Quit);
                break;
        }
    }

    IEnumerator LaunchGameCoroutine()
    {
        StartCoroutine(Launcher.Inst.LaunchGameCoroutine());

        while (true)
        {
            if (Launcher.Inst.Status == EnumLauncherStatus.Done)
            {
                break;
            }
            switch (Launcher.Inst.Status)
            {
                case EnumLauncherStatus.LoadGameLauncher:
                    SetPatchMessage(LocalStringInternal.GetString("Initializing the game program"));
                    SetProgress(0.02f);
                    break;
                case EnumLauncherStatus.LoadCommon:
                    SetPatchMessage(LocalStringInternal.GetString("Loading base resources"));
                    SetProgress(0.12f);
                    break;
                case EnumLauncherStatus.LoadMain:
                    SetPatchMessage(LocalStringInternal.GetString("Loading base resources"));
                    SetProgress(0.15f);
                    break;
                case EnumLauncherStatus.PreloadResource:
                    SetPatchMessage(LocalStringInternal.GetString("Loading game data"));
                    SetProgress(0.15f + Launcher.Inst.PreloadResourceProgress * 0.85f);
                    break;
            }
            yield return null;
        }

        if (Launcher.Inst.Status != EnumLauncherStatus.Done)
        {
            ShowMessageBox(LocalStringInternal.GetString("Loading game error, please close the game and try again"), Quit, Quit);
        }
        else if (Launcher.Inst.Result == EnumLauncherResult.Succeeded)
        {
            SetPatchMessage(LocalStringInternal.GetString("Entering the game"));
            SetProgress(1);
            GameObject.Destroy(m_Root);
            Launcher.Inst.OnLaunchSucceeded();
        }
        else
        {
            ShowMessageBox(LocalStringInternal.GetString("Loading game error, please close the game and try again"), Quit, Quit);
        }
    }

    #region MessageBox

    public void ShowMessageBox(string msg, Action okAction = null, Action cancelAction = null)
    {
        m_MessageBox.Show(msg, okAction, cancelAction);
    }

    public void CloseMessageBox()
    {
        m_MessageBox.Close();
    }

    #endregion

    #region 进度条

    public void SetPatchMessage(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            m_PatchMessageText.gameObject.SetActive(true);
            m_PatchMessageText.text = text;
        }
        else
        {
            m_PatchMessageText.gameObject.SetActive(false);    
        }
    }

    public void SetProgress(float progress)
    {
        m_ProgressBar.SetProgress(progress);
    }

    #endregion

    #region Exit

    void Quit()
    {
        Application.Quit();
    }

    void TryDownLoadNewVersion()
    {
        if (m_TryDownLoadCoroutine != null)
        {
            StopCoroutine(m_TryDownLoadCoroutine);
            m_TryDownLoadCoroutine = null;
        }
        StartCoroutine(TryDownloadNewVersionCoroutine());
    }

    IEnumerator TryDownloadNewVersionCoroutine()
    {
        string url = string.Format(PUBLIC_NEW_VERSION_URL_TEMPLATE, PatchMgr.Inst.GetChannelName());
        WWW www = new WWW(url);
        yield return www;
        yield return null;

        bool succeeded = string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text);

        if (!succeeded)
        {
            url = string.Format(BACKUP_PUBLIC_NEW_VERSION_URL_TEMPLATE, PatchMgr.Inst.GetChannelName());
            www = new WWW(url);
            yield return www;
            yield return null;
            succeeded = string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text);
        }
        string packageURL;
        if (succeeded && ParseNewVersionURL(www.text, out packageURL))
        {
            Application.OpenURL(packageURL);
            yield return null;
            Application.Quit();
        }
        else
        {
            ShowMessageBox(LocalStringInternal.GetString("The current client version is too old, please re-download the new version."), TryDownLoadNewVersion, Quit);
        }
    }
    bool ParseNewVersionURL(string urlInfo, out string url)
    {
        if (!string.IsNullOrEmpty(urlInfo))
        {
            try
            {
                JsonData vi = JsonMapper.ToObject(urlInfo);
                if (vi != null)
                {
                    url = vi["package_url"].ToString();
                    return true;
                }
            }
            catch (Exception exp)
            {
                Debug.LogError(string.Format("error parsing new version url: {0}", exp.Message));
            }
        }
        url = string.Empty;
        return false;
    }

    #endregion
    #region  EVENT

    void CheckPatch()
    {
        SetProgress(0);
        StartCoroutine(CheckPatchCoroutine());
    }

    void LaunchGame()
    {
        FB.Engine.PatchMgr.Inst.RemoveGameCacheIfNeeded();
        SetProgress(0);
        StartCoroutine(LaunchGameCoroutine());
    }

    #endregion
}
