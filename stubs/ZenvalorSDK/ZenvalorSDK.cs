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
