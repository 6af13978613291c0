/*
 * Shows a popup warning that a character skin has expired or is about to, and offers to buy or
 * renew it. The context carries the tip type and the skin id. Open resolves the skin and its shop
 * entry, then writes the message. OK closes the popup and, when the entry's gowaytab path is 0,
 * opens the character buy popup for that entry.
 */
using UnityEngine.UI;
using UnityEngine;

public class FeSkinOutTimeWinContext : WUIContext
{
    public int m_SkinDataID;
    public FeSkinOutTimeWin.TipType tiptype;
    /// <summary>
    /// Both constructors load the same prefab into the same POP layer. The parameterless one leaves
    /// the skin id at 0 and the tip type at EndTime, the enum's zero value.
    /// </summary>
    public FeSkinOutTimeWinContext(FeSkinOutTimeWin.TipType _tiptype, int _skinDataID) : base("assets/fblobby/res/prefab/popwin/popwini/CharacterSkinOutTimeTip.prefab", "FBGame_Main/POP")
    {
        m_SkinDataID = _skinDataID;
        tiptype = _tiptype;
    }
    public FeSkinOutTimeWinContext() : base("assets/fblobby/res/prefab/popwin/popwini/CharacterSkinOutTimeTip.prefab", "FBGame_Main/POP")
    {

    }
}

public class FeSkinOutTimeWin : FEWINUIBehaviour
{
    public enum TipType
    {
        EndTime,//过期了
        NearEndTime,//快过期了
    }
    FeSkinOutTimeWinContext wcontext;
    public Image img_positionIcon;
    public Image img_headIcon;
    public Text txt_skinName;
    public Text txt_Description;
    public GameObject obj_OK;
    public GameObject obj_Cancel;

    TipType tiptype;

    SkinData skinData; ShopBaseInfo shopData;
    /// <summary>
    /// 2 when the skin's skinIndex is 1, in which case the entry comes from the player list;
    /// otherwise 3. The value is passed on to the buy popup.
    /// </summary>
    int skintype;

    public override void Open()
    {
        base.Open();
        wcontext = context as FeSkinOutTimeWinContext;

        InitData();
        UpdateUI();
    }

    void InitData()
    {
        tiptype = wcontext.tiptype;
        // Find returns null when no skin has this id, and the skinIndex read below then throws.
        skinData = CharacterDataManager.skinList.Find(x => x.id == wcontext.m_SkinDataID);
        // skinIndex 1 looks up the player shop entry by the skin's playerID; any other index looks
        // up the skin shop entry by the skin's own id. OnClickOK reads the entry found, so it
        // needs a match.
        if(skinData.skinIndex == 1)
        {
            skintype = 2;
            shopData = UsersDataManager.playerInfoList.Find(x => x.rewardData.RewardKey == skinData.playerID);
        }
        else
        {
            skintype = 3;
            shopData = UsersDataManager.skinInfoList.Find(x => x.rewardData.RewardKey == skinData.id);
        }
    }

    void UpdateUI()
    {
        switch (tiptype)
        {
            case TipType.EndTime:
                // Both tip types set the same PlayerPrefs flag to 1. The wording then depends on
                // skinIndex: 1 asks the player to buy, and any other value asks to renew.
                PlayerPrefs.SetInt("skinneartimeTip", 1);
                if (skinData.skinIndex != 1)
                    txt_Description.text =string.Format( "您的<color=red>{0}</color>已过期\n<size=30>是否续时?</size>", skinData.skinName);
                else
                    txt_Description.text = string.Format("您的<color=red>{0}</color>即将过期\n<size=30>是否购买?</size>", skinData.skinName);
                break;
            case TipType.NearEndTime:
                PlayerPrefs.SetInt("skinneartimeTip", 1);
                if (skinData.skinIndex != 1)
                    txt_Description.text = string.Format("您的<color=red>{0}</color>即将过期\n<size=30>是否续时?</size>",skinData.skinName);
                else
                    txt_Description.text = string.Format("您的<color=red>{0}</color>即将过期\n<size=30>是否购买?</size>", skinData.skinName);
                break;
        }

    }

    public override void Close()
    {
        base.Close();
    }

    public override void PlayOpenAni()
    {
        base.PlayOpenAni();
        CommonFunc.HOTweenRestartById("shopcharacterbuywin_in", null, () => { }, null);
    }

    public override void PlayCloseAni()
    {
        base.PlayCloseAni();
        CommonFunc.HOTweenRestartById("shopcharacterbuywin_out", null, null, null);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }


    public void OnClickOK()
    {
        // The popup closes first, whether or not the buy popup is then shown.
        FEPOPWINMgr.ClosePOPWIN(context);
        if(shopData.gowaytab.path == 0)
        {
            FEPOPWINMgr.ShowPOPWin(new FEShopCharacterBuyPOPWinContext(skintype, shopData, FE_GameShopContext.GetReward));
        }
    }

    public void OnClickCancle()
    {
        FEPOPWINMgr.ClosePOPWIN(context);
    }
}
