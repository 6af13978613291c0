using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FE;
using LuaFramework;
using UnityEngine;

/// <summary>
/// Loads assets from asset bundles. An asset path (or folder) is packed in the bundle named
/// after it in lower case plus ".bd", e.g. "assets/fbgame/res/uiresources/prefabs/gameui.prefab.bd".
/// Bundles are read from the data folder the update step fills, else from the game package, and
/// stay loaded until unloaded.
/// </summary>
public class ResourceManager : Manager
{
    public class AssetResourceRequest<T>
    {
        public bool isDone;
        public T data;
    }

    public Language language;
    private Dictionary<string, AssetBundle> m_Bundles = new Dictionary<string, AssetBundle>();

    public static ResourceManager Instance
    {
        get { return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager"); }
    }

    /// <summary>
    /// Loads the manifest bundle (named after its folder, e.g. "StreamingAssets"), then calls back.
    /// </summary>
    public void Initialize(string manifestName, Action initOK)
    {
        InitializeSync(manifestName);
        if (initOK != null)
            initOK();
    }

    public void InitializeSync(string manifestName)
    {
        LoadBundle(manifestName);
    }

    public AssetBundle LoadBundle(string bundleName)
    {
        bundleName = bundleName.ToLower();
        AssetBundle bundle;
        if (m_Bundles.TryGetValue(bundleName, out bundle) && bundle != null)
            return bundle;
        string path = Util.DataPath + bundleName;
        if (!File.Exists(path))
            path = Util.AppContentPath() + bundleName;
        bundle = AssetBundle.LoadFromFile(path);
        m_Bundles[bundleName] = bundle;
        return bundle;
    }

    private void Unload(string bundleName, bool unloadAllLoadedObjects)
    {
        AssetBundle bundle;
        if (m_Bundles.TryGetValue(bundleName, out bundle))
        {
            if (bundle != null)
                bundle.Unload(unloadAllLoadedObjects);
            m_Bundles.Remove(bundleName);
        }
    }

    public T LoadAsset<T>(string path, bool unloadBundle = false) where T : UnityEngine.Object
    {
        return (T)LoadAssetWithType(path, typeof(T), unloadBundle);
    }

    public T LoadAsset<T>(string abname, string assetname) where T : UnityEngine.Object
    {
        return LoadBundle(abname + ".bd").LoadAsset<T>(assetname);
    }

    public UnityEngine.Object LoadAssetWithType(string path, Type type)
    {
        return LoadAssetWithType(path, type, false);
    }

    private UnityEngine.Object LoadAssetWithType(string path, Type type, bool unloadBundle)
    {
        string bundleName = path.ToLower() + ".bd";
        UnityEngine.Object asset = LoadBundle(bundleName).LoadAsset(path, type);
        if (unloadBundle)
            Unload(bundleName, false);
        return asset;
    }

    public T[] LoadAllAsset<T>(string path) where T : UnityEngine.Object
    {
        return LoadBundle(path + ".bd").LoadAllAssets<T>();
    }

    public AssetResourceRequest<UnityEngine.Object[]> LoadAllAssetAsync<T>(string path) where T : UnityEngine.Object
    {
        AssetResourceRequest<UnityEngine.Object[]> request = new AssetResourceRequest<UnityEngine.Object[]>();
        request.data = LoadAllAsset<T>(path);
        request.isDone = true;
        return request;
    }

    /// <summary>
    /// Hands the loaded object to func and to the Lua callback lfunc.
    /// </summary>
    public void LoadPrefab(string path, Action<UnityEngine.Object[]> func, LuaInterface.LuaFunction lfunc = null, bool unloadBundle = false)
    {
        Deliver(new UnityEngine.Object[] { LoadAsset<GameObject>(path, unloadBundle) }, func, lfunc);
    }

    public void LoadAnimatorController(string path, Action<UnityEngine.Object[]> func, LuaInterface.LuaFunction lfunc = null, bool unloadBundle = false)
    {
        Deliver(new UnityEngine.Object[] { LoadAsset<RuntimeAnimatorController>(path, unloadBundle) }, func, lfunc);
    }

    public void LoadTextAsset(string abName, string path, Action<UnityEngine.Object[]> func)
    {
        Deliver(new UnityEngine.Object[] { LoadAsset<TextAsset>(abName, path) }, func, null);
    }

    /// <summary>
    /// The folder's text assets arrive a frame later, from a coroutine, as the template's bundle loads do.
    /// </summary>
    public void LoadTextAssetAll(string abName, Action<UnityEngine.Object[]> func)
    {
        StartCoroutine(OnLoadAsset(LoadAllAsset<TextAsset>(abName), func));
    }

    private IEnumerator OnLoadAsset(UnityEngine.Object[] objs, Action<UnityEngine.Object[]> func)
    {
        yield return null;
        Deliver(objs, func, null);
    }

    /// <summary>
    /// Every sprite of an atlas, or the one sprite of an image file.
    /// </summary>
    public void LoadSprite(string path, Action<UnityEngine.Object[]> func)
    {
        Deliver(LoadAllAsset<Sprite>(path), func, null);
    }

    private void Deliver(UnityEngine.Object[] objs, Action<UnityEngine.Object[]> func, LuaInterface.LuaFunction lfunc)
    {
        if (func != null)
            func(objs);
        if (lfunc != null)
            lfunc.Call(objs);
    }

    public void UnloadAllBundles(bool unloadAllLoadedObjects)
    {
        UnloadAllBundlesExcept(unloadAllLoadedObjects, new string[0]);
    }

    public void UnloadAllBundlesExcept(bool unloadAllLoadedObjects, string[] keep)
    {
        foreach (string bundleName in new List<string>(m_Bundles.Keys))
        {
            if (Array.IndexOf(keep, bundleName) < 0)
                Unload(bundleName, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Unloads the text bundles, so the next login reads the texts again.
    /// </summary>
    public void DestroyLocalization()
    {
        foreach (string bundleName in new List<string>(m_Bundles.Keys))
        {
            if (bundleName.StartsWith("assets/fblobby/text/"))
                Unload(bundleName, true);
        }
    }
}
