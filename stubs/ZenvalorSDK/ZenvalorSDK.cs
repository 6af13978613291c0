// Stand-in for the "Zenvalor" UniSDK (sign-in, payment, user centre): a plain property store. Sign-in data is
// what was given to it; it opens no views and reports no payment.
using System.Collections.Generic;
using UnityEngine;

public static class ZenvalorSDK
{
	static readonly Dictionary<string, string> s_Props = new Dictionary<string, string>();

	public static string getPropStr(string key)
	{
		string value;
		return s_Props.TryGetValue(key, out value) ? value : null;
	}

	public static void setPropStr(string key, string value)
	{
		s_Props[key] = value;
	}

	public static void setPropInt(string key, int value)
	{
		s_Props[key] = value.ToString();
	}

	// The sessions this SDK issued (sdkuid → session, account id), which the sign-in validation accepts.
	static readonly Dictionary<string, KeyValuePair<string, int>> s_Sessions = new Dictionary<string, KeyValuePair<string, int>>();

	/// <summary>Signs the user in: a new session for the sdkuid, kept in SAUTH_JSON as the SDK hands it to the game</summary>
	public static string Login(string sdkuid)
	{
		string session = System.Guid.NewGuid().ToString("N");
		lock (s_Sessions) s_Sessions[sdkuid] = new KeyValuePair<string, int>(session, s_Sessions.Count + 1);
		setPropStr("SAUTH_JSON", "{\"sdkuid\":\"" + sdkuid + "\",\"sessionid\":\"" + session + "\",\"deviceid\":\"" + System.Environment.MachineName + "\"}");
		return session;
	}

	/// <summary>The account id of a session this SDK issued to the sdkuid; 0 for any other</summary>
	public static int Issued(string sdkuid, string session)
	{
		KeyValuePair<string, int> s;
		lock (s_Sessions) return sdkuid != null && s_Sessions.TryGetValue(sdkuid, out s) && s.Key == session ? s.Value : 0;
	}

	/// <summary>The distribution channel, the "CHANNEL" property; empty when none is set.</summary>
	public static string getChannel()
	{
		return getPropStr("CHANNEL") ?? "";
	}
}

public class ZenvalorSDKMgr : MonoBehaviour
{
	static ZenvalorSDKMgr s_Instance;

	public static ZenvalorSDKMgr instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = FindObjectOfType<ZenvalorSDKMgr>() ?? new GameObject("ZenvalorSDKMgr").AddComponent<ZenvalorSDKMgr>();
			return s_Instance;
		}
	}

	public void OnShowCompactView(bool show) { }

	public void OnExit() { }

	public void OnUpLoadUserInfo() { }

	/// <summary>The account's verification type; 0 means not verified.</summary>
	public int OnGetAuthType()
	{
		int type;
		return int.TryParse(ZenvalorSDK.getPropStr("AUTH_TYPE"), out type) ? type : 0;
	}
}
