/*
 * Provides static wrappers that call Java static methods on Android through AndroidJavaClass. Each
 * wrapper picks one of two Java classes, the plugin activity or the SDK class, along with a method
 * name, and forwards its arguments. GetProducts first copies the C# list into a Java ArrayList.
 * GetProductById returns the Java method's string result.
 */
using System.Collections.Generic;
using UnityEngine;

public class SdkU3dExternal : MonoBehaviour
{
	/// <summary>
	/// This is the Java SDK class that serves managedAuthorize, logout, crashLog and getProducts.
	/// </summary>
	private const string SDK_JAVA_CLASS = "com.platform101xp.sdk.Platform101XP";

	/// <summary>
	/// This is the plugin activity class that serves the remaining wrappers.
	/// </summary>
	private const string SDK_PLUGIN_CLASS = "com.platform101xp.basket.unity4platform101xpplugin.MainActivity";

	public static void setCallbackModule(string module)
	{
		// The module is the name of the GameObject that receives callbacks, and SdkU3dExternalMgr
		// passes "SdkCallBackObj".
		CallRawSdkApi("com.platform101xp.basket.unity4platform101xpplugin.MainActivity", "setCallbackModule", module);
	}

	public static void Init(string clientId)
	{
		CallRawSdkApi("com.platform101xp.basket.unity4platform101xpplugin.MainActivity", "Init", clientId);
	}

	public static void Authorize()
	{
		// An empty array passed to the params parameter means the Java method gets no arguments.
		CallRawSdkApi("com.platform101xp.basket.unity4platform101xpplugin.MainActivity", "Authorize", new object[0]);
	}

	public static void ManagedAuthorize()
	{
		CallRawSdkApi("com.platform101xp.sdk.Platform101XP", "managedAuthorize", new object[0]);
	}

	public static void Logout()
	{
		CallRawSdkApi("com.platform101xp.sdk.Platform101XP", "logout", new object[0]);
	}

	public static void AnalyticsTrack(string strJson)
	{
		CallRawSdkApi("com.platform101xp.basket.unity4platform101xpplugin.MainActivity", "AnalyticsTrack", strJson);
	}

	public static void PurchaseProduct(string productId, string serverId, string purchaseProperty)
	{
		CallRawSdkApi("com.platform101xp.basket.unity4platform101xpplugin.MainActivity", "PurchaseProduct", productId, serverId, purchaseProperty);
	}

	public static void CrashLog(string tag, string text)
	{
		CallRawSdkApi("com.platform101xp.sdk.Platform101XP", "crashLog", tag, text);
	}

	public static void GetProducts(List<string> products)
	{
		// The Java ArrayList is disposed when the using block ends, which happens after
		// getProducts has been called with it.
		using (AndroidJavaObject productList = new AndroidJavaObject("java.util.ArrayList"))
		{
			foreach (string product in products)
			{
				// Java's add returns a boolean, which is why the call is typed Call<bool>, and the
				// result is discarded.
				productList.Call<bool>("add", product);
			}
			CallRawSdkApi("com.platform101xp.sdk.Platform101XP", "getProducts", productList);
		}
	}

	public static string GetProductById(string productId)
	{
		return CallRawSdkApiString("com.platform101xp.basket.unity4platform101xpplugin.MainActivity", "GetProductById", productId);
	}

	public static void InviteFriend()
	{
		CallRawSdkApi("com.platform101xp.basket.unity4platform101xpplugin.MainActivity", "InviteFriend", new object[0]);
	}

	private static void CallRawSdkApi(string className, string apiName, params object[] objs)
	{
		// A new AndroidJavaClass is created and disposed on every call, so no Java class reference
		// is kept between calls.
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(className))
		{
			androidJavaClass.CallStatic(apiName, objs);
		}
	}

	private static string CallRawSdkApiString(string className, string apiName, params object[] objs)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(className))
		{
			// The string is read before the using block disposes the class.
			return androidJavaClass.CallStatic<string>(apiName, objs);
		}
	}
}
