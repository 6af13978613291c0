/*
 * Downloads asset bundles through Unity's WWW cache and keeps an AssetBundleInfo record for each
 * one, in request order. Assets are then loaded from those records, either directly or through a
 * coroutine. LoadAndCacheBundle appends a record and starts LoadAssetBundle, which fills the
 * newest record and reports back by SendMessage: an empty string on success, the error text on
 * failure. A single listener and method name are shared by all loads, and each new request
 * overwrites them. Bundles flagged as dynamic are unloaded after their first download and can be
 * fetched again with LoadDynamicAssetBundles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;

public class AssetBundleMgr : SingletonMono<AssetBundleMgr>
{
    // 已经被下载的资源
    List<AssetBundleInfo> assetBundleInfoList_ = new List<AssetBundleInfo>();
    /// <summary>
    /// The download currently in flight or last started; GetProgress reads it, and each
    /// LoadAndCacheBundle call replaces it.
    /// </summary>
    WWW www_;
    /// <summary>
    /// Receiver for completion messages. It is shared by every load, so only the most recent caller
    /// of LoadAndCacheBundle or LoadDynamicAssetBundles is notified.
    /// </summary>
    GameObject eventListener_;
    string methodName_;
    ResourceManager rsMgr;
    
    void Start()
    {
        rsMgr = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager");
    }

    void OnDestroy()
    {
        // Releases every recorded bundle when this manager's GameObject is destroyed.
        Unload();
    }
   
    IEnumerator LoadAssetBundle(KeyValuePair<string, int> pair)
    {
        // Downloads must not start before Unity's cache system reports it is ready.
        yield return Caching.ready;
        // The version number is the cache key alongside the URL, so passing a higher version than
        // the cached copy makes Unity download the bundle again.
        www_ = WWW.LoadFromCacheOrDownload(pair.Key, pair.Value);
        yield return www_;
        if (www_.isDone && string.IsNullOrEmpty(www_.error))
        {
            // Takes the last record in the list, the one most recently appended by
            // LoadAndCacheBundle, and attaches the downloaded bundle to it.
            AssetBundleInfo assetBundleInfo =
                assetBundleInfoList_[assetBundleInfoList_.Count - 1];
            assetBundleInfo.LoadAssetFileInfo(www_.assetBundle);

            // Notify the download action is complete!
            eventListener_.SendMessage(methodName_, string.Empty,
                                       SendMessageOptions.DontRequireReceiver);

            // Dynamic bundles are released right after the success message, so their assets must
            // be read during that callback or reloaded later with LoadDynamicAssetBundles.
            if (assetBundleInfo.IsDynamic()) {  // 对于动态类型的资源，下载完成后卸载
                assetBundleInfo.Unload();
            }
        }
        else
        {
            eventListener_.SendMessage(methodName_, www_.error,
               SendMessageOptions.DontRequireReceiver);
        }
    }

    public void LoadAndCacheBundle(string path, int version,
        GameObject eventListener, string methodName)
    {
        AssetBundleInfo assetBundleInfo = new AssetBundleInfo();
        assetBundleInfo.version = version;
        assetBundleInfo.path = path;
        // The record is added before the download starts, so Load and LoadAsync already iterate
        // over it while its bundle is still missing.
        assetBundleInfoList_.Add(assetBundleInfo);

        eventListener_ = eventListener;
        methodName_ = methodName;
        // Started by method name, so the coroutine can also be stopped by name; the pair carries
        // the URL and cache version.
        StartCoroutine("LoadAssetBundle", new KeyValuePair<string, int>(path, version));
    }

    /// <summary>
    /// Returns 0 before any download has started and 1 once the current one has finished, including
    /// a failed one; otherwise it returns WWW's fraction in between.
    /// </summary>
    public float GetProgress()
    {
        if (www_ == null)
        {
            return 0f;
        }
        else if(www_.isDone)
        {
            return 1f;
        }
        else
        {
            return www_.progress;
        }
    }

    /// <summary>
    /// type = typeof(GameObject).
    /// </summary>
    public UnityEngine.Object Load(string path, Type type) {
        // Records are searched in the order they were requested, and the first bundle that returns
        // a non-null asset wins, so an earlier bundle shadows a later one that holds the same
        // path.
        foreach (AssetBundleInfo info in assetBundleInfoList_) {
            UnityEngine.Object obj = info.Load(path, type);
            if (null != obj) {
                return obj;
            }
        }
        return null;
    }

    private IEnumerator LoadAssetAsync(AssetBundleAsyncInfo asyncInfo) {
        // 从AssetBundle中加载资源
        AssetBundleRequest request = asyncInfo.assetBundle.LoadAssetAsync(asyncInfo.path, asyncInfo.type);
        // Once the request is back, the listener gets the whole AssetBundleAsyncInfo, asset and
        // caller param included. If no asset was produced, or no listener was given, no message is
        // sent at all.
        yield return request.isDone;
        if (request != null && request.asset != null) {
            asyncInfo.asset = request.asset;
            if (asyncInfo.eventListener != null) {
                // 由于异步加载会有延迟返回，需要用SendMessage进行回调的通知
                asyncInfo.eventListener.SendMessage(asyncInfo.methodName,
                    asyncInfo, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void LoadAsync(string path, Type type,
        GameObject eventListener, string methodName, object param) {
        foreach (AssetBundleInfo info in assetBundleInfoList_) {
            // Only the first record that reports the path gets a coroutine. If no record holds it,
            // nothing is started and no callback ever arrives.
            if (info.IsExist(path)) {
                StartCoroutine("LoadAssetAsync", new AssetBundleAsyncInfo {
                    assetBundle = info.assetBundle,
                    path = path,
                    type = type,
                    eventListener = eventListener,
                    methodName = methodName,
                    param = param
                });
                break;
            }
        }
    }

    public void Unload()
    {
        foreach (AssetBundleInfo info in assetBundleInfoList_)
        {
            info.Unload();
        }
    }

    /// <summary>
    /// Unloads the dynamic asset bundles.
    /// </summary>
    public void UnloadDynamicAssetBundles()
    {
        // Non-dynamic records stay loaded; only those flagged dynamic are released here.
        foreach (AssetBundleInfo info in assetBundleInfoList_)
        {
            if (info.IsDynamic()) {
                info.Unload();
            }
        }
    }

    /// <summary>
    /// Loads the dynamic asset bundles.
    /// </summary>
    public void LoadDynamicAssetBundles(GameObject eventListener, string methodName) {
        eventListener_ = eventListener;
        methodName_ = methodName;
        StartCoroutine("LoadDynamicAssetBundles_Routine");
    }

    IEnumerator LoadDynamicAssetBundles_Routine() {
        foreach (AssetBundleInfo info in assetBundleInfoList_) {
            if (info.IsDynamic())
            {
                yield return Caching.ready;
                // Dynamic records are fetched one after another, each waiting for the previous
                // one, using the path and version saved when they were first requested.
                WWW www = WWW.LoadFromCacheOrDownload(info.path, info.version);
                yield return www;
                if (!(www.isDone && string.IsNullOrEmpty(www.error)))
                {
                    // On failure the error text is sent, the routine waits one frame, and the loop
                    // still goes on to assign the result and fetch the remaining dynamic bundles.
                    if (eventListener_ != null)
                    {
                        eventListener_.SendMessage(methodName_, www.error,
                            SendMessageOptions.DontRequireReceiver);
                        yield return 0;
                    }
                }
                info.assetBundle = www.assetBundle;
            }
        }
        // Sent once after the loop, whatever the earlier results were.
        if (eventListener_ != null)
        {
            // Notify the download action is complete!
            eventListener_.SendMessage(methodName_, string.Empty,
                SendMessageOptions.DontRequireReceiver);
        }
    }
}
