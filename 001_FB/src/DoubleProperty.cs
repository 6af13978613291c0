/*
 * Builds the row of double-reward icons and the info panel that opens when one is pressed.
 * ShowDouble reads the user's double counts and deadlines, and asks Lua whether a prerogative
 * operation bonus has been reached. From that it makes at most one coin entry and then one exp
 * entry, spawns a slot for each and activates this object if any exist. A press on a slot calls
 * OnShowDoubleInfo, which builds localized count and remaining-time lines, adds the operation line
 * from GetPrerogativeOperationDesc and moves DoubleInfo under the pressed icon. OnCloseInfo hides
 * the panel again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
public class DoubleProperty : UnityEngine.MonoBehaviour {
    /// <summary>
    /// The integer values 1 and 2 are used in DoubleItemSlot's icon file name, so changing them
    /// changes which sprite is loaded.
    /// </summary>
    public enum DoubleType {
        ///< 铜钱双倍
        DoubleCoin = 1,
        ///< 经验双倍
        DoubleExp = 2,
    }
    public GridLayoutGroup uiGrid;
    public DoubleItemSlot itemSlot;
    public GameObject DoubleInfo;
    ///<结算详细信息
    public Text ContentLabel, ContentOutLabel, TitleLabel;
    /// <summary>
    /// Added to the pressed icon's local x to place the DoubleInfo panel.
    /// </summary>
    public float xOffset;
    /// <summary>
    /// Rebuilt on every ShowDouble call; it holds at most one entry per DoubleType, coin first.
    /// </summary>
    List<DoubleItemData> doubleItemList;
    /// <summary>
    /// Both cases in OnShowDoubleInfo set this to 100, which is shown as "100%".
    /// </summary>
    int AddRate;
    /// <summary>
    /// Copied from the user data in ShowDouble; the Lua operation checks only run when it is above
    /// 0.
    /// </summary>
    int curPrerogative;
    /// <summary>
    /// The reach flags hold the first Lua result for coin and exp; showAddOperation decides whether
    /// reached operations may add icons and text.
    /// </summary>
    bool reachExp, reachCoin, showAddOperation = false;
    /// <summary>
    /// True when the user has a positive count or a deadline later than now_dt for that bonus.
    /// </summary>
    bool showCoin, showExp;
    /// <summary>
    /// The reach flags are cleared here and only set again by the Lua checks in ShowDouble.
    /// </summary>
    void OnEnable() {
        reachCoin = false;
        reachExp = false;
    }
    /// <summary>
    /// 初始化组件
    /// </summary>
    /// <param name="showOperation">是否显示运营添加</param>
    public void ShowDouble(bool showOperation) {
        showAddOperation = showOperation;
        AddRate = 0;
        doubleItemList = new List<DoubleItemData>();
        curPrerogative = UsersDataManager.instance.playUserData.prerogative;
        if (LuaScriptMgr.Instance != null && curPrerogative > 0) {
            // The Lua function returns an object array; only its first element, cast to bool, is
            // used here.
            object[] result = LuaScriptMgr.Instance.CallLuaFunction("PrerogativeHandleCtrl.CheckIfReachAddCoinOperation", curPrerogative);
            if (result[0] != null) {
                reachCoin = (bool)result[0];
            }
        }
        if (LuaScriptMgr.Instance != null && curPrerogative > 0) {
            object[] result = LuaScriptMgr.Instance.CallLuaFunction("PrerogativeHandleCtrl.CheckIfReachAddExpOperation", curPrerogative);
            if (result[0] != null) {
                reachExp = (bool)result[0];
            }
        }

        DoubleItemData data = null;
        // Example: count 0 and double_coint_dt equal to now_dt + 3600 give a difference of 3600,
        // which is above 0, so showCoin is true.
        showCoin = UsersDataManager.double_coint_count > 0 || UsersDataManager.double_coint_dt - UsersDataManager.now_dt > 0;
        // An entry is also made when the user has no own coin bonus but the operation is reached
        // and showOperation is true; its DoubleNum and DoubleTime are then both 0.
        if (showCoin || (reachCoin && showAddOperation)) {
            data = new DoubleItemData();
            data.DoubleType = DoubleType.DoubleCoin;
            data.DoubleNum = UsersDataManager.double_coint_count > 0 ? UsersDataManager.double_coint_count : 0;
            // DoubleTime keeps the absolute deadline, not the time left, and is 0 once the
            // deadline has passed.
            data.DoubleTime = UsersDataManager.double_coint_dt - UsersDataManager.now_dt > 0 ? UsersDataManager.double_coint_dt : 0;
            doubleItemList.Add(data);
        }
        showExp = UsersDataManager.double_exp_count > 0 || UsersDataManager.double_exp_dt - UsersDataManager.now_dt > 0;
        if (showExp || (reachExp && showAddOperation)) {
            data = new DoubleItemData();
            data.DoubleType = DoubleType.DoubleExp;
            data.DoubleNum = UsersDataManager.double_exp_count > 0 ? UsersDataManager.double_exp_count : 0;
            data.DoubleTime = UsersDataManager.double_exp_dt - UsersDataManager.now_dt > 0 ? UsersDataManager.double_exp_dt : 0;
            doubleItemList.Add(data);
        }
        // Each spawned slot gets its item and OnShowDoubleInfo as the callback it fires on pointer
        // down.
        Utile.AddChild<DoubleProperty.DoubleItemData, DoubleItemSlot>(uiGrid.transform, itemSlot.gameObject, doubleItemList, (DoubleProperty.DoubleItemData item, DoubleItemSlot slot) => {
            slot.SetData(item, OnShowDoubleInfo);
        });
        // This only turns the object on; nothing in this method turns it off when the list is
        // empty.
        if (doubleItemList != null && doubleItemList.Count > 0) {
            gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 显示双倍详细信息
    /// </summary>
    /// <param name="itemTrans">当前激活显示的双倍图标父节点</param>
    public void OnShowDoubleInfo(DoubleType doubleType, Transform itemTrans) {
        // Stops when ShowDouble found no bonus to show.
        if (doubleItemList.Count <= 0)
            return;
        string content = string.Empty;
        // Find returns the first match, and the list holds at most one entry per type.
        DoubleItemData data = doubleItemList.Find(one => one.DoubleType == doubleType);
        if (data == null)
            return;
        // The count and time lines are only built when the user has an own coin or exp bonus.
        // Operation-only entries have DoubleNum and DoubleTime of 0, so they get no lines here
        // either way.
        if (showCoin || showExp) {
            string name = string.Empty;
            switch (data.DoubleType) {
                case DoubleType.DoubleCoin:
                    name = I2.Loc.LocalizationManager.GetTranslation("result_s02");
                    if (TitleLabel != null) {
                        TitleLabel.text = I2.Loc.LocalizationManager.GetTranslation("CoinAddition");
                    }
                    AddRate = 100;
                    break;
                case DoubleType.DoubleExp:
                    name = I2.Loc.LocalizationManager.GetTranslation("GameResult_Exp");
                    if (TitleLabel != null) {
                        TitleLabel.text = I2.Loc.LocalizationManager.GetTranslation("ExpAddition");
                    }
                    AddRate = 100;
                    break;
            }
            // Both flags can be true, giving two lines joined by a newline. Example: DoubleNum 3
            // and DoubleTime now_dt + 600 give one line with the count text for 3, then one with
            // GetNewRemainTime(600).
            bool addNum = data.DoubleNum > 0;
            bool addTime = data.DoubleTime > 0 && data.DoubleTime - UsersDataManager.now_dt > 0;
            if (addNum) {
                // content is still empty at this point, so the count line is written without the
                // newline prefix.
                if (!string.IsNullOrEmpty(content)) {
                    content += string.Format("\n{0}", string.Format(I2.Loc.LocalizationManager.GetTranslation("DoubleTip"), name, string.Format("{0}%", AddRate),
                        string.Format(I2.Loc.LocalizationManager.GetTranslation("USERINFO15"), data.DoubleNum)));
                } else {
                    content += string.Format(I2.Loc.LocalizationManager.GetTranslation("DoubleTip"), name, string.Format("{0}%", AddRate),
                        string.Format(I2.Loc.LocalizationManager.GetTranslation("USERINFO15"), data.DoubleNum));
                }
            }
            if (addTime) {
                // content is non-empty here only when the count line was added, and then the time
                // line goes on a new line.
                if (!string.IsNullOrEmpty(content)) {
                    content += string.Format("\n{0}", string.Format(I2.Loc.LocalizationManager.GetTranslation("DoubleTip"), name, string.Format("{0}%", AddRate),
                        TimeManager.GetNewRemainTime((int)(data.DoubleTime - UsersDataManager.now_dt))));
                } else {
                    content += string.Format(I2.Loc.LocalizationManager.GetTranslation("DoubleTip"), name, string.Format("{0}%", AddRate),
                        TimeManager.GetNewRemainTime((int)(data.DoubleTime - UsersDataManager.now_dt)));
                }
            }
        }
        // The operation line is appended after the count and time lines, and it may be the only
        // text.
        content = GetPrerogativeOperationDesc(doubleType, content);
        // With no text the panel is neither filled nor moved, so it keeps its earlier state.
        if (!string.IsNullOrEmpty(content)) {//赋值
            ContentLabel.text = ContentOutLabel.text = content;
            if (DoubleInfo != null) {
                Vector3 v = DoubleInfo.transform.localPosition;
                // Only x follows the pressed icon; the panel's y and z stay as they were.
                DoubleInfo.transform.localPosition = new Vector3(itemTrans.localPosition.x + xOffset, v.y, v.z);
                if (!DoubleInfo.activeSelf)
                    DoubleInfo.SetActive(true);
            }
        }
    }
    //服务端返回运营id 即使返回0 也是默认的无特权用户
    string GetPrerogativeOperationDesc(DoubleType doubleType, string lastContent) {
        // With operation display off, the incoming text is returned unchanged.
        if (!showAddOperation)
            return lastContent;
        bool result = false;
        float rate = 0;
        string id = string.Empty;
        // Without Lua, or with a prerogative of 0, result stays false and the incoming text is
        // returned.
        if (LuaScriptMgr.Instance != null && curPrerogative > 0) {
            object[] results = null;
            switch (doubleType) {
                case DoubleType.DoubleCoin:
                    results = LuaScriptMgr.Instance.CallLuaFunction("PrerogativeHandleCtrl.CheckIfReachAddCoinOperation", curPrerogative);
                    break;
                case DoubleType.DoubleExp:
                    results = LuaScriptMgr.Instance.CallLuaFunction("PrerogativeHandleCtrl.CheckIfReachAddExpOperation", curPrerogative);
                    break;
            }
            if (results[0] != null) {
                result = (bool)results[0];
            }
            if (results[1] != null) {
                rate = Convert.ToSingle(results[1]);
            }
            if (results[2] != null) {
                id = results[2].ToString();
            }
        }
        if (result) {
            // PrerogativeTip1 is the coin text and PrerogativeTip2 the exp text; both are
            // formatted with the rate and the id.
            string content = doubleType == DoubleType.DoubleCoin ? I2.Loc.LocalizationManager.GetTranslation("PrerogativeTip1") : I2.Loc.LocalizationManager.GetTranslation("PrerogativeTip2");
            if (!string.IsNullOrEmpty(lastContent)) {
                lastContent += string.Format(string.Format("\n{0}", string.Format(content, rate * 100, id)));
            } else {
                lastContent = string.Format(content, rate * 100, id);
            }
        }
        return lastContent;
    }
    /// <summary>
    /// Hides the info panel, but only if it is showing.
    /// </summary>
    public void OnCloseInfo() {
        if (DoubleInfo != null && DoubleInfo.activeSelf)
            DoubleInfo.SetActive(false);
    }
    /// <summary>
    /// Both labels are cleared when this object is destroyed.
    /// </summary>
    void OnDestroy() {
        if (ContentLabel != null) {
            ContentLabel.text = string.Empty;
        }
        if (ContentOutLabel != null) {
            ContentOutLabel.text = string.Empty;
        }
    }
    /// <summary>
    /// 双倍数据
    /// </summary>
    public class DoubleItemData {
        public DoubleProperty.DoubleType DoubleType;
        /// <summary>
        /// Absolute deadline in the same units as now_dt, or 0 when there is no active timed bonus.
        /// </summary>
        public long DoubleTime;
        /// <summary>
        /// Remaining number of uses, or 0.
        /// </summary>
        public int DoubleNum;
    }
}
