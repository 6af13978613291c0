/*
 * Shows a goods price after a yuan sign and, on click, passes the goods pid to the callback given
 * in SetData, when both are set.
 */
using LuaInterface;
using System;
using UnityEngine;
using UnityEngine.UI;
public class RechargeSlot : MonoBehaviour {
    public Text txt_price;
    private GoodsData data;
    private Action<string> callback;
    public void SetData(GoodsData _data, Action<string> _callback) {
        data = _data;
        callback = _callback;
        UpdateUI();
    }
    private void UpdateUI() {
        txt_price.text = "￥" + data.price;
    }
    public void OnClickRecharge() {
        if (callback != null && data != null) {
            callback(data.pid);
        }
    }
}
