// Stand-in for the LuaFramework template's Base and View behaviours: the facade, message registration and
// the shared managers.
using System.Collections.Generic;
using PureMVC.Interfaces;
using LuaFramework;
using UnityEngine;

public class Base : MonoBehaviour
{
	LuaScriptMgr m_LuaMgr;
	ThreadManager m_ThreadMgr;

	protected AppFacade facade
	{
		get { return AppFacade.Instance; }
	}

	protected void RegisterMessage(IView view, List<string> messages)
	{
		if (messages != null && messages.Count > 0)
			facade.RegisterViewCommand(view, messages.ToArray());
	}

	protected void RemoveMessage(IView view, List<string> messages)
	{
		if (messages != null && messages.Count > 0)
			facade.RemoveViewCommand(view, messages.ToArray());
	}

	protected LuaScriptMgr LuaManager
	{
		get { return m_LuaMgr ?? (m_LuaMgr = facade.GetManager<LuaScriptMgr>("LuaScriptMgr")); }
		set { m_LuaMgr = value; }
	}

	protected ThreadManager ThreadManager
	{
		get { return m_ThreadMgr ?? (m_ThreadMgr = facade.GetManager<ThreadManager>("ThreadManager")); }
	}
}

public class View : Base, IView
{
	public virtual void OnMessage(IMessage message)
	{
	}
}
