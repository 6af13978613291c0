using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// 符文的数据
/// </summary>
public class RuneData {

    //物品实例ID
    public int insid;

    //符文ID，跟runeBaseData id一样
    public int dataid;

    //开启需求等级(只记录数据)
    public int level;

    //对应的位置(只记录数据)
    public int pos;

    //类型 （1 攻击符文，2防御符文，3血量符文）（只记录数据）
    public int type;

    /// <summary>
    /// insid is what equip and take-off requests send; dataid is the key for
    /// RuneDataManager.GetBaseDataByID.
    /// </summary>
    public RuneData() {
    }
}
