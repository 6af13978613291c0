/*
 * Turns JSON messages from a controller into calls on three static delegates, picked by the
 * message's callbackType field. State changes and button events pass name and data through, and
 * stick events add two axis values. Awake calls Init and then SetCallbackModule with this
 * GameObject's name; those methods and Connect, Disconnect and Vibrate have empty bodies.
 */
using UnityEngine;
using System;
using System.Globalization;

namespace FB
{
	public class JoystickManager : MonoBehaviour 
	{
		///手柄状态改变
		public static Action<string,string> OnJoystickStateChange = null;
		///手柄按钮操作
		public static Action<string,string> OnJoystickButtonOperation = null;
		///手柄摇杆操作
		public static Action<string,string,float,float> OnJoystickRockerOperation = null;

		public const string CALLBACKTYPE_OnBLEStateChange = "OnBLEStateChange";
		public const string CALLBACKTYPE_OnBLEButtonOperation = "OnBLEButtonOperation";
		public const string CALLBACKTYPE_OnBLERockerOperation = "OnBLERockerOperation";

		void Awake()
		{
			Init ();
			// Set the default module name
			SetCallbackModule(gameObject.name);
		}

		/// <summary>
		/// Fields are read as JSON strings. Example: callbackType "OnBLERockerOperation", name
		/// "JoystickLeft", data "Move", x "0.5", y "-0.25" calls the rocker delegate with
		/// (JoystickLeft, Move, 0.5, -0.25). An unknown callbackType does nothing, and an unset
		/// delegate is skipped.
		/// </summary>
		void OnJoystickMsgCallback(string jsonstr)
		{
			LitJson.JsonData jd = LitJson.JsonMapper.ToObject(jsonstr);
			string callbackType = (string)jd["callbackType"];
			switch (callbackType) {
			case CALLBACKTYPE_OnBLEStateChange:
				string name = (string)jd["name"];
				string data = (string)jd["data"];
				if (JoystickManager.OnJoystickStateChange!=null) {
					JoystickManager.OnJoystickStateChange (name,data);
				}
				break;
			case CALLBACKTYPE_OnBLEButtonOperation:
				string buttonName = (string)jd["name"];
				string buttonState = (string)jd["data"];
				if (JoystickManager.OnJoystickButtonOperation!=null) {
					JoystickManager.OnJoystickButtonOperation (buttonName,buttonState);
				}
				break;
			case CALLBACKTYPE_OnBLERockerOperation:
				string rockerName = (string)jd["name"];
				string rockerState = (string)jd["data"];
				if (rockerState.Equals("Move")) {
					string moveX = (string)jd["x"];
					string moveY = (string)jd["y"];
					if (JoystickManager.OnJoystickRockerOperation!=null) {
						// float.Parse uses the invariant culture's number format.
						JoystickManager.OnJoystickRockerOperation (rockerName,rockerState,float.Parse(moveX, CultureInfo.InvariantCulture),float.Parse(moveY, CultureInfo.InvariantCulture));
					}
				} else {
					// Any rocker state other than "Move", such as "End", reports both axes as 0
					// and never reads x or y.
					if (JoystickManager.OnJoystickRockerOperation!=null) {
						JoystickManager.OnJoystickRockerOperation (rockerName,rockerState,0,0);
					}
				}
				break;
			default:
				break;
			}
		}

		public static void Init ()
		{
		}

		public static void SetCallbackModule (string module)
		{

		}

		public static void Connect (int timeout)
		{

		}

		public static void Disconnect ()
		{
			
		}

		public static void Vibrate (int side)
		{
			
		}
	}
}
