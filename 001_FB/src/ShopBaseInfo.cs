/*
 * Describes one shop item in XML-serializable form and turns its per-currency price lists into
 * parallel lookups. InitShopPriceList must run before any price accessor: it fills paymentTypeList
 * and playmentList side by side, so the same index gives a currency and its price. The label
 * lists, also parallel, choose a timed, discount or new badge and feed the discounted price and
 * badge text. Subclasses for each shop page copy the shared fields from a base record, and two of
 * them add ownership checks against the user's player and skin lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shop base info.
/// </summary>
public class ShopBaseInfo
{
    public int ID; //产品ID
    public int quality; //品质
    public string order_id; //Android 订单ID
    public string order_iOS_id; // iOS 订单ID
    public int isLimited; // 是否限时。0为非限时，1为限时
    public int GetWhere; // 获取来源 0-购买；1-活动；2-碎片商店；3-剧情
    public int shopID; // 商城ID
    public string name; // 名称
    public string des; // 商品详情
    public string useway; // 使用方式详情
    public string iconpath; // icon路径
    public RewardData rewardData; // 奖励数据
    public List<RewardData> rewardDataList = new List<RewardData>(); // 奖励数据
    public int need_level; // 需求等级
    public int need_player_level; // 玩家需求级别
    public int page; // 购物页面 0-推荐商品 1-碎片商店 2-头像商店 3-道具商店
    public int limited_time; // 限时时间。单位秒

    /// <summary>
    /// Each entry is one price option in this currency. InitShopPriceList copies them only when the
    /// matching single sell_coin, sell_cash, sell_diomond or sell_rmb value is above zero.
    /// </summary>
    public List<int> sell_coins = new List<int>();
    public List<int> sell_cashs = new List<int>();
    public List<int> sell_diamonds = new List<int>();
    public List<int> sell_rmbs = new List<int>();

    /// <summary>
    /// InitShopPriceList also treats each of these four single values as a switch: a value of 0 or
    /// below drops that currency's whole list.
    /// </summary>
    public int sell_coin; // 生活币价格
    public int sell_cash; // 点券价格
    public int sell_diomond; // 钻石价格
    public int sell_rmb; // 淫民币价格
    public int sell_str; // 体力价格
    public int sell_att; // 点券价格
    public int split; // 分割数量
    /// <summary>
    /// This single-label form is used by IsCount and SetCountPrice, separately from lable_list.
    /// </summary>
    public int lable; // 标签
    /// <summary>
    /// Parallel to lable_value_list: entry i is a badge kind (1 timed, 2 discount, 3 new, as
    /// GetLabelName reads them), and lable_value_list[i] is its value, an end time for kind 1 and a
    /// percent of the price for kind 2.
    /// </summary>
    public List<int> lable_list = new List<int>();
    public float lable_value; // 标签值
    public List<float> lable_value_list = new List<float>();
    public string position; // 推荐位置
    public int prerogative; // 购物特权

    /// <summary>
    /// Created with path 0 and tab 1, which GetFrom reads.
    /// </summary>
    public GowayTab gowaytab = new GowayTab();

    /// <summary>
    /// Filled by InitShopPriceList and left out of XML: it holds one currency per price option and
    /// matches playmentList index for index.
    /// </summary>
    [XmlIgnoreAttribute]
    public List<PaymentType> paymentTypeList = new List<PaymentType>();
    /// <summary>
    /// Gets one entry for each currency that has a positive single price, in the order coin, cash,
    /// diamond, RMB.
    /// </summary>
    [XmlIgnoreAttribute]
    public List<PaymentType> paymentList = new List<PaymentType>(); //支付类型List
    /// <summary>
    /// Holds prices in the same order as paymentTypeList; its count is the number of price options.
    /// </summary>
    [XmlIgnoreAttribute]
    public List<int> playmentList = new List<int>(); //价格List

    /// <summary>
    /// Only meaningful after InitShopPriceList; before that the list is empty and this returns 0.
    /// </summary>
    public int GetPriceCount()
    {
        return playmentList.Count;
    }

    /// <summary>
    /// 初始化价格列表
    /// </summary>
    public void InitShopPriceList()
    {
        // Rebuilds the lists in the fixed currency order coin, cash, diamond, RMB. Example:
        // sell_coin 1 with sell_coins [100, 200] and sell_diomond 5 with sell_diamonds [30],
        // others 0, give paymentTypeList [Coin, Coin, gameCoin] and playmentList [100, 200, 30].
        paymentTypeList.Clear();
        if (sell_coin > 0)
        {
            for (int i = 0; i < sell_coins.Count; i++)
            {
                paymentTypeList.Add(PaymentType.Coin);
            }
            paymentList.Add(PaymentType.Coin);
        }
        if (sell_cash > 0)
        {
            for (int i = 0; i < sell_cashs.Count; i++)
            {
                paymentTypeList.Add(PaymentType.Cash);
            }
            paymentList.Add(PaymentType.Cash);
        }
        if (sell_diomond > 0)
        {
            for (int i = 0; i < sell_diamonds.Count; i++)
            {
                // Diamond prices are tagged PaymentType.gameCoin, and GetPaymentTypeName shows
                // that type under the diamond name.
                paymentTypeList.Add(PaymentType.gameCoin);
            }
            paymentList.Add(PaymentType.gameCoin);
        }
        if (sell_rmb > 0)
        {
            for (int i = 0; i < sell_rmbs.Count; i++)
            {
                paymentTypeList.Add(PaymentType.RMB);
            }
            paymentList.Add(PaymentType.RMB);
        }

        // This pass repeats the four conditions of the type pass in the same order, which keeps
        // both lists the same length and aligned by index; changing one pass without the other
        // breaks every index lookup.
        playmentList.Clear();
        if (sell_coin > 0)
        {
            for (int i = 0; i < sell_coins.Count; i++)
            {
                playmentList.Add(sell_coins[i]);
            }
        }
        if (sell_cash > 0)
        {
            for (int i = 0; i < sell_cashs.Count; i++)
            {
                playmentList.Add(sell_cashs[i]);
            }
        }
        if (sell_diomond > 0)
        {
            for (int i = 0; i < sell_diamonds.Count; i++)
            {
                playmentList.Add(sell_diamonds[i]);
            }
        }
        if (sell_rmb > 0)
        {
            for (int i = 0; i < sell_rmbs.Count; i++)
            {
                playmentList.Add(sell_rmbs[i]);
            }
        }
        SortThePriceList();
    }

    /// <summary>
    /// 获取默认价格
    /// </summary>
    public int GetDefaultPrice
    {
        get
        {
            // A discount badge on the first label scales the first price by its percent, truncated
            // toward zero: 200 with value 80 gives 160. This branch reads lable_list[0] and
            // playmentList[0] directly, so it needs at least one label and one price.
            if (lable_list[0] == 2) {
                return (int)(playmentList[0] * (lable_value_list[0] / 100));
            } 
            // Without a discount, an empty price list yields 0.
            return playmentList.Count > 0 ? playmentList[0] : 0;
        }
    }


    /// <summary>
    /// 获取默认支付类型
    /// </summary>
    public PaymentType GetDefaultPriceType
    {
        get
        {
            // Falls back to Coin when there are no price options, so an empty list looks the same
            // as a real coin price.
            return paymentTypeList.Count > 0 ? paymentTypeList[0] : PaymentType.Coin;
        }
    }

    /// <summary>
    /// 获取指定下标的支付类型
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public PaymentType GetPriceTypeByIndex(int index)
    {
        // Any index past the end also falls back to Coin, while a negative index goes to the list
        // indexer, which throws.
        return index < paymentTypeList.Count ? paymentTypeList[index] : PaymentType.Coin;
    }

    /// <summary>
    /// 获取指定下标的支付价格
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetPriceByIndex(int index)
    {
        // There is no fallback here: index must be between 0 and GetPriceCount() - 1, or the list
        // indexer throws ArgumentOutOfRangeException.
        return playmentList[index];
    }

    /// <summary>
    /// 获取默认支付类型名称
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string GetPaymentTypeName(PaymentType type)
    {
        // Maps the four currencies to fixed display names; any other PaymentType value gets an
        // empty string.
        switch (type) {
        case PaymentType.Coin:
            return "烈火币";
        case PaymentType.Cash:
            return "点券";
        case PaymentType.gameCoin:
            return "钻石";
        case PaymentType.RMB:
            return "淫民币";
        }
        return string.Empty;
    }

    public string GetLabelName(int index)
    {

        // index must be valid for both lable_list and lable_value_list, because both are read
        // without a range check.
        switch (lable_list[index]) {
        case 1:
            // Kind 1 stores an end time. Subtracting UsersDataManager.now_dt gives the remaining
            // seconds, which HandleSkinTime turns into hours or days, or into the permanent text
            // once the result is 0 or below.
            return this.HandleSkinTime((int)lable_value_list[index] - (int)UsersDataManager.now_dt);
        case 2:
            // Float division keeps tenths: a value of 75 shows as 7.5 and 80 as 8, followed by the
            // discount suffix.
            return string.Format("{0}折", lable_value_list[index] / 10);
        case 3:
            return "新品";
        }
        return string.Empty;
    }

    /// <summary>
    /// 设置标签
    /// </summary>
    /// <param name="sprite">icon</param>
    /// <param name="obj_timeLimited">限时元素</param>
    /// <param name="txt_timeLeft">时间Text</param>
    public void GetLabelSprite(int index, Image sprite, GameObject obj_timeLimited, Text txt_timeLeft)
    {
        // Uses the same kinds as GetLabelName. Only kind 1 turns on obj_timeLimited, and the
        // default case also hides the icon's own GameObject.
        switch (lable_list[index]) {
        case 1:
            AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/store_text_timeSale_00.png", sprite);
            obj_timeLimited.SetActive(true);
            int time = (int)lable_value_list[index] - (int)UsersDataManager.now_dt;
            txt_timeLeft.text = string.Format("{0}", this.HandleSkinTime(time));
            break;
        case 2:
            // The cast to int happens before the division by 10, so the sprite name uses whole
            // tenths: 75 picks the sale7 image while GetLabelName shows 7.5.
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/common/button/store_text_sale{0}_00.png", (int)lable_value_list[index] / 10), sprite);
            obj_timeLimited.SetActive(false);
            break;
        case 3:
            AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/store_text_new_00.png", sprite);
            obj_timeLimited.SetActive(false);
            break;
        default:
            sprite.gameObject.SetActive(false);
            obj_timeLimited.SetActive(false);
            break;
        }
    }

    /// <summary>
    /// 设置标签价格
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public int SetPrice(int _price, float _label_value)
    {
        // Applies a percent the same way as the discount paths: 199 at 85 gives 169.15, truncated
        // to 169.
        return (int)(_price * (_label_value / 100));
    }

    /// <summary>
    /// 获取第一个支付类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="price"></param>
    public void GetFirstPaymenInfo(ref PaymentType type, ref int price)
    {
        // The ref arguments stay as the caller set them when there is no such option, so their
        // starting values act as defaults. The count check uses playmentList but also reads
        // paymentTypeList, relying on InitShopPriceList keeping both lists the same length.
        if (playmentList.Count > 0)
        {
            type = paymentTypeList[0];
            price = playmentList[0];
        }
    }

    /// <summary>
    /// 获取第二个支付类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="price"></param>
    public void GetSecondPaymenInfo(ref PaymentType type, ref int price)
    {
        // Same pattern for the second option, which needs at least two prices.
        if (playmentList.Count > 1)
        {
            type = paymentTypeList[1];
            price = playmentList[1];
        }
    }

    /// <summary>
    /// 获取第三个支付类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="price"></param>
    public void GetThirdPaymenInfo(ref PaymentType type, ref int price)
    {
        // Same pattern for the third option, which needs at least three prices.
        if (playmentList.Count > 2)
        {
            type = paymentTypeList[2];
            price = playmentList[2];
        }
    }

    /// <summary>
    /// 获取指定支付类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="price"></param>
    public void GetPaymentInfoByIndex(int index, ref PaymentType type, ref int price)
    {
        // General form of the three methods above; index must not be negative, since a negative
        // value passes the count check and reaches the indexer.
        if (playmentList.Count > index)
        {
            type = paymentTypeList[index];
            price = playmentList[index];
        }
    }

    /// <summary>
    /// 获取指定支付类型的下标 没有默认返回0
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetIndexByPayment(PaymentType type)
    {
        // Returns the first match, so with two coin prices the coin type maps to index 0. A
        // missing type also returns 0, which looks the same as a match at the first position.
        for (int i = 0; i < paymentTypeList.Count; ++i)
        {
            if (paymentTypeList[i] == type)
            {
                return i;
            }
        }
        return 0;

    }

    private void SortThePriceList()
    {

    }

    public bool IsCount
    {
        get
        {
            // Reads the single lable field, not lable_list; a value of 2 marks a discount.
            return lable == 2;
        }
    }

    public bool IsCountIndexCount(int index)
    {
        // An index past the end of lable_list counts as not discounted.
        if (index > lable_list.Count - 1) return false;
        return lable_list[index] == 2;
    }

    public float GetCountIndexCount(int index)
    {
        // Returns the raw percent for a discount entry, for example 80, and returns 1 for any
        // other kind or for an index past the end.
        if (index > lable_list.Count - 1) return 1;
        if (lable_list[index] == 2) return lable_value_list[index];
        return 1;
    }

    public int SetCountPrice(int price)
    {
        // Scales by lable_value as a percent only when IsCount holds: 300 at 50 gives 150. Any
        // other label leaves the price unchanged.
        if (IsCount)
        {
            return (int)(price * (lable_value / 100));
        }
        return price;
    }

    private string PageName()
    {
        // Maps pages 0 to 3 to display names and any other page to an empty string.
        switch (page)
        {
            case 0:
                return "推荐商品";
            case 1:
                return "球员列表";
            case 2:
                return "皮肤列表";
            case 3:
                return "道具列表";
        }
        return string.Empty;
    }

    private string HandleSkinTime(int remain)
    {
        string result = string.Empty;
        // A remaining time of zero or less returns the permanent text without localization.
        if (remain <= 0)
        {
            return "永久";
        }
        // Under one day (86400 seconds) the count is whole hours, at least 1: 1800 and 5400 both
        // give 1, and 7200 gives 2. The TIME2 translation follows the number.
        if (remain < 1 * 24 * 60 * 60)
        {
            int time = 0;
            if (remain >= 3600)
            {
                time = remain / 3600;
            }
            else
            {
                time = 1;
            }
            result = time + I2.Loc.LocalizationManager.GetTranslation("TIME2");
        }
        else if (remain >= 1 * 24 * 60 * 60)
        {
            // A day or more shows whole days through the SHOPBUYINFO03 format string: 200000
            // seconds gives 2.
            result = string.Format(I2.Loc.LocalizationManager.GetTranslation("SHOPBUYINFO03"), remain / 86400);
        }
        return result;
    }

    /// <summary>
    /// 获取方式
    /// </summary>
    /// <returns></returns>
    private string GetFrom()
    {
        // Maps gowaytab.path values 0 to 5 to source names, and other values to an empty string.
        // The separate GetWhere field is not read here.
        switch (gowaytab.path) {
        case 0:
            return "购买";
        case 1:
            return "活动";
        case 2:
            return "碎片商店";
        case 3:
            return "剧情";
        case 4:
            return "首冲";
        case 5:
            return "登录获得";
        }
        return string.Empty;
    }

    public override string ToString()
    {
        // This debug text calls GetDefaultPrice and reads rewardData.RewardType, so it needs
        // GetDefaultPrice's non-empty lists and a non-null rewardData.
        return string.Format("ID: " + ID + " Page:" + page + " Name:" + name + " Payment: " + GetPaymentTypeName(GetDefaultPriceType) + " - " + GetDefaultPrice +
            " Lable: " + GetStringList(lable_list) + " LableValue: " + GetStringList(lable_value_list) + " SellCoin: " + GetStringList(sell_coins) + " SellCash: " + GetStringList(sell_cashs) + " SellRMB: " + GetStringList(sell_rmbs)
            + " Params: " + GetRewardDataParamList(rewardDataList) + " GetFrom: " + GetFrom() + " RewardType: " + rewardData.RewardType + " RewardKey: " + rewardData.RewardKey);
    }

    /// <summary>
    /// Every element is followed by a slash, the last one included: [1, 2] gives 1/2/, and an empty
    /// list gives an empty string.
    /// </summary>
    private string GetStringList<T>(List<T> list)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            builder.Append(list[i].ToString()).Append("/");
        }
        return builder.ToString();
    }

    /// <summary>
    /// Same slash-separated format, using each reward's param.
    /// </summary>
    private string GetRewardDataParamList(List<RewardData> list)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            builder.Append(list[i].param.ToString()).Append("/");
        }
        return builder.ToString();
    }

    /// <summary>
    /// Holder read by GetFrom; a new instance has path 0 and tab 1.
    /// </summary>
    public class GowayTab
    {
        public int path;
        public int tab;
        public GowayTab()
        {
            tab = 1;
        }
    }
}

/// <summary>
/// 球员商品
/// </summary>
public class ShopPlayerInfo : ShopBaseInfo
{

    public ShopPlayerInfo() { }

    /// <summary>
    /// Copies the shared fields by assignment, so the List fields and gowaytab are shared with
    /// baseInfo rather than duplicated. order_id, order_iOS_id, limited_time and prerogative are
    /// not copied, and the three derived price lists start empty, so InitShopPriceList must run on
    /// the new object before any price lookup.
    /// </summary>
    public ShopPlayerInfo(ShopBaseInfo baseInfo)
    {
        this.ID = baseInfo.ID;
        this.quality = baseInfo.quality;
        this.isLimited = baseInfo.isLimited;
        this.GetWhere = baseInfo.GetWhere;
        this.shopID = baseInfo.shopID;
        this.name = baseInfo.name;
        this.des = baseInfo.des;
        this.useway = baseInfo.useway;
        this.iconpath = baseInfo.iconpath;
        this.rewardData = baseInfo.rewardData;
        this.rewardDataList = baseInfo.rewardDataList;
        this.need_level = baseInfo.need_level;
        this.need_player_level = baseInfo.need_player_level;
        this.page = baseInfo.page;
        this.sell_coin = baseInfo.sell_coin;
        this.sell_cash = baseInfo.sell_cash;
        this.sell_rmb = baseInfo.sell_rmb;
        this.sell_diamonds = baseInfo.sell_diamonds;
        this.sell_coins = baseInfo.sell_coins;
        this.sell_cashs = baseInfo.sell_cashs;
        this.sell_rmbs = baseInfo.sell_rmbs;
        this.sell_diomond = baseInfo.sell_diomond;
        this.sell_str = baseInfo.sell_str;
        this.sell_att = baseInfo.sell_att;
        this.split = baseInfo.split;
        this.lable = baseInfo.lable;
        this.lable_value = baseInfo.lable_value;
        this.lable_list = baseInfo.lable_list;
        this.lable_value_list = baseInfo.lable_value_list;
        this.position = baseInfo.position;
        this.gowaytab = baseInfo.gowaytab;
    }

    public bool IsOwner
    {
        // True when the user's playerList holds a character whose characterID equals the reward
        // key; Find returns null when there is none.
        get
        {
            // 查球员
            return UsersDataManager.instance.playerList.Find(x => x.characterID == this.rewardData.RewardKey) != null;
        }
    }



}

/// <summary>
/// 皮肤商品
/// </summary>
public class ShopSkinInfo : ShopBaseInfo
{

    public ShopSkinInfo() { }

    /// <summary>
    /// Same field-by-field copy as the player item: lists and gowaytab are shared, the order ids,
    /// limited_time and prerogative keep their defaults, and the price lists need
    /// InitShopPriceList.
    /// </summary>
    public ShopSkinInfo(ShopBaseInfo baseInfo)
    {
        this.ID = baseInfo.ID;
        this.quality = baseInfo.quality;
        this.isLimited = baseInfo.isLimited;
        this.GetWhere = baseInfo.GetWhere;
        this.shopID = baseInfo.shopID;
        this.name = baseInfo.name;
        this.des = baseInfo.des;
        this.useway = baseInfo.useway;
        this.iconpath = baseInfo.iconpath;
        this.rewardData = baseInfo.rewardData;
        this.rewardDataList = baseInfo.rewardDataList;
        this.need_level = baseInfo.need_level;
        this.need_player_level = baseInfo.need_player_level;
        this.page = baseInfo.page;
        this.sell_coin = baseInfo.sell_coin;
        this.sell_cash = baseInfo.sell_cash;
        this.sell_rmb = baseInfo.sell_rmb;
        this.sell_diamonds = baseInfo.sell_diamonds;
        this.sell_coins = baseInfo.sell_coins;
        this.sell_cashs = baseInfo.sell_cashs;
        this.sell_rmbs = baseInfo.sell_rmbs;
        this.sell_diomond = baseInfo.sell_diomond;
        this.sell_str = baseInfo.sell_str;
        this.sell_att = baseInfo.sell_att;
        this.split = baseInfo.split;
        this.lable = baseInfo.lable;
        this.lable_value = baseInfo.lable_value;
        this.lable_list = baseInfo.lable_list;
        this.lable_value_list = baseInfo.lable_value_list;
        this.position = baseInfo.position;
        this.gowaytab = baseInfo.gowaytab;
    }

    public bool IsOwner
    {
        // Ownership here is a direct test of whether the reward key is in the user's skinList.
        get
        {
            // 查皮肤
            return UsersDataManager.instance.skinList.Contains(this.rewardData.RewardKey);
        }
    }

    public bool IsCharacterOwner
    {
        get
        {
            // The reward key is a skin ID. A skin missing from CharacterDataManager counts as not
            // owned; otherwise the check is whether the user owns that skin's player.
            SkinData skin = CharacterDataManager.instance.GetSkinDataByID(this.rewardData.RewardKey);
            if (skin == null) return false;
            return UsersDataManager.instance.playerList.Find(x => x.characterID == skin.playerID) != null;
        }
    }

    public string SkinName
    {
        get
        {
            SkinData skin = CharacterDataManager.instance.GetSkinDataByID(this.rewardData.RewardKey);
            if (skin != null) {
                string paramName1 = string.Empty;
                // Skin index 1 takes the character's nickname, and any other index uses the
                // skinname_ translation keyed by skin id. The result wraps that name in a yellow
                // rich-text tag followed by the player's translated name; an unknown skin gives an
                // empty string.
                if (skin.skinIndex != 1)
                {
                    paramName1 = I2.Loc.LocalizationManager.GetTranslation("skinname_" + skin.id);
                }
                else
                {
                    paramName1 = CharacterDataManager.instance.GetCharacterDataByID(skin.playerID).characterNick;
                }
                return string.Format("<color=#ffff00>{0}</color>  {1}", paramName1, I2.Loc.LocalizationManager.GetTranslation("playername_" + skin.playerID));
            }
            return string.Empty;
        }
    }

}


//推荐商品
public class ShopRecommendingInfo : ShopBaseInfo
{

    public ShopRecommendingInfo() { }

    /// <summary>
    /// Same copy as the other page items, with shared lists and price lists that start empty until
    /// InitShopPriceList runs.
    /// </summary>
    public ShopRecommendingInfo(ShopBaseInfo baseInfo)
    {
        this.ID = baseInfo.ID;
        this.quality = baseInfo.quality;
        this.isLimited = baseInfo.isLimited;
        this.GetWhere = baseInfo.GetWhere;
        this.shopID = baseInfo.shopID;
        this.name = baseInfo.name;
        this.des = baseInfo.des;
        this.useway = baseInfo.useway;
        this.iconpath = baseInfo.iconpath;
        this.rewardData = baseInfo.rewardData;
        this.rewardDataList = baseInfo.rewardDataList;
        this.need_level = baseInfo.need_level;
        this.need_player_level = baseInfo.need_player_level;
        this.page = baseInfo.page;
        this.sell_coin = baseInfo.sell_coin;
        this.sell_cash = baseInfo.sell_cash;
        this.sell_rmb = baseInfo.sell_rmb;
        this.sell_diamonds = baseInfo.sell_diamonds;
        this.sell_coins = baseInfo.sell_coins;
        this.sell_cashs = baseInfo.sell_cashs;
        this.sell_rmbs = baseInfo.sell_rmbs;
        this.sell_diomond = baseInfo.sell_diomond;
        this.sell_str = baseInfo.sell_str;
        this.sell_att = baseInfo.sell_att;
        this.split = baseInfo.split;
        this.lable = baseInfo.lable;
        this.lable_value = baseInfo.lable_value;
        this.lable_list = baseInfo.lable_list;
        this.lable_value_list = baseInfo.lable_value_list;
        this.position = baseInfo.position;
        this.gowaytab = baseInfo.gowaytab;
    }

}

//道具商城
public class ShopToolInfo : ShopBaseInfo
{

    public ShopToolInfo() { }

    /// <summary>
    /// Same copy as the other page items, with shared lists and price lists that start empty until
    /// InitShopPriceList runs.
    /// </summary>
    public ShopToolInfo(ShopBaseInfo baseInfo)
    {
        this.ID = baseInfo.ID;
        this.quality = baseInfo.quality;
        this.isLimited = baseInfo.isLimited;
        this.GetWhere = baseInfo.GetWhere;
        this.shopID = baseInfo.shopID;
        this.name = baseInfo.name;
        this.des = baseInfo.des;
        this.useway = baseInfo.useway;
        this.iconpath = baseInfo.iconpath;
        this.rewardData = baseInfo.rewardData;
        this.rewardDataList = baseInfo.rewardDataList;
        this.need_level = baseInfo.need_level;
        this.need_player_level = baseInfo.need_player_level;
        this.page = baseInfo.page;
        this.sell_coin = baseInfo.sell_coin;
        this.sell_cash = baseInfo.sell_cash;
        this.sell_rmb = baseInfo.sell_rmb;
        this.sell_diamonds = baseInfo.sell_diamonds;
        this.sell_coins = baseInfo.sell_coins;
        this.sell_cashs = baseInfo.sell_cashs;
        this.sell_rmbs = baseInfo.sell_rmbs;
        this.sell_diomond = baseInfo.sell_diomond;
        this.sell_str = baseInfo.sell_str;
        this.sell_att = baseInfo.sell_att;
        this.split = baseInfo.split;
        this.lable = baseInfo.lable;
        this.lable_value = baseInfo.lable_value;
        this.lable_list = baseInfo.lable_list;
        this.lable_value_list = baseInfo.lable_value_list;
        this.position = baseInfo.position;
        this.gowaytab = baseInfo.gowaytab;
    }

}

//碎片商店
public class ShopFragInfo : ShopBaseInfo
{

    public ShopFragInfo() { }

    /// <summary>
    /// Same copy as the other page items, with shared lists and price lists that start empty until
    /// InitShopPriceList runs.
    /// </summary>
    public ShopFragInfo(ShopBaseInfo baseInfo)
    {
        this.ID = baseInfo.ID;
        this.quality = baseInfo.quality;
        this.isLimited = baseInfo.isLimited;
        this.GetWhere = baseInfo.GetWhere;
        this.shopID = baseInfo.shopID;
        this.name = baseInfo.name;
        this.des = baseInfo.des;
        this.useway = baseInfo.useway;
        this.iconpath = baseInfo.iconpath;
        this.rewardData = baseInfo.rewardData;
        this.rewardDataList = baseInfo.rewardDataList;
        this.need_level = baseInfo.need_level;
        this.need_player_level = baseInfo.need_player_level;
        this.page = baseInfo.page;
        this.sell_coin = baseInfo.sell_coin;
        this.sell_cash = baseInfo.sell_cash;
        this.sell_rmb = baseInfo.sell_rmb;
        this.sell_diamonds = baseInfo.sell_diamonds;
        this.sell_coins = baseInfo.sell_coins;
        this.sell_cashs = baseInfo.sell_cashs;
        this.sell_rmbs = baseInfo.sell_rmbs;
        this.sell_diomond = baseInfo.sell_diomond;
        this.sell_str = baseInfo.sell_str;
        this.sell_att = baseInfo.sell_att;
        this.split = baseInfo.split;
        this.lable = baseInfo.lable;
        this.lable_value = baseInfo.lable_value;
        this.lable_list = baseInfo.lable_list;
        this.lable_value_list = baseInfo.lable_value_list;
        this.position = baseInfo.position;
        this.gowaytab = baseInfo.gowaytab;
    }

}

//资源商城
public class ShopGooodInfo : ShopBaseInfo
{

    public ShopGooodInfo() { }

    /// <summary>
    /// Same copy as the other page items, with shared lists and price lists that start empty until
    /// InitShopPriceList runs.
    /// </summary>
    public ShopGooodInfo(ShopBaseInfo baseInfo)
    {
        this.ID = baseInfo.ID;
        this.quality = baseInfo.quality;
        this.isLimited = baseInfo.isLimited;
        this.GetWhere = baseInfo.GetWhere;
        this.shopID = baseInfo.shopID;
        this.name = baseInfo.name;
        this.des = baseInfo.des;
        this.useway = baseInfo.useway;
        this.iconpath = baseInfo.iconpath;
        this.rewardData = baseInfo.rewardData;
        this.rewardDataList = baseInfo.rewardDataList;
        this.need_level = baseInfo.need_level;
        this.need_player_level = baseInfo.need_player_level;
        this.page = baseInfo.page;
        this.sell_coin = baseInfo.sell_coin;
        this.sell_cash = baseInfo.sell_cash;
        this.sell_rmb = baseInfo.sell_rmb;
        this.sell_diamonds = baseInfo.sell_diamonds;
        this.sell_coins = baseInfo.sell_coins;
        this.sell_cashs = baseInfo.sell_cashs;
        this.sell_rmbs = baseInfo.sell_rmbs;
        this.sell_diomond = baseInfo.sell_diomond;
        this.sell_str = baseInfo.sell_str;
        this.sell_att = baseInfo.sell_att;
        this.split = baseInfo.split;
        this.lable = baseInfo.lable;
        this.lable_value = baseInfo.lable_value;
        this.lable_list = baseInfo.lable_list;
        this.lable_value_list = baseInfo.lable_value_list;
        this.position = baseInfo.position;
        this.gowaytab = baseInfo.gowaytab;
    }

}

//购物特权
public class ShopPrerogativeInfo : ShopBaseInfo
{

    public ShopPrerogativeInfo() { }

    /// <summary>
    /// Same copy as the other page items; prerogative is not copied even in this subclass.
    /// </summary>
    public ShopPrerogativeInfo(ShopBaseInfo baseInfo)
    {
        this.ID = baseInfo.ID;
        this.quality = baseInfo.quality;
        this.isLimited = baseInfo.isLimited;
        this.GetWhere = baseInfo.GetWhere;
        this.shopID = baseInfo.shopID;
        this.name = baseInfo.name;
        this.des = baseInfo.des;
        this.useway = baseInfo.useway;
        this.iconpath = baseInfo.iconpath;
        this.rewardData = baseInfo.rewardData;
        this.rewardDataList = baseInfo.rewardDataList;
        this.need_level = baseInfo.need_level;
        this.need_player_level = baseInfo.need_player_level;
        this.page = baseInfo.page;
        this.sell_coin = baseInfo.sell_coin;
        this.sell_cash = baseInfo.sell_cash;
        this.sell_rmb = baseInfo.sell_rmb;
        this.sell_diamonds = baseInfo.sell_diamonds;
        this.sell_coins = baseInfo.sell_coins;
        this.sell_cashs = baseInfo.sell_cashs;
        this.sell_rmbs = baseInfo.sell_rmbs;
        this.sell_diomond = baseInfo.sell_diomond;
        this.sell_str = baseInfo.sell_str;
        this.sell_att = baseInfo.sell_att;
        this.split = baseInfo.split;
        this.lable = baseInfo.lable;
        this.lable_value = baseInfo.lable_value;
        this.lable_list = baseInfo.lable_list;
        this.lable_value_list = baseInfo.lable_value_list;
        this.position = baseInfo.position;
        this.gowaytab = baseInfo.gowaytab;
    }

}
