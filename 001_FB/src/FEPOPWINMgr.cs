/*
 * Manages pop-up windows layered over the main UI, keyed by load path. npopMgr holds one instance
 * per path, popWinList the paths currently shown, winLoadedList the paths whose load has started,
 * and winStackCachInfo contexts set aside for ShowRecoverPOPWin. Show and close calls update
 * popWinList first, then go through FindSelf. FindSelf either raises the cached instance to the
 * top sibling or loads, instantiates and awakens the prefab before calling back. The reference
 * count goes up on show and down on close, and ClearCache destroys windows whose count has reached
 * zero.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using LuaFramework;
using LuaInterface;

public class FEPOPWINMgr : Manager {
	public static Stack<WUIContext> winStackCachInfo = new Stack<WUIContext>();
	public static Dictionary<string, FEWINUIBehaviour> npopMgr = new Dictionary<string, FEWINUIBehaviour>();
	public static List<string> popWinList = new List<string>();
	public static List<string> winLoadedList = new List<string>();

	/// <summary>
	/// Adding the path before FindSelf makes repeat calls return early even while the first load is
	/// still pending.
	/// </summary>
	public static void ShowPOPWin(WUIContext context, Action call = null){
        Debug.Log(context.LoadPath);
		if(popWinList.Contains (context.LoadPath)){
			return;
		}
		popWinList.Add (context.LoadPath);
		FindSelf(context, (be) => {
			if(be != null){
				be.reference++;
				be.context = context;
				be.gameObject.SetActive (true);
				if(call != null){
					call();
				}
				// The caller's callback runs after activation but before Open plays the open
				// animation.
				be.Open();
			}
		});
	}

	public static void ClosePOPWIN(WUIContext context, Action call = null){
		if(!popWinList.Contains (context.LoadPath)){
			return;
		}
		popWinList.Remove (context.LoadPath);
		FindSelf(context, (be) => {
			if(be != null){
				// Removes the path again if a show added it back before this callback ran.
				if(popWinList.Contains (context.LoadPath)){
					popWinList.Remove (context.LoadPath);
				}
				be.reference--;
				be.context = context;
				// Hide only starts a coroutine that deactivates the window after a short delay, so
				// Close still runs on an active object.
				be.Hide ();
				if(call != null){
					call();
				}
				be.Close ();
			}
		});
	}

	/// <summary>
	/// Unlike ClosePOPWIN, this proceeds even when the path is not in popWinList, and it pushes the
	/// context onto UIContextMgr afterwards.
	/// </summary>
	public static void ClosePOPWinInsertToMainUI(WUIContext context){
		if(popWinList.Contains (context.LoadPath)){
			popWinList.Remove (context.LoadPath);
		}
		FindSelf(context, (be) => {
			if(be != null){
				be.reference--;
				be.context = context;
				be.Hide();
				be.Close ();
				UIContextMgr.PushWUIContext(context);
			}
		});
	}

	/// <summary>
	/// Closes the window and keeps its context on winStackCachInfo so ShowRecoverPOPWin can reopen
	/// it.
	/// </summary>
	public static void ClosePOPWINCachInfo(WUIContext context){
		FindSelf(context, (be) => {
			if(be != null){
				be.reference--;
				be.context = context;
				be.Hide();
				winStackCachInfo.Push(context);
				be.Close ();
			}
		});
	}

	public static void ShowRecoverPOPWin(){
		if(winStackCachInfo.Count == 0){
			return;
		}
		// Only the most recent context is reopened, and the whole stack is cleared once it is
		// shown.
		WUIContext context = winStackCachInfo.Peek();
        Debug.Log(context.LoadPath);
		FindSelf(context, (be) => {
			if(be != null){
				be.reference++;
				be.context = context;
				be.gameObject.SetActive (true);
				be.Open();
				winStackCachInfo.Clear();
			}
		});
	}

	private static void FindSelf(WUIContext context, Action<FEWINUIBehaviour> action)
	{
		// Without a mount point, no window is found or created and the action is never called.
		if (context.root == null)
		{
			return;
		}

		if (npopMgr.ContainsKey(context.LoadPath) && npopMgr[context.LoadPath] != null)
		{
            // Later siblings draw on top in Unity UI, so a reused window appears above the others.
            npopMgr[context.LoadPath].transform.SetAsLastSibling();
			action(npopMgr[context.LoadPath]);
		}
		else
        {
            if (!winLoadedList.Contains(context.LoadPath))
            {
                winLoadedList.Add(context.LoadPath);
            }
            else
            {
                // The load has already started but no instance is registered yet, so the request
                // goes to GameManager.GetFEPOP.
                AppFacade.Instance.GetManager<GameManager>("GameManager").GetFEPOP(context, action);
                return;
            }

            AssetBundleLoader.LoadPrefab(context.LoadPath, (objs) =>
            {
                if (objs != null && objs.Length > 0 && objs[0] != null)
                {
                    GameObject obj = GameObject.Instantiate(objs[0]) as GameObject;

                    obj.name = context.name;
                    obj.transform.SetParent(context.root);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;

                    RectTransform componentRect = obj.transform.GetComponent<RectTransform>();
                    componentRect.anchorMax = new Vector2(1, 1);
                    componentRect.anchorMin = new Vector2(0, 0);
                    componentRect.offsetMax = new Vector2(0, 0);
                    componentRect.offsetMin = new Vector2(0, 0);

                    FEWINUIBehaviour m_feWinUIB = obj.GetComponent<FEWINUIBehaviour>();
                    m_feWinUIB.context = context;
                    // Awakening here records the load path in the window, which its OnDestroy
                    // later uses to free the winLoadedList entry.
                    if (!m_feWinUIB.isFirstAwake)
                    {
                        m_feWinUIB.UIAwake();
                    }

                    npopMgr.AddOrReplace(context.LoadPath, m_feWinUIB);

                    action(m_feWinUIB);
                }
                else
                {
                    // A failed load leaves the path in winLoadedList and the action uncalled.
                    Debug.LogError("failed to load UIContext from load path: " + context.LoadPath);
                }
            }, null, false);
        }
    }

    /// <summary>
    /// Creates the window hidden so a later show reuses the instance; the reference count is left
    /// unchanged.
    /// </summary>
    public static void PreLoad(WUIContext context)
    {
        FindSelf(context, (be) =>
        {
            if (be != null)
            {
                be.context = context;
                be.gameObject.SetActive(false);
                be.context = context;
                if (!be.isFirstAwake)
                {
                    be.UIAwake();
                }
            }
        });
    }

    public static void Clear()
    {
        foreach (KeyValuePair<string, FEWINUIBehaviour> item in npopMgr)
        {
            if (item.Value != null)
            {
                GameObject.Destroy(item.Value.gameObject);
            }
        }

        npopMgr.Clear();
        popWinList.Clear();
        winLoadedList.Clear();
        winStackCachInfo.Clear();
    }

    /// <summary>
    /// Destroyed windows keep their npopMgr keys, but those entries then test as null and OnDestroy
    /// has freed their winLoadedList paths, so FindSelf loads them again.
    /// </summary>
    public static void ClearCache()
    {
        foreach (KeyValuePair<string, FEWINUIBehaviour> item in npopMgr)
        {
            if (item.Value != null && item.Value.reference <= 0)
            {
                GameObject.Destroy(item.Value.gameObject);
            }
        }
    }

    /// <summary>
    /// Removing from popWinList inside the loop does not disturb it, since the loop enumerates
    /// npopMgr. Windows are deactivated at once rather than through Hide.
    /// </summary>
    public static void HideAllWin()
    {
        foreach (KeyValuePair<string, FEWINUIBehaviour> item in npopMgr)
        {
            if (item.Value != null)
            {
                if (!popWinList.Contains(item.Key))
                {
                    continue;
                }
                popWinList.Remove(item.Key);
                if (item.Value.reference > 0)
                {
                    item.Value.reference--;
                    item.Value.gameObject.SetActive(false);
                    item.Value.Close();
                }
            }
        }
        // This also drops shown paths that have no cached window.
        popWinList.Clear();
    }

    /// <summary>
    /// The result may be an entry whose object Unity has already destroyed.
    /// </summary>
    public static FEWINUIBehaviour getFEWINUIBehaviourByPath(string loadPath)
    {
        if (npopMgr.ContainsKey(loadPath))
        {
            return npopMgr[loadPath];
        }
        return null;
    }
}
