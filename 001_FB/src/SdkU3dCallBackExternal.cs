/*
 * Receives SDK messages as JSON strings and sends each one to a handler chosen by its
 * "callbackType" field. The numeric "code" field and the "data" field go to the handler. Only the
 * authorize and logout handlers act, and each acts only when code is 1. A successful authorize
 * stores the access token, closes the user-name popup, tells Lua, tears down the session state,
 * and requests the server user info. A successful logout ends the server session when one is live,
 * resets the token, and returns to the title.
 */
using System;
using LitJson;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SdkU3dCallBackExternal : MonoBehaviour
{
	public void OnSdkMsgCallback(string jsonstr)
	{
		UnityEngine.Debug.Log("CallbackMessage - OnSdkMsgCallback message: jsonStr=" + jsonstr);
		// Each message is read for callbackType, code and data. A callbackType with no matching
		// case falls through the switch, and nothing happens.
		JsonData jsonData = JsonMapper.ToObject(jsonstr);
		string callbackType = CommonFunc.ParseStringFromJsonData(jsonData, "callbackType");
		int code = CommonFunc.ParseIntFromString(jsonData, "code");
		switch (callbackType)
		{
		case "OnAuthorizeDone":
			OnAuthorizeDone(code, CommonFunc.ParseStringFromJsonData(jsonData, "data"));
			break;
		// The lowercase first letters of "onLogoutDone" and "onRewardedInvite" match the constants
		// in SdkU3dExternalMgr and must match the SDK's strings exactly.
		case "onLogoutDone":
			OnLogoutDone(code, CommonFunc.ParseStringFromJsonData(jsonData, "data"));
			break;
		case "OnBillingInitDone":
			OnBillingInitDone(code, CommonFunc.ParseStringFromJsonData(jsonData, "data"));
			break;
		case "OnFinishPurchase":
			OnFinishPurchase(code, CommonFunc.ParseStringFromJsonData(jsonData, "data"));
			break;
		case "OnGetProductsDone":
			// This is the only handler that gets data as a JsonData object instead of a string.
			OnGetProductsDone(code, CommonFunc.ParseJsonData(jsonData, "data"));
			break;
		case "OnPurchaseProduceDone":
			OnPurchaseProduceDone(code, CommonFunc.ParseStringFromJsonData(jsonData, "data"));
			break;
		case "onRewardedInvite":
			OnRewardedInvite(code, CommonFunc.ParseStringFromJsonData(jsonData, "data"));
			break;
		}
	}

	private void OnAuthorizeDone(int code, string data)
	{
		// Only code 1 counts here, and every other code is ignored without any action.
		if (code == 1)
		{
			SdkU3dExternalMgr.SetSdkAccessToken(data);
			FEPOPWINMgr.ClosePOPWIN(new SetUserNameContext());
			// Lua gets the token read back from PlayerPrefs, which is the value stored just above.
			Util.CallMethod("Game", "EventSendMessage", "FBGameTitle_RefreshSDKLogin", SdkU3dExternalMgr.GetSdkAccessToken());
			// Teardown runs before the user-info request, so that request starts from cleared
			// data, pools and contexts and from a closed socket.
			ClearDataBeforeLoading();
			GetServerUserInfo();
		}
	}

	private void ClearDataBeforeLoading()
	{
		// The panel mask opens only while an FBGame_Main instance exists.
		if (FBGame_Main.instance != null)
		{
			FBGame_Main.instance.OpenPanelMask();
		}
		AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
		LoadingUI.Instance.DestroySelf();
		UIContextMgr.Clear();
		PublicGameData.Clear();
		UsersDataManager.instance.ClearPublicData();
		Util.CallMethod("Game", "ClearMessageEvery");
		MatchManager.SetIsActived(isActived: false);
		CHFuncSocket.instance.CloseAndDestory();
		// A collection is forced once the pools, data and socket have been released.
		GC.Collect();
	}

	private void GetServerUserInfo()
	{
		PublicGameData.ClearServerRequest();
		Util.CallMethod("Game", "EventSendMessage", "FBGameTitle_GetServerUserInfo");
	}

	private void OnLogoutDone(int code, string data)
	{
		if (code == 1)
		{
			// The server logout is sent only when a match is active, the socket instance exists
			// and the player uid is positive.
			if (MatchManager.isActived && CHFuncSocket.instance != null && UsersDataManager.instance.playUserData.uid > 0)
			{
				HttpModule.instance.AccountLogout();
			}
			SdkU3dExternalMgr.SetSdkAccessToken(null);
			// Outside the title scene, UI contexts are cleared and an intermediate scene loads
			// from its bundle path. On the title scene, only the user-name popup is closed.
			if (SceneManager.GetActiveScene().name != "title")
			{
				UIContextMgr.Clear();
				UISceneMgr.instance.LoadSceneWithBundlePath("assets/fblobby/scene/GameTempGoTitle", "GameTempGoTitle");
			}
			else
			{
				FEPOPWINMgr.ClosePOPWIN(new SetUserNameContext());
			}
		}
	}

	private void OnBillingInitDone(int code, string data)
	{
	}

	private void OnFinishPurchase(int code, string data)
	{
	}

	private void OnGetProductsDone(int code, JsonData data)
	{
	}

	private void OnPurchaseProduceDone(int code, string data)
	{
	}

	private void OnRewardedInvite(int code, string data)
	{
	}
}
