// The user's input, as the start takes it: a sequence of actions, each done once its target is on screen, in order.
//   --tap NAME             taps the button NAME (an active, interactable Button of that name)
//   --call Class.Method    taps a handler a panel's prefab binds: calls Method of the active Class component (the newest)
//   --type NAME=TEXT       types TEXT into the input field NAME: cleared, text set (its value-changed event fires), then end-edit
//   --wait N               waits N frames (the user reads the screen before the next action)
// The panels' prefabs are not here; what they bind (an input field's change to its panel's handler) is set here,
// on each panel once it shows (Bind).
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
		for (int i = 0; i + 1 < args.Length; i++)
		{
			string value = args[i + 1];
			switch (args[i])
			{
				case "--tap":
					actions.Add(() => Tap(value));
					break;
				case "--call":
					actions.Add(() => Call(value));
					break;
				case "--wait":
					int frames = int.Parse(value);
					actions.Add(() => --frames <= 0);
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

	// A button on screen, tapped by the user: --tap NAME taps the active button of that name once it is shown.
	static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		Button button = go != null ? go.GetComponent<Button>() : null;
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
		type.GetMethod(handler.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null).Invoke(target, null);
		return true;
	}

	static bool Type(string name, string text)
	{
		GameObject go = GameObject.Find(name);
		InputField field = go != null ? go.GetComponent<InputField>() : null;
		if (field == null || !field.IsInteractable())
		{
			return false;
		}
		Console.WriteLine("start: typing \"" + text + "\" into " + name);
		// The user clears the field, then types.
		field.text = string.Empty;
		field.text = text;
		field.onEndEdit.Invoke(text);
		return true;
	}

	static readonly HashSet<Object> s_Bound = new HashSet<Object>();

	// What the panels' prefabs bind, set on each panel once.
	static void Bind()
	{
		foreach (FBGame_Title title in Object.FindObjectsOfType<FBGame_Title>())
		{
			if (s_Bound.Add(title))
			{
				title.logGameAccountInput.onValueChanged.AddListener(text => title.OnLogAccountInputValueChange(true));
				title.logGamePwdInput.onValueChanged.AddListener(text => title.OnLogPwdInputValueChange(true));
				title.loginBtn1.onClick.AddListener(title.EnterGame);
			}
		}
	}
}
