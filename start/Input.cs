// The user's input, as the start takes it: a sequence of actions, each done once its target is on screen, in order.
//   --tap NAME             taps the button NAME (an active, interactable Button of that name)
//   --call Class.Method    taps a handler a panel's prefab binds: calls Method of the active Class component (the newest)
//   --type NAME=TEXT       types TEXT into the input field NAME: text set (its value-changed event fires), then end-edit
//   --sdk-login UID        signs in as UID in the platform SDK's own screen: the SDK issues a session and calls back
//                          OnLoginDone (code 0) to the game's SDK callback object
//   --sdk-logout           logs out in the SDK's user centre: the SDK calls back onLogoutDone (code 0)
//   --wait N               waits N frames (the user reads the screen before the next action)
//   --drag NAME=X,Y        drags the on-screen control NAME by X,Y screen points: pressed at its centre, moved, released
//                          (a slider's value is set with --type NAME=VALUE)
//   --pick PATH=OPTION     picks OPTION (its text, or its index) in the dropdown at PATH (a number in the path is the
//                          n-th child, e.g. slotRoot/0/modelDropdown for the first of the rows a screen clones)
// The panels' prefabs are not here; what they bind (an input field's change to its panel's handler) is set here,
// on each panel once it shows (Bind): the title's input fields, its login button, its activation-code box and its
// server list (the server select panel with its list row and area tab templates).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Program
{
	/// <summary>The actions of the command line, in order; each returns true once done</summary>
	public static List<Func<bool>> ReadInput(string[] args)
	{
		List<Func<bool>> actions = new List<Func<bool>>();
		for (int i = 0; i < args.Length; i++)
		{
			string value = i + 1 < args.Length ? args[i + 1] : null;
			switch (args[i])
			{
				case "--tap":
					actions.Add(() => Tap(value));
					break;
				case "--call":
					actions.Add(() => Call(value));
					break;
				case "--sdk-login":
					actions.Add(() => SdkLogin(value));
					break;
				case "--sdk-logout":
					actions.Add(() => SdkCallback("onLogoutDone", FBGame_Main.instance != null));
					break;
				case "--wait":
					int frames = int.Parse(value);
					actions.Add(() => --frames <= 0);
					break;
				case "--pick":
					actions.Add(() => DummyLobbyScene.Pick(value));
					break;
				case "--drag":
					actions.Add(() => Drag(value.Substring(0, value.IndexOf('=')), value.Substring(value.IndexOf('=') + 1)));
					break;
				case "--type":
					actions.Add(() => Type(value.Substring(0, value.IndexOf('=')), value.Substring(value.IndexOf('=') + 1)));
					break;
			}
		}
		return actions;
	}

	/// <summary>Does the first action if its target shows; the rest wait for the next frames</summary>
	public static void DoInput(List<Func<bool>> actions)
	{
		Bind();
		if (actions.Count > 0 && actions[0]())
		{
			actions.RemoveAt(0);
		}
	}

	// A button on screen, tapped by the user: --tap NAME taps the active button of that name (or that shows the text
	// NAME) once it is shown.
	static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		Button button = go != null ? go.GetComponent<Button>() : null;
		foreach (Text text in Object.FindObjectsOfType<Text>())
		{
			if (button == null && text.text == name && text.gameObject.activeInHierarchy && text.GetComponentInParent<Button>() != null)
			{
				button = text.GetComponentInParent<Button>();
				go = button.gameObject;
			}
		}
		if (button == null || !button.IsInteractable())
		{
			return false;
		}
		Console.WriteLine("start: tapping " + name);
		ExecuteEvents.Execute(go, null, ExecuteEvents.pointerClickHandler);
		return true;
	}

	static bool Call(string handler)
	{
		int dot = handler.LastIndexOf('.');
		System.Type type = typeof(FBGame_Title).Assembly.GetType(handler.Substring(0, dot));
		// The newest one: the screen on top.
		Object[] all = type == null ? new Object[0] : Object.FindObjectsOfType(type);
		MonoBehaviour target = all.Length == 0 ? null : all[all.Length - 1] as MonoBehaviour;
		if (target == null || !target.isActiveAndEnabled)
		{
			return false;
		}
		Console.WriteLine("start: tapping " + handler);
		// As a tap's event does: the handler's exception is logged and the user goes on.
		try
		{
			type.GetMethod(handler.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null).Invoke(target, null);
		}
		catch (TargetInvocationException e)
		{
			Debug.LogException(e.InnerException);
		}
		return true;
	}

	static bool Type(string name, string text)
	{
		GameObject go = GameObject.Find(name);
		InputField field = go != null ? go.GetComponent<InputField>() : null;
		Slider slider = go != null && field == null ? go.GetComponent<Slider>() : null;
		if (slider != null && slider.IsInteractable())
		{
			Console.WriteLine("start: sliding " + name + " to " + text);
			slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
			return true;
		}
		if (field == null || !field.IsInteractable())
		{
			return false;
		}
		Console.WriteLine("start: typing \"" + text + "\" into " + name);
		// As a keyboard does: what the field holds (a saved account, say) is cleared first, then the text typed.
		field.text = "";
		field.text = text;
		field.onEndEdit.Invoke(text);
		return true;
	}

	// A finger on the control NAME (one with a drag handler), moved by "X,Y" screen points and lifted.
	static bool Drag(string name, string by)
	{
		GameObject go = GameObject.Find(name);
		if (go == null || go.GetComponent<IDragHandler>() == null)
		{
			return false;
		}
		Console.WriteLine("start: dragging " + name + " by " + by);
		string[] xy = by.Split(',');
		Vector3[] corners = new Vector3[4];
		((RectTransform)go.transform).GetWorldCorners(corners);
		Vector2 from = (corners[0] + corners[2]) * 0.5f;
		PointerEventData data = new PointerEventData { position = from };
		ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
		ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
		data.position = from + new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
		ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
		ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
		ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
		return true;
	}

	static bool SdkLogin(string uid)
	{
		if (FBGame_Title.instance == null || Object.FindObjectOfType<ZenvalorSDKCallbackMessage>() == null)
		{
			return false;
		}
		Console.WriteLine("start: signing in to the SDK as " + uid);
		ZenvalorSDK.Login(uid);
		return SdkCallback("OnLoginDone", true);
	}

	// The SDK's callback to the game's callback object, once the screen it is made on shows.
	static bool SdkCallback(string type, bool shown)
	{
		ZenvalorSDKCallbackMessage callback = Object.FindObjectOfType<ZenvalorSDKCallbackMessage>();
		if (callback == null || !shown)
		{
			return false;
		}
		Console.WriteLine("start: the SDK calls back " + type);
		callback.OnSdkMsgCallback("{\"callbackType\":\"" + type + "\",\"code\":0,\"data\":\"\"}");
		return true;
	}

	static readonly HashSet<Object> s_Bound = new HashSet<Object>();

	// What the panels' prefabs bind, set on each panel once.
	static void Bind()
	{
		BindShopScenes();
		BindLobbyScenes();
		foreach (FBGame_Title title in Object.FindObjectsOfType<FBGame_Title>())
		{
			// Once the panel is open (its server info given)
			if (title.ReturnBaseServerInfo() != null && s_Bound.Add(title))
			{
				title.logGameAccountInput.onValueChanged.AddListener(text => title.OnLogAccountInputValueChange(true));
				title.logGamePwdInput.onValueChanged.AddListener(text => title.OnLogPwdInputValueChange(true));
				// The panel's Open may have filled them (the saved account) before this frame: the binding hears it.
				title.logGameAccountInput.onValueChanged.Invoke(title.logGameAccountInput.text);
				title.logGamePwdInput.onValueChanged.Invoke(title.logGamePwdInput.text);
				title.loginBtn1.onClick.AddListener(title.EnterGame);
				// Bound by the prefab before the title fills the fields with the saved account: that fill is taken in
				title.OnLogAccountInputValueChange(true);
				title.OnLogPwdInputValueChange(true);
				title.activitionCode.title = title;
				title.activitionCode.gameObject.SetActive(false);
				BuildServerSelect(title.serverPanel);
			}
		}
	}

	// The title's server select panel: the list (a row a server: status, icon, name, recommended mark, frame, the
	// role's level) and the area tabs, with the recommended and recent tabs.
	static void BuildServerSelect(GameObject panel)
	{
		bool shown = panel.activeSelf;
		panel.SetActive(false);
		FE_UIServerSelect select = panel.AddComponent<FE_UIServerSelect>();
		GameObject row = Make("ServerRow", panel);
		row.SetActive(false);
		row.AddComponent<Button>();
		Make("StatusImg", row).AddComponent<Image>();
		Make("Image", row).AddComponent<Image>();
		MakeText("NameLabel", row);
		Make("Recommend", row);
		Make("BG", row).AddComponent<Image>();
		MakeText("num", Make("Level", row));
		Wire(select, "itemOriginal", row);
		Wire(select, "itemRoot", Make("ServerList", panel).transform);
		GameObject area = Make("AreaTab", panel);
		area.SetActive(false);
		area.AddComponent<Button>();
		ServerAreaSlot slot = area.AddComponent<ServerAreaSlot>();
		Wire(slot, "label", MakeText("Label", area));
		Wire(slot, "BackGround", Make("BackGround", area));
		Wire(slot, "CheckMark", Make("CheckMark", area));
		Wire(select, "serverArea", area);
		Wire(select, "serverRoot", Make("AreaList", panel).transform);
		foreach (string tab in new string[] { "pushServerTab", "loginServerTab" })
		{
			GameObject go = Make(tab, panel);
			go.AddComponent<Button>();
			TabData data = new TabData { tab = go, BackGround = Make("BackGround", go), CheckMark = Make("CheckMark", go) };
			if (tab == "pushServerTab")
			{
				select.pushServerTab = data;
			}
			else
			{
				select.loginServerTab = data;
			}
		}
		panel.SetActive(shown);
	}
}
