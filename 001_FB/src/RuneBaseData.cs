using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// 符文的基类数据，前端本地加载用
/// </summary>
public class RuneBaseData {
    
    //id
    public int id;
    
    //名字
    public string name;

    //描述
    public string desc;

    //类型 
    public int type;
    
    /// <summary>
    /// Built empty and filled by ParseRuneBaseData; keys missing from the entry keep their defaults
    /// (0 or null).
    /// </summary>
    public RuneBaseData() {
    }
}
