/*
 * Loads Unity objects by path through one component that lives for the whole game. When
 * isOnlyBundleLoad is set, Load and LoadAll search in this order: objects registered per folder,
 * then registered AssetBundles under a lower-cased key with '~' separators, then Resources. Awake
 * leaves that flag false, and in that case both methods go straight to Resources. The instance
 * getter creates the component on demand, and Awake keeps a single copy that survives scene loads.
 * Helpers cover UTF-8 file reading and writing, folder creation, and a trace method whose body is
 * empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Text;


/// <summary>
/// Asset Bundle 的加载管理功能
/// 调用Load / LoadAll 方法来加载资源;
/// 单例、生命周期为整个游戏，不会释放
/// </summary>
public class AssetBundleManager:MonoBehaviour
{
    private static AssetBundleManager s_instance;

    /// <summary>
    /// AssetBundles keyed by the path lower-cased, with every '/' and '\' turned into '~'; for
    /// example "UI/Icons" becomes "ui~icons".
    /// </summary>
    Dictionary<string, AssetBundle> assetBundleByName = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Objects grouped first by folder path in its original case, then by asset name; Load and
    /// LoadAll check this table before the bundles.
    /// </summary>
    Dictionary<string, Dictionary<string, UnityEngine.Object>> bundleObject = new Dictionary<string, Dictionary<string, UnityEngine.Object>>();
    bool isOnlyBundleLoad;      ////强制使用bundle加载模式，编译器打开可强制重新打包后使用

    public static AssetBundleManager instance
    {
        get
        {
            if (s_instance == null)
            {
                // Outside play mode the host GameObject is destroyed at once, so nothing is left
                // in the edited scene; because Unity compares destroyed objects equal to null, a
                // later call here builds another one.
                if (Application.isEditor && !Application.isPlaying)
                {
                    var obj = new GameObject("_AssetBundleManager");
                    s_instance = obj.AddComponent<AssetBundleManager>();
                    DestroyImmediate(obj);
                }
                else
                {
                    // In play mode AddComponent runs Awake immediately, which stores the instance
                    // and keeps its object across scene loads.
                    var obj = new GameObject("_AssetBundleManager");
                    s_instance = obj.AddComponent<AssetBundleManager>();
                }
            }
            return s_instance;
        }
    }

    public bool isInited { get; private set; }
    public string errorCode { get; private set; }
    public string errorMsg { get; private set; }

    void Awake()
    {
        // A second component logs an error and destroys its own GameObject, so the first stays the
        // only instance.
        if (s_instance == null)
        {
            s_instance = this;
            isInited = false;
            isOnlyBundleLoad = false;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Debug.LogError("AssetBundleManager is singleton (" + name + ")");
            Destroy(gameObject);
        }
    }

    string GetPlatformFolderName()
    {
        // Only iPhone maps to "iOS/"; every other platform, the editor included, gets "Android/".
        // Both results end with a slash.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                return "iOS/";
            case RuntimePlatform.Android:
                return "Android/";
            default:
                return "Android/";
        }
    }

    //-------------------------  bundle管理  --------------------

    public IEnumerator DoInit()
    {
        // Completes in its first step without waiting a frame, so a caller starting it as a
        // coroutine sees isInited true right away.
        isInited = true;
        yield break;
    }

    T AssetBundleLoad<T>(string bundlePath, string name) where T : UnityEngine.Object
    {
        // Uses the same key rule as assetBundleByName; a bundle that was never registered yields
        // null instead of throwing.
        string key = bundlePath.ToLower().Replace('/', '~').Replace('\\', '~');
        if (assetBundleByName.ContainsKey(key))
        {
            AssetBundle bundle = assetBundleByName[key];

            T obj = bundle.LoadAsset<T>(name);
            return obj;
        }

        return null;
    }
    /// <summary>
    /// 加载资源：先查bundle中绑定的对象，再查bundle，最后从Resources加载
    /// </summary>
    public T Load<T>(string path,bool findLog = true) where T : UnityEngine.Object
    {
        // Trace for "UI/Icons/hero": first the folder "UI/Icons" with object name "hero", then
        // bundle key "ui~icons" with asset "hero", then Resources with the same path.
        if (isOnlyBundleLoad)
        {
            T t = null;
            ////查找是否存在bundle中绑定的
            string[] split = path.Split('/');
            string fullPath = path;
            // Removes "/" plus the last segment and keeps the case, unlike the lower-cased bundle
            // key built below.
            fullPath = fullPath.Replace('/' + split[split.Length - 1], string.Empty);
            if (bundleObject.ContainsKey(fullPath))
            {
                Dictionary<string, UnityEngine.Object> objDic = bundleObject[fullPath];
                string objkey = split[split.Length - 1];
                if (objDic.ContainsKey(objkey))
                {
                    UnityEngine.Object obj = objDic[objkey];
                    // A stored object of another type casts to null, so the search falls through
                    // to the bundles.
                    t = obj as T;
                    if (t != null)
                    {
                        OlnyTypeLog(DateTime.Now + "AssetBundle Log -  [obj]  path : " + path);
                    }
                }
            }

            if (t == null)
            {
                string key = path.ToLower().Replace('/', '~').Replace('\\', '~');
                string[] splitKey = key.Split('~');
                string bundlePath = key;
                for (int i = 0; i < splitKey.Length; i++)
                {
                    // Strips "~" plus the last key segment, so "ui~icons~hero" becomes "ui~icons";
                    // the asset is then requested by the last segment of the original, un-lowered
                    // path.
                    bundlePath = bundlePath.Replace('~' + splitKey[splitKey.Length - 1], string.Empty);
                    if (assetBundleByName.ContainsKey(bundlePath))
                    {
                        AssetBundle bundle = assetBundleByName[bundlePath];
                        T t2 = bundle.LoadAsset<T>(split[split.Length - 1]);
                        t = t2;
                        if (t != null)
                        {
                            OlnyTypeLog(DateTime.Now + "AssetBundle Log -  [Bundle]  path : " + path);
                        }
                    }
                }
            }
            if (t == null)
            {
                OlnyTypeLog(DateTime.Now + "AssetBundle Log -  [Resources]  path : " + path);
                // Resources is the last source and may still return null, which Load passes back
                // unchanged.
                t = Resources.Load<T>(GetResourcesPath(path));
            }

            return t;
        }

        return Resources.Load<T>(GetResourcesPath(path));
    }
    public T[] LoadAll<T>(string path) where T : UnityEngine.Object
    {
        if (isOnlyBundleLoad)
        {
            string key = path.ToLower().Replace('/', '~').Replace('\\', '~');
            // bundleObject is looked up with the raw path, but the bundles use the normalized key.
            // Stored objects of another type come back as null entries in the array.
            if (bundleObject.ContainsKey(path))
            {

                OlnyTypeLog(DateTime.Now + "AssetBundle Log - LoadAll()  [obj]  bundleObject path : " + path);
                List<T> objs = new List<T>();
                Dictionary<string, UnityEngine.Object>.Enumerator vertical = bundleObject[path].GetEnumerator();
                while (vertical.MoveNext())
                {
                    objs.Add(vertical.Current.Value as T);
                }
                return objs.ToArray();
            }
            else if (assetBundleByName.ContainsKey(key))
            {
                OlnyTypeLog(DateTime.Now + "AssetBundle Log - LoadAll() [Bundle]   assetBundleByName path : " + path);
                return assetBundleByName[key].LoadAllAssets<T>();
            }
            else
            {
                OlnyTypeLog(DateTime.Now + "AssetBundle Log - LoadAll() [Resources]   Resources path : " + path);
                return Resources.LoadAll<T>(GetResourcesPath(path));
            }
        }
        return Resources.LoadAll<T>(GetResourcesPath(path));
    }

    string GetResourcesPath(string path)
    {
        // Drops everything up to and including the first "Resources/" (10 characters). In
        // "Assets/Resources/UI/hero" it starts at index 7, so 17 characters go and "UI/hero"
        // remains; paths without it pass unchanged.
        if (path.Contains("Resources/"))
        {
            path = path.Remove(0, path.IndexOf("Resources/") + 10);
        }
        return path;
    }
    //-------------------------  寄为文件操作  --------------------

    string ReadFile(string path)
    {
        FileStream fileStream = File.OpenRead(path);
        StreamReader sr = new StreamReader(fileStream, Encoding.UTF8);
        string text = sr.ReadToEnd();
        sr.Close();
        fileStream.Close();
        return text;
    }

    void WriteFile(string path, string text)
    {
        // Append is false, so an existing file is truncated before writing.
        StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8);
        sw.Write(text);
        sw.Close();
    }

    /// <summary>
    /// 清空已加载的bundle记录
    /// </summary>
    public void Initialize()
    {
        // Only the bundle table is emptied; objects registered in bundleObject stay.
        assetBundleByName.Clear();
    }



    //----------------文件操作 开始-------------------
    void CreateFolder(string folderPath, bool isBeforoutputFolderDelete)
    {
        // true deletes the folder with its contents and recreates it empty; false creates it only
        // when missing and keeps existing files.
        if (isBeforoutputFolderDelete)
        {
            CreateEmptyFolder(folderPath);
        }
        else
        {
            CreateIsFolder(folderPath);
        }

    }

    void CreateEmptyFolder(string folderPath)
    {
        DirectoryInfo directory = new DirectoryInfo(folderPath);
        if (directory.Exists)
        {
            directory.Delete(true);
        }
        Directory.CreateDirectory(folderPath);
    }

    void CreateIsFolder(string folderPath)
    {
        DirectoryInfo directory = new DirectoryInfo(folderPath);
        if (!directory.Exists)
        {
            Directory.CreateDirectory(folderPath);
        }
    }

    void TypeLog(string message)
    {
        Debug.Log(message);
    }
    /// <summary>
    /// The body is empty, so every trace message built by Load and LoadAll is dropped; TypeLog is
    /// the variant that reaches Debug.Log.
    /// </summary>
    void OlnyTypeLog(string message)
    {
    }
}
