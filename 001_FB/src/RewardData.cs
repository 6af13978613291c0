/*
 * Holds one reward as a type, a key naming the concrete thing, a param and a value, and turns it
 * into display text, UI tags and changes to the player's data. Name and Des pick a localization
 * key, a fixed string, a Lua call or a backpack lookup according to RewardType. The static parsers
 * build lists from LitJson readers or JsonData arrays, and most of them fold entries with the same
 * type and key into one by summing their values. GetRewardData applies a single reward to the
 * shared UsersDataManager state, and GetRewardDataList applies a whole list and then refreshes the
 * top bar once.
 */
using UnityEngine;
using System;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;





[Serializable]
public class RewardData
{
    public REWARDTYPE RewardType;   //奖励类型
    public int RewardKey;           //奖励内容Id
    /// <summary>
    /// For timed rewards this is a duration added to UsersDataManager.now_dt. A value of 0 sets an
    /// end time of 0, and later timed grants never extend an end time of 0. For the TIME and COUNT
    /// variants of DOUBLE_COIN and DOUBLE_EXP this is the amount granted, not RewardValue.
    /// </summary>
    public int param;               //时长类型
    /// <summary>
    /// Starts at -1, so a reward read by ParseRewardJson without a value property keeps -1. The
    /// merging parsers add that -1 into the sum.
    /// </summary>
    public int RewardValue = -1;    //奖自身带的数值

    public RewardData(REWARDTYPE type, int key, int param, int value)
    {
        RewardType = type;
        RewardKey = key;
        this.param = param;
        RewardValue = value;
    }

    public RewardData(int type, int key, int param, int value)
    {
        RewardType = (REWARDTYPE)type;
        RewardKey = key;
        this.param = param;
        RewardValue = value;
    }
    public RewardData(REWARDTYPE type, int key, int value)
    {
        RewardType = type;
        RewardKey = key;
        RewardValue = value;
    }

    public RewardData(int type, int key, int value)
    {
        RewardType = (REWARDTYPE)type;
        RewardKey = key;
        RewardValue = value;
    }

    /// <summary>
    /// Leaves RewardValue at -1 and every other field at its default. Every parser starts from this
    /// constructor.
    /// </summary>
    public RewardData()
    {

    }
    /// <summary>
    /// 物品类型名称,，从这边返回
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
        get
        {
            // Each type maps to one source of text: a localization key (often with RewardKey
            // appended), a hard-coded string, or an empty string. Any type not listed also yields
            // an empty string.
            switch (RewardType)
            {
                case REWARDTYPE.NONE:
                    return string.Empty;
                case REWARDTYPE.COIN:
                    return LocalizationManager.GetTranslation("SHOPINFO3");
                case REWARDTYPE.SkillPoint:
                    return LocalizationManager.GetTranslation("SHOPINFO33");
                case REWARDTYPE.CHARACTER:
                    return LocalizationManager.GetTranslation("playername_" + RewardKey);
                case REWARDTYPE.SKIN:
                    return LocalizationManager.GetTranslation("skinname_" + RewardKey);
                case REWARDTYPE.RUNE:
                	return string.Empty;
                case REWARDTYPE.BOX:
                    return string.Empty;
                case REWARDTYPE.CASH:
                    return LocalizationManager.GetTranslation("SHOPINFO4");
                case REWARDTYPE.GameCoin:
                    return LocalizationManager.GetTranslation("SHOPINFO35");
                case REWARDTYPE.COACH:
                    return LocalizationManager.GetTranslation("COACHNAME" + RewardKey);
                case REWARDTYPE.COACHFRAG:
                    return string.Empty;
                case REWARDTYPE.ASSIST:
                    return string.Empty;
                case REWARDTYPE.CHALLENGECOIN:
                    return string.Empty;
                case REWARDTYPE.NAMECARD:
                    return string.Empty;
                case REWARDTYPE.Active:
                    return "活跃度";
                case REWARDTYPE.RechargeCard:
                    return string.Format(LocalizationManager.GetTranslation("RechargeCardName"), RewardKey);
                case REWARDTYPE.USEREXP:
                    return "玩家经验";
                case REWARDTYPE.DOUBLE_COIN:
                    return "三倍烈火币卡";
                case REWARDTYPE.DOUBLE_EXP:
                    return "双倍经验卡";
                case REWARDTYPE.EXPBOOK:
                    if(RewardKey == 1)
                    {
                        // Experience books have names only for keys 1 to 3, and each of those
                        // names is passed through CommonFunc.ReadStringHandle. Any other key
                        // returns an empty string.
                        return CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO20"));
                    }
                    if(RewardKey == 2)
                    {
                        return CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO21"));
                    }
                    if(RewardKey == 3)
                    {
                        return CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO22"));
                    }
                    return string.Empty;
                case REWARDTYPE.ITEM:            
                    // Items take the name of their backpack entry, which BackPackData builds from
                    // toolsName_ and its own nameid rather than from RewardKey.
                    BackPackData b = PublicGameData.GetBackpackDataByID(RewardKey);
                    return b.name;
                case REWARDTYPE.TrainBook:
                    // Builds the name in two parts. The translation of TrainingBookQuality is used
                    // as a key prefix, the last decimal digit of the key is appended, and that key
                    // is translated again. The book name follows. Example: key 23 translates that
                    // prefix plus 3, then appends the translation of TRAINING_BOOKNAME23.
                    return string.Format("{0}{1}", LocalizationManager.GetTranslation(string.Format("{0}{1}", LocalizationManager.GetTranslation("TrainingBookQuality"), RewardKey % 10)), LocalizationManager.GetTranslation(string.Format("TRAINING_BOOKNAME{0}", RewardKey)));
                case REWARDTYPE.Head:
                    return LocalizationManager.GetTranslation("HeadName_" + RewardKey);
                case REWARDTYPE.HeadFrame:
                    return LocalizationManager.GetTranslation("FrameName_" + RewardKey);
                case REWARDTYPE.GTitle:
                    return LocalizationManager.GetTranslation("GTitleName" + RewardKey);
                case REWARDTYPE.Crest:
                    // Crest names come from the Lua function GetCrestLuaName, and the first
                    // returned value is used as the text.
                    return LuaFramework.Util.CallMethod("Game", "GetCrestLuaName", RewardKey)[0].ToString();
              
                case REWARDTYPE.JingDongCard:
                    return "京东卡";
                case REWARDTYPE.iPhoneX:
                    return "iPhoneX";

                case REWARDTYPE.SkillCard:
                    // Skill cards are named by skill group, not by card id. LuaUtil.SkillGroupById
                    // converts the key, and the group is appended to SKILLNAME.
                    return LocalizationManager.GetTranslation("SKILLNAME" + LuaUtil.SkillGroupById((UInt32)RewardKey));
                case REWARDTYPE.SkillFrag:
                    return LocalizationManager.GetTranslation("SkillFragName" + RewardKey);
                case REWARDTYPE.MonthCard:
                return LocalizationManager.GetTranslation(string.Format("MonthCard{0}", RewardKey));

                default:
                    return string.Empty;
            }
        }
    }
    /// <summary>
    /// 物品类型描述
    /// </summary>
    public string Des
    {
        get
        {
            // Follows the same type switch as Name, using description keys. Several currencies
            // keep only the part of their translation before the first underscore, through
            // GetStrs.
            switch (RewardType)
            {
                case REWARDTYPE.NONE:
                    return string.Empty;
                case REWARDTYPE.COIN:
                    // Example: a translation Coins_Spend them yields Coins. If the text starts
                    // with an underscore, element 0 is null, so null is returned.
                    return GetStrs(LocalizationManager.GetTranslation("RewardType1"))[0];
                case REWARDTYPE.SkillPoint:
                    return GetStrs(LocalizationManager.GetTranslation("RewardType16"))[0];
                case REWARDTYPE.CHARACTER:

                    return LocalizationManager.GetTranslation(string.Format("Reward_Character_{0}",RewardKey));
                case REWARDTYPE.SKIN:
                    return LocalizationManager.GetTranslation(string.Format("Reward_Skin_{0}", RewardKey));
                case REWARDTYPE.RUNE:
                	return string.Empty;
                case REWARDTYPE.BOX:
               		return string.Empty;
                case REWARDTYPE.CASH:
                	return GetStrs(LocalizationManager.GetTranslation("RewardType6"))[0];
                case REWARDTYPE.GameCoin:
                    return LocalizationManager.GetTranslation("RewardType2");
                case REWARDTYPE.COACH:
                    return LocalizationManager.GetTranslation("COACHNAME" + RewardKey);
                case REWARDTYPE.COACHFRAG:
                    return string.Empty;
                case REWARDTYPE.ASSIST:
                    return string.Empty;
                case REWARDTYPE.CHALLENGECOIN:
                    return GetStrs(LocalizationManager.GetTranslation("RewardType10"))[0];
                case REWARDTYPE.NAMECARD:
                    return GetStrs(LocalizationManager.GetTranslation("RewardType11"))[0];
                case REWARDTYPE.Active:
                    return "活跃度达到一定数额可领取日活跃和周活跃宝箱奖励";
                case REWARDTYPE.USEREXP:
                    return "累积经验提高等级可以解锁更多游戏内容";
                case REWARDTYPE.DOUBLE_COIN:
                    return GetStrs(LocalizationManager.GetTranslation("RewardType15"))[0];
                case REWARDTYPE.DOUBLE_EXP:
                    return GetStrs(LocalizationManager.GetTranslation("RewardType14"))[0];
                case REWARDTYPE.EXPBOOK:
                    // The translation is a format string, and its first placeholder receives the
                    // amount that ExpDataManager reports for this book key.
                    return string.Format(LocalizationManager.GetTranslation("RewardType1000"), ExpDataManager.instance.ExpMedicineValueByKey(RewardKey));
                case REWARDTYPE.ITEM:
                    BackPackData b = PublicGameData.GetBackpackDataByID(RewardKey);
                    // Uses the same prefix as BackPackData.LDES but appends RewardKey. An item
                    // whose desid differs from its id therefore gets a different text here than
                    // from its own des.
                    return LocalizationManager.GetTranslation(string.Format("toolsDes_{0}",RewardKey));
                case REWARDTYPE.RechargeCard:
                    return LocalizationManager.GetTranslation("RechargeCardDesc");
                case REWARDTYPE.TrainBook:
                    return LocalizationManager.GetTranslation(string.Format("TRAINING_BOOKDESC{0}", RewardKey));
                case REWARDTYPE.Head:
                    return LocalizationManager.GetTranslation("HeadDesc_" + RewardKey);
                case REWARDTYPE.HeadFrame:
                    return LocalizationManager.GetTranslation("FrameDesc_" + RewardKey);
                case REWARDTYPE.GTitle:
                    return LocalizationManager.GetTranslation("GTitleDesc" + RewardKey);
                case REWARDTYPE.Crest:
                    // As in Name, crests ask Lua, here through GetCrestLuaDes, and use the first
                    // return value.
                    return LuaFramework.Util.CallMethod("Game", "GetCrestLuaDes", RewardKey)[0].ToString();
                case REWARDTYPE.JingDongCard:
                    return "京东卡";
                case REWARDTYPE.iPhoneX:
                    return "iPhoneX";
                case REWARDTYPE.SkillCard:
                    string s= LocalizationManager.GetTranslation("SKILLDESC" + LuaUtil.SkillGroupById((UInt32)RewardKey));

                    // Keeps only the text after the first '*'. The translation must contain a '*',
                    // or index 1 throws. Example: "Title*Body" gives "Body". "Title*" keeps the
                    // whole string. A missing translation (null) is returned as it is.
                    if (s != null && !string.IsNullOrEmpty(s.Split('*')[1]))
                    {
                        s = s.Split('*')[1];
                    }
                    
                    return s;
                case REWARDTYPE.SkillFrag:
                    return LocalizationManager.GetTranslation("SkillFragDesc" + RewardKey);
                case REWARDTYPE.MonthCard:
                return LocalizationManager.GetTranslation(string.Format("MonthCardDesc{0}",RewardKey));
                    
                default:
                    return string.Empty;
            }
        }
    }
    /// <summary>
    /// 更改角色图标
    /// </summary>
    /// <param name="image">Image.</param>
    public void SetRewardTag(Image image)
    {

        // Hiding the image first means every type without a tag leaves it hidden, even if an
        // earlier reward had shown it.
        if(image.gameObject.activeSelf)
        {
            image.gameObject.SetActive(false);
        }
        if (RewardType == REWARDTYPE.CHARACTER || RewardType == REWARDTYPE.SKIN)
        {
            image.gameObject.SetActive(true);
            if (RewardType == REWARDTYPE.CHARACTER  )
            {
                // A param of 0 picks the forever tag, and any other value, negative included,
                // picks the limited tag. Skins below use the same split.
                if(param == 0)
                {
                    Utile.SetTagHeroForever(image);
                }
                if (param != 0)
                {
                    Utile.SetTagHeroLimited(image);
                }
            }
            if (RewardType == REWARDTYPE.SKIN)
            {
                if (param == 0)
                {
                    Utile.SetTagSkinForever(image);
                }
                if (param != 0)
                {
                    Utile.SetTagSkinLimited(image);
                }
            }
        }
        else if (RewardType == REWARDTYPE.ITEM)
        {
            // Items are tagged by the type and param of their backpack entry. A backpack entry
            // that wraps a character or skin therefore gets the same tag that reward would get
            // directly.
            BackPackData b = PublicGameData.GetBackpackDataByID(RewardKey);
            if (b.RewardType == REWARDTYPE.CHARACTER || b.RewardType == REWARDTYPE.SKIN)
            {
                image.gameObject.SetActive(true);

                if (b.RewardType == REWARDTYPE.CHARACTER)
                {
                    if (b.param == 0)
                    {
                        Utile.SetTagHeroForever(image);
                    }
                    if (b.param != 0)
                    {
                        Utile.SetTagHeroLimited(image);
                    }
                }
                if (b.RewardType == REWARDTYPE.SKIN)
                {
                    if (b.param == 0)
                    {
                        Utile.SetTagSkinForever(image);
                    }
                    if (b.param != 0)
                    {
                        Utile.SetTagSkinLimited(image);
                    }
                }
            }
        }
    }

    //字符串拆分
    string[] GetStrs(string str)
    {
        // Splits on underscores and copies each non-empty piece to the same index, leaving null
        // where a piece is empty. Example: a__b gives a, null, b.
        int length = str.Split('_').Length;
        string[] strs = new string[length];
        for (int i = 0; i < length; i++)
        {
            if (!string.IsNullOrEmpty(str.Split('_')[i]))
            {
                strs[i] = str.Split('_')[i];
            }
        }
        return strs;

    }
        
    /// <summary>
    /// Parses the reward json.
    /// </summary>
    /// <param name="reader">Reader.</param>
    /// <param name="rewardData">Reward data.</param>
    public static void ParseRewardJson(JsonReader reader, out RewardData rewardData)
    {
        // Fills a single instance from property tokens. If several objects appear before the array
        // end, all their properties land on this one instance, and later values overwrite earlier
        // ones.
        rewardData = new RewardData();

        // The loop stops once the closing bracket of the enclosing array has been read, so that
        // bracket is consumed. Running out of input also ends the loop.
        while (reader.Read())
        {
            if (JsonUtil.IsArrayEndToken(reader))
                break;

            if (JsonUtil.IsPropertyToken(reader))
            {
                if (JsonUtil.IsPropertyName(reader, "type"))
                {
                    // The integer is cast to REWARDTYPE as it is. An unknown number reaches the
                    // default branches of Name and Des, which give empty strings, and
                    // GetRewardData ignores it.
                    rewardData.RewardType = (REWARDTYPE)JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "key"))
                {
                    rewardData.RewardKey = JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "param"))
                {
                    rewardData.param = JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "value"))
                {
                    rewardData.RewardValue = JsonUtil.GetValueInt(reader);
                }
            }
        }
    }


    /// <summary>
    /// Parses the reward json list.
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="list">List.</param>
    public static void ParseRewardJsonList(JsonData data, out List<RewardData> list)
    {
        // A null data argument gives an empty list, never a null one.
        list = new List<RewardData>(); 
        if (data != null)
        {
            // Every element is read with CommonFunc.ParseIntFromString for the four keys, and each
            // element yields one entry before merging.
            for (int i = 0; i < data.Count;i++)
            {
                JsonData JD = data[i];
                RewardData rd = new RewardData();
                rd.RewardType = (REWARDTYPE)CommonFunc.ParseIntFromString(JD,"type");
                rd.RewardKey = CommonFunc.ParseIntFromString(JD,"key");
                rd.param = CommonFunc.ParseIntFromString(JD,"param");
                rd.RewardValue = CommonFunc.ParseIntFromString(JD,"value");
                list.Add(rd);
            }
        }
        //判断当前集合内是否有相同类型的数据，将相同类型的相加
        List<RewardData> tempList = new List<RewardData>();

        // Merges entries that share RewardKey and RewardType, keeping the order in which each pair
        // first appears. Example: (type 1, key 5, value 10), (type 2, key 5, value 3), (type 1,
        // key 5, value 20) become (type 1, key 5, value 30) and (type 2, key 5, value 3).
        foreach (RewardData reward in list)
        {
            bool bo = false;
            for (int n = 0; n < tempList.Count; n++)
            {
                // param is not part of the match. Two timed grants of different lengths therefore
                // merge, and the first entry's param survives.
                if (tempList[n].RewardKey == reward.RewardKey && tempList[n].RewardType == reward.RewardType)
                {
                    bo = true;
                }
            }

            if (!bo)
            {
                tempList.Add(reward);
            }
            else
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i].RewardKey == reward.RewardKey && tempList[i].RewardType == reward.RewardType)
                    {
                        // The sum is written into the first matching entry object itself, so the
                        // RewardData instances built above are changed, not copies.
                        tempList[i].RewardValue += reward.RewardValue;
                    }
                }
            }
        }
        // The out list is cleared and refilled rather than replaced, and afterwards it holds only
        // the merged entries.
        list.Clear();
        list.AddRange(tempList);
    }

    /// <summary>
    /// Parses the reward to list. 不做数据处理
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="list">List.</param>
    public static void ParseRewardToList(JsonData data,out List<RewardData> list)
    {
        // Unlike ParseRewardJsonList, duplicates stay separate: one entry per array element, in
        // the same order.
        list = new List<RewardData>(); 
        if(data != null)
        {
            for (int i = 0; i < data.Count;i++)
            {
                JsonData JD = data[i];
                RewardData rd = new RewardData();
                rd.RewardType = (REWARDTYPE)CommonFunc.ParseIntFromString(JD,"type");
                rd.RewardKey = CommonFunc.ParseIntFromString(JD,"key");
                rd.param = CommonFunc.ParseIntFromString(JD,"param");
                rd.RewardValue = CommonFunc.ParseIntFromString(JD,"value");
                list.Add(rd);
            }
        }
    }

    /// <summary>
    /// Parses the rewards json list.
    /// </summary>
    /// <param name="reader">Reader.</param>
    /// <param name="list">List.</param>
    public static void ParseRewardsJsonList(JsonReader reader, out List<RewardData> list)
    {        
        list = new List<RewardData>();

        RewardData reward = null;

        // Expects an array of objects. Each object start creates a fresh instance, each object end
        // appends it, and the loop ends at the array's closing bracket.
        while (reader.Read())
        {
            if (JsonUtil.IsArrayEndToken(reader))
                break;

            if (JsonUtil.IsObjectStartToken(reader))
                reward = new RewardData();

            else if (JsonUtil.IsObjectEndToken(reader))
                list.Add(reward);
            
            else if (JsonUtil.IsPropertyToken(reader))
            {
                if (JsonUtil.IsPropertyName(reader, "type"))
                {
                    reward.RewardType = (REWARDTYPE)JsonUtil.GetValueInt(reader);
                }
                    
                else if (JsonUtil.IsPropertyName(reader, "key"))
                {
                    reward.RewardKey = JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "param"))
                {
                    reward.param = JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "value"))
                {
                    reward.RewardValue = JsonUtil.GetValueInt(reader);
                }
            }
        }

        // Same merge as in ParseRewardJsonList: entries with equal key and type collapse into the
        // first one, whose value becomes the sum.
        List<RewardData> tempList = new List<RewardData>();

        foreach (RewardData reward1 in list)
        {
            bool bo = false;
            for (int n = 0; n < tempList.Count; n++)
            {
                if (tempList[n].RewardKey == reward1.RewardKey && tempList[n].RewardType == reward1.RewardType)
                {
                    bo = true;
                }
            }

            if (!bo)
            {
                tempList.Add(reward1);
            }
            else
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i].RewardKey == reward1.RewardKey && tempList[i].RewardType == reward1.RewardType)
                    {
                        tempList[i].RewardValue += reward1.RewardValue;
                    }
                }
            }
        }
        list.Clear();
        list.AddRange(tempList);
    }
    /// <summary>
    /// 获取奖励列表  读json
    /// </summary>
    public static void GetRewardsListToUsersData(JsonReader reader, out List<RewardData> list)
    {
        // Parses exactly as ParseRewardsJsonList does, then applies the merged rewards to the
        // player's data.
        list = new List<RewardData>();

        RewardData reward = null;

        while (reader.Read())
        {
            if (JsonUtil.IsArrayEndToken(reader))
                break;

            if (JsonUtil.IsObjectStartToken(reader))
                reward = new RewardData();

            else if (JsonUtil.IsObjectEndToken(reader))
                list.Add(reward);

            else if (JsonUtil.IsPropertyToken(reader))
            {
                if (JsonUtil.IsPropertyName(reader, "type"))
                {
                    reward.RewardType = (REWARDTYPE)JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "key"))
                {
                    reward.RewardKey = JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "param"))
                {
                    reward.param = JsonUtil.GetValueInt(reader);
                }

                else if (JsonUtil.IsPropertyName(reader, "value"))
                {
                    reward.RewardValue = JsonUtil.GetValueInt(reader);
                }
            }
        }

        List<RewardData> tempList = new List<RewardData>();

        foreach (RewardData reward1 in list)
        {
            bool bo = false;
            for (int n = 0; n < tempList.Count; n++)
            {
                if (tempList[n].RewardKey == reward1.RewardKey && tempList[n].RewardType == reward1.RewardType)
                {
                    bo = true;
                }
            }

            if (!bo)
            {
                tempList.Add(reward1);
            }
            else
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i].RewardKey == reward1.RewardKey && tempList[i].RewardType == reward1.RewardType)
                    {
                        tempList[i].RewardValue += reward1.RewardValue;
                    }
                }
            }
        }
        list.Clear();
        list.AddRange(tempList);
        // Because merging happens before applying, each type and key is granted once with the
        // summed value. For timed rewards, only the first entry's param is added.
        GetRewardDataList(list);
    }
    /// <summary>
    /// Gets the reward data.增加玩家获得奖励
    /// </summary>
    /// <param name="rewardData">Reward data.</param>
    public static void GetRewardData(RewardData rewardData)
    {

        // Currencies add RewardValue to the matching playUserData counter, while timed and counted
        // rewards use param. Types without a case, such as RUNE and BOX, change nothing.
        switch (rewardData.RewardType)
        {
            case REWARDTYPE.COIN:

                UsersDataManager.instance.playUserData.coin += rewardData.RewardValue;
                break;
            case REWARDTYPE.SkillPoint:
                UsersDataManager.instance.playUserData.skill_point += rewardData.RewardValue;
                break;
            //*************************************************			
            //(获得角色—服装奖励：标识所有的有奖励获得的服装.)
            //*************************************************
            case REWARDTYPE.SKIN:
                // An owned skin has its end time updated in place. A skin not yet in the
                // dictionary is added to skinList and given an end time.
                if (UsersDataManager.instance.skinDateDictionary.ContainsKey(rewardData.RewardKey))
                //三个月和一个月奖励去重叠，(而用下面dictionary.add方法),所以直接使用索引操作方法
                {
                    long endtime = UsersDataManager.instance.skinDateDictionary[rewardData.RewardKey];
                    // Extends the end time only when both the grant and the current entry are
                    // timed. Example with now_dt 1000 and param 300: end time 1500 becomes 1800,
                    // while end time 900 has lapsed and becomes 1300. A timed grant onto an end
                    // time of 0 changes nothing.
                    if (rewardData.param != 0 && endtime != 0)
                    {
                        if (endtime - UsersDataManager.now_dt < 0)
                        {
                            UsersDataManager.instance.skinDateDictionary[rewardData.RewardKey] = UsersDataManager.now_dt + rewardData.param;
                        }
                        else
                        {
                            UsersDataManager.instance.skinDateDictionary[rewardData.RewardKey] += rewardData.param;
                        }
                    }
                    else if (rewardData.param == 0)
                    {
                        // A grant with param 0 sets the end time to 0, whatever it held before.
                        UsersDataManager.instance.skinDateDictionary[rewardData.RewardKey] = rewardData.param;
                    }
                }
                else
                {
                    // skinList receives the id only once, even when the skin had no date entry
                    // yet.
                    if (!UsersDataManager.instance.skinList.Contains(rewardData.RewardKey))
                    //携带皮肤列表中用来更新主界面使用
                    {
                        UsersDataManager.instance.skinList.Add(rewardData.RewardKey);
                    }
                    // A new timed skin ends param after now_dt. With param 0, its end time is 0.
                    if (rewardData.param != 0)
                    {
                        UsersDataManager.instance.skinDateDictionary[rewardData.RewardKey] = UsersDataManager.now_dt + rewardData.param;
                    }
                    else
                    {
                        UsersDataManager.instance.skinDateDictionary[rewardData.RewardKey] = rewardData.param;
                    }
                }
                //添加角色或者时装的说明，一旦获取则表示该角色或者时装到期的提示界面没有出现过,每获取一次则更新一次

                if (UsersDataManager.instance.IsShownSkinOutDateTipDic.ContainsKey(rewardData.RewardKey))
                {
                    UsersDataManager.instance.IsShownSkinOutDateTipDic[rewardData.RewardKey] = true;
                }
                else
                {
                    // Every grant marks this skin's entry true, whether or not the entry already
                    // existed.
                    UsersDataManager.instance.IsShownSkinOutDateTipDic.Add(rewardData.RewardKey, true);
                }
                break;

            //*************************************************			
            //(获得角色—角色奖励)
            //*************************************************
            case REWARDTYPE.CHARACTER:
                //先在用户特征数据中查找是否包含该角色，
                CharacterData characterData = UsersDataManager.instance.playerList.Find(delegate(CharacterData x) { return x.characterID == rewardData.RewardKey; });
                //如果包含该角色，那么如果该角色是永久限时角色那么无视，如果是限时角色，加限时日
                //如果用户特征数据中没有该角色，那么说明用户还没有获得过该角色，那么直接从角色特征数据查该角色，计算销售日，皮肤查找
                if (characterData == null)
                {
                    // A character the player lacks is taken from CharacterDataManager and given an
                    // end time. It is then added to playerList, and its skin with index 1 is added
                    // to skinList and skinDateDictionary.
                    CharacterData newData = CharacterDataManager.instance.GetCharacterDataByID(rewardData.RewardKey);
                    Debug.Log(rewardData.RewardKey);
                    // Only a positive param counts as a duration. A param of 0 or below is stored
                    // directly as the end time.
                    if (rewardData.param > 0)
                    {
                        newData.end_time = UsersDataManager.now_dt + rewardData.param;
                    }
                    else
                    {
                        newData.end_time = rewardData.param;
                    }
                    UsersDataManager.instance.playerList.Add(newData);
                    //描述用户已经拥有的角色皮肤ID
                    UsersDataManager.instance.skinList.Add(CharacterDataManager.skinList.Find(delegate(SkinData skin) { return skin.playerID == rewardData.RewardKey && skin.skinIndex == 1; }).id);
                    // The skin with index 1 gets the same end time as the character.
                    UsersDataManager.instance.skinDateDictionary.AddOrReplace(CharacterDataManager.skinList.Find(delegate(SkinData skin) { return skin.playerID == rewardData.RewardKey && skin.skinIndex == 1; }).id, newData.end_time);

                }
                //如果用户特征数据中包含该角色，那么说明用户已经获得过该角色
                //如果目前该角色特征独有的是时间限制,那么根据传入的获得类型增加时间
                //如果目前该角色已经是无限时间的了,那么继承不变吧
                else
                {
                    // Same rule as for skins. A timed grant extends a timed character, restarting
                    // from now_dt if it has lapsed. A param of 0 sets the end time to 0, and a
                    // timed grant onto an end time of 0 leaves it unchanged.
                    if (characterData.end_time != 0 && rewardData.param != 0)
                    {
                        if (characterData.end_time - UsersDataManager.now_dt < 0)
                        {
                            characterData.end_time = UsersDataManager.now_dt + rewardData.param;
                        }
                        else
                        {
                            characterData.end_time += rewardData.param;
                        }
                    }
                    else if (rewardData.param == 0)
                    {
                        characterData.end_time = rewardData.param;
                    }
                    //新增，玩家获得角色，不一定拥有对应皮肤，
                    SkinData skinData = CharacterDataManager.skinList.Find(delegate(SkinData skin) { return skin.playerID == rewardData.RewardKey && skin.skinIndex == 1; });
                    // The index-1 skin follows the character's new end time only if it already has
                    // a date entry. A character owned without that skin does not gain it here.
                    if (skinData != null)
                    {
                        if (UsersDataManager.instance.skinDateDictionary.ContainsKey(skinData.id))
                        {
                            UsersDataManager.instance.skinDateDictionary[skinData.id] = characterData.end_time;
                        }
                    }

                }

                break;
            case REWARDTYPE.CASH:
                UsersDataManager.instance.playUserData.cash += rewardData.RewardValue;
                break;
            case REWARDTYPE.GameCoin:

                UsersDataManager.instance.playUserData.gamecoin += rewardData.RewardValue;
                break;
            case REWARDTYPE.NAMECARD:

                UsersDataManager.instance.playUserData.nameCard += rewardData.RewardValue;
                break;
            case REWARDTYPE.CHALLENGECOIN:
                UsersDataManager.instance.playUserData.challengeCoin += rewardData.RewardValue;
                break;
            case REWARDTYPE.Active:
                UsersDataManager.instance.playUserData.active_point += rewardData.RewardValue;
                break;
            case REWARDTYPE.EXPBOOK:

                //After Get
                bool found = false;
                // Books are stacked per RewardKey in UsersDataManager.EXPBOOK, and the search
                // stops at the first match.
                for (int i = 0; i < UsersDataManager.EXPBOOK.Count; i++)
                {
                    if (UsersDataManager.EXPBOOK[i].RewardKey == rewardData.RewardKey)
                    {
                        UsersDataManager.EXPBOOK[i].RewardValue += rewardData.RewardValue;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // The reward object itself is stored, so later grants with the same key add
                    // into this instance.
                    UsersDataManager.EXPBOOK.Add(rewardData);
                }
                break;
            case REWARDTYPE.DOUBLE_COIN:

                //After Get
                if (rewardData.RewardKey == (int)DOUBLE_COIN_USE_TYPE.TIME)
                {
                    // A zero timer starts at now_dt + param. Example: now_dt 1000 and param 3600
                    // give 4600. A later grant at now_dt 2000 extends that to 8200, while a grant
                    // at now_dt 5000 finds it lapsed and sets 8600.
                    if (UsersDataManager.double_coint_dt == 0)
                    {
                        UsersDataManager.double_coint_dt += UsersDataManager.now_dt + rewardData.param;
                    }
                    else
                    {
                        bool bo = UsersDataManager.double_coint_dt - UsersDataManager.now_dt < 0;
                        if (!bo)
                        {
                            UsersDataManager.double_coint_dt += rewardData.param;
                        }
                        else
                        {
                            UsersDataManager.double_coint_dt = UsersDataManager.now_dt + rewardData.param;
                        }
                    }
                }
                else if (rewardData.RewardKey == (int)DOUBLE_COIN_USE_TYPE.COUNT)
                {
                    // Count cards add param uses. Keys matching neither TIME nor COUNT are
                    // ignored.
                    UsersDataManager.double_coint_count += rewardData.param;
                }
                break;
            case REWARDTYPE.DOUBLE_EXP:

                //After Get
                if (rewardData.RewardKey == (int)DOUBLE_EXP_USE_TYPE.TIME)
                {
                    // Same timing rule as the coin card, applied to double_exp_dt and
                    // double_exp_count.
                    if (UsersDataManager.double_exp_dt == 0)
                    {
                        UsersDataManager.double_exp_dt += UsersDataManager.now_dt + rewardData.param;
                    }
                    else
                    {
                        bool bo = UsersDataManager.double_exp_dt - UsersDataManager.now_dt < 0;
                        if (!bo)
                        {
                            UsersDataManager.double_exp_dt += rewardData.param;
                        }
                        else
                        {
                            UsersDataManager.double_exp_dt = UsersDataManager.now_dt + rewardData.param;
                        }
                    }
                }
                else if (rewardData.RewardKey == (int)DOUBLE_EXP_USE_TYPE.COUNT)
                {
                    UsersDataManager.double_exp_count += rewardData.param;
                }
                break;
            case REWARDTYPE.PlayerFrag:
                UsersDataManager.instance.playUserData.playerFrag += rewardData.RewardValue;
                break;
            case REWARDTYPE.SkinFrag:
                UsersDataManager.instance.playUserData.skinFrag += rewardData.RewardValue;
                break;
            case REWARDTYPE.USEREXP:
                UsersDataManager.instance.playUserData.exp += rewardData.RewardValue;
                // Whenever the two differ, the level is replaced by NearestLevel of the new exp
                // total, rather than being stepped by one.
                bool b = ExpDataManager.instance.NearestLevel(UsersDataManager.instance.playUserData.exp) == UsersDataManager.instance.playUserData.level;
                if (!b)
                {
                    UsersDataManager.instance.playUserData.level = ExpDataManager.instance.NearestLevel(UsersDataManager.instance.playUserData.exp);
                }
                break;
            case REWARDTYPE.ITEM:
                //如果是碎片需要添加
                if (rewardData.RewardKey == 450)
                {
                    // Keys 450 and 550 also add the value to playerFrag and skinFrag respectively,
                    // on top of the backpack update below.
                    UsersDataManager.instance.playUserData.playerFrag += rewardData.RewardValue;
                }
                if (rewardData.RewardKey == 550)
                {
                    UsersDataManager.instance.playUserData.skinFrag += rewardData.RewardValue;
                }
                BackPackData backpackdata = PublicGameData.GetBackpackDataByID(rewardData.RewardKey);
                // An item already in the backpack gets RewardValue added to its stack. Otherwise
                // the entry that PublicGameData returns for that id is appended as it is, without
                // this reward's value.
                BackPackData checkData = UsersDataManager.instance.backpackList.Find(delegate(BackPackData x) { return x.id == rewardData.RewardKey; });
                if (checkData != null)
                {
                    checkData.RewardValue += rewardData.RewardValue;
                }
                else
                {
                    UsersDataManager.instance.backpackList.Add(backpackdata);
                }
                break;
                
            case REWARDTYPE.MonthCard:
                // Month cards only raise a Lua event carrying param, and only for keys 1 and 2
                // with a nonzero param. Nothing is stored in user data here.
                if (rewardData.param != 0)
                {
                    if (rewardData.RewardKey == 1)
                    {
                        LuaFramework.Util.CallMethod("Game", "EventSendMessage","MonthCard_SmallBuySuccess",rewardData.param);
                    }
                    else if (rewardData.RewardKey == 2)
                    {
                        LuaFramework.Util.CallMethod("Game", "EventSendMessage", "MonthCard_BigBuySuccess", rewardData.param);
                    }
                }
                break;
            default:
                break;
          
        }
    }

    /// <summary>
    /// Applies the rewards in list order through GetRewardData, then asks the top bar to refresh
    /// once. An empty list still triggers the refresh.
    /// </summary>
    public static void GetRewardDataList(List<RewardData> list)
    {
        Debug.Log(" 获得奖励，获得奖励");
        for (int i = 0; i < list.Count; i++)
        {
            GetRewardData(list[i]);
        }
        TopMain.NotifyTopMainUpdate();
    }

    public override string ToString()
    {
        // Prints all four raw fields, unlike BackPackData.ToString, which resolves localized text.
        return "rewardType:" + RewardType + " rewardKey:" + RewardKey + " Param:" + param + " rewardValue:" + RewardValue;
    }
};
