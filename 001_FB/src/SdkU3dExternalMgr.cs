/*
 * Manages SDK setup, stores the access token, and builds analytics events. InitSDK must run before
 * callbacks arrive. It makes sure a GameObject named "SdkCallBackObj" exists with this component
 * and SdkU3dCallBackExternal, keeps that object across scene loads, and registers its name with
 * the Java plugin. The callback-type constants match the literals in SdkU3dCallBackExternal's
 * switch. Each tracking method builds a dictionary with player id, name, server id and event time,
 * serializes it with LitJson, and sends it through AnalyticsTrack.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class SdkU3dExternalMgr : MonoBehaviour
{
	/// <summary>
	/// This reference is set by InitSDK, either to the found object or to a newly created one.
	/// </summary>
	private static GameObject sdkCallBackObj = null;

	public const string CALLBACKTYPE_OnAuthorizeDone = "OnAuthorizeDone";

	/// <summary>
	/// The lowercase "on" is part of the value and must match the SDK string exactly.
	/// </summary>
	public const string CALLBACKTYPE_OnLogoutDone = "onLogoutDone";

	public const string CALLBACKTYPE_OnBillingInitDone = "OnBillingInitDone";

	public const string CALLBACKTYPE_OnGetProductsDone = "OnGetProductsDone";

	public const string CALLBACKTYPE_OnPurchaseProduceDone = "OnPurchaseProduceDone";

	public const string CALLBACKTYPE_OnFinishPurchase = "OnFinishPurchase";

	public const string CALLBACKTYPE_OnRewardedInvite = "onRewardedInvite";

	/// <summary>
	/// This is the PlayerPrefs key under which the token persists on the device between sessions.
	/// </summary>
	public const string SDK_ACCESSTOKEN = "SDK_ACCESSTOKEN";

	public static void InitSDK()
	{
		sdkCallBackObj = GameObject.Find("SdkCallBackObj");
		// A new object is created only when none is found, so repeated calls do not duplicate it.
		// An object that is found is kept as it is, with no components added.
		if (sdkCallBackObj == null)
		{
			sdkCallBackObj = new GameObject("SdkCallBackObj");
			sdkCallBackObj.AddComponent<SdkU3dExternalMgr>();
			sdkCallBackObj.AddComponent<SdkU3dCallBackExternal>();
			Object.DontDestroyOnLoad(sdkCallBackObj);
		}
		// The callback target is registered on every call, even when the object already existed.
		SdkU3dExternal.setCallbackModule("SdkCallBackObj");
	}

	public static void SetSdkAccessToken(string token)
	{
		PlayerPrefs.SetString("SDK_ACCESSTOKEN", token);
	}

	public static string GetSdkAccessToken()
	{
		return PlayerPrefs.GetString("SDK_ACCESSTOKEN");
	}

	/// <summary>
	/// Every tracking method requires UsersDataManager.instance.playUserData and
	/// PublicGameData.currentServer to be set.
	/// </summary>
	public static void Level_ForTrack()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("type", "user_level");
		dictionary.Add("player_id", UsersDataManager.instance.playUserData.uid);
		dictionary.Add("player_name", UsersDataManager.instance.playUserData.userName);
		dictionary.Add("server_id", PublicGameData.currentServer.id);
		// Only the level event carries af_level, and the other events send just the common fields.
		dictionary.Add("af_level", UsersDataManager.instance.playUserData.level);
		// The timestamp comes from the local DateTime.Now, converted by TimeManager.
		dictionary.Add("event_time", TimeManager.ConvertDataTimeToLong(System.DateTime.Now));
		string strJson = JsonMapper.ToJson(dictionary);
		SdkU3dExternal.AnalyticsTrack(strJson);
	}

	public static void Login_ForTrack()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("type", "server_login");
		dictionary.Add("player_id", UsersDataManager.instance.playUserData.uid);
		dictionary.Add("player_name", UsersDataManager.instance.playUserData.userName);
		dictionary.Add("server_id", PublicGameData.currentServer.id);
		dictionary.Add("event_time", TimeManager.ConvertDataTimeToLong(System.DateTime.Now));
		string strJson = JsonMapper.ToJson(dictionary);
		SdkU3dExternal.AnalyticsTrack(strJson);
	}

	public static void EnterGame_ForTrack()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("type", "enter_game");
		dictionary.Add("player_id", UsersDataManager.instance.playUserData.uid);
		dictionary.Add("player_name", UsersDataManager.instance.playUserData.userName);
		dictionary.Add("server_id", PublicGameData.currentServer.id);
		dictionary.Add("event_time", TimeManager.ConvertDataTimeToLong(System.DateTime.Now));
		string strJson = JsonMapper.ToJson(dictionary);
		SdkU3dExternal.AnalyticsTrack(strJson);
	}

	public static void Tutorial_ForTrack(string type)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// The event type comes from the caller, and the remaining fields are the same as in the
		// login and enter-game events.
		dictionary.Add("type", type);
		dictionary.Add("player_id", UsersDataManager.instance.playUserData.uid);
		dictionary.Add("player_name", UsersDataManager.instance.playUserData.userName);
		dictionary.Add("server_id", PublicGameData.currentServer.id);
		dictionary.Add("event_time", TimeManager.ConvertDataTimeToLong(System.DateTime.Now));
		string strJson = JsonMapper.ToJson(dictionary);
		SdkU3dExternal.AnalyticsTrack(strJson);
	}
}
