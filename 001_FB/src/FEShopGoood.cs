/*
 * Defines Goood, a plain holder whose ToString methods, including the nested Info's, format every
 * field for logging. Also defines FEShopGoood, a scroll-list cell for one ShopGooodInfo recharge
 * offer. ConfigureCellData takes the cell's dataObject, UpdateUI fills the price, reward amount,
 * icon and bonus badge, and OnClickBuy requests a payment order. Clicks are throttled across all
 * cells through PublicGameData.canClickPayButton and the static payClickTime and clearPending
 * fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;
using LitJson;

#region Class object
/// <summary>
/// 购买类型判断
/// </summary>
public class Goood
{
    public string id;
    public Info info;
    public string order_serial;
    public string mac_address;
    public string udid;
    public string os_name;
    public string old_accountid;
    public string param;
    public string born;

    public override string ToString()
    {
        return string.Format("id:{0},info:{1}\n,order_serial:{2},mac_address:{3},udid:{4},os_name:{5},old_accountid:{6},param:{7},born:{8}",
            id, info, order_serial, mac_address, udid, os_name, old_accountid, param, born);
    }
    public class Info {
        public string id;
        public float price;
        public float fever_value;
        public string name;

        public override string ToString()
        {
            return string.Format("id:{0},price:{1},fever_value:{2},name:{3}",
                id, price, fever_value, name);
        }
    }
}
#endregion

public class FEShopGoood : ScrollableCell
{
    private ShopGooodInfo data;

    public GameObject obj_present;
    public Image img_icon;
    public Image img_BG;
    public Text txt_price;
    public Text txt_present;
    public Text txt_fever;

    public Button btn_BUG;

    private static CHSocket.CallBackData bsj;

    /// <summary>
    /// Time.time of the last accepted pay click, and whether a reset is pending. Both are static,
    /// so every cell shares them.
    /// </summary>
    private static float payClickTime;
    private static bool clearPending;

    public override void ConfigureCellData()
    {
        base.ConfigureCellData();

        if (dataObject == null)
        {
            return;
        }

        // The as-cast yields null for other data types, and UpdateUI then expects data to be
        // non-null.
        data = dataObject as ShopGooodInfo;
        UpdateUI();

    }

    public override void NotifyAction()
    {
        base.NotifyAction();
    }
    public void UpdateUI()
    {
        txt_price.text = string.Format("{0}", data.GetDefaultPrice.ToString());
        txt_fever.text = data.rewardData.RewardValue.ToString();
        // A literal "0" is placed before the icon number. For example, iconpath 3 gives
        // ..._icon_03.png and iconpath 12 gives ..._icon_012.png.
        img_icon.sprite=    AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/shop/ui_store_Recharge_icon_0{0}.png", data.iconpath));
        // Only a lable value of 6 shows the present badge with lable_value.
        if (data.lable == 6)
        {
            obj_present.SetActive(true);
            txt_present.text = data.lable_value.ToString();
        }
        else {
            obj_present.SetActive(false);
        }
    }

    /// <summary>
    /// 点击续费
    /// </summary>
    public void OnClickBuy()
    {

        // When a paid order is pending, the dialog's confirm action runs ContinueBuy. That clears
        // the flag and re-enters this method, which then takes the else branch.
        if (PublicGameData.onPaySuccessStatus)
        {
            //如果服务器有订单
            FEPOPWindowUI.instance.ShowOkCancel(LocalizationManager.GetTranslation("WAIT_FOR_PAY_ORDER"), null, string.Empty, string.Empty, ContinueBuy);
        }
        else
        {
            // canClickPayButton is shared by every cell, so one click blocks payment on all cells
            // until OnClearClickStatus resets it, or for 15 s if that coroutine stopped with its cell.
            if (PublicGameData.canClickPayButton || (clearPending && Time.time - payClickTime >= 15f))
            {
                //设置购买按钮不能产生 购买请求
                PublicGameData.canClickPayButton = false;
                clearPending = true;
                payClickTime = Time.time;
                StartCoroutine(OnClearClickStatus());
            }
            else
            {
                if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
                {
                    FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("PAY_ORDER_WAITING"), 0.5f, 1);
                }
                return;
            }
            //发送请求获取订单

            Debug.Log(string.Format("Buy:{0}\n订单ID:{1}", this.data, this.data.order_id));
            // Only an accepted click reaches this request for the offer's order_id. Success is
            // handled by Utile.OnSuccessRquestPayOrder.
            HttpModule.instance.RequestPaymentOrder(this.data.order_id, null, Utile.OnSuccessRquestPayOrder,
                () => HideLoadingUI());
        }
    }
    public void ContinueBuy()
    {
        PublicGameData.onPaySuccessStatus = false;
        OnClickBuy();
    }

    private void HideLoadingUI()
    {

    }

    IEnumerator OnClearClickStatus()
    {
        // After 15 seconds, re-enables payment clicks and hides the loading UI, but only if the
        // flag is still false.
        yield return Yielders.Get(15);
        if (!PublicGameData.canClickPayButton)
        {
            PublicGameData.canClickPayButton = true;
            LoadingUI.Instance.Hide();
        }
    }
}
