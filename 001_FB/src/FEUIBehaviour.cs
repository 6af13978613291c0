/*
 * Base behaviour for windows run by FENoScenceWinMgr, giving subclasses virtual hooks for awake,
 * open, reopen, close and animation. Open and Reopen notify Lua with the context, run UIAwake on
 * first use and play the open animation. Close and Stop play the close animation. Update forwards
 * to UIUpdate only while the context's behaviour is Open. OnDestroy removes the window's path from
 * the manager so it will be loaded again, and Find caches child lookups per parent transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;
using LuaInterface;

public class FEUIBehaviour : View
{
	/// <summary>
	/// 动画关闭时的时长
	/// </summary>
	public float m_CloseAniTime;
	/// <summary>
	/// RectTransform
	/// </summary>
	[HideInInspector]
	public RectTransform rectTransform;
	/// <summary>
	///缓存UI，UI调用时的标记，用于超过缓存时销毁
	/// </summary>
	public int callIndex;

	/// <summary>
	/// Set by UIAwake; Open and Reopen check it so UIAwake runs only once.
	/// </summary>
	private bool firstAwake = false;
	public bool IsFirstAwake
	{
		get
		{
			return firstAwake;
		}
		private set
		{
			firstAwake = value;
		}
	}

	/// <summary>
	/// Filled from the context on the first UIAwake and kept afterwards, so OnDestroy removes the
	/// original path from LoadedList even if the context changes.
	/// </summary>
	private string m_loadPath = null;
	protected Transform selfTran { get; set; }

	/// <summary>
	/// Maps each parent transform to a table from path name to the child found under it.
	/// </summary>
	private Hashtable findCacheTable = new Hashtable();

	private TimerInfo deadTimeInfo = null;

	private UIDateEvent dateEvent;

	public UIContext context { get; set; }

	/// <summary>
	/// 引用计数.
	/// </summary>
	[HideInInspector]
	public int reference = 0;

	[HideInInspector]
	public int employCount;

	[SerializeField]
	private bool Eventlock = false;

	public int GUID;
	public float ani_duration;

	#region
	public virtual void UIAwake()
	{
		IsFirstAwake = true;
		rectTransform = GetComponent<RectTransform>();
		if (string.IsNullOrEmpty(m_loadPath))
		{
			m_loadPath = context.LoadPath;
		}
	}

	void Awake()
	{
		selfTran = transform;
	}

	void OnEnable(){
	}

	void Update()
	{
		// Per-frame updates stop once the context leaves the Open state.
		if (context != null && context.m_Behaviour == FEWinBehaviour.Open)
		{
			UIUpdate();
		}
	}

	public virtual void UIStart()
	{
        TopMain.NotifyTopMainUpdate();
	}

	public virtual void Recovery()
	{

	}

	public virtual void Open()
	{
		// Lua is told before UIAwake runs, so the awake step follows the notification.
		LuaScriptMgr.Instance.CallLuaFunction("UIContextGlobal.OpenUI", context);
		if (!IsFirstAwake)
		{
			UIAwake();
		}
		PlayOpenAni();

		TopMainAnimationOpened();

        // The background refresh runs only when the loader instance exists.
        if (FBGameImageBGLoader.instance != null)
        {
            FBGameImageBGLoader.instance.SetBG();
        }
    }

	public virtual void Reopen()
	{
        LuaScriptMgr.Instance.CallLuaFunction("UIContextGlobal.ReopenUI", context);
		if (!IsFirstAwake)
		{
			UIAwake();
		}
		PlayOpenAni();
        TopMainAnimationOpened();

        if (FBGameImageBGLoader.instance != null)
        {
            FBGameImageBGLoader.instance.SetBG();
        }
    }

	public virtual void FEUIUpdate()
	{

	}

	public virtual void Stop()
	{
		PlayStopAni();

		TopMainAnimationClosed();
    }

	public virtual void UIUpdate()
	{

	}

	public virtual void Close()
	{
		PlayStopAni();

		TopMainAnimationClosed();

        if (FBGameImageBGLoader.instance != null)
        {
            FBGameImageBGLoader.instance.SetBG();
        }
    }

	/// <summary>
	/// 窗口的打开动画
	/// </summary>
	protected virtual void PlayOpenAni()
	{

	}
	/// <summary>
	/// 窗口的关闭动画
	/// </summary>
	protected virtual void PlayStopAni()
	{

	}


	public virtual void OpenHelp()
	{
		context.OpenHelp();
	}


	/// <summary>
	/// 自动销毁时间
	/// </summary>
	public float deadTime
	{
		get
		{
			return 0f;
		}
	}
	protected void SetDeadTime()
	{
	}

	/// <summary>
	/// 主动删除UI行为
	/// </summary>
	public void DestroySelf()
	{
		// Unity's overloaded comparison makes this false once the object has been destroyed.
		if (this != null)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// 自然死亡
	/// </summary>
	private void OldDead()
	{
		// Eventlock, set in the Inspector, keeps an unreferenced window alive.
		if (reference <= 0 && Eventlock == false)
		{
			if (this != null)
			{
				Debug.Log(name + " 自然消亡");
			}
			DestroySelf();
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		// An inactive window starts no coroutine, since StartCoroutine cannot run on an inactive
		// object.
		if (this.gameObject.activeSelf)
		{
			StartCoroutine(CourotineHide());
		}
	}

	private IEnumerator CourotineHide()
	{
		// The window is deactivated at once only when the context is closing or hiding; otherwise
		// it stays visible.
		if (context.m_Behaviour == FEWinBehaviour.Close || context.m_Behaviour == FEWinBehaviour.Hide)
		{
			gameObject.SetActive(false);
			AnimationCloseFinish();
		}
		yield return Yielders.Get(m_CloseAniTime);
	}

	protected virtual void AnimationOpenFinish()
	{

	}

	protected virtual void AnimationCloseFinish()
	{

	}
	/// <summary>
	/// UI移除销毁时执行的操作，主要用于移除关联事件
	/// </summary>
	public virtual void OnDestroy()
	{
		// Both removals let the next FindSelf for this path start a fresh load.
		FENoScenceWinMgr.LoadedList.Remove(m_loadPath);
		if (context != null && FENoScenceWinMgr.noScenceMgr != null && FENoScenceWinMgr.noScenceMgr.ContainsKey(context.LoadPath))
		{
			FENoScenceWinMgr.noScenceMgr.Remove(context.LoadPath);
		}

		findCacheTable.Clear();
	}
	#endregion

	public Transform Find(string pathName)
	{
		return Find(transform, pathName);
	}

	public Transform Find(Transform parent, string pathName)
	{
		if (!findCacheTable.ContainsKey(parent))
		{
			findCacheTable.Add(parent, new Hashtable());
		}

		Hashtable hashtable = findCacheTable[parent] as Hashtable;

		// A null result is stored too, so a child created later at that path is not found through
		// this cache.
		if (!hashtable.ContainsKey(pathName))
		{
			hashtable.Add(pathName, parent.Find(pathName));
		}

		return hashtable[pathName] as Transform;
	}

    private void TopMainAnimationClosed()
    {
		
    }
    private void TopMainAnimationOpened()
    {
    }

}
