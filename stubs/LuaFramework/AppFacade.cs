// Stand-in for the LuaFramework template's facade (trimmed PureMVC): managers by name, and messages sent to
// the views registered for them.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace PureMVC.Interfaces
{
	public interface IView
	{
		void OnMessage(IMessage message);
	}
}

public interface IMessage
{
	string Name { get; }
	object Body { get; set; }
	string Type { get; set; }
}

public class AppFacade
{
	static AppFacade s_Instance;
	public static bool IsQuitting;
	readonly Dictionary<string, object> m_Managers = new Dictionary<string, object>();
	readonly Dictionary<string, List<IView>> m_Views = new Dictionary<string, List<IView>>();
	GameObject m_GameManager;

	class Message : IMessage
	{
		public Message(string name, object body = null, string type = null)
		{
			Name = name;
			Body = body;
			Type = type;
		}

		public string Name { get; private set; }
		public object Body { get; set; }
		public string Type { get; set; }
	}

	public static AppFacade Instance
	{
		get { return s_Instance ?? (s_Instance = new AppFacade()); }
	}

	/// <summary>Starts the framework: the "GameManager" object that holds the managers, its timer (which
	/// the game looks up there), and the Lua state.</summary>
	public void StartUp()
	{
		AppGameManager();
		GetManager<LuaFramework.TimerManager>("TimerManager");
		GetManager<LuaScriptMgr>("LuaScriptMgr");
	}

	GameObject AppGameManager()
	{
		if (m_GameManager == null)
		{
			m_GameManager = GameObject.Find("GameManager") ?? new GameObject("GameManager");
			UnityEngine.Object.DontDestroyOnLoad(m_GameManager);
		}
		return m_GameManager;
	}

	/// <summary>The manager registered under typeName. One not yet there is made, as the template's start-up
	/// command would have added it: a component on the "GameManager" object, or a plain instance.</summary>
	public T GetManager<T>(string typeName) where T : class
	{
		object manager;
		if (m_Managers.TryGetValue(typeName, out manager) && (!(manager is UnityEngine.Object) || (UnityEngine.Object)manager))
			return manager as T;
		if (IsQuitting)
			return null;
		if (typeof(Component).IsAssignableFrom(typeof(T)))
			manager = AppGameManager().GetComponent(typeof(T)) ?? AppGameManager().AddComponent(typeof(T));
		else
			manager = Activator.CreateInstance(typeof(T));
		m_Managers[typeName] = manager;
		return (T)manager;
	}

	public void RegisterViewCommand(IView view, string[] commandNames)
	{
		foreach (string name in commandNames)
		{
			List<IView> views;
			if (!m_Views.TryGetValue(name, out views))
				m_Views[name] = views = new List<IView>();
			if (!views.Contains(view))
				views.Add(view);
		}
	}

	public void RemoveViewCommand(IView view, string[] commandNames)
	{
		foreach (string name in commandNames)
		{
			List<IView> views;
			if (m_Views.TryGetValue(name, out views))
				views.Remove(view);
		}
	}

	/// <summary>Hands the message to every view registered for its name.</summary>
	public void SendMessageCommand(string message, object body = null)
	{
		List<IView> views;
		if (!m_Views.TryGetValue(message, out views))
			return;
		IMessage note = new Message(message, body);
		foreach (IView view in views.ToArray())
			view.OnMessage(note);
	}
}
