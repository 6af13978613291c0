/*
 * Holds the training configuration loaded from the ch_train.txt text asset. TrainDataManager is a
 * lazily created singleton: its first access creates four empty lists and asks AssetBundleLoader
 * for the asset, and the load callback streams the JSON with a LitJson reader, handing each
 * recognised top-level section to a parser that clears its list and fills it with one plain data
 * object per JSON object. The remaining methods are linear lookups over those lists that return
 * the first match or a default. Whether data is present when the first access returns depends on
 * when the loader invokes its callback.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One object of the "projects" section; itemList is created with the object, so it is empty rather
/// than null when "attr_list" is missing.
/// </summary>
public class TrainData
{
    public int id;
    public string name;
    public string desc;
    public string icon;
    public List<TrainItemData> itemList;//属性列表
}

/// <summary>
/// One object of a project's "attr_list"; each field is read as an int from the key of the same
/// name, with attrValue1 to attrValue3 taken from attr_value1 to attr_value3.
/// </summary>
public class TrainItemData
{
    public int level;
    public int attr1;
    public int attrValue1;
    public int attr2;
    public int attrValue2;
    public int attr3;
    public int attrValue3;
}

/// <summary>
/// One object of the "upgrade" section; coinRate and cashRate come from coin_rate and cash_rate as
/// ints, while minPoint and maxPoint come from min_point and max_point as floats.
/// </summary>
public class TrainLevelData
{
    public int level;
    public int coin;
    public int coinRate;
    public int cash;
    public int cashRate;
    public float minPoint;
    public float maxPoint;
}

/// <summary>
/// One object of the "attrs" section, searched by id in GetAttributeName.
/// </summary>
public class AttributeData
{
    public int id;
    public string name;
}

/// <summary>
/// One object of the "stay_train_add_rate" section: num from "num" and rate from "add_rate".
/// </summary>
public class AddRateData
{
    public int num;
    public float rate;
}

public class TrainDataManager
{
    private static TrainDataManager instance_ = null;

    public List<TrainData> trainList;
    public List<TrainLevelData> trainLevelList;
    public List<AttributeData> attributeList;
    public List<AddRateData> trainAddRateList;

    public static TrainDataManager instance
    {
        get
        {
            // The lists exist before the load starts, so the parsers, and any lookup made before
            // the callback runs, work on empty lists instead of null.
            if (instance_ == null)
            {
                instance_ = new TrainDataManager();

                instance_.trainList = new List<TrainData>();
                instance_.trainLevelList = new List<TrainLevelData>();
                instance_.attributeList = new List<AttributeData>();
                instance_.trainAddRateList = new List<AddRateData>();

                instance_.LoadTrainLolcalData();
            }
            return instance_;
        }
    }

    void LoadTrainLolcalData()
    {
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_train.txt", new Action<UnityEngine.Object[]>(this.GetTextAsset));
    }

    void GetTextAsset(UnityEngine.Object[] objs)
    {
        // Only the first loaded object is used; an empty array leaves every list empty, and a
        // first object that is not a TextAsset makes the as-cast yield null, so reading its text
        // throws.
        if (objs.Length > 0)
        {
            UnityEngine.TextAsset asset = objs[0] as UnityEngine.TextAsset;
            ParseTrainData(asset.text);
        }        
    }

    /// <summary>
    /// Walks every token and acts only on property names; each section parser consumes the reader
    /// up to its array's end, so this loop resumes after that section. The "projects" branch calls
    /// the JsonReader overload of this name. Unknown keys are skipped, and a repeated section key
    /// replaces the earlier list because each parser clears first.
    /// </summary>
    void ParseTrainData(string text)
    {
        LitJson.JsonReader jsonReader = new LitJson.JsonReader(text);
        while (jsonReader.Read())
        {
            // Token.ToString() gives the JsonToken member name, so this matches
            // JsonToken.PropertyName.
            if ("PropertyName" == jsonReader.Token.ToString())
            {
                //属性列表
                if (JsonUtil.IsPropertyName(jsonReader, "attrs"))
                {
                    ParseAttributeData(jsonReader);
                }
                //魔数设置
                else if (JsonUtil.IsPropertyName(jsonReader, "projects"))
                {
                    ParseTrainData(jsonReader);
                }
                //投入等级
                else if (JsonUtil.IsPropertyName(jsonReader, "upgrade"))
                {
                    ParseLevelData(jsonReader);
                }
                //累积投入加成
                else if (JsonUtil.IsPropertyName(jsonReader, "stay_train_add_rate"))
                {
                    ParseTrainAddRate(jsonReader);
                }
            }
        }
    }

    void ParseAttributeData(LitJson.JsonReader jsonReader)//解析属性数据
    {
        attributeList.Clear();

        AttributeData data = null;
        while (jsonReader.Read())
        {
            // Reads until the first ArrayEnd: ObjectStart begins a new entry, ObjectEnd appends it
            // and property names fill it, so the section must be an array of flat objects, and a
            // property met before any ObjectStart would hit a null entry.
            if ("ArrayEnd" == jsonReader.Token.ToString()) { break; }

            if ("ObjectStart" == jsonReader.Token.ToString())
            {
                data = new AttributeData();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                attributeList.Add(data);
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "id"))
                {
                    data.id = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "name"))
                {
                    data.name = JsonUtil.GetValue(jsonReader);
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as ParseAttributeData, except that "attr_list" runs a nested loop that consumes
    /// the inner array including its own ArrayEnd, so the outer break is reached only at the end of
    /// the projects array. Example: [{"id":1,"attr_list":[{"level":1,"attr1":2,"attr_value1":10}]}]
    /// gives one TrainData with id 1 and one item at level 1 with attr1 2 and attrValue1 10.
    /// </summary>
    void ParseTrainData(LitJson.JsonReader jsonReader)//魔数设置
    {
        trainList.Clear();

        TrainData data = null;
        while (jsonReader.Read())
        {
            if ("ArrayEnd" == jsonReader.Token.ToString()) { break; }

            if ("ObjectStart" == jsonReader.Token.ToString())
            {
                data = new TrainData();
                data.itemList = new List<TrainItemData>();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                trainList.Add(data);
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "id"))
                {
                    data.id = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "name"))
                {
                    data.name = JsonUtil.GetValue(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "desc"))
                {
                    data.desc = JsonUtil.GetValue(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "icon"))
                {
                    data.icon = JsonUtil.GetValue(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "attr_list"))
                {//属性列表
                    TrainItemData trainItem = null;
                    while (jsonReader.Read())
                    {
                        if ("ArrayEnd" == jsonReader.Token.ToString()) { break; }

                        if ("ObjectStart" == jsonReader.Token.ToString())
                        {//属性项
                            trainItem = new TrainItemData();
                        }
                        else if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            // Appends to the current project's list; the project itself is added
                            // only when its own ObjectEnd arrives after this array.
                            data.itemList.Add(trainItem);
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            if (JsonUtil.IsPropertyName(jsonReader, "level"))
                            {
                                trainItem.level = JsonUtil.GetValueInt(jsonReader);
                            }
                            else if (JsonUtil.IsPropertyName(jsonReader, "attr1"))
                            {
                                trainItem.attr1 = JsonUtil.GetValueInt(jsonReader);
                            }
                            else if (JsonUtil.IsPropertyName(jsonReader, "attr_value1"))
                            {
                                trainItem.attrValue1 = JsonUtil.GetValueInt(jsonReader);
                            }
                            else if (JsonUtil.IsPropertyName(jsonReader, "attr2"))
                            {
                                trainItem.attr2 = JsonUtil.GetValueInt(jsonReader);
                            }
                            else if (JsonUtil.IsPropertyName(jsonReader, "attr_value2"))
                            {
                                trainItem.attrValue2 = JsonUtil.GetValueInt(jsonReader);
                            }
                            else if (JsonUtil.IsPropertyName(jsonReader, "attr3"))
                            {
                                trainItem.attr3 = JsonUtil.GetValueInt(jsonReader);
                            }
                            else if (JsonUtil.IsPropertyName(jsonReader, "attr_value3"))
                            {
                                trainItem.attrValue3 = JsonUtil.GetValueInt(jsonReader);
                            }
                        }
                    }
                }
            }
        }
    }

    void ParseLevelData(LitJson.JsonReader jsonReader)//解析等级数据
    {
        // Same flat-array pattern; entries keep file order, so with duplicate levels the lookup
        // returns the first.
        trainLevelList.Clear();

        TrainLevelData data = null;
        while (jsonReader.Read())
        {
            if ("ArrayEnd" == jsonReader.Token.ToString()) { break; }

            if ("ObjectStart" == jsonReader.Token.ToString())
            {
                data = new TrainLevelData();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                trainLevelList.Add(data);
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "level"))
                {
                    data.level = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "coin"))
                {
                    data.coin = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "coin_rate"))
                {
                    data.coinRate = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "cash"))
                {
                    data.cash = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "cash_rate"))
                {
                    data.cashRate = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "min_point"))
                {
                    data.minPoint = JsonUtil.GetValueFloat(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "max_point"))
                {
                    data.maxPoint = JsonUtil.GetValueFloat(jsonReader);
                }
            }
        }
    }

    void ParseTrainAddRate(LitJson.JsonReader jsonReader)//累积投入加成
    {
        // Same flat-array pattern for the add-rate entries.
        trainAddRateList.Clear();

        AddRateData data = null;
        while (jsonReader.Read())
        {
            if ("ArrayEnd" == jsonReader.Token.ToString()) { break; }

            if ("ObjectStart" == jsonReader.Token.ToString())
            {
                data = new AddRateData();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                trainAddRateList.Add(data);
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "num"))
                {
                    data.num = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "add_rate"))
                {
                    data.rate = JsonUtil.GetValueFloat(jsonReader);
                }
            }
        }
    }

    /// <summary>
    /// Linear scan returning the first matching name, or string.Empty when the id is absent or
    /// nothing has loaded yet.
    /// </summary>
    public string GetAttributeName(int id)
    {
        for (int i = 0; i < attributeList.Count; i++)
        {
            if (id == attributeList[i].id)
            {
                return attributeList[i].name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Needs an exact num match, with no interpolation: with entries for 3 and 5, asking for 4
    /// returns 0, the same as a missing entry.
    /// </summary>
    public float GetStayTrainRateValue(int num)
    {
        for (int i = 0; i < trainAddRateList.Count; i++)
        {
            if (num == trainAddRateList[i].num)
            {
                return trainAddRateList[i].rate;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first entry for the level or null, so callers must check before reading coin or
    /// point values.
    /// </summary>
    public TrainLevelData GetTrainLeveleDataByLevel(int level)
    {
        for (int i = 0; i < trainLevelList.Count; i++)
        {
            if (trainLevelList[i].level == level)
            {
                return trainLevelList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first project with the id, or null when none matches.
    /// </summary>
    public TrainData GetTrainDataByID(int id)
    {
        for (int i = 0; i < trainList.Count; i++)
        {
            if (trainList[i].id == id)
            {
                return trainList[i];
            }
        }
        return null;
    }
}
