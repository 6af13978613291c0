/*
 * Shows one shop slot's price with its payment icon. A factor below 1 reveals the discount object
 * and prints the scaled price beside the original; a factor of 1 or more hides it and prints the
 * price unchanged in both texts.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FEShopSlotAcount : MonoBehaviour
{
    private PaymentType payment;

    public GameObject obj_acount;

    public Image img_playment;

    public Text txt_cost_price;

    public Text txt_acount_price;

    //用取值 和现价 判断
    public void SetData(PaymentType _payment, int cost_price, float acount, bool fitSize = false)
    {
        Utile.SetPaymentIcon(_payment, img_playment);
        ShowAcount(acount);
        txt_acount_price.text = cost_price.ToString();
        // A price of 100 with a factor of 0.8 prints 80 here, while txt_acount_price keeps 100.
        txt_cost_price.text = acount >= 1 ? cost_price.ToString() : (cost_price * acount).ToString();
        if (fitSize)
        {
            // Sets the layout's minimum width to the text's current preferred width.
            txt_cost_price.GetComponent<LayoutElement>().minWidth = txt_cost_price.preferredWidth;
        }
    }

    private void ShowAcount(float acount)
    {
        if (acount >= 1)
        {
            obj_acount.SetActive(false);
        }
        else
        {
            obj_acount.SetActive(true);
        }
    }

}
