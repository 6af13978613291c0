/*
 * Runs the title-screen login for a Unity UI panel, showing either the account and password inputs
 * or the SDK login panel depending on PublicGameData.isOpenSDK and IsLocalServer. When SDK mode
 * has a uid, it probes the listed game servers one at a time over HTTP for the player's existing
 * character, moving on after each reply, error or 3-second timeout. Entering the game follows a
 * fixed chain: GetAutoFuncPort caches the server endpoint, OnSuccessFuncPort reads the ports and
 * opens the function socket, the Lua push is loaded, GameLogin sends the login, and OnSuccessLogin
 * or OnSuccessSDKLogin fills UsersDataManager before showing the name popup or loading gameMain.
 * Failures are mapped to popups by error code in OnFailLogin. Most methods first consult a static
 * m_Hook_ LuaFunction, which replaces the C# body, and an m_Fix_ LuaFunction, which runs before
 * it. State is shared through the static instance and the static PublicGameData and
 * UsersDataManager fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using LuaInterface;
using LitJson;
using I2.Loc;

public class FBGame_Title : FEUIBehaviour
{
    /// <summary>
    /// Set in Open by casting the base context, and it supplies bsi; stays null until Open has run.
    /// </summary>
    FBGame_TitleContext m_Context;
    /// <summary>
    /// Server list panel for non-local servers; ShowServerSelectPanel and CloseServerSelectPanel
    /// toggle it, and UpdateServerInfo refreshes it through its FE_UIServerSelect component only
    /// while it is active.
    /// </summary>
    public GameObject serverPanel;
    /// <summary>
    /// UpdateUI fills these two inputs from PlayerPrefs; their text reaches logGameAccount and
    /// logGamePwd only through the value-change handlers further down.
    /// </summary>
    public InputField logGameAccountInput;
    public InputField logGamePwdInput;
    /// <summary>
    /// Name of PublicGameData.currentServer, refreshed in UpdateGameServerInfo and, when SDK mode
    /// is off, in CloseServerSelectPanel.
    /// </summary>
    public Text currentServer;

    /// <summary>
    /// Hidden by SetNewOrOldLogin and shown again only by ShowLoginPanel.
    /// </summary>
    public GameObject oldLoginObj;
    public GameObject sdkLoginPanel;
    /// <summary>
    /// EnterGame disables this button while a login is in flight, and ShowEnterGameButton enables
    /// it again 5 seconds later if it is still active.
    /// </summary>
    public Button loginBtn1;

    #region gameSDKLogin
    public GameObject userCenterObj;
    public GameObject sdkLoginObj;
    public GameObject sdkServerObj;
    #endregion

    string resGameAccount;
    string resGamePwd;
    string resCharacterName;
    /// <summary>
    /// EnterGame reads these two fields rather than the input text, so they hold only what the
    /// change handlers last copied in.
    /// </summary>
    string logGameAccount;
    string logGamePwd;
    string curUserName;
    /// <summary>
    /// Shown by OnFailLogin when the server answers need_activity_code and activity codes are
    /// switched on.
    /// </summary>
    public GameActivationCode activitionCode;

    /// <summary>
    /// Callback stored by OnInputCode and invoked once the code check succeeds.
    /// </summary>
    System.Action activitionCodeSucceess;
    public GameObject inputObj1;
    public GameObject adviceObj;
    public GameObject redMarkObj;
    #region 游戏服务器分配
    public Text SDKCurServerNameLabel;
    public Image SDKCurServerStatusImg;
    /// <summary>
    /// When true, ShowServerSelectPanel opens localServerObj instead of serverPanel, and
    /// SetNewOrOldLogin always shows the account login panel.
    /// </summary>
    public bool IsLocalServer;
    public GameObject localServerObj;

    private string notice = string.Empty;

    /// <summary>
    /// Builds a fresh list on every read: one literal message name plus three FuncNetTag names. Of
    /// these, only TopMainNewUserNewMark has a case in OnMessage.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            return new List<string>()
            {
                "TopMainNewUserNewMark",FuncNetTag.login.ToString(),FuncNetTag.SdkLogin.ToString(),FuncNetTag.GetLuaInfo.ToString()
            };
            
        }
    }

    /// <summary>
    /// The base handler runs first. For TopMainNewUserNewMark the body must be a bool, which
    /// toggles the red mark; every other name is only logged.
    /// </summary>
    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        switch (message.Name)
        {
            case "TopMainNewUserNewMark":
                ShowRedMark((bool)message.Body);
                break;
            default:
                break;
        }
        
        Debug.Log("Omessage" + message.Body.ToString());
    }
    #endregion

    /// <summary>
    /// Static handle to the live title panel, set in Awake and cleared in OnDestroy; EnterGame and
    /// NewEnterGame call IsWhite through it.
    /// </summary>
    public static FBGame_Title instance = null;

    #region index

    int index;
    #endregion

    #region baseserverinfo
    BaseServerInfo baseserverinfo;
    #endregion

    #region isFirstEnterTitle
    public static bool isFirstEnterTitle = true;
    #endregion

    #region Lua
    /// <summary>
    /// This pair sets the pattern used by every m_Hook_/m_Fix_ pair below: a non-null hook is
    /// called with this and the C# body is skipped, while a non-null m_Fix_ is called and the C#
    /// body still runs. Both are static and shared by every instance, and nothing in this class
    /// assigns them.
    /// </summary>
    private static LuaFunction m_Hook_Awake = null;
    private static LuaFunction m_Fix_Awake = null;
    
    /// <summary>
    /// If the hook is set, the method returns before instance is assigned, so instance stays as it
    /// was.
    /// </summary>
    private void Awake()
    {
        if (m_Hook_Awake != null)
        {
            m_Hook_Awake.Call(this);
            return;
        }
        if (m_Fix_Awake != null)
        {
            m_Fix_Awake.Call(this);
        }
        instance = this;
    }
    #endregion
    public bool isAssetBundle = false;

    #region luatarget
    public LuaTarget luatarget;
    #endregion

    #region Lua
    private static LuaFunction m_Hook_OnEnable = null;
    private static LuaFunction m_Fix_OnEnable = null;

    /// <summary>
    /// Does nothing beyond the Lua hook pair; with both null, enabling the panel has no effect
    /// here.
    /// </summary>
    private void OnEnable()
    {
        if (m_Hook_OnEnable != null)
        {
            m_Hook_OnEnable.Call(this);
            return;
        }
        if (m_Fix_OnEnable != null)
        {
            m_Fix_OnEnable.Call(this);
        }
    }
    #endregion

    public override void UIStart()
    {
        base.UIStart();

    }

    #region overider
    /// <summary>
    /// Clearing instance keeps later static callers from holding a destroyed panel; the base
    /// teardown runs first.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }
    /// <summary>
    /// The context must be an FBGame_TitleContext, since m_Context.bsi is read straight after the
    /// cast; bsi then serves IsWhite and ReturnBaseServerInfo.
    /// </summary>
    public override void Open()
    {
        base.Open();
        m_Context = context as FBGame_TitleContext;
        bsi = m_Context.bsi;

        // Hands the same BaseServerInfo to the Lua side's Open method.
        luatarget.InvokeLuaMethod("Open", bsi);
    }
    #endregion

    #region ShowAnnounceWaitingFrame
    /// <summary>
    /// Waits two end-of-frame steps before clearing isSdkLogin, so the next OnCloseNotice takes the
    /// SDK-login branch again; then it opens the announcement.
    /// </summary>
    IEnumerator ShowAnnounceWaitingFrame()
    {
        yield return Yielders.EndOfFrame;
        yield return Yielders.EndOfFrame;
        PublicGameData.isSdkLogin = false;
        ShowAnnounce();
    }
    #endregion

    #region UpdateGameServerInfo

    /// <summary>
    /// 更新游戏服务器信息
    /// </summary>
    void UpdateGameServerInfo()
    {
        if (!string.IsNullOrEmpty(UsersDataManager.sdkUID))
        {
            HideServer();
        }
        if (PublicGameData.currentServer != null)
        {
            currentServer.text = PublicGameData.currentServer.name;
        }
        StartCoroutine(UpdateServerInfo());

        if (PublicGameData.firstGetServerList)
        {
            PublicGameData.firstGetServerList = false;
            GetGameServerUserInfo();
        }
    }

    /// <summary>
    /// HideServer runs before the probe so hidden servers aren't queried. The probe starts again
    /// from index 0, and without an SDK uid nothing is requested.
    /// </summary>
    public void GetGameServerUserInfo()
    {
        HideServer();
        if (!string.IsNullOrEmpty(UsersDataManager.sdkUID))
        {
            currentRequestServerIndex = 0;
            GetGameServerDataInfo();
        }            
    }

    void GetUserInfo(GameServerData gsd)
    {
        StringBuilder sb = new StringBuilder("http://");
        sb.Append(string.Format("{0}:{1}", gsd.out_game_ip, gsd.http_port));
        sb.Append("/GetUserInfo?sdkuid=");
        sb.Append(UsersDataManager.sdkUID);
        string url = sb.ToString();

        // Either callback advances the probe to the next server, so a failure on one server does
        // not stall the rest.
        HttpModule.instance.GetNoError(url, gameObject, string.Empty, string.Empty, null, ParseServerUserInfo, null, GetUserInfoError);
        // Only one timeout runs at a time: the previous one is stopped before a new 3-second wait
        // starts for this request.
        if (CheckOverTimeCoroutine != null)
        {
            StopCoroutine(CheckOverTimeCoroutine);
            CheckOverTimeCoroutine = null;
        }
        CheckOverTimeCoroutine = StartCoroutine(CheckOverTime());
    }

    /// <summary>
    /// Position in PublicGameData.gameServerDataList of the server being probed;
    /// ParseServerUserInfo reads it to know which server's account entry to fill.
    /// </summary>
    private int currentRequestServerIndex = 0;
    private bool IsOverTime = false;
    /// <summary>
    /// Seconds CheckOverTime waits before moving on to the next server.
    /// </summary>
    private const float REQUEST_OVERTIME = 3.0f;
    Coroutine CheckOverTimeCoroutine = null;

    /// <summary>
    /// After the wait it advances whether or not a reply came; entries already marked hasRequest
    /// are skipped by the next scan.
    /// </summary>
    IEnumerator CheckOverTime()
    {
        yield return Yielders.Get(REQUEST_OVERTIME);
        GetNextGameServerData();
    }

    /// <summary>
    /// Scans forward from currentRequestServerIndex for the first server that is not under
    /// maintenance (unless whitelisted) and whose account entry has not been requested. Example: [A
    /// maintain and not white, B already requested, C new] starting at 0 picks C and sets the index
    /// to 2. When nothing qualifies, no request is sent and the probe chain ends.
    /// </summary>
    void GetGameServerDataInfo()
    {
        bool haveRequst = false;
        int count = PublicGameData.gameServerDataList.Count;
        int index = currentRequestServerIndex;
        GameServerData tepmData = null;
        GameServerAccountInfo accountInfo = null;
        for (int i = index; i < count; i++)
        {
            tepmData = PublicGameData.gameServerDataList[i];
            if (tepmData.serverStatus == GameServerStatus.Maintain && !IsWhite(tepmData)) continue;
            // Entries are keyed by server name, so two servers sharing a name share one entry, and
            // the second counts as already requested.
            if (!PublicGameData.GameServerAccountDict.ContainsKey(tepmData.name))
            {
                PublicGameData.GameServerAccountDict.Add(tepmData.name, new GameServerAccountInfo());
            }
            accountInfo = PublicGameData.GameServerAccountDict[tepmData.name];
            if (!accountInfo.hasRequest)
            {
                currentRequestServerIndex = i;
                haveRequst = true;
                break;
            }                        
        }
        if (haveRequst)
        {
            // hasRequest is set before the request goes out, so a later scan or timeout never
            // sends the same server twice.
            accountInfo.hasRequest = true;
            GetUserInfo(tepmData);            
        }
    }

    /// <summary>
    /// Fills the account entry of the server at currentRequestServerIndex. A reply is used only if
    /// it is a non-empty array whose first element has a detail object, and each of uid, level,
    /// name and icon is copied only when present.
    /// </summary>
    void ParseServerUserInfo(string text)
    {
        // Unity's overloaded == makes this true once the panel is destroyed, so late replies are
        // dropped without touching UI state.
        if (null == this) return;
        GameServerData gsd = null;
        // If the list has shrunk since the request, the index may run past the end; gsd then stays
        // null and the reply is ignored.
        if (PublicGameData.gameServerDataList != null && currentRequestServerIndex < PublicGameData.gameServerDataList.Count)
        {
            gsd = PublicGameData.gameServerDataList[currentRequestServerIndex];
        }
        JsonData jsonData = LitJson.JsonMapper.ToObject(text);
        if (gsd != null && jsonData != null)
        {
            // A missing dictionary entry or a bad field is logged instead of thrown, so the probe
            // still moves on below.
            try
            {
                GameServerAccountInfo info = PublicGameData.GameServerAccountDict[gsd.name];
                if (jsonData.IsArray && jsonData.Count > 0 && CommonFunc.CheckJsonDataHasKey(jsonData[0], "detail"))
                {
                    JsonData detailData = jsonData[0]["detail"];
                    if (CommonFunc.CheckJsonDataHasKey(detailData, "uid"))
                    {
                        info.uid = CommonFunc.ParseIntFromString(detailData, "uid");
                    }

                    if (CommonFunc.CheckJsonDataHasKey(detailData, "level"))
                    {
                        info.userLevel = CommonFunc.ParseIntFromString(detailData, "level");
                    }

                    if (CommonFunc.CheckJsonDataHasKey(detailData, "name"))
                    {
                        info.userName = CommonFunc.ParseStringFromJsonData(detailData, "name");
                    }

                    if (CommonFunc.CheckJsonDataHasKey(detailData, "icon"))
                    {
                        info.userIcon = CommonFunc.ParseStringFromJsonData(detailData, "icon");
                    }
                }
            }
            catch (System.Exception e)              
            {
                Debug.LogError("GetUserInfo Exception " + e);
            }
        }

        GetNextGameServerData();
    }

    /// <summary>
    /// A failed request is treated like an empty reply: the probe simply moves to the next server.
    /// </summary>
    void GetUserInfoError(string err)
    {
        if (null == this) return;
        GetNextGameServerData();
    }

    /// <summary>
    /// Steps past the current server before scanning; the scan would skip it anyway since it is
    /// already marked requested.
    /// </summary>
    void GetNextGameServerData()
    {
        currentRequestServerIndex++;
        GetGameServerDataInfo();
    }
    #endregion
    #region SetNewOrOldLogin
    private static LuaFunction m_Hook_SetNewOrOldLogin = null;
    private static LuaFunction m_Fix_SetNewOrOldLogin = null;

    /// <summary>
    /// Starts with both login panels hidden and shows the account login panel when the server is
    /// local or SDK mode is off (isOpenSDK == 0); otherwise both stay hidden here.
    /// </summary>
    void SetNewOrOldLogin()
    {
        if (m_Hook_SetNewOrOldLogin != null)
        {
            m_Hook_SetNewOrOldLogin.Call(this);
            return;
        }
        if (m_Fix_SetNewOrOldLogin != null)
        {
            m_Fix_SetNewOrOldLogin.Call(this);
        }

        #region 官方登录
        oldLoginObj.SetActive(false);
        sdkLoginPanel.SetActive(false);
        if (IsLocalServer)
        {
            ShowLoginPanel();
        }
        if (PublicGameData.isOpenSDK == 0)
        {
            ShowLoginPanel();
        }
        #endregion
    }

    void ShowLoginPanel()
    {
        oldLoginObj.SetActive(true);
    }
    #endregion

    #region SetInputShow
    private static LuaFunction m_Hook_SetInputShow = null;
    private static LuaFunction m_Fix_SetInputShow = null;

    /// <summary>
    /// inputObj1 is null-checked, so this is a no-op if the object isn't wired.
    /// </summary>
    void SetInputShow(bool isShow)
    {
        if (m_Hook_SetInputShow != null)
        {
            m_Hook_SetInputShow.Call(this, isShow);
            return;
        }
        if (m_Fix_SetInputShow != null)
        {
            m_Fix_SetInputShow.Call(this, isShow);
        }
        if (inputObj1 != null)
        {
            inputObj1.SetActive(isShow);
        }
    }
    #endregion

    #region UpdateUI
    private static LuaFunction m_Hook_UpdateUI = null;
    private static LuaFunction m_Fix_UpdateUI = null;

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a missing key, so the inputs are only
    /// overwritten when a non-empty value was cached by EnterGame or the SDK uid handler.
    /// </summary>
    void UpdateUI()
    {
        if (m_Hook_UpdateUI != null)
        {
            m_Hook_UpdateUI.Call(this);
            return;
        }
        if (m_Fix_UpdateUI != null)
        {
            m_Fix_UpdateUI.Call(this);
        }
        if (PlayerPrefs.GetString("UserInputAccount") != string.Empty)
        {
            if (logGameAccountInput != null)
            {
                logGameAccountInput.text = PlayerPrefs.GetString("UserInputAccount");
            }
        }

        if (PlayerPrefs.GetString("UserPwd") != string.Empty)
        {
            if (logGamePwdInput != null)
            {
                logGamePwdInput.text = PlayerPrefs.GetString("UserPwd");
            }
        }
    }
    #endregion

    public void OnClickNoticeBtn()
    {
        ShowAnnounce();
    }

    /// <summary>
    /// Opens a new announcement popup with no close callback each time it is called.
    /// </summary>
    public void ShowAnnounce()
    {
        FE_GameAnnounceContext _context = new FE_GameAnnounceContext();

        FEPOPWINMgr.ShowPOPWin(_context, null);
    }

    #region CloseNotice
    public void CloseNotice()
    {
        StartCoroutine(OnCloseNotice());
    }

    /// <summary>
    /// Waits one frame, then in SDK mode runs the SDK login only once: isSdkLogin is set before
    /// OnSDKLogin, so closing the notice again shows the inputs instead until
    /// ShowAnnounceWaitingFrame clears the flag.
    /// </summary>
    public IEnumerator OnCloseNotice()
    {
        yield return new WaitForEndOfFrame();
        if (PublicGameData.isOpenSDK == 1 && !PublicGameData.isSdkLogin)
        {
            SetInputShow(false);
            ShowSDKLogin();
            PublicGameData.isSdkLogin = true;
            OnSDKLogin();            
        }
        else
        {
            SetInputShow(true);
        }
    }
    #endregion

    #region EnterGame
    private static LuaFunction m_Hook_EnterGame = null;
    private static LuaFunction m_Fix_EnterGame = null;

    /// <summary>
    /// Entry point for account login. PublicGameData.currentServer must be set, because its status
    /// is read without a null check.
    /// </summary>
    public void EnterGame()
    {
        if (m_Hook_EnterGame != null)
        {
            m_Hook_EnterGame.Call(this);
            return;
        }
        if (m_Fix_EnterGame != null)
        {
            m_Fix_EnterGame.Call(this);
        }
        GameServerData gsd = PublicGameData.currentServer;
        // A server under maintenance blocks entry unless this device's IP or account is on its
        // whitelist; the popup shows that server's maintain_notice.
        if (gsd.serverStatus == GameServerStatus.Maintain && !instance.IsWhite(gsd))
        {
            FEPOPWindowUI.instance.ShowOk(gsd.maintain_notice, gameObject);
            return;
        }

        // Entry is refused only when both account and password are empty; if one of them is
        // filled, login goes ahead. The empty values are still written to PlayerPrefs before
        // returning.
        if (string.IsNullOrEmpty(logGameAccount) && string.IsNullOrEmpty(logGamePwd))
        {
            string errorMsg = LocalizationManager.GetTranslation("GAMERESINFO2");
            FEPOPWindowUI.instance.ShowOk(errorMsg, gameObject);

            //Cache
            PlayerPrefs.SetString("UserInputAccount", logGameAccount);
            PlayerPrefs.SetString("UserPwd", logGamePwd);
            return;
        }        

        LoadingUI.Instance.Show(5.0f);

        //Cache
        PlayerPrefs.SetString("UserInputAccount", logGameAccount);
        PlayerPrefs.SetString("UserPwd", logGamePwd);

        // The coroutine is started by its name as a string, so ShowEnterGameButton must keep that
        // exact name for the button to come back.
        if (loginBtn1.gameObject.activeSelf)
        {
            loginBtn1.interactable = false;
            StartCoroutine("ShowEnterGameButton");
        }
        // Continues the login chain: endpoint caching and the port query follow.
        GetAutoFuncPort();
    }

    private static LuaFunction m_Hook_ShowEnterGameButton = null;
    private static LuaFunction m_Fix_ShowEnterGameButton = null;

    /// <summary>
    /// Unlike the other hooks, this hook does not end the body: one frame passes after it and the
    /// 5-second wait still runs. The button is re-enabled only if it is still active.
    /// </summary>
    IEnumerator ShowEnterGameButton()
    {
        if (m_Hook_ShowEnterGameButton != null)
        {
            m_Hook_ShowEnterGameButton.Call(this);
            yield return 0;
        }
        if (m_Fix_ShowEnterGameButton != null)
        {
            m_Fix_ShowEnterGameButton.Call(this);
        }
        yield return new WaitForSeconds(5.0f);
        if (loginBtn1.gameObject.activeSelf)
        {
            loginBtn1.interactable = true;
        }
    }
    #endregion

    #region GetAutoFuncPort
    private static LuaFunction m_Hook_GetAutoFuncPort = null;
    private static LuaFunction m_Fix_GetAutoFuncPort = null;

    /// <summary>
    /// Caches the chosen server's internal IP, port and name in PlayerPrefs before asking for its
    /// port table.
    /// </summary>
    public void GetAutoFuncPort()
    {
        if (m_Hook_GetAutoFuncPort != null)
        {
            m_Hook_GetAutoFuncPort.Call(this);
            return;
        }
        if (m_Fix_GetAutoFuncPort != null)
        {
            m_Fix_GetAutoFuncPort.Call(this);
        }

        PlayerPrefs.SetString("server_ip", PublicGameData.currentServer.in_game_ip);
        PlayerPrefs.SetString("NewGameServerIP", PublicGameData.currentServer.in_game_ip);
        PlayerPrefs.SetInt("NewGameServerPort", PublicGameData.currentServer.in_game_port);
        PlayerPrefs.SetString("NewGameServerName", PublicGameData.currentServer.name);

        // The reply is routed to this gameObject by the method name passed as a string, so that
        // name must keep matching OnSuccessFuncPort, which has to stay public.
        HttpModule.instance.GetAutoFuncPort(gameObject, "OnSuccessFuncPort");
    }

    private static LuaFunction m_Hook_OnSuccessFuncPort = null;
    private static LuaFunction m_Fix_OnSuccessFuncPort = null;

    // 根据funcport查询到的各个port
    public void OnSuccessFuncPort(string text)
    {
        if (m_Hook_OnSuccessFuncPort != null)
        {
            m_Hook_OnSuccessFuncPort.Call(this, text);
            return;
        }
        if (m_Fix_OnSuccessFuncPort != null)
        {
            m_Fix_OnSuccessFuncPort.Call(this, text);
        }

        Debug.Log("OnSuccessFuncPort: " + text);
        JsonData jsonData = LitJson.JsonMapper.ToObject(text);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData info = jsonData[i];
            if (CommonFunc.CheckJsonDataHasKey(info, "detail"))
            {
                JsonData detailData = info["detail"];
                if (CommonFunc.CheckJsonDataHasKey(detailData, "func_port"))
                {
                    PublicGameData.auto_func_port = CommonFunc.ParseIntFromString(detailData, "func_port");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "match_port"))
                {
                    PublicGameData.auto_match_port = CommonFunc.ParseIntFromString(detailData, "match_port");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "chat_port"))
                {
                    PublicGameData.auto_chat_port = CommonFunc.ParseIntFromString(detailData, "chat_port");
                }
            }
        }
        // The ports must be parsed before this point, because the function socket connects to the
        // server's public IP on auto_func_port.
        MatchManager.Init();
        MatchManager.SetIsActived(true);
        CHFuncSocket.instance.InitConnect(PublicGameData.currentServer.out_game_ip, PublicGameData.auto_func_port);

        // Login is deferred until the server-pushed Lua has been fetched and loaded.
        GetLuaServerPush();
    }
    #endregion

    #region GetLuaServerPush

    /// <summary>
    /// The three callbacks run as before, per response and after; only the after step continues to
    /// GameLogin.
    /// </summary>
    void GetLuaServerPush()
    {
        HttpModule.instance.GetPush(ParseLuaServerInfoBefore, null, ParseLuaServerInfo, ParseLuaServerInfoAfter);
    }


    void ParseLuaServerInfoBefore()
    {
        TimelyLuaPush.instance.LoadLuaDestructor();
    }
    void ParseLuaServerInfo(string text)
    {
        TimelyLuaPush.instance.GetServerLuaScripts(text);        
    }
    /// <summary>
    /// Loading the pushed Lua before logging in means any hooks it installs are in place for the
    /// login callbacks.
    /// </summary>
    void ParseLuaServerInfoAfter()
    {
        TimelyLuaPush.instance.LoadLua();
        GameLogin();
    }

    #endregion GetLuaServerPush

    #region GameLogin
    private static LuaFunction m_Hook_GameLogin = null;
    private static LuaFunction m_Fix_GameLogin = null;

    /// <summary>
    /// SDK mode (isOpenSDK == 1) logs in by SDK uid; any other value uses the typed account and
    /// password. Both routes share OnFailLogin.
    /// </summary>
    void GameLogin()
    {
        if (m_Hook_GameLogin != null)
        {
            m_Hook_GameLogin.Call(this);
            return;
        }
        if (m_Fix_GameLogin != null)
        {
            m_Fix_GameLogin.Call(this);
        }
        if (PublicGameData.isOpenSDK == 1)
        {
            // Inverts the flag: isOpenActivityCode 1 sends 0, and any other value sends 1.
            int enableActivity = PublicGameData.isOpenActivityCode == 1 ? 0 : 1;
            // DevId comes from PlayerPrefs and is an empty string if it was never stored.
            string devId = PlayerPrefs.GetString("DevId");
            Debug.Log("获得DevId: " + devId);
            HttpModule.instance.SdkLogin(UsersDataManager.sdkUID, PublicGameData.CurrentVersion, enableActivity, Time.timeSinceLevelLoad,devId, null, OnSuccessSDKLogin, null, OnFailLogin);
        }
        else
        {
            HttpModule.instance.GameLogin(logGameAccount, logGamePwd, PublicGameData.CurrentVersion, null, OnSuccessLogin, null, OnFailLogin);
        }
    }
    #endregion

    #region OnSuccessLogin
    private static LuaFunction m_Hook_OnSuccessLogin = null;
    private static LuaFunction m_Fix_OnSuccessLogin = null;

    /// <summary>
    /// Reads every detail object in the reply into UsersDataManager; a later detail overwrites an
    /// earlier one, and missing keys leave the old values.
    /// </summary>
    void OnSuccessLogin(string text)
    {
        if (m_Hook_OnSuccessLogin != null)
        {
            m_Hook_OnSuccessLogin.Call(this,text);
            return;
        }
        if (m_Fix_OnSuccessLogin != null)
        {
            m_Fix_OnSuccessLogin.Call(this, text);
        }
        long serverTime = 0;
        long lastDoubleCoinDt = 0;
        long lastDoubleExpDt = 0;
        bool isIngame = false;
        Debug.Log("#########   OnSuccessLogin  ");
        JsonData jsonData = LitJson.JsonMapper.ToObject(text);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData info = jsonData[i];
            if (CommonFunc.CheckJsonDataHasKey(info, "detail"))
            {
                JsonData detailData = info["detail"];

                // uid and sid are also written to PlayerPrefs, and ClearUserData later deletes
                // these keys.
                if (CommonFunc.CheckJsonDataHasKey(detailData, "uid"))
                {
                    UsersDataManager.instance.playUserData.uid = CommonFunc.ParseIntFromString(detailData, "uid");
                    PlayerPrefs.SetString("UserAccount", UsersDataManager.instance.playUserData.uid.ToString());//cache userAccount
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "sid"))
                {
                    UsersDataManager.instance.playUserData.sid = CommonFunc.ParseStringFromJsonData(detailData, "sid");
                    //cache usersid
                    PlayerPrefs.SetString("UserSid",UsersDataManager.instance.playUserData.sid);
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "name"))
                {
                    UsersDataManager.instance.playUserData.userName = CommonFunc.ParseStringFromJsonData(detailData, "name");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "level"))
                {
                    UsersDataManager.instance.playUserData.level = CommonFunc.ParseIntFromString(detailData, "level");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "coin"))
                {
                    UsersDataManager.instance.playUserData.coin = CommonFunc.ParseIntFromString(detailData, "coin");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "cash"))
                {
                    UsersDataManager.instance.playUserData.cash = CommonFunc.ParseIntFromString(detailData, "cash");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "token_money"))
                {
                    UsersDataManager.instance.playUserData.gamecoin = CommonFunc.ParseIntFromString(detailData, "token_money");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "skill_point"))
                {
                    UsersDataManager.instance.playUserData.skill_point = CommonFunc.ParseIntFromString(detailData, "skill_point");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "iconid"))
                {
                    UsersDataManager.instance.headID = CommonFunc.ParseIntFromString(detailData, "iconid");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "frame"))
                {
                    UsersDataManager.instance.headFrame = CommonFunc.ParseIntFromString(detailData, "frame");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "gtitle"))
                {
                    UsersDataManager.instance.playUserData.gTitle = CommonFunc.ParseIntFromString(detailData, "gtitle");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "exp"))
                {
                    UsersDataManager.instance.playUserData.exp = CommonFunc.ParseIntFromString(detailData, "exp");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "card"))
                {
                    UsersDataManager.instance.playUserData.nameCard = CommonFunc.ParseIntFromString(detailData, "card");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "guild"))
                {
                    UsersDataManager.instance.playUserData.guildID = CommonFunc.ParseIntFromString(detailData, "guild");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "rank_stage"))
                {
                    UsersDataManager.stage = CommonFunc.ParseIntFromString(detailData, "rank_stage");
                    UsersDataManager.laststage = UsersDataManager.stage;
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "role"))
                {
                    UsersDataManager.isInit = CommonFunc.ParseIntFromString(detailData, "role");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "active_point"))
                {
                    UsersDataManager.instance.playUserData.active_point = CommonFunc.ParseIntFromString(detailData, "active_point");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "mvp"))
                {
                    UsersDataManager.instance.playUserData.mvp = CommonFunc.ParseIntFromString(detailData, "mvp");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "nowdt"))
                {
                    UsersDataManager.now_dt = CommonFunc.ParseLongFromString(detailData, "nowdt");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "double_coin_count"))
                {
                    UsersDataManager.double_coint_count = CommonFunc.ParseIntFromString(detailData, "double_coin_count");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "double_coin_dt"))
                {
                    lastDoubleCoinDt = CommonFunc.ParseLongFromString(detailData, "double_coin_dt");
                    UsersDataManager.double_coint_dt = lastDoubleCoinDt;
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "double_exp_count"))
                {
                    UsersDataManager.double_exp_count = CommonFunc.ParseIntFromString(detailData, "double_exp_count");
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "double_exp_dt"))
                {
                    lastDoubleExpDt = CommonFunc.ParseLongFromString(detailData, "double_exp_dt");
                    UsersDataManager.double_exp_dt = lastDoubleExpDt;
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "create_dt"))
                {
                    serverTime = CommonFunc.ParseLongFromString(detailData, "create_dt");
                    UsersDataManager.create_dt = serverTime;
                }

                // Ratio is credit over 100, for example credit 85 gives 0.85.
                if (CommonFunc.CheckJsonDataHasKey(detailData, "credit"))
                {
                    UsersDataManager.instance.playUserData.credit = CommonFunc.ParseIntFromString(detailData, "credit");
                    UsersDataManager.creditRewardRatio = UsersDataManager.instance.playUserData.credit / 100.0f;
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "levelDt"))
                {
                    UsersDataManager.levelChange_dt = CommonFunc.ParseLongFromString(detailData, "levelDt");
                }


                if (CommonFunc.CheckJsonDataHasKey(detailData, "ingame"))
                {
                    isIngame = CommonFunc.ParseIntFromString(detailData, "ingame") == 1;
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "advance_month_dt"))
                {
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "common_month_dt"))
                {
                }
                // Checked after each detail, so with levelDt absent or 0 and nowdt 5000,
                // levelChange_dt becomes 5000.
                if (UsersDataManager.levelChange_dt == 0)
                {
                    UsersDataManager.levelChange_dt = UsersDataManager.now_dt;
                }
            }
        }
        // When the account is already in a game the method returns here: the loading screen stays
        // up, no scene loads, and fbUserState is not set to Login.
        if (isIngame)
        {
            return;
        }

        PlayerPrefs.SetInt("skinoutimeTip", 0);
        PlayerPrefs.SetInt("skinneartimeTip", 0);
        CHChatSocket.instance.ChatInit();
        // An empty name means no character exists yet, so the name popup opens and AddTimeEvent
        // runs when it closes. Otherwise UI contexts are cleared and gameMain loads, with
        // AddTimeEvent and GetPlotInfo passed as callbacks.
        if (string.IsNullOrEmpty(UsersDataManager.instance.playUserData.userName))
        {
            Debug.Log("准备进入Init");
            AppFacade.Instance.GetManager<LuaFramework.ThreadManager>("ThreadManager").StopThread();
            
            GetPlotInfo();
            FEPOPWINMgr.ShowPOPWin(new SetUserNameContext(), AddTimeEvent);
            UsersDataManager.instance.ClearPublicData();
        }
        else
        {
            Debug.Log("准备进入Init............");
            AppFacade.Instance.GetManager<LuaFramework.ThreadManager>("ThreadManager").StopThread();
            ClearUIContext();
            UISceneMgr.instance.LoadSceneAsync("gameMain", SceneLoading.LoadingType.ProgressBar, null, AddTimeEvent, GetPlotInfo);
        }

        LoadingUI.Instance.Hide();
        // Records the server id through LocalUserData.SetLoginServerList after either branch.
        FE.LocalUserData.SetLoginServerList(PublicGameData.currentServer.id);
        PublicGameData.fbUserState = FBUserState.Login;
    }

    #region 清除数据并LoadSceneAsync
    /// <summary>
    /// 清除数据并LoadSceneAsync
    /// </summary>
    private void ClearUIContext()
    {
        UIContextMgr.Clear();
        LoadingUI.Instance.DestroySelf();        
        AppFacade.Instance.GetManager<LuaFramework.PoolManager>("PoolManager").Clear();
        UsersDataManager.instance.ClearFriendRecentlyMsg();
        FEPOPWINMgr.Clear();
        CharacterView.ClearAll();
    }
    #endregion

    /// <summary>
    /// Handles the SDK login reply: player fields come from detail.user through ParseUserInfo, plus
    /// ingame, acc_info and server_id. Unlike OnSuccessLogin, the skin tip flags are reset before
    /// the ingame check, and fbUserState is not changed here.
    /// </summary>
    void OnSuccessSDKLogin(string text)
    {
        Debug.Log("#########   OnSuccessLogin  ");
        string accoundID = string.Empty;
        string token = string.Empty;
        bool isIngame = false;
        JsonData jsonData = LitJson.JsonMapper.ToObject(text);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData info = jsonData[i];
            if (CommonFunc.CheckJsonDataHasKey(info, "detail"))
            {
                JsonData detailData = info["detail"];
                if (CommonFunc.CheckJsonDataHasKey(detailData, "user"))
                {
                    JsonData userInfo = detailData["user"];
                    ParseUserInfo(userInfo);
                }
                if (CommonFunc.CheckJsonDataHasKey(detailData, "ingame"))
                {
                    isIngame = CommonFunc.ParseIntFromString(detailData, "ingame") == 1;
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "acc_info"))
                {
                    JsonData accountData = detailData["acc_info"];
                    if (CommonFunc.CheckJsonDataHasKey(accountData, "username"))
                    {
                        accoundID = CommonFunc.ParseStringFromJsonData(accountData, "username");
                    }

                    if (CommonFunc.CheckJsonDataHasKey(accountData, "token"))
                    {
                        token = CommonFunc.ParseStringFromJsonData(accountData, "token");
                    }
                }

                if (CommonFunc.CheckJsonDataHasKey(detailData, "server_id"))
                {
                    UsersDataManager.instance.playUserData.serverid = CommonFunc.ParseIntFromString(detailData, "server_id");
                }
            }
        }
        PlayerPrefs.SetInt("skinoutimeTip", 0);
        PlayerPrefs.SetInt("skinneartimeTip", 0);
        if (isIngame)
        {
            return;
        }
        CHChatSocket.instance.ChatInit();
        if (string.IsNullOrEmpty(UsersDataManager.instance.playUserData.userName))
        {
            GetPlotInfo();
            FEPOPWINMgr.ShowPOPWin(new SetUserNameContext(), AddTimeEvent);
            UsersDataManager.instance.ClearPublicData();
        }
        else
        {
            if (sdkLoginObj != null)
            {
                sdkLoginObj.gameObject.SetActive(false);
            }            
            ClearUIContext();
            UISceneMgr.instance.LoadSceneAsync("gameMain", SceneLoading.LoadingType.ProgressBar, null, AddTimeEvent, GetPlotInfo);
            UsersDataManager.instance.Clear();
        }
        LoadingUI.Instance.Hide();
        FE.LocalUserData.SetLoginServerList(PublicGameData.currentServer.id);
    }




    /// <summary>
    /// 解析玩家数据信息。
    /// </summary>
    /// <param name="data"></param>
    void ParseUserInfo(JsonData data)
    {
        Debug.Log(" --------------------- ");
        long lastMonthCardDt = 0;
        long lastDoubleCoinDt = 0;
        long lastDoubleExpDt = 0;
        if (CommonFunc.CheckJsonDataHasKey(data, "uid"))
        {
            UsersDataManager.instance.playUserData.uid = CommonFunc.ParseIntFromString(data, "uid");
            //cache userAccount using uid
            PlayerPrefs.SetString("UserAccount", UsersDataManager.instance.playUserData.uid.ToString());
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "sid"))
        {
            UsersDataManager.instance.playUserData.sid = CommonFunc.ParseStringFromJsonData(data, "sid");
            //cache sid
            PlayerPrefs.SetString("UserSid", UsersDataManager.instance.playUserData.sid);
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "name"))
        {
            UsersDataManager.instance.playUserData.userName = CommonFunc.ParseStringFromJsonData(data, "name");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "level"))
        {
            UsersDataManager.instance.playUserData.level = CommonFunc.ParseIntFromString(data, "level");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "coin"))
        {
            UsersDataManager.instance.playUserData.coin = CommonFunc.ParseIntFromString(data, "coin");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "cash"))
        {
            UsersDataManager.instance.playUserData.cash = CommonFunc.ParseIntFromString(data, "cash");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "token_money"))
        {
            UsersDataManager.instance.playUserData.gamecoin = CommonFunc.ParseIntFromString(data, "token_money");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "skill_point"))
        {
            UsersDataManager.instance.playUserData.skill_point = CommonFunc.ParseIntFromString(data, "skill_point");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "iconid"))
        {
            UsersDataManager.instance.headID = CommonFunc.ParseIntFromString(data, "iconid");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "exp"))
        {
            UsersDataManager.instance.playUserData.exp = CommonFunc.ParseIntFromString(data, "exp");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "card"))
        {
            UsersDataManager.instance.playUserData.nameCard = CommonFunc.ParseIntFromString(data, "card");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "guild"))
        {
            UsersDataManager.instance.playUserData.guildID = CommonFunc.ParseIntFromString(data, "guild");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "rank_stage"))
        {
            UsersDataManager.stage = CommonFunc.ParseIntFromString(data, "rank_stage");
            UsersDataManager.laststage = UsersDataManager.stage;
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "role"))
        {
            UsersDataManager.isInit = CommonFunc.ParseIntFromString(data, "role");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "active_point"))
        {
            UsersDataManager.instance.playUserData.active_point = CommonFunc.ParseIntFromString(data, "active_point");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "mvp"))
        {
            UsersDataManager.instance.playUserData.mvp = CommonFunc.ParseIntFromString(data, "mvp");
        }
        if (CommonFunc.CheckJsonDataHasKey(data, "nowdt"))
        {
            UsersDataManager.now_dt = CommonFunc.ParseLongFromString(data, "nowdt");
        }
        if (CommonFunc.CheckJsonDataHasKey(data, "double_coin_count"))
        {
            UsersDataManager.double_coint_count = CommonFunc.ParseIntFromString(data, "double_coin_count");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "double_coin_dt"))
        {
            lastDoubleCoinDt = CommonFunc.ParseLongFromString(data, "double_coin_dt");
            UsersDataManager.double_coint_dt = lastDoubleCoinDt;
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "double_exp_count"))
        {
            UsersDataManager.double_exp_count = CommonFunc.ParseIntFromString(data, "double_exp_count");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "double_exp_dt"))
        {
            lastDoubleExpDt = CommonFunc.ParseLongFromString(data, "double_exp_dt");
            UsersDataManager.double_exp_dt = lastDoubleExpDt;
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "create_dt"))
        {
            lastMonthCardDt = CommonFunc.ParseLongFromString(data, "create_dt");
            UsersDataManager.create_dt = lastMonthCardDt;
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "credit"))
        {
            UsersDataManager.instance.playUserData.credit = CommonFunc.ParseIntFromString(data, "credit");
            UsersDataManager.creditRewardRatio = UsersDataManager.instance.playUserData.credit / 100.0f;
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "levelDt"))
        {
            UsersDataManager.levelChange_dt = CommonFunc.ParseLongFromString(data, "levelDt");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "gtitle"))
        {
            UsersDataManager.instance.playUserData.gTitle = CommonFunc.ParseIntFromString(data, "gtitle");
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "advance_month_dt"))
        {
        }

        if (CommonFunc.CheckJsonDataHasKey(data, "common_month_dt"))
        {
        }
        if (UsersDataManager.levelChange_dt == 0)
        {
            UsersDataManager.levelChange_dt = UsersDataManager.now_dt;
        }
    }
    #endregion

    #region OnFailLogin
    private static LuaFunction m_Hook_OnFailLogin = null;
    private static LuaFunction m_Fix_OnFailLogin = null;

    /// <summary>
    /// Unlike OnSuccessInputActivitionCode, the Lua pair runs before the destroyed-object check
    /// here.
    /// </summary>
    void OnFailLogin(string error)
    {
        if (m_Hook_OnFailLogin != null)
        {
            m_Hook_OnFailLogin.Call(this,error);
            return;
        }
        if (m_Fix_OnFailLogin != null)
        {
            m_Fix_OnFailLogin.Call(this,error);
        }
        // Unity's == reports a destroyed panel as null, so errors arriving after teardown are
        // ignored.
        if (this == null) return;

        LoadingUI.Instance.Hide();

        Debug.Log("#### " + error);

        // Known codes get a translated popup. need_update offers OpenLoad or CancelLoad,
        // session_failed offers a retry through OnSDKLogin, reg_disabled shows the current
        // server's disable_reg_notice, and any other code is shown as raw text. Button targets are
        // given as method names.
        switch (error)
        {
            case "need_update":
                string gameAPKLoad = LocalizationManager.GetTranslation("GameAPKLoad");
                FEPOPWindowUI.instance.ShowOkCancel(CommonFunc.ReadStringHandle(gameAPKLoad), gameObject, "OpenLoad", "CancelLoad", null, null);
                break;

            case "need_activity_code":              
                // Matches GameLogin, which asks the server to enforce activity codes only when
                // this flag is 1.
                if (PublicGameData.isOpenActivityCode == 1)
                {
                    activitionCode.ShowActivationCode();
                }
                break;
            case "server_error":
                string userLogin = LocalizationManager.GetTranslation("UserLogin");
                string result = LocalizationManager.GetTranslation("RESULTINFO0");
                FEPOPWindowUI.instance.ShowOk(CommonFunc.ReadStringHandle(userLogin + " " + result), gameObject, string.Empty);
                break;
            case "sdk_version":
                string userLogin1 = LocalizationManager.GetTranslation("UserLogin");
                string result1 = LocalizationManager.GetTranslation("RESULTINFO0");
                FEPOPWindowUI.instance.ShowOk(CommonFunc.ReadStringHandle(userLogin1 + " " + result1), gameObject, string.Empty);
                break;
            case "session_failed":
                string request = LocalizationManager.GetTranslation("start_json_data_error");
                FEPOPWindowUI.instance.ShowOkCancel(CommonFunc.ReadStringHandle(request), gameObject, "OnSDKLogin", "CancelLoad", null, null);
                break;
            case "reg_disabled":
                GameServerData gsd = PublicGameData.currentServer;                
                FEPOPWindowUI.instance.ShowOk(gsd.disable_reg_notice, gameObject);
                break;
            default:
                FEPOPWindowUI.instance.ShowOk(error, gameObject);
                break;
        }
        // Runs after every failure and closes the function socket opened in OnSuccessFuncPort, so
        // a retry connects again.
        CHFuncSocket.instance.CloseAndDestory();
    }
    #endregion

    #region ShowServerSelectPanel
    private static LuaFunction m_Hook_ShowServerSelectPanel = null;
    private static LuaFunction m_Fix_ShowServerSelectPanel = null;

    /// <summary>
    /// The server panel is only activated if it isn't already active, and in local-server mode the
    /// local object is shown instead.
    /// </summary>
    public void ShowServerSelectPanel()
    {
        if (m_Hook_ShowServerSelectPanel != null)
        {
            m_Hook_ShowServerSelectPanel.Call(this);
            return;
        }
        if (m_Fix_ShowServerSelectPanel != null)
        {
            m_Fix_ShowServerSelectPanel.Call(this);
        }

        if (!IsLocalServer)
        {
            if (!serverPanel.activeSelf)
            {
                serverPanel.SetActive(true);
            }
        }
        else
        {
            localServerObj.SetActive(true);
        }
    }
    #endregion

    #region CloseServerSelectPanel
    private static LuaFunction m_Hook_CloseServerSelectPanel = null;
    private static LuaFunction m_Fix_CloseServerSelectPanel = null;

    /// <summary>
    /// Reloads the cached login fields, then refreshes the server label for account mode or the SDK
    /// server display for SDK mode. Any other isOpenSDK value refreshes neither.
    /// </summary>
    public void CloseServerSelectPanel()
    {
        if (m_Hook_CloseServerSelectPanel != null)
        {
            m_Hook_CloseServerSelectPanel.Call(this);
            return;
        }
        if (m_Fix_CloseServerSelectPanel != null)
        {
            m_Fix_CloseServerSelectPanel.Call(this);
        }

        if (serverPanel.activeSelf)
        {
            serverPanel.SetActive(false);
        }
        UpdateUI();
        if (PublicGameData.isOpenSDK == 0)
        {
            if (PublicGameData.currentServer != null)
            {
                currentServer.text = PublicGameData.currentServer.name;
            }
        }
        else if (PublicGameData.isOpenSDK == 1)
        {
            UpdateServerObj();
        }
    }
    #endregion

    #region Load_for_syslog
    private static LuaFunction m_Hook_Load_for_syslog = null;
    private static LuaFunction m_Fix_Load_for_syslog = null;

    /// <summary>
    /// Elapsed time runs from the stamp GetPlotInfo set to now. For example, 12.3 s to 15.8 s gives
    /// 3.5, which Mathf.RoundToInt turns into 4; the version is URL-escaped before sending.
    /// </summary>
    void Load_for_syslog()
    {
        if (m_Hook_Load_for_syslog != null)
        {
            m_Hook_Load_for_syslog.Call(this);
            return;
        }
        if (m_Fix_Load_for_syslog != null)
        {
            m_Fix_Load_for_syslog.Call(this);
        }

        PublicDataManager.instance.timeLoadConsume = Time.realtimeSinceStartup - PublicDataManager.instance.timeBeforeLoad;
        HttpModule.instance.Load_ForSyslog(WWW.EscapeURL(PublicGameData.CurrentVersion), Mathf.RoundToInt(PublicDataManager.instance.timeLoadConsume).ToString(), Utile.DateTimeToStamp(System.DateTime.Now).ToString(), null, null, null);
    }
    #endregion

    #region GetPlotInfo
    private static LuaFunction m_Hook_GetPlotInfo = null;
    private static LuaFunction m_Fix_GetPlotInfo = null;

    /// <summary>
    /// Stamps the load start time read by Load_for_syslog. The name-popup path calls it directly;
    /// the scene path passes it to LoadSceneAsync.
    /// </summary>
    void GetPlotInfo()
    {
        if (m_Hook_GetPlotInfo != null)
        {
            m_Hook_GetPlotInfo.Call(this);
            return;
        }
        if (m_Fix_GetPlotInfo != null)
        {
            m_Fix_GetPlotInfo.Call(this);
        }

        PublicDataManager.instance.timeBeforeLoad = Time.realtimeSinceStartup;
    }
    #endregion

    #region InitData
    private static LuaFunction m_Hook_InitData = null;
    private static LuaFunction m_Fix_InitData = null;

    /// <summary>
    /// Does nothing beyond the Lua hook pair.
    /// </summary>
    public void InitData()
    {
        if (m_Hook_InitData != null)
        {
            m_Hook_InitData.Call(this);
            return;
        }
        if (m_Fix_InitData != null)
        {
            m_Fix_InitData.Call(this);
        }
    }
    #endregion

    #region AddTimeEvent
    private static LuaFunction m_Hook_AddTimeEvent = null;
    private static LuaFunction m_Fix_AddTimeEvent = null;

    /// <summary>
    /// Runs after the scene load or the name popup. It registers the NowDtInfo timer event on the
    /// GameManager object's TimerManager when that component exists, then reports load time.
    /// </summary>
    void AddTimeEvent()
    {
        if (m_Hook_AddTimeEvent != null)
        {
            m_Hook_AddTimeEvent.Call(this);
            return;
        }
        if (m_Fix_AddTimeEvent != null)
        {
            m_Fix_AddTimeEvent.Call(this);
        }

        LuaFramework.TimerManager timer = GameObject.Find("GameManager").GetComponent<LuaFramework.TimerManager>();
        if (timer != null)
        {
            timer.AddTimerEvent(PublicGameData.NowDtInfo);
        }
        Load_for_syslog();
    }
    #endregion

    #region OnInputCode
    private static LuaFunction m_Hook_OnInputCode = null;
    private static LuaFunction m_Fix_OnInputCode = null;

    /// <summary>
    /// The callback is kept in a field until the check succeeds; no failure callback is passed, so
    /// a failed check leaves it stored and never invoked.
    /// </summary>
    public void OnInputCode(string code, System.Action callBack)
    {
        if (m_Hook_OnInputCode != null)
        {
            m_Hook_OnInputCode.Call(this, code, callBack);
            return;
        }
        if (m_Fix_OnInputCode != null)
        {
            m_Fix_OnInputCode.Call(this, code, callBack);
        }

        activitionCodeSucceess = callBack;
        HttpModule.instance.CheckActivityCode(UsersDataManager.sdkUID, code, null, OnSuccessInputActivitionCode, null, null);
    }

    private static LuaFunction m_Hook_OnSuccessInputActivitionCode = null;
    private static LuaFunction m_Fix_OnSuccessInputActivitionCode = null;

    /// <summary>
    /// The destroyed check runs before the Lua pair so nothing touches a destroyed panel.
    /// </summary>
    void OnSuccessInputActivitionCode(string content)
    {
        if (this == null) return;//当窗口被销毁后该函数还是会继续执行

        if (m_Hook_OnSuccessInputActivitionCode != null)
        {
            m_Hook_OnSuccessInputActivitionCode.Call(this, content);
            return;
        }
        if (m_Fix_OnSuccessInputActivitionCode != null)
        {
            m_Fix_OnSuccessInputActivitionCode.Call(this, content);
        }

        if (activitionCodeSucceess != null)
        {
            activitionCodeSucceess();
        }
        // The reply is kept so ClickInputActivityOk can treat it as an SDK login reply after the
        // player presses OK.
        tempLoginText = content;
        string showText = LocalizationManager.GetTranslation("activity_code_success");
        FEPOPWindowUI.instance.ShowOk(showText, gameObject, "ClickInputActivityOk");
    }

    string tempLoginText = string.Empty;
    private static LuaFunction m_Hook_ClickInputActivityOk = null;
    private static LuaFunction m_Fix_ClickInputActivityOk = null;

    /// <summary>
    /// Feeds the stored activation reply into OnSuccessSDKLogin, so that reply must have the same
    /// shape as an SDK login response.
    /// </summary>
    void ClickInputActivityOk()
    {
        if (m_Hook_ClickInputActivityOk != null)
        {
            m_Hook_ClickInputActivityOk.Call(this);
            return;
        }
        if (m_Fix_ClickInputActivityOk != null)
        {
            m_Fix_ClickInputActivityOk.Call(this);
        }

        OnSuccessSDKLogin(tempLoginText);
    }

    #endregion

    #region OnLogAccountInputValueChange
    private static LuaFunction m_Hook_OnLogAccountInputValueChange = null;
    private static LuaFunction m_Fix_OnLogAccountInputValueChange = null;

    /// <summary>
    /// A false argument leaves logGameAccount unchanged; only true copies the current input text.
    /// </summary>
    public void OnLogAccountInputValueChange(bool isChange)
    {
        if (m_Hook_OnLogAccountInputValueChange != null)
        {
            m_Hook_OnLogAccountInputValueChange.Call(this, isChange);
            return;
        }
        if (m_Fix_OnLogAccountInputValueChange != null)
        {
            m_Fix_OnLogAccountInputValueChange.Call(this, isChange);
        }
        if (isChange)
        {
            logGameAccount = logGameAccountInput.text;
        }
    }
    #endregion

    #region OnLogPwdInputValueChange
    private static LuaFunction m_Hook_OnLogPwdInputValueChange = null;
    private static LuaFunction m_Fix_OnLogPwdInputValueChange = null;

    /// <summary>
    /// Same rule as the account handler: only a true argument copies the password text into
    /// logGamePwd.
    /// </summary>
    public void OnLogPwdInputValueChange(bool isChange)
    {
        if (m_Hook_OnLogPwdInputValueChange != null)
        {
            m_Hook_OnLogPwdInputValueChange.Call(this, isChange);
            return;
        }
        if (m_Fix_OnLogPwdInputValueChange != null)
        {
            m_Fix_OnLogPwdInputValueChange.Call(this, isChange);
        }
        if (isChange)
        {
            logGamePwd = logGamePwdInput.text;
        }
    }
    #endregion

    #region ClearUserData
    private static LuaFunction m_Hook_ClearUserData = null;
    private static LuaFunction m_Fix_ClearUserData = null;

    /// <summary>
    /// UserInputAccount is not deleted, so UpdateUI can still refill the account box. Since UserPwd
    /// now reads as empty, UpdateUI leaves the password box holding whatever text it already had.
    /// </summary>
    public void ClearUserData()
    {
        if (m_Hook_ClearUserData != null)
        {
            m_Hook_ClearUserData.Call(this);
            return;
        }
        if (m_Fix_ClearUserData != null)
        {
            m_Fix_ClearUserData.Call(this);
        }

        PlayerPrefs.DeleteKey("UserSid");
        PlayerPrefs.DeleteKey("UserAccount");
        PlayerPrefs.DeleteKey("UserPwd");
        UpdateUI();
    }
    #endregion

    #region ReturnBaseServerInfo
    private static LuaFunction m_Hook_GetBaseServerInfo = null;
    private static LuaFunction m_Fix_GetBaseServerInfo = null;
    BaseServerInfo bsi;
    private static LuaFunction m_Hook_ReturnBaseServerInfo = null;
    private static LuaFunction m_Fix_ReturnBaseServerInfo = null;

    /// <summary>
    /// A hook's first return value is cast with as, so anything other than a BaseServerInfo comes
    /// back as null. Without a hook this returns the bsi that Open set.
    /// </summary>
    public BaseServerInfo ReturnBaseServerInfo()
    {
        if (m_Hook_ReturnBaseServerInfo != null)
        {
            return m_Hook_ReturnBaseServerInfo.Call(this)[0] as BaseServerInfo;
        }
        if (m_Fix_ReturnBaseServerInfo != null)
        {
            m_Fix_ReturnBaseServerInfo.Call(this);
        }
        return bsi;
    }
    #endregion

    #region OnClickRepair
    /// <summary>
    /// The confirm button calls DoRepair by name, so that method must stay public under this name.
    /// </summary>
    public void OnClickRepair()
    {
        FEPOPWindowUI.instance.ShowOkCancel("是否修复客户端", gameObject, "DoRepair", string.Empty);
    }

    /// <summary>
    /// The panel is hidden and destroyed, UI contexts and popups are cleared, and only then is
    /// repair started and PublicGameData.isRepair set.
    /// </summary>
    public void DoRepair()
    {
        gameObject.SetActive(false);
        DestroySelf();
        UIContextMgr.Clear();
        FEPOPWINMgr.Clear();
        FBGameTitleStart.instance.Repair();
        PublicGameData.isRepair = true;
    }
    #endregion

    #region UpdateServerInfo
    /// <summary>
    /// All work happens before the single yield, so the refresh is complete on the first step of
    /// the coroutine.
    /// </summary>
    public IEnumerator UpdateServerInfo()
    {
        if (serverPanel.activeSelf)
        {
            serverPanel.GetComponent<FE_UIServerSelect>().UpdateServerArea();
        }
        if (sdkLoginPanel.activeSelf)
        {
            UpdateServerObj();
        }
        yield return null;
    }

    /// <summary>
    /// Needs a current server and a non-null sdkServerObj before either the name label or the
    /// status image is updated.
    /// </summary>
    void UpdateServerObj()
    {
        if (PublicGameData.currentServer != null)
        {
            if (null != sdkServerObj)
            {
                if (SDKCurServerNameLabel != null)
                {
                    SDKCurServerNameLabel.text = PublicGameData.currentServer.name;
                }
                if (SDKCurServerStatusImg != null)
                {
                    // The sprite path embeds the status as an integer; for example status 2 gives
                    // ball_2_00.png.
                    AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/login/ball_{0}_00.png", (int)PublicGameData.currentServer.serverStatus), SDKCurServerStatusImg);
                }
            }
        }
    }
    #endregion

    #region ParseGameServerList
    private static LuaFunction m_Hook_ParseTag = null;
    private static LuaFunction m_Fix_ParseTag = null;

    /// <summary>
    /// Returns null for null data rather than an empty list. Entries without a tag are skipped, and
    /// a tag that isn't an integer is added as 0, because int.TryParse sets the out value to 0 on
    /// failure: "7" adds 7, "x" adds 0.
    /// </summary>
    List<int> ParseTag(JsonData data)
    {
        if (m_Hook_ParseTag != null)
        {
            return m_Hook_ParseTag.Call(this,data)[0] as List<int>;
        }
        if (m_Fix_ParseTag != null)
        {
            m_Fix_ParseTag.Call(this, data);
        }

        List<int> list = null;
        if (data != null)
        {
            list = new List<int>();
            for (int i = 0; i < data.Count; i++)
            {
                JsonData info = data[i];
                if (CommonFunc.CheckJsonDataHasKey(info, "tag"))
                {
                    string tag = CommonFunc.ParseStringFromJsonData(info, "tag");
     
                    int _tag = 0;
                    int.TryParse(tag, out _tag);
           
                    list.Add(_tag);
                }
            }
        }
        
        return list;
    }

    private static LuaFunction m_Hook_ParseGameServerList = null;
    private static LuaFunction m_Fix_ParseGameServerList = null;

    /// <summary>
    /// Rebuilds PublicGameData.gameServerDataList from the JSON array; with null data the list ends
    /// up empty. Missing keys leave GameServerData defaults, status is cast straight to
    /// GameServerStatus, and recommend counts as true only when it equals 1.
    /// </summary>
    void ParseGameServerList(JsonData data)
    {
        if (m_Hook_ParseGameServerList != null)
        {
            m_Hook_ParseGameServerList.Call(this,data);
            return;
        }
        if (m_Fix_ParseGameServerList != null)
        {
            m_Fix_ParseGameServerList.Call(this,data);
        }

        PublicGameData.gameServerDataList.Clear();
        if (data != null)
        {
            for (int i = 0; i < data.Count; i++)
            {
                GameServerData gsd = new GameServerData();
                JsonData info = data[i];
                if (CommonFunc.CheckJsonDataHasKey(info, "id"))
                {
                    gsd.id = CommonFunc.ParseIntFromString(info, "id");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "name"))
                {
                    gsd.name = CommonFunc.ParseStringFromJsonData(info, "name");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "out_game_ip"))
                {
                    gsd.out_game_ip = CommonFunc.ParseStringFromJsonData(info, "out_game_ip");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "http_port"))
                {
                    gsd.http_port = CommonFunc.ParseIntFromString(info, "http_port");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "in_game_ip"))
                {
                    gsd.in_game_ip = CommonFunc.ParseStringFromJsonData(info, "in_game_ip");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "in_game_port"))
                {
                    gsd.in_game_port = CommonFunc.ParseIntFromString(info, "in_game_port");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "in_game_http_port"))
                {
                    gsd.in_game_http_port = CommonFunc.ParseIntFromString(info, "in_game_http_port");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "status"))
                {
                    gsd.serverStatus = (GameServerStatus)CommonFunc.ParseIntFromString(info, "status");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "maintain_notice"))
                {
                    gsd.maintain_notice = CommonFunc.ParseStringFromJsonData(info, "maintain_notice");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "maintain_white_ip"))
                {
                    gsd.maintain_white_ip = CommonFunc.ParseStringFromJsonData(info, "maintain_white_ip");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "maintain_white_account"))
                {
                    gsd.maintain_white_account = CommonFunc.ParseStringFromJsonData(info, "maintain_white_account");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "hide_white_ip"))
                {
                    gsd.hide_white_ip = CommonFunc.ParseStringFromJsonData(info, "hide_white_ip");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "hide_white_account"))
                {
                    gsd.hide_white_account = CommonFunc.ParseStringFromJsonData(info, "hide_white_account");
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "recommend"))
                {
                    gsd.recemmend = CommonFunc.ParseIntFromString(info, "recommend") == 1;
                }
                if (CommonFunc.CheckJsonDataHasKey(info, "disable_reg_notice"))
                {
                    gsd.disable_reg_notice = CommonFunc.ParseStringFromJsonData(info, "disable_reg_notice");
                }
                PublicGameData.gameServerDataList.Add(gsd);
            }
        }
        // Sorted with GameServerDataComparer, so list order and therefore
        // currentRequestServerIndex follow that comparer.
        PublicGameData.gameServerDataList.Sort(new GameServerDataComparer());
    }
    #endregion


    #region OnHandleAfterReturnTitle
    /// <summary>
    /// SDK mode hides the inputs and shows the SDK panel; any other isOpenSDK value shows the
    /// inputs.
    /// </summary>
    public void OnHandleAfterReturnTitle()
    {
        Debug.Log("=======================  " + UsersDataManager.sdkUID);
        Debug.Log(" +++++++++++++ " + PublicGameData.isOpenSDK.ToString());
        if (PublicGameData.isOpenSDK == 1 )
        {
            SetInputShow(false);
            ShowSDKLogin();
            Debug.Log(" ------------  ");
        }
        else
        {
            SetInputShow(true);
        }
    }
    #endregion

    #region ShowRedMark
    public void ShowRedMark(bool isShow)
    {
        if (redMarkObj != null)
        {
            redMarkObj.SetActive(isShow);
        }
    }
    #endregion

    #region OnUpdateSDKLoginBtn
    /// <summary>
    /// Re-enables the SDK login button 3 seconds after OnClickSDKReLogin disabled it.
    /// </summary>
    IEnumerator OnUpdateSDKLoginBtn()
    {
        yield return new WaitForSeconds(3f);
        sdkLoginObj.GetComponent<Button>().interactable = true;
    }
    #endregion

    #region OnSDKLogin
    private static LuaFunction m_Hook_OnSDKLogin = null;
    private static LuaFunction m_Fix_OnSDKLogin = null;

    /// <summary>
    /// Shows the loading screen for 5 seconds. The login UI report is sent only while
    /// PublicDataManager.isFirstLoginUI is false, and the flag is then set to true so the report
    /// goes out once.
    /// </summary>
    public void OnSDKLogin()
    {
        if (m_Hook_OnSDKLogin != null)
        {
            m_Hook_OnSDKLogin.Call(this);
            return;
        }
        if (m_Fix_OnSDKLogin != null)
        {
            m_Fix_OnSDKLogin.Call(this);
        }
        Debug.Log("Title OnSDKLogin");
        LoadingUI.Instance.Show(5.0f);
        if (!PublicDataManager.isFirstLoginUI)
        {
            HttpModule.instance.LoginUI_ForSyslog(WWW.EscapeURL(PublicGameData.CurrentVersion), Utile.DateTimeToStamp(System.DateTime.Now).ToString(), null, null, null);
            PublicDataManager.isFirstLoginUI = true;
        }
    }
    #endregion

    #region ZenvalorSDKLogin
    private static LuaFunction m_Hook_ZenvalorSDKLogin = null;
    private static LuaFunction m_Fix_ZenvalorSDKLogin = null;
    public Button btn_newLoginKor;
    string _tempSdkUid = string.Empty;
    /// <summary>
    /// Hides the loading screen and caches the uid as UserAccount together with a fixed UserPwd
    /// value. In SDK mode it picks the recommended server, which must leave currentServer non-null,
    /// and shows it; otherwise the account inputs appear.
    /// </summary>
    public void ZenvalorSDKLogin(string uid)
    {
        if (m_Hook_ZenvalorSDKLogin != null)
        {
            m_Hook_ZenvalorSDKLogin.Call(this,uid);
            return;
        }
        if (m_Fix_ZenvalorSDKLogin != null)
        {
            m_Fix_ZenvalorSDKLogin.Call(this,uid);
        }
        LoadingUI.Instance.Hide();
        _tempSdkUid = uid;
        PlayerPrefs.SetString("UserAccount", _tempSdkUid);
        PlayerPrefs.SetString("UserPwd", "123");
        if (PublicGameData.isOpenSDK == 1)
        {
            PublicGameData.SetRecommentServer();
            Debug.Log("CurrentServerName_ZenvalorSDKLogin " + PublicGameData.currentServer.name);
            ShowSDKLogin();
            UpdateServerObj();
        }
        else
        {
            SetInputShow(true);
        }
    }

    /// <summary>
    /// Shows the SDK login panel and the user center object together.
    /// </summary>
    void ShowSDKLogin()
    {
        sdkLoginPanel.SetActive(true);
        userCenterObj.gameObject.SetActive(true);
        userCenterObj.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Opening the user center clears the red mark set by the TopMainNewUserNewMark message.
    /// </summary>
    public void OnClickUserCenter()
    {
        ShowRedMark(false);
    }

    public void OnClickOpenPro() 
    {
    }

    #region NewEnterGame
    /// <summary>
    /// SDK-mode entry: it shares EnterGame's maintenance gate but skips the account and password
    /// check, the PlayerPrefs caching and the button lock before continuing at GetAutoFuncPort. The
    /// loading screen is shown before the gate.
    /// </summary>
    public void NewEnterGame()
    {
        Debug.Log("Title NewEnterGame...");
        LoadingUI.Instance.Show(5.0f);

        GameServerData gsd = PublicGameData.currentServer;
        if (gsd.serverStatus == GameServerStatus.Maintain && !instance.IsWhite(gsd))
        {
            FEPOPWindowUI.instance.ShowOk(gsd.maintain_notice, gameObject);
            return;
        }

        GetAutoFuncPort();
    }
    #endregion

    #region OnClickSDKReLogin
    /// <summary>
    /// Only in SDK mode: marks a relogin, runs OnSDKLogin and blocks the button for 3 seconds to
    /// stop repeated taps.
    /// </summary>
    public void OnClickSDKReLogin()
    {
        if (PublicGameData.isOpenSDK == 1)
        {
            PublicGameData.reLogin = true;
            OnSDKLogin();
            sdkLoginObj.GetComponent<Button>().interactable = false;
            StartCoroutine(OnUpdateSDKLoginBtn());

        }
    }
    #endregion

    #region IsWhite
    /// <summary>
    /// 服务器处于维护状态的时候，是否在白名单里
    /// </summary>
    /// <param name="gsd"></param>
    /// <returns></returns>
    public bool IsWhite(GameServerData gsd)
    {
        if (gsd == null) return false;

        bool isWhite = CheckWhite(bsi.self_ip, gsd.maintain_white_ip);
        if (isWhite) return true;
        isWhite = CheckWhite(PublicDataManager.GetAccountID(), gsd.maintain_white_account);
        return isWhite;
    }

    /// <summary>
    /// Same check as IsWhite but against the hide lists, and it uses the SDK uid as the account.
    /// </summary>
    bool IsHideWhiteIp(GameServerData gsd)
    {
        if (gsd == null) return false;

        bool isWhite = CheckWhite(bsi.self_ip, gsd.hide_white_ip);
        if (isWhite) return true;
        isWhite = CheckWhite(UsersDataManager.sdkUID, gsd.hide_white_account);
        return isWhite;
    }

    /// <summary>
    /// Splits the list on commas and compares exactly, with no trimming: "a,b" matches "b", but "a,
    /// b" does not, because the entry is " b". An empty or null value on either side always gives
    /// false.
    /// </summary>
    bool CheckWhite(string self, string white)
    {
        if (string.IsNullOrEmpty(self)) return false;
        if (string.IsNullOrEmpty(white)) return false;
        string[] whiteArry = white.Split(',');
        foreach (string i in whiteArry)
        {
            if (self.Equals(i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks the list backwards so removing an entry doesn't skip the one after it. For example,
    /// [S0 hidden, S1 open] removes S0 and keeps S1, while hidden servers whose hide whitelist
    /// matches stay in the list.
    /// </summary>
    public void HideServer()
    {

        int count = PublicGameData.gameServerDataList.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            GameServerData gsd = PublicGameData.gameServerDataList[i];
            if (gsd.serverStatus == GameServerStatus.Hide && !IsHideWhiteIp(gsd))
            {
                PublicGameData.gameServerDataList.Remove(gsd);
            }
        }
    }

    #endregion

    #region 打开新登录页面(游客登录，Facebook登录)
    /// <summary>
    /// Hides the FBGameTitleStart object; OnClickCloseNewLoginPanel shows it again.
    /// </summary>
    public void OnClickOpenNewLoginPanel()
    {
        FBGameTitleStart.instance.gameObject.SetActive(false);
    }
    #endregion
    #region 关闭新登录页面
    public void OnClickCloseNewLoginPanel()
    {
        FBGameTitleStart.instance.gameObject.SetActive(true);
    }
    #endregion

    #region //韩国登录方式
    //新登录方式按钮
    private void AddNewLoginKorBtnEvent()
    {
        return;
    }

    #endregion
}
