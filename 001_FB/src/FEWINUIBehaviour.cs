/*
 * Base behaviour for FEPOPWINMgr pop-up windows, with virtual open and close animation hooks, a
 * delayed hide, and cleanup that lets the manager reload the window after it is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LuaInterface;

public class FEWINUIBehaviour : View {
	private bool firstAwake = false;
	public bool isFirstAwake{
		get{
			return firstAwake;
		}
		private set{
			firstAwake = value;
		}
	}
	private string m_loadPath = null;

	/// <summary>
	/// 引用计数.
	/// </summary>
	[HideInInspector]
	public int reference = 0;

	public int GUID;

	public WUIContext context{ protected get; set; }
	
	/// <summary>
	/// Records the load path that OnDestroy later removes from winLoadedList.
	/// </summary>
	public virtual void UIAwake(){
		firstAwake = true;
		m_loadPath = context.LoadPath;
	}

    public virtual void Open()
    {
        PlayOpenAni();
    }

    public virtual void Close()
    {
        PlayCloseAni();
    }

    public virtual void PlayOpenAni()
    {
    }

    public virtual void PlayCloseAni()
    {
    }

	public void Hide(){
		if(gameObject.activeSelf){
			StartCoroutine(CoroutinHide());
		}
	}

	private IEnumerator CoroutinHide(){
		// Waits 0.1 seconds before deactivating, so the window stays active while callers act on
		// it.
		yield return Yielders.Get(0.1f);
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// UI移除销毁时执行的操作，主要用于移除关联事件
	/// </summary>
	public virtual void OnDestroy(){
		if(FEPOPWINMgr.popWinList != null && context != null){
			if(FEPOPWINMgr.popWinList.Contains(context.LoadPath)){
				FEPOPWINMgr.popWinList.Remove(context.LoadPath);
			}
		}

		// Freeing the path lets FEPOPWINMgr.FindSelf load this window again.
		FEPOPWINMgr.winLoadedList.Remove(m_loadPath);
	}

	public virtual void OpenHelp()
	{
		context.OpenHelp();
	}
}
