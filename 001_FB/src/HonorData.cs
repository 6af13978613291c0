/*
 * Plain data holders: an honor type id with its list of level-and-icon entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HonorData {

    public int id;//对应荣誉类型
    public List<HonorLevelData> levelList;
}

public class HonorLevelData
{
    public int level;//对应荣誉等级
    public int iconid;//对应荣誉图片
}
