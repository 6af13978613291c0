/*
 * Holds one asset request's bundle, path, type, listener object, method name, parameter and loaded
 * asset, with no behavior of its own.
 */
using UnityEngine;


public class AssetBundleAsyncInfo
{
    public AssetBundle assetBundle;
    public string path;
    public System.Type type;
    public GameObject eventListener;
    public string methodName;
    public object param;

    public object asset;
}
