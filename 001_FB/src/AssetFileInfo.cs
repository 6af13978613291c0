using System;
using UnityEngine;
using LuaFramework;
/// <summary>
/// Asset file info.
/// </summary>
public class AssetFileInfo
{
    public string name;     // 资源名称
    public string hash;     // 文件的hash值
    public string meta_hash;
    public UnityEngine.Object obj;
    /// <summary>
    /// One asset's name, its hashes and, once loaded, its object.
    /// </summary>
    public AssetFileInfo () {
    }
}
