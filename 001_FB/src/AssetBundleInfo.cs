/*
 * Wraps one loaded AssetBundle with its path and version. It answers existence checks and loads
 * from the wrapped bundle, and returns null or false while no bundle is set. It also sorts bundles
 * into static and dynamic kinds by a substring of the path. LoadAssetFileInfo only stores the
 * bundle, and Unload releases it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// AssetBundle信息
/// </summary>
public class AssetBundleInfo
{
    public int version;
    public string path;
    public AssetBundle assetBundle;
    /// <summary>
    /// Maps an asset name to its AssetFileInfo; GetFileInfo casts every value it returns, so only
    /// AssetFileInfo objects may be stored here.
    /// </summary>
    public Hashtable assetList = new Hashtable();

    /// <summary>
    /// 获得元数据
    /// </summary>
    public AssetFileInfo GetFileInfo(string name)
    {
        if (!assetList.ContainsKey(name))
        {
            return null;
        }
        return (AssetFileInfo)assetList[name];
    }

    /// <summary>
    /// 是否存在asset
    /// </summary>
    public bool IsExist(string name)
    {
        // A null bundle means none was attached, or Unload has already run.
        if (null == assetBundle)
        {
            return false;
        }
        return assetBundle.Contains(name);
    }

    /// <summary>
    /// 根据name获取资源
    /// </summary>
    public UnityEngine.Object Load(string path, System.Type type)
    {
        if (null == assetBundle)
        {
            return null;
        }
        return assetBundle.LoadAsset(path, type);
    }


    /// <summary>
    /// 加载元数据
    /// </summary>
    public void LoadAssetFileInfo(AssetBundle assetBundle)
    {
        this.assetBundle = assetBundle;
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Unload()
    {
        if (null != assetBundle)
        {
            // Unload(false) frees only the bundle's own data; objects already loaded from it stay
            // alive.
            assetBundle.Unload(false);
        }
        assetBundle = null;
    }

    /// <summary>
    /// 是否为公共资源包
    /// </summary>
    public bool IsStatic()
    {
        // The test matches "scenes_" anywhere in the path, so "ui/scenes_lobby" counts as dynamic.
        // Any other path counts as static, and a null path throws.
        if (path.Contains("scenes_"))// dynamic bundle
        {
            return false;
        }
        return true;

    }

    /// <summary>
    /// 是否为普通资源包
    /// </summary>
    public bool IsDynamic()
    {
        return !IsStatic();
    }
}
