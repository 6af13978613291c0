/*
 * Describes one backpack item. It extends the reward record with an item id, a sell price, an icon
 * and three numeric text ids, and turns those ids into localized strings when asked. The name, des
 * and useway properties each append their id to a fixed key prefix and translate the result. Their
 * setters parse a numeric string back into the id. The copying constructor takes only the reward
 * fields, whereas Clone copies every field into a new instance.
 */
using UnityEngine;
using I2.Loc;

/*************
 * 背包物品
 * id
 * name 名字
 * des 描述
 * useway 使用途径
 * sell 出售价格
 * reward param key　value　use
 * **********/
public class BackPackData : RewardData
{
    public int id;
    public int sell;
    public string icon;
    private int useid;
    private int nameid;
    private int desid;
    public BackPackData(int _id, int _sell, string _icon, int _useid, int _nameid, int _desid)
    {
        id = _id;
        sell = _sell;
        icon = _icon;
        useid = _useid;
        nameid = _nameid;
        desid = _desid;
    }
    public BackPackData()
    { }
    /// <summary>
    /// Copies only the four reward fields. The id, sell, icon and text ids keep their defaults, so
    /// name then resolves toolsName_0.
    /// </summary>
    public BackPackData(RewardData rd)
    {
        RewardType = rd.RewardType;
        RewardKey = rd.RewardKey;
        param = rd.param;
        RewardValue = rd.RewardValue;
    }
    public BackPackData(REWARDTYPE type, int key, int param, int value)
    {
        RewardType = type;
        RewardKey = key;
        this.param = param;
        RewardValue = value;
    }

    public BackPackData(int type, int key, int param, int value)
    {
        RewardType = (REWARDTYPE)type;
        RewardKey = key;
        this.param = param;
        RewardValue = value;
    }
    public BackPackData(REWARDTYPE type, int key, int value)
    {
        RewardType = type;
        RewardKey = key;
        RewardValue = value;
    }

    public BackPackData(int type, int key, int value)
    {
        RewardType = (REWARDTYPE)type;
        RewardKey = key;
        RewardValue = value;
    }
    /// <summary>
    /// Example: useid 12 gives the key toolsUse_12. The setter uses int.Parse, so a non-numeric
    /// string throws FormatException and nothing is stored.
    /// </summary>
    public string useway
    {
        get { return LocalizationManager.GetTranslation(LUSE + useid); }
        set { useid = int.Parse(value); }
    }
    public string name
    {
        get { return LocalizationManager.GetTranslation(LNAME + nameid); }
        set { nameid = int.Parse(value); }
    }
    public string des
    {
        get
        {
          
            // Skill fragments take their text from RewardKey and ignore desid. Example: key 7
            // gives SkillFragDesc7.
            if (RewardType == REWARDTYPE.SkillFrag)
            {
                return LocalizationManager.GetTranslation(string.Format("SkillFragDesc{0}", RewardKey));
            }
            return LocalizationManager.GetTranslation(LDES + desid);
        }

        set { desid = int.Parse(value); }
    }

    /// <summary>
    /// These key prefixes are joined with the numeric ids by the three text properties above.
    /// </summary>
    public const string LDES = "toolsDes_";
    public const string LNAME = "toolsName_";
    public const string LUSE = "toolsUse_";

    /// <summary>
    /// Builds a separate instance that includes the private text ids, which the constructor taking
    /// a RewardData leaves unset.
    /// </summary>
    public BackPackData Clone()
    {
        return new BackPackData()
        {
            id = this.id,
            param = this.param,
            RewardKey = this.RewardKey,
            RewardType = this.RewardType,
            RewardValue = this.RewardValue,
            useid = this.useid,
            nameid = this.nameid,
            desid = this.desid,
            sell = this.sell,
            icon = this.icon
        };
    }

    public override string ToString()
    {
        return string.Format("ID:{0} TYPE:{1} EKY:{2} NAME:{3} DES:{4} USE:{5} SELL:{6}", id,RewardType,RewardKey,name,des,useway,sell);
    }
}
