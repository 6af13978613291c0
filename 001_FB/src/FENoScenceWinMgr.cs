/*
 * Caches full-screen UI windows by load path. Each prefab is loaded and instantiated on its first
 * request, and the same FEUIBehaviour is handed back on later requests. FindSelf and PreLoad both
 * add the path to LoadedList before the asynchronous load starts. A repeat request that arrives
 * while that load is pending finds the path listed but not yet in noScenceMgr, so it goes to
 * GameManager.GetFEWin instead. Each FindSelf delivery stamps the behaviour with a rising
 * callIndex. Once more than maxCachedUI windows are cached, CachedUIOverload uses those stamps to
 * destroy the lowest-stamped inactive window, and FEUIBehaviour.OnDestroy clears that path so it
 * loads afresh next time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;

public class FENoScenceWinMgr
{
    /// <summary>
    /// Counter stamped onto a behaviour at each FindSelf delivery; a lower stamp means the window
    /// was delivered longer ago.
    /// </summary>
    public static int callIndex = 0;
    /// <summary>
    /// CachedUIOverload acts only when more than this many counted windows are cached.
    /// </summary>
    public static int maxCachedUI = 3;
    /// <summary>
    /// Paths in this list are never chosen for eviction; List.Add lets the same path appear more
    /// than once.
    /// </summary>
    public static List<string> retainInMemoryUIs = new List<string>();
    public static Dictionary<string, FEUIBehaviour> noScenceMgr = new Dictionary<string, FEUIBehaviour>();
    /// <summary>
    /// Paths whose load has been started, in request order; a path is recorded here before its load
    /// finishes.
    /// </summary>
    public static List<string> LoadedList = new List<string>();

    public static void Add(UIContext context, FEUIBehaviour behav)
    {
        // Registers a behaviour without touching LoadedList or callIndex, replacing any entry for
        // the same path.
        noScenceMgr.AddOrReplace(context.LoadPath, behav);
    }

    public static void FindSelf(UIContext context, Action<FEUIBehaviour> action)
    {
        GameObject go = null;
        // The != null test also fails for an entry whose object Unity has destroyed, which sends
        // the request down the load branch.
        if (noScenceMgr.ContainsKey(context.LoadPath) && noScenceMgr[context.LoadPath] != null)
        {
            noScenceMgr[context.LoadPath].callIndex = callIndex++;

            ProfilerSample.BeginSample("UIProfiler FindSelf Action");
            action(noScenceMgr[context.LoadPath]);
            ProfilerSample.EndSample();
        }
        else
        {
            if (!LoadedList.Contains(context.LoadPath))
            {
                LoadedList.Add(context.LoadPath);
            }
            else
            {
                // The path is already listed but has no usable entry, because its load is in
                // flight or produced nothing, so GameManager.GetFEWin takes the request and this
                // method returns.
                AppFacade.Instance.GetManager<GameManager>("GameManager").GetFEWin(context, action);
                return;
            }

            AssetBundleLoader.LoadPrefab(context.LoadPath, (objs) =>
            {
                // When the bundle yields no objects, nothing is instantiated, the action is never
                // called and the path stays in LoadedList.
                if (objs != null && objs.Length > 0)
                {
                    ProfilerSample.BeginSample("UIProfiler FindSelf Instantiate");

                    Debug.Log(context);
                    AppFacade.Instance.GetManager<GameManager>("GameManager").GameObjectInstantiateCoroutine(objs[0], (_obj) =>
                    {
                        _obj.name = context.name;
                        _obj.transform.SetParent(context.root);
                        _obj.transform.localScale = Vector3.one;
                        _obj.transform.localPosition = Vector3.zero;

                        RectTransform componentRect = _obj.transform.GetComponent<RectTransform>();
                        // Anchors at 0 and 1 with zero offsets stretch the window to fill its
                        // parent.
                        componentRect.anchorMax = new Vector2(1, 1);
                        componentRect.anchorMin = new Vector2(0, 0);
                        componentRect.offsetMax = new Vector2(0, 0);
                        componentRect.offsetMin = new Vector2(0, 0);

                        FEUIBehaviour feUIBehaviour = _obj.GetComponent<FEUIBehaviour>();
                        feUIBehaviour.context = context;
                        // The entry is written only once the instance exists, so requests made
                        // before this point take the GetFEWin route above.
                        noScenceMgr.AddOrReplace(context.LoadPath, feUIBehaviour);

                        feUIBehaviour.callIndex = callIndex++;
                        ProfilerSample.BeginSample("UIProfiler FindSelf Action");
                        action(feUIBehaviour);
                        ProfilerSample.EndSample();
                    });

                    ProfilerSample.EndSample();
                }
            }, null, false);
        }
    }

    public static void AddRetainInMemoryUI(UIContext context)
    {
        retainInMemoryUIs.Add(context.LoadPath);
    }

    /// <summary>
    /// Evicts at most one window per call. Example with maxCachedUI 3 and four unretained cached
    /// paths: A is inactive with stamp 5, B inactive with stamp 2, C active with stamp 7 and D
    /// active with stamp 1. Count reaches 4, active C and D are skipped, and B, the lowest inactive
    /// stamp, is destroyed.
    /// </summary>
    public static void CachedUIOverload()
    {
        int count = 0;
        // Starting at the current counter lets any stamped behaviour win the first comparison,
        // since every stamp was handed out below it.
        int minCallIndex = callIndex;
        int destroyIndex = -1;
        FEUIBehaviour destoryBehaviour = null;

        // With no more listed paths than the limit, the count of cached windows cannot exceed it
        // either.
        if (LoadedList.Count <= maxCachedUI)
        {
            return;
        }

        for (int i = 0; i < LoadedList.Count; i++)
        {
            if (retainInMemoryUIs.Contains(LoadedList[i]))
            {
                continue;
            }

            // A non-retained path in LoadedList may have no noScenceMgr entry yet; such paths are
            // skipped.
            FEUIBehaviour feUIBehaviour;
            if (!noScenceMgr.TryGetValue(LoadedList[i], out feUIBehaviour) || feUIBehaviour == null)
            {
                continue;
            }
            // Active windows still count toward the limit even though they are never chosen for
            // eviction.
            count++;

            if (feUIBehaviour.gameObject.activeSelf)
            {
                continue;
            }

            if (feUIBehaviour.callIndex < minCallIndex)
            {
                destoryBehaviour = feUIBehaviour;
                minCallIndex = feUIBehaviour.callIndex;
                destroyIndex = i;

            }
        }

        // If every counted window is active, nothing is destroyed even when the cache is over the
        // limit.
        if (count > maxCachedUI && destroyIndex != -1 && destoryBehaviour != null)
        {
            string path = LoadedList[destroyIndex];
            // Destroy takes effect at the end of the frame, so the window is detached first to
            // leave its parent at once.
            destoryBehaviour.gameObject.transform.SetParent(null);
            noScenceMgr.Remove(LoadedList[destroyIndex]);
            LoadedList.RemoveAt(destroyIndex);
            UnityEngine.Object.Destroy(destoryBehaviour.gameObject);
            // The path was captured before RemoveAt so it can still be passed to the Lua unload
            // call.
            LuaScriptMgr.Instance.CallLuaFunction("CommonUlities.UnloadAssets", path, "UI");
        }
    }

    public static bool IsNullOrEmpty(UIContext context)
    {
        // Unity's overloaded null test makes a destroyed behaviour count as empty here.
        return !noScenceMgr.ContainsKey(context.LoadPath) || noScenceMgr[context.LoadPath] == null;
    }

    /// <summary>
    /// Synchronous counterpart to FindSelf: it instantiates at once with Instantiate, does not
    /// stamp callIndex, and takes an optional action.
    /// </summary>
    public static void PreLoad(UIContext context, Action<FEUIBehaviour> action = null)
    {
        FEUIBehaviour feUIBehaviour = null;
        if (!LoadedList.Contains(context.LoadPath))
        {
            LoadedList.Add(context.LoadPath);
        }
        else
        {
            AppFacade.Instance.GetManager<GameManager>("GameManager").GetFEWin(context, action);
            return;
        }

        // An entry can exist without a LoadedList record when Add registered it; it goes straight
        // to the action and no load follows.
        if (noScenceMgr.TryGetValue(context.LoadPath, out feUIBehaviour) && action != null && feUIBehaviour != null)
        {
            action(feUIBehaviour);
        }

        if (feUIBehaviour == null)
        {
            AssetBundleLoader.LoadPrefab(context.LoadPath, (objs) =>
            {
                if (objs != null && objs.Length > 0)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(objs[0]) as GameObject;
            
                    obj.name = context.name;
                    obj.transform.SetParent(context.root);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;

                    RectTransform componentRect = obj.transform.GetComponent<RectTransform>();
                    componentRect.anchorMax = new Vector2(1, 1);
                    componentRect.anchorMin = new Vector2(0, 0);
                    componentRect.offsetMax = new Vector2(0, 0);
                    componentRect.offsetMin = new Vector2(0, 0);

                    FEUIBehaviour component = obj.GetComponent<FEUIBehaviour>();
                    component.context = context;
                    noScenceMgr.AddOrReplace(context.LoadPath, component);

                    if (action != null)
                    {
                        action(component);
                    }
                }
            }, null, false);
        }
    }

    public static void Clear()
    {
        // Destroys each cached behaviour and empties the map; OnDestroy on each destroyed
        // behaviour removes its own path from LoadedList.
        Dictionary<string, FEUIBehaviour>.Enumerator enumerator = noScenceMgr.GetEnumerator();

        while (enumerator.MoveNext())
        {
            UnityEngine.Object.Destroy(enumerator.Current.Value);
        }

        noScenceMgr.Clear();
    }

    public static void SetNoUIBehaviourReference()
    {
        foreach (KeyValuePair<string, FEUIBehaviour> item in noScenceMgr)
        {
        }
    }

    public static void ClearCache()
    {
        // Iterates a copy because removing from a Dictionary while enumerating it throws. Entries
        // with no references left are destroyed and dropped, and entries whose object is already
        // gone are only dropped.
        foreach (KeyValuePair<string, FEUIBehaviour> item in new List<KeyValuePair<string, FEUIBehaviour>>(noScenceMgr))
        {
            if (item.Value != null && item.Value.reference <= 0)
            {
                UnityEngine.Object.Destroy(item.Value);
                noScenceMgr.Remove(item.Key);
            }
            else if (item.Value == null)
            {
                noScenceMgr.Remove(item.Key);
            }
        }
    }
}
