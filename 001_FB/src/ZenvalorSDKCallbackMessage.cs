/*
 * Receives JSON callback messages from the native SDK, reads their callbackType, code and data
 * fields, and hands each one to a private handler that gets the data cast to the type it expects.
 * Login takes the longest path. A coroutine copies session fields from the SDK's SAUTH_JSON
 * property into UsersDataManager. It then refreshes the title or switches scene depending on
 * whether the SDK uid changed, clears cached state, asks for server user data, and posts the same
 * JSON to the sauth URL. Logout and exit share SwitchScene and the AccountLogout request, and the
 * public on… methods forward native events to Lua's EventManager.
 */
using UnityEngine;
using System.Collections;
using System;
using LuaFramework;
using I2.Loc;
using LitJson;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Text;
/**
*统一回调封装类
*/
public class ZenvalorSDKCallbackMessage : View {

	/// <summary>
	/// Starts true and is set false only when a different, previously known uid logs in outside the
	/// title and launch scenes. OnPreLoading then runs the extra account wipe once and sets it back
	/// to true.
	/// </summary>
	private bool isJustLoginAgain = true;
    //HTTP请求相关接口
    public void OnSdkMsgCallback(string jsonstr)
    {
        Debug.Log("CallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);
        // The message must hold root keys callbackType (string), code (int) and data. LitJson's
        // explicit casts throw when the JSON type differs, which is why each case below casts data
        // to exactly what its handler takes.
        JsonData jsData = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)jsData["callbackType"];
        int code = (int)jsData["code"];
        JsonData msg = jsData["data"];
        // Matching is case-sensitive, so logout arrives as "onLogoutDone" with a lowercase first
        // letter. Unlisted types and the cases with only a break do nothing.
        switch (callbackType)
        {
            case "OnFinishInit":
                OnFinishInit(code, (string)msg);
                break;

            case "OnLoginDone":
                OnLoginDone(code, (string)msg);
                break;

            case "onLogoutDone":
                OnLogoutDone(code, (string)msg);
                break;

            case "OnLeaveSdk":
                OnLeaveSdk(code, (string)msg);
                break;

            case "OnOrderCheck":
                // Order data stays as JsonData because NtOrderInfo.FromJsonData parses the object
                // itself.
                OnOrderCheck(code, msg);
                break;

            case "OnContinue":
                OnContinue(code, (string)msg);
                break;

            case "OnExitView":
                OnExitView(code, (string)msg);
                break;

            case "OnQueryAvailablesInvitees":
                break;

            case "OnIsDarenUpdated":
                // This case and OnShare need data to be a JSON boolean, not a string.
                OnIsDarenUpdated(code, (bool)msg);
                break;

            case "OnShare":
                OnShare(code, (bool)msg);
                break;

            case "OnExtendFuncCall":
                OnExtendFuncCall(code, (string)msg);
                break;

            case "OnQueryFriendList":
                OnQueryFriend(code, (string)msg);
                break;

            case "OnQueryMyAccount":
                break;


            case "OnApplyFriend":
                break;

            case "OnQueryRank":
                break;

            case "OnWebViewNativeCall":
                OnOpenWebViewDone((string)msg);
                break;
            case "OnCreateQRCodeDone":
                OnCreateQRCodeDone(code, (string)msg);
                break;
        }
    }

    private void OnFinishInit(int code, string msg)
    {
        Debug.Log(string.Format("CallbackMessage - OnFinishInit: code={0}, msg={1}", code, msg));
        // Runs whatever the code is; the title screen is notified only if its instance exists.
        if(FBGameTitleStart.instance != null)
        {
            FBGameTitleStart.instance.InitSDKCallback();
        }
    }

    private void OnLoginDone(int code, string msg)
    {
        string str = string.Format("CallbackMessage - OnLoginDone: code={0}, msg={1}", code, msg);
        Debug.Log("unity -------------------  " + str);
        // Code 0 starts the auth coroutine. Code 12 returns the player to the title through
        // SwitchScene unless already on "title". Every other code is only logged.
        if (code == 0)
        {
            // login success
            StartCoroutine(validateAccessTokenUsingOauthCodeGAS());
        }
        else if (code == 12) 
        {
            // Token invalid
			if(SceneManager.GetActiveScene() .name != "title"  ){
				SwitchScene();
			}
        }
    }

    private IEnumerator validateAccessTokenUsingOauthCodeGAS()
    {
        // Captured before the parse below overwrites sdkUID, so the later comparison sees the
        // previous account. An empty value means no earlier uid was stored.
        string oldSdkUID = UsersDataManager.sdkUID;
        string postUrl = PlayerPrefs.GetString("SauthUrl", "http://127.0.0.1:8096/lh01/gb/sauth");
        string sauthJson = ZenvalorSDK.getPropStr("SAUTH_JSON");
        Debug.Log("unity +++++++++++++++++   sauthJson length= " + (sauthJson == null ? 0 : sauthJson.Length));

        string msg = string.Empty;
        JsonReader jr = new JsonReader(sauthJson);
        // Walks every token and copies only the five named properties. A missing key leaves the
        // earlier UsersDataManager value in place, and a repeated key keeps its last value.
        while (jr.Read())
        {
            if (JsonUtil.IsPropertyToken(jr))
            {
                if (JsonUtil.IsPropertyName(jr, "sdkuid"))
                {
                    UsersDataManager.sdkUID = JsonUtil.GetValue(jr);
                    ZenvalorSDK.setPropStr("UIN", UsersDataManager.sdkUID);
                    ZenvalorSDKMgr.instance.OnShowCompactView(false);
                }
                else if (JsonUtil.IsPropertyName(jr, "sessionid"))
                {
                    UsersDataManager.sessionID = JsonUtil.GetValue(jr);
                    ZenvalorSDK.setPropStr("SESSION", UsersDataManager.sessionID);
                }
                else if (JsonUtil.IsPropertyName(jr, "sdk_version"))
                {
                    UsersDataManager.sdk_ver = JsonUtil.GetValue(jr);
                }
                else if (JsonUtil.IsPropertyName(jr, "deviceid"))
                {
                    UsersDataManager.deviceid = JsonUtil.GetValue(jr);
                }
                else if (JsonUtil.IsPropertyName(jr, "message"))
                {
                    msg = JsonUtil.GetValue(jr);
                }
            }
        }

        // An empty message leaves any earlier UNISDK_LOGIN_JSON unchanged.
        if(string.IsNullOrEmpty(msg) == false)
        {
            ZenvalorSDK.setPropStr("UNISDK_LOGIN_JSON", msg);
        }
        
        Debug.Log("ready to login");
        // Falls back to the current sdkUID, so the origin uid is empty only if both values are
        // empty.
        UsersDataManager.sdkOriginUID = ZenvalorSDK.getPropStr("ORIGIN_GUEST_UID");
        if (string.IsNullOrEmpty(UsersDataManager.sdkOriginUID))
        {
            UsersDataManager.sdkOriginUID = UsersDataManager.sdkUID;
        }

        // There are three cases. With no previous uid, the title is told to refresh with the new
        // uid. With the same uid, it is a re-login of the same account. With a different uid, the
        // account has changed, and outside title/launch the flag is cleared so OnPreLoading wipes
        // account data.
        if (string.IsNullOrEmpty(oldSdkUID))
        {
            isJustLoginAgain = true;
            Util.CallMethod("Game", "EventSendMessage", "FBGameTitle_RefreshSDKLogin",UsersDataManager.sdkUID);
        }
        else if (oldSdkUID == UsersDataManager.sdkUID)
        {
            Debug.Log("SDK Login..............");
            if(FBGame_Main.instance != null)
            {
                FBGame_Main.instance.OpenPanelMask();
            }

            // Defers the resets below by one frame, after the mask has been opened.
            yield return null;
            GameProfitLoginCtrl.IfShowProfitLoginTwice = true;
            GamePromotionCtrl.IfShowPromotionTwice = true;
            // Clearing these flags and the guide list makes once-per-login popups and guides
            // eligible again for this login.
            UsersDataManager.GuideIDList.Clear();

            Scene curScene = SceneManager.GetActiveScene();
            if (curScene.name != "title" && curScene.name != "launch")
            {
                // switch scene
                SwitchScene();
            }
            else
            {
                FEPOPWINMgr.ClosePOPWIN(new SetUserNameContext());
            }
        }
        else
        {
            Scene curScene = SceneManager.GetActiveScene();
            if (curScene.name != "title" && curScene.name != "launch")
            {
                isJustLoginAgain = false;
                SwitchScene();
            }
            else
            {
                FEPOPWINMgr.ClosePOPWIN(new SetUserNameContext());
                Util.CallMethod("Game", "EventSendMessage", "FBGameTitle_RefreshSDKLogin",UsersDataManager.sdkUID);
            }
        }

		// OnPreLoading must follow the branch so it sees the isJustLoginAgain value set above. Its
		// cache clears come before GetServerData, so the server-info request starts from emptied
		// state.
		OnPreLoading();
    
        // get server user data
        GetServerData();
        HttpModule.instance.Identification(Utile.DateTimeToStamp(DateTime.Now).ToString());
        UTF8Encoding utf8 = new System.Text.UTF8Encoding();
        Dictionary<string, string> POSTHeader = new Dictionary<string, string>();
		POSTHeader.Add("Content-Type", "application/json");
        // The POST body is the UTF-8 bytes of the same SAUTH_JSON parsed above, sent with a JSON
        // content type; yielding the WWW waits until the response arrives.
        WWW www = new WWW(postUrl, utf8.GetBytes(sauthJson), POSTHeader);
        yield return www;
        string errorRet = string.Empty;
        if (string.IsNullOrEmpty(www.error) == false)
        {
            errorRet = "WWW error: " + www.error + "content: " + www.text;
            Debug.Log(errorRet);
        }
        else
        {
            JsonData jsRet = JsonMapper.ToObject(www.text);
            Debug.Log("validateAccessTokenUsingOauthCodeGAS " + www.text);
            int code = (int)jsRet["code"];
            // Response codes not listed below pass through with only the raw response logged
            // above.
            switch (code)
            {
                case 200:
                    // success
                    Debug.Log("jfLogin OK!");
                    ZenvalorSDK.setPropInt("USERINFO_AID", (int)jsRet["aid"]);
                    var username = (string)jsRet["username"];
                    // username must contain '@'. LastIndexOf takes the last one, so "a@b@c" gives
                    // a UIN of "a@b".
                    Debug.Log("unity  uid=" + username.Substring(0, username.LastIndexOf("@")));
                    ZenvalorSDK.setPropStr("UIN", username.Substring(0, username.LastIndexOf("@")));

                    // On this channel the session id is replaced by token.access_token, taken from
                    // the base64-decoded JSON in message. Any decode or key error is caught and
                    // logged, and the sessionid parsed earlier is kept.
                    if (ZenvalorSDK.getChannel() == "coolpad_sdk"){
                        //酷派用户的session为message字段的token
                        try {
                            byte[] bytes = Convert.FromBase64String((string)jsRet["message"]);
                            string jsonString = Encoding.UTF8.GetString(bytes);
                            JsonData jsonDataMessage = JsonMapper.ToObject(jsonString);
                            JsonData token = jsonDataMessage["token"];
                            string session = (string)token["access_token"];
                            Debug.Log("session updated");
                            UsersDataManager.sessionID = session;
                        } catch (Exception e) {
                            Debug.Log("coolpad_sdk exception:" + e.ToString());
                        }
                    }

                    break;
                case 400:
                    // error: incorrect parameter
                    int subcode = (int)jsRet["subcode"];
                    if (subcode == 0)
                    {
                        errorRet = "validateAccessTokenUsingOauthCodeGAS code 400: unknown cmd";
                    }
                    else if (subcode == 1)
                    {
                        errorRet = "validateAccessTokenUsingOauthCodeGAS code 400: invalid param";

                    }
                    else
                    {
                        errorRet = "validateAccessTokenUsingOauthCodeGAS code 400: bad gameid";
                    }
                    Debug.Log(errorRet);
                    break;
                case 401:
                    // error: login fail
                    errorRet = "validateAccessTokenUsingOauthCodeGAS code 401: auth fail";
                    Debug.Log(errorRet);
                    break;
                case 501:
                    // error: sautch server internal error
                    errorRet = "validateAccessTokenUsingOauthCodeGAS code 501: internal error";
                    Debug.Log(errorRet);
                    break;
                case 502:
                    // error: external system error
                    errorRet = "validateAccessTokenUsingOauthCodeGAS code 502: external system error";
                    Debug.Log(errorRet);
                    break;
                case -1:
                    // error: incorrect code number
                    errorRet = "validateAccessTokenUsingOauthCodeGAS :parse code error";
                    Debug.Log(errorRet);
                    break;
            }
        }
    }

    /// <summary>
    /// Sends a guest-to-account binding request only when both ORIGIN_GUEST_UID and UIN are
    /// non-empty; otherwise nothing is sent.
    /// </summary>
    private void BindGuestAccount()
    {
        string srcGuestUid = ZenvalorSDK.getPropStr("ORIGIN_GUEST_UID");
        string targetUid = ZenvalorSDK.getPropStr("UIN");
        if (!string.IsNullOrEmpty(srcGuestUid) && !string.IsNullOrEmpty(targetUid))
        {
            // guest user logged in before, now switch to registered user
            HttpModule.instance.BindGuestUser(srcGuestUid, targetUid, null, OnSuccessBindGuest);
        }
    }

    private void OnAfterLoading()
    {
		if (FBGame_Main.instance != null) {
			FBGame_Main.instance.OpenPanelMask ();
		}
    }

    private void OnSuccessBindGuest(string content)
    {
        // Unity overloads == for objects, so this is true once the component has been destroyed,
        // even though the C# reference still exists.
        if (this == null)
        {
            return;
        }
    }

    private void GetServerData()
    {
        // The pending server-request record is cleared first, then the Lua Game module is asked to
        // fetch user info.
        PublicGameData.ClearServerRequest();
        Util.CallMethod("Game", "EventSendMessage", "FBGameTitle_GetServerUserInfo");
    }

    /// <summary>
    /// Tears down runtime state before a login continues: mask, object pool, loading UI, UI
    /// contexts, public game data, Lua messages, match state and the socket, then forces a garbage
    /// collection.
    /// </summary>
    private void OnPreLoading()
    {
        if (FBGame_Main.instance != null)
        {
            FBGame_Main.instance.OpenPanelMask();
        }
        AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
        LoadingUI.Instance.DestroySelf();
        UIContextMgr.Clear();
        PublicGameData.Clear();
        // Account-specific Lua messages and public user data are wiped only after an account
        // change, and the flag is reset so a later call does not repeat the wipe.
        if (isJustLoginAgain == false)
        {
            isJustLoginAgain = true;
            Util.CallMethod("Game", "ClearMessage");
            UsersDataManager.instance.ClearPublicData();
        }
        Util.CallMethod("Game", "ClearMessageEvery");
        MatchManager.SetIsActived(false);

        CHFuncSocket.instance.CloseAndDestory();
        System.GC.Collect();
    }

    private void OnOpenWebViewDone(string data)
    {
        string str = string.Format("CallbackMessage - OnOpenWebViewDone: data={0}", data);
        Debug.Log(str);
        string action = string.Empty;
        JsonReader jr = new JsonReader(data);
        // Reads every property token; only "action" is kept, and a repeated key keeps its last
        // value.
        while (jr.Read())
        {
            if (JsonUtil.IsPropertyToken(jr))
            {
                if (JsonUtil.IsPropertyName(jr, "action"))
                {
                    action = JsonUtil.GetValue(jr);
                }
            }
        }

        if (action == "finish")
        {
            // webview finish show tips
            if (PublicDataManager.IsShowReceiveRewardTip)
            {
                // The flag is cleared before the callback check, so the tip is used up even when
                // no callback is set or webViewDay is 0.
                PublicDataManager.IsShowReceiveRewardTip = false;
                if (CommonFunc.finishWebViewCallBack != null && CommonFunc.webViewDay > 0)
                {
                    CommonFunc.finishWebViewCallBack(CommonFunc.webViewDay);
                }
            }
        }
        else if (action == "close")
        {
            Debug.Log("webview is closed");
        }
    }
	
    private void OnLogoutDone(int code, string msg)
    {
        string str = string.Format("CallbackMessage - OnLogoutDone: code={0}, msg={1}", code, msg);
        Debug.Log(str);

        // Codes 0 and 3 count as a successful logout; other codes are only logged. StartCoroutine
        // runs LogoutDone up to its first yield at once, so any AccountLogout request goes out
        // before the scene switch.
        if (code == 0 || code == 3)
        {
            // 账号注销成功
            StartCoroutine(LogoutDone(code, msg));
            Scene curScene = SceneManager.GetActiveScene();
            // Only "title" is excluded here, whereas the login path also stays put on "launch".
            if (curScene.name != "title")
            {
                SwitchScene();
            }
            else
            {
                FEPOPWINMgr.ClosePOPWIN(new SetUserNameContext());
            }
        }
    }

    public void SwitchScene()
    {
        UIContextMgr.Clear();
        // Single mode unloads every loaded scene and leaves only this transition scene.
        UISceneMgr.instance.LoadSceneWithBundlePath("assets/fblobby/scene/GameTempGoTitle", "GameTempGoTitle", LoadSceneMode.Single);
    }

    private IEnumerator LogoutDone(int code, string msg)
    {
        // A server logout is sent only while a match is active, the socket exists and the player
        // uid is positive.
        if (MatchManager.isActived && CHFuncSocket.instance != null && UsersDataManager.instance.playUserData.uid > 0)
        {
            AccountLogout();
            yield return 0;
        }
    }

    private void OnExitView(int code, string msg)
    {
     
        string str = string.Format("CallbackMessage - OnExitView: code={0}, msg={1}", code, msg);
        Debug.Log(str);
        // Like LogoutDone, any logout request is sent synchronously here, before OnExit and
        // Application.Quit. Quit is an ordinary call, so the upload below still runs for every
        // channel but the one named in the check.
        StartCoroutine(WaitForExit(code, msg));
        ZenvalorSDKMgr.instance.OnExit();
        Application.Quit();

        if(ZenvalorSDK.getChannel() != "bilibili_sdk" && ZenvalorSDKMgr.instance != null)
        {
            ZenvalorSDKMgr.instance.OnUpLoadUserInfo();
        }
    }

    bool logoutSuccess = false;
    private void AccountLogout() {
        // Reset before each request; only the success callback sets it true.
        logoutSuccess = false;
        HttpModule.instance.AccountLogout(null,OnSuccessAccountLogout);
    }

    private void OnSuccessAccountLogout (string text){
        logoutSuccess = true;
    }

    private IEnumerator WaitForExit(int code, string msg)
    {
        if(MatchManager.isActived && CHFuncSocket.instance != null && UsersDataManager.instance.playUserData.uid  > 0)
        {
            AccountLogout();
            yield return 0;
        }
    }

    private void OnLeaveSdk(int code, string msg)
    {
        string str = string.Format("CallbackMessage - OnLeaveSdk: code={0}, msg={1}", code, msg);
        Debug.Log(str);
    }
    private void OnOrderCheck(int code, JsonData jsonOrder)
    {
        // The data object is parsed into an NtOrderInfo; only its orderId and orderStatus are used
        // below.
        NtOrderInfo orderInfo = NtOrderInfo.FromJsonData(jsonOrder);
        string str = string.Format("CallbackMessage - OnOrderCheck: code={0} order={1} status={2}", code, orderInfo.orderId, orderInfo.orderStatus);
        Debug.Log(str);

        // Started for every order status, so the pay button is re-enabled and the loading UI
        // hidden after the Yielders.Get(2f) wait, whether the payment succeeded or not.
        StartCoroutine(OnReOpenPayButton());

        // An order still being checked counts as paid, the same as a confirmed check.
        if (orderInfo.orderStatus == OrderStatus.OS_SDK_CHECK_OK || orderInfo.orderStatus == OrderStatus.OS_SDK_CHECKING)
        {
            // payment success
            Debug.Log("pay successfully");
            PublicGameData.onPaySuccessStatus = true;
            if(MatchManager.instance != null)
            {
                MatchManager.instance.CheckPayStatus();
            }
        }
        else
        {
            Debug.Log("pay fail");
        }
    }

    private IEnumerator OnReOpenPayButton()
    {
        yield return Yielders.Get(2f);
        PublicGameData.canClickPayButton = true;
        LoadingUI.Instance.Hide();
    }

    private void OnContinue(int code, string msg)
    {
        string str = string.Format("CallbackMessage - OnContinue: code={0}, msg={1}", code, msg);
        Debug.Log(str);
    }

    private void OnIsDarenUpdated(int code, bool result) {
        string str = string.Format("CallbackMessage - OnIsDarenUpdated: code={0}, msg={1}", code, result);

        Debug.Log(str);
        // True only when result is true and the auth type is neither 0 nor 2. For example, result
        // true with auth type 1 gives true, and with auth type 2 gives false. The same value then
        // goes to the facade command and to Lua.
        PublicDataManager.IsSDKUserHasNewMessage = result && ZenvalorSDKMgr.instance.OnGetAuthType() != 0 && ZenvalorSDKMgr.instance.OnGetAuthType() != 2;
        facade.SendMessageCommand("TopMainNewUserNewMark");
        if(LuaScriptMgr.Instance != null) {
            LuaScriptMgr.Instance.CallLuaFunction("CommonUlities.UpdateZenvalorSDKNewMessage",PublicDataManager.IsSDKUserHasNewMessage);
        }
    }

    private void OnShare(int code, bool result) {
        string str = string.Format("CallbackMessage - OnShare: code={0}, msg={1}", code, result);
        Debug.Log(str);
        // A false result shows nothing beyond the log line.
        if (result == true)
        {
            CommonFunc.ShowFloatEffect(LocalizationManager.GetTranslation("ShareSuccess"));
        }
    }

    private void OnExtendFuncCall(int code, string jsonStr)
    {
        // Ignores both code and payload and always starts the user certification request.
        HttpModule.instance.UserCertification();
    }

    private void OnQueryFriend(int code, string msg)
    {
        string str = string.Format("CallbackMessage - OnQueryFriend: code={0}, msg={1}", code, msg);
        Debug.Log(str);
    }

    private void OnCreateQRCodeDone(int code, string filePath)
    {
        string str = string.Format("CallbackMessage - OnCreateQRCodeDone: code={0}, msg={1}", code, filePath);
        Debug.Log(str);
    }

	void OnDisable()
	{

	}

    public void onGMWebviewWillClose()
    {
        // This and the next two methods each send a fixed event name to Lua's
        // EventManager.SendMessage. They do nothing when LuaScriptMgr has no instance.
        if (LuaScriptMgr.Instance != null)
        {
            LuaScriptMgr.Instance.CallLuaFunction("EventManager.SendMessage", "onGMWebviewWillClose");
        }
    }

    public void onGMWebviewBack()
    {
        if (LuaScriptMgr.Instance != null)
        {
            LuaScriptMgr.Instance.CallLuaFunction("EventManager.SendMessage", "onGMWebviewBack");
        }
    }

    public void onInvalidToken()
    {
        if (LuaScriptMgr.Instance != null)
        {
            LuaScriptMgr.Instance.CallLuaFunction("EventManager.SendMessage", "onInvalidToken");
        }
    }

    public void onIsRecordingTrue()
    {
        if (LuaScriptMgr.Instance != null)
        {
            // The recording state comes from which of the two methods is called and reaches Lua as
            // the event's boolean argument.
            LuaScriptMgr.Instance.CallLuaFunction("EventManager.SendMessage", "onIsRecording", true);
        }
    }

    public void onIsRecordingFalse()
    {
        if (LuaScriptMgr.Instance != null)
        {
            LuaScriptMgr.Instance.CallLuaFunction("EventManager.SendMessage", "onIsRecording", false);
        }
    }
}
