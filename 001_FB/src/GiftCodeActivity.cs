/*
 * Drives a gift-code panel. ShowGiftCode activates it, tweens moveTarget and clears the input.
 * OnInputCode rejects empty or whitespace-only text and sends the trimmed code with the local
 * session id. OnSuccessInputCode reads any rewards from the reply, shows them in a popup and
 * clears the input. OnClose hides the panel. Each method first checks its static Lua hook, which
 * replaces the body, and then its fix, which runs before the body.
 */
using UnityEngine; 
using System.Collections.Generic;  
using LitJson;
using System;
using UnityEngine.UI;
using I2.Loc;

public class GiftCodeActivity: MonoBehaviour
{
    public Transform moveTarget;

    public InputField GiftCodeInput;

    private List<RewardData> Rewards;

    #region Method_ShowGiftCode

    static LuaInterface.LuaFunction m_Hook_ShowGiftCode = null;
    static LuaInterface.LuaFunction m_Fix_ShowGiftCode = null;

    public void ShowGiftCode()
    {
        if (m_Hook_ShowGiftCode != null)
        {
            m_Hook_ShowGiftCode.Call(this);
            return;
        }
        else if (m_Fix_ShowGiftCode != null)
        {

            m_Fix_ShowGiftCode.Call(this);

        }
        gameObject.SetActive(true);
        CommonFunc.AddTweenAnimation(moveTarget, 1500f, moveTarget.localPosition.y);
        // Cleared on every open, so a code typed earlier does not reappear.
        GiftCodeInput.text = string.Empty;
    }

    #endregion

    #region Method_OnInputCode

    static LuaInterface.LuaFunction m_Hook_OnInputCode = null;
    static LuaInterface.LuaFunction m_Fix_OnInputCode = null;
    static LuaInterface.LuaFunction m_Hook_OnSuccessInputCode = null;
    static LuaInterface.LuaFunction m_Fix_OnSuccessInputCode = null;

    public void OnInputCode()
    {
        if (m_Hook_OnInputCode != null)
        {
            m_Hook_OnInputCode.Call(this);
            return;

        }
        else if (m_Fix_OnInputCode != null)
        {

            m_Fix_OnInputCode.Call(this);

        }
        // Raw empty text gets an OK popup. Whitespace-only text passes this check and is caught
        // after trimming.
        if (string.IsNullOrEmpty(GiftCodeInput.text))
        {
            FEPOPWindowUI.instance.ShowOk(LocalizationManager.GetTranslation("InputError1"), gameObject);
            return;
        }
        // The trimmed code is written back into the field, so the server and the user both see the
        // same text.
        GiftCodeInput.text = GiftCodeInput.text.TrimStart();
        GiftCodeInput.text = GiftCodeInput.text.TrimEnd();
        if (string.IsNullOrEmpty(GiftCodeInput.text))
        {
            // Without a main UI or effect pool, whitespace-only input returns silently with no
            // message.
            if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("checkillChar"));
            }
            return;
        }
        
        HttpModule.instance.UseGift(UsersDataManager.instance.playUserData.sid, GiftCodeInput.text, null, OnSuccessInputCode);
    }

    void OnSuccessInputCode(String content)
    {
        if (m_Hook_OnSuccessInputCode != null)
        {
            m_Hook_OnSuccessInputCode.Call(this, content);
            return;

        }
        else if (m_Fix_OnSuccessInputCode != null)
        {

            m_Fix_OnSuccessInputCode.Call(this, content);

        }
        // A destroyed Unity object compares equal to null, so a reply arriving after the panel is
        // gone stops here.
        if (null == this)
        {
            return;
        }

        // Reset so that a reply without "rewards" cannot show rewards from an earlier code.
        Rewards = null;
        JsonReader reader = new JsonReader(content);
        while
            (reader.Read())
        {
            // Every "rewards" property in the token stream replaces Rewards, so the last one read
            // wins.
            if (JsonUtil.IsPropertyToken(reader) && JsonUtil.IsPropertyName(reader, "rewards"))
            {
                {
                    Rewards = new List<RewardData>();
                    RewardData.GetRewardsListToUsersData(reader, out Rewards); 
                }
            }
        }
        if (Rewards != null && Rewards.Count > 0)
        {
            List<RewardData> rewardList = Rewards;

            if (rewardList.Count > 0)
            {
                FEPOPWINMgr.ShowPOPWin(new PopRewardsWindowWContext(LocalizationManager.GetTranslation("TipInfo36"), rewardList, GetRewardType.Activity, StoryPartState.None), null);
            }
        }

        // The input is cleared whether or not any rewards were found.
        GiftCodeInput.text = string.Empty;

    }

    #endregion

    #region Method_OnClose

    static LuaInterface.LuaFunction m_Hook_OnClose = null;
    static LuaInterface.LuaFunction m_Fix_OnClose = null;

    public void OnClose()
    {
        if (m_Hook_OnClose != null)
        {
            m_Hook_OnClose.Call(this);
            return;

        }
        else if (m_Fix_OnClose != null)
        {

            m_Fix_OnClose.Call(this);

        }
        gameObject.SetActive(false);
    }

    #endregion


}
