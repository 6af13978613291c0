/*
 * Runs the buy dialog for one shop item. Open takes the item and the two purchase callbacks from
 * the window context, and Init then sets the starting quantity, the price, the currency icon, the
 * label badge, the description, the icon and the name. The quantity lives in usenum and is
 * mirrored in the input field. The plus, minus, max and typed-value handlers each re-read or
 * recompute it, clamp it and redraw the total from the unit price, picked as cash, then diamond,
 * then coin. OnClickBuy checks the quantity and the cash balance, closes the window, picks the
 * currency code and sends the purchase request with the stored callbacks.
 */
using UnityEngine.EventSystems;
using CHSocket;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FEShopItemBugWin : FEWINUIBehaviour
{
    /// <summary>
    /// Set in Open from the window context, and info, action and actionAfter are copied out of it
    /// there, so the other methods expect Open to have run first.
    /// </summary>
    private FEShopItemBugWinContext wcontext;

    private ShopBaseInfo info;

    private int _usenum;

    public Text txt_name;

    public Text txt_useNum;

    public Text txt_price;

    public Text txt_title;

    public Text txt_Des;

    public Image img_Icon;

    public Image img_payment_icon;

    public InputField input_num;

    /// <summary>
    /// This and actionAfter are passed unchanged to the purchase request in OnClickBuy.
    /// </summary>
    private CallBackData action;

    private CallAfterFun actionAfter;

    public GameObject obj_Lable;
    public Image img_Lable;

    public GameObject obj_Strection;
    public Text txt_Strection;

    /// <summary>
    /// Currency code sent with the purchase: OnClickBuy assigns 1 for coin, 2 for cash and 3 for
    /// diamond. Init first sets it from GetShopItemCoinType.
    /// </summary>
    private int coint_type = 1;

    /// <summary>
    /// Negative values are stored as 1, but 0 is kept, so a sold-out daily item can sit at 0 and
    /// OnClickBuy refuses it.
    /// </summary>
    public int usenum
    {
        get
        {
            return this._usenum;
        }
        set
        {
            if (value >= 0)
            {
                this._usenum = value;
            }
            else
            {
                this._usenum = 1;
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Open()
    {
        base.Open();
        this.wcontext = (this.context as FEShopItemBugWinContext);
        this.info = this.wcontext.item;
        this.action = this.wcontext.action;
        this.actionAfter = this.wcontext.actionAfter;
        this.Init();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void PlayOpenAni()
    {
        base.PlayOpenAni();
        CommonFunc.HOTweenRestartById("shopitembuywin_in", null, null, null, null);
    }

    public override void PlayCloseAni()
    {
        base.PlayCloseAni();
        CommonFunc.HOTweenRestartById("shopitembuywin_out", null, null, null, null);
    }

    private void Init()
    {
        // For the daily-limit label 7, lable_value is the allowed count and limited_time the count
        // already used, so this is how many are still buyable. For example, 5 allowed and 5 used
        // gives 0, which starts the quantity at 0 and the shown total at 0.
        var limit = (int)(info.lable_value - info.limited_time);
        int _init = 1;
        if (info.lable == 7 && limit <= 0)
        {
            _init = 0;
        }
        SetSellNum(_init);
        this.usenum = _init;
        // Cash is checked before diamond and coin, so an item with several prices shows the cash
        // one. The plus, minus and typed-value handlers use the same order.
        if (info.sell_cash > 0)
        {
            this.SetTotalPrice(info.SetCountPrice(this.info.sell_cash), _init);
            Utile.SetCashIcon(this.img_payment_icon);
        }
        else if (info.sell_diomond > 0)
        {
            this.SetTotalPrice(info.SetCountPrice(this.info.sell_diomond), _init);
            Utile.SetGameCoinIcon(this.img_payment_icon);
        }
        else if (info.sell_coin > 0)
        {
            this.SetTotalPrice(info.SetCountPrice(this.info.sell_coin), _init);
            Utile.SetGameCoinIcon(this.img_payment_icon);
        }
        SetTitle("购买");

        SetLabel();
        SetDes();
        SetImage();
        SetName(info.name);
        // This is only the starting value, because OnClickBuy recomputes the code before sending.
        coint_type = GetShopItemCoinType();
    }

    private void SetLabel()
    {
        //限时促销 1
        //打折 2
        //新品 3

        // 每日限购 7
        switch (info.lable)
        {
            // Label values without a case, such as 4 to 6, leave the label object's active state
            // unchanged.
            case 0:
                obj_Lable.SetActive(false);
                break;
            case 1:
                SetTime();
                break;
            case 2:
                SetDiscount();
                break;
            case 3:
                SetNewProduct();
                break;
            case 7:
                SetDailyHomeBuyRestriction();
                break;
        }
    }

    private void SetTime()
    {
        obj_Lable.SetActive(true);
        obj_Strection.SetActive(true);
        AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/store_text_timeSale_00.png", img_Lable);
        // For label 1, lable_value is compared with the current time from UsersDataManager, so it
        // holds an end time. Once that time is reached the text strip is hidden but the sale badge
        // stays.
        int time = (int)info.lable_value - (int)UsersDataManager.now_dt;
        txt_Strection.text = string.Format("{0}", info.GetLabelName(0));
        if (time <= 0)
        {
            obj_Strection.SetActive(false);
        }
    }

    void SetDiscount()
    {
        obj_Lable.SetActive(true);
        obj_Strection.SetActive(false);
        // Integer division picks the sprite by tens, so a lable_value of 85 loads the sale8 image.
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/common/button/store_text_sale{0}_00.png", (int)info.lable_value / 10), img_Lable);
    }

    void SetNewProduct()
    {
        obj_Lable.SetActive(true);
        obj_Strection.SetActive(false);
        AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/store_text_new_00.png", img_Lable);
        // The strip was hidden just above, so this text is not visible while this label is shown.
        txt_Strection.text = string.Format("{0}次", info.limited_time, info.lable_value);
    }

    void SetDailyHomeBuyRestriction()
    {
        obj_Lable.SetActive(true);
        obj_Strection.SetActive(true);
        AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/store_text_restriction_00.png", img_Lable);
        // Shows remaining over allowed purchases, so 5 allowed with 2 used gives 3/5.
        txt_Strection.text = string.Format("{0}/{1}次", info.lable_value - info.limited_time, info.lable_value);
    }

    private void SetSellNum(int _init)
    {
        this.input_num.text = string.Format("{0}", _init);
    }

    private void SetTotalPrice(float unit_price, float count)
    {
        // A quantity of 3 at a unit price of 1.5 shows 4.5, since the float product is printed
        // with default formatting.
        this.txt_price.text = string.Format("{0}", unit_price * count);
    }

    public void OnClickRightAdd()
    {
        // Re-reads the field so typed edits count; int.Parse throws if the text is not a whole
        // number.
        usenum = int.Parse(this.input_num.text);
        // Stops at 9999, the same cap that OnValueChange and OnClickMax apply.
        if (usenum >= 9999)
        {
            return;
        }
        // Daily-limit items cannot go past the purchases left, so 3 left stops the count at 3.
        if (info.lable == 7)
        {
            int count = (int)(info.lable_value - info.limited_time);
            if (usenum >= count)
            {
                return;
            }
        }
        this.usenum++;
        this.SetTotalPrice(info.SetCountPrice(info.sell_cash > 0 ? info.sell_cash : info.sell_diomond > 0 ? info.sell_diomond : info.sell_coin), this.usenum);
        this.SetSellNum(this.usenum);
    }

    public void OnClickLeftMinus()
    {
        // This button never takes the count below 1, and a 0 from a sold-out start stays 0.
        usenum = int.Parse(this.input_num.text);
        if (this.usenum > 1)
        {
            this.usenum--;
            this.SetTotalPrice(info.SetCountPrice(info.sell_cash > 0 ? info.sell_cash : info.sell_diomond > 0 ? info.sell_diomond : info.sell_coin), this.usenum);
            this.SetSellNum(this.usenum);
        }
    }

    private void SetDes()
    {
        this.txt_Des.text = this.info.des;
    }

    private void SetTitle(string title)
    {
        this.txt_title.text = title;
    }

    private void SetName(string name)
    {
        this.txt_name.text = name;
        var component = this.txt_name.GetComponent<LayoutElement>();
        component.preferredWidth = this.txt_name.preferredWidth + 5;
    }

    private void SetImage()
    {
        Utile.ShowIcon(this.info.rewardData, this.img_Icon);
    }

    public void OnValueChange()
    {
        // TryParse leaves 0 when the text is empty or not a number, and the usenum setter turns
        // negative input into 1.
        int newusenum = 0;
        int.TryParse(this.input_num.text, out newusenum);
        if (newusenum > 9999)
        {
            newusenum = 9999;
            this.input_num.text = "9999";
        }
        usenum = newusenum;
        this.SetTotalPrice(info.SetCountPrice(info.sell_cash > 0 ? info.sell_cash : info.sell_diomond > 0 ? info.sell_diomond : info.sell_coin), usenum);
        // Writes the clamped value back so the field shows the count that will be bought.
        this.SetSellNum(usenum);

    }

    public void OnClickBuy()
    {
        //填写数量不正确
        if (this.usenum <= 0)
        {
            // A zero count comes from a sold-out daily item or from empty or unparsable text. Only
            // this message appears and the window stays open.
            FEPOPWindowUI.instance.ShowOk("请填写正确数量", gameObject,
                string.Empty, null);
        }
        else
        {
            //钱币不足 > 跳转充值界面
            if (info.GetDefaultPriceType == PaymentType.Cash)
            {
                // Only cash-priced items are checked against the balance here: GetDefaultPrice
                // times the quantity must not exceed playUserData.cash.
                if (info.GetDefaultPrice * usenum > UsersDataManager.instance.playUserData.cash)
                {

                    // Offers a jump to the recharge tab. Returning before the close below keeps
                    // this buy window open.
                    FEPOPWINMgr.ShowPOPWin(new PopBackpackWinWContext(PopBackpackWin.PopBackpackWinType.hint,
                       LocalizationManager.GetTranslation("PLAYERTRAININFO4", true, 0, true, false, null, null),
                       LocalizationManager.GetTranslation("TipInfo40", true, 0, true, false, null, null),
                       delegate ()
                        {
                            Utile.OpenShop(FE_GameShop.ShopTab.Recharge, 1);
                                FEPOPWINMgr.HideAllWin();
                       }, null
                    ));
                    return;
                }

            }
            // The window closes before the daily-limit check, so the sold-out popup below also
            // replaces it.
            FEPOPWINMgr.ClosePOPWIN(context, null);
            // The cash, diamond, coin order matches the price shown and overrides the value that
            // Init stored.
            if (info.sell_cash > 0)
            {
                coint_type = 2;
            }
            else if (info.sell_diomond > 0)
            {
                coint_type = 3;
            }
            else if (info.sell_coin > 0)
            {
                coint_type = 1;
            }
            // The item is sold out when the used purchases reach the allowed count, and the
            // popup's callback does nothing.
            if (info.lable == 7 && info.limited_time >= info.lable_value)
            {
                FEPOPWINMgr.ShowPOPWin(new PopBackpackWinWContext(PopBackpackWin.PopBackpackWinType.promotion,
                     string.Format("购买次数已达上限"),
                    LocalizationManager.GetTranslation("TipInfo40", true, 0, true, false, null, null),
                    delegate ()
                    {

                    }, null
                ));
                return;
            }
            // Sends the session id, item id, quantity, currency code, a fixed 0, the item's page
            // and the shop version, together with the two callbacks from the context.
            HttpModule.instance.BuyShopItem(UsersDataManager.instance.playUserData.sid, info.ID, usenum, coint_type, 0, info.page, UsersDataManager.ShopVersion, null, action, actionAfter);

        }




    }

    public void OnCloseWin()
    {
        FEPOPWINMgr.ClosePOPWIN(context, null);
    }

    public void OnClickMax()
    {
        // Checks prices in the order cash, coin, diamond and pairs each one with the player's
        // balance; the diamond price is compared with gamecoin.
        int totalPrice = 0;
        int highPrice = 0;
        if (info.sell_cash > 0)
        {
            highPrice = UsersDataManager.instance.playUserData.cash;
            totalPrice = info.sell_cash;
        }
        else if (info.sell_coin > 0)
        {
            highPrice = UsersDataManager.instance.playUserData.coin;
            totalPrice = info.sell_coin;
        }
        else if (info.sell_diomond > 0)
        {
            highPrice = UsersDataManager.instance.playUserData.gamecoin;
            totalPrice = info.sell_diomond;
        }

        // Integer division gives the whole units affordable, so 1000 cash at 300 each gives 3.
        int canBuyCount = highPrice / totalPrice;

        // Daily-limit items are clamped to the purchases left, with limitBuyTimes truncated to int
        // for the comparison.
        if (info.lable == 7)
        {
            float limitBuyTimes = info.lable_value - info.limited_time;
            usenum = canBuyCount > (int)limitBuyTimes ? (int)limitBuyTimes : canBuyCount;
        }
        else
        {
            usenum = canBuyCount;
        }

        if (usenum > 9999)
        {
            usenum = 9999;
        }
        this.SetTotalPrice(info.SetCountPrice(info.sell_cash > 0 ? info.sell_cash : info.sell_diomond > 0 ? info.sell_diomond : info.sell_coin), usenum);
        this.SetSellNum(usenum);
    }
    private int GetShopItemCoinType()
    {
        // Returns 1 for a coin price and 2 for cash only. It returns 1 when neither is set, so
        // diamond items also get 1 until OnClickBuy sets 3.
        if (this.info.sell_coin != 0)
        {
            return 1;
        }
        if (this.info.sell_cash != 0)
        {
            return 2;
        }
        return 1;
    }
}
