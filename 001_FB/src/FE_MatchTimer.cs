/*
 * Shows the matchmaking clock and mode title in the top bar as a PureMVC view that listens for
 * messages setting the time text or cancelling the match. Enabling or disabling it sends RESETLIST
 * to the list. Cancelling clears shared match state, shows the team-ready return button and hides
 * the object, while ShowMatchTimer shows it and sets the localized mode label, which is also sent
 * out as the top-bar title.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using LuaInterface;

public class FE_MatchTimer : View
{
    /// <summary>
    /// Each Hook/Fix pair guards the method of the same name: a non-null hook is called with this
    /// view and its arguments instead of the C# code, and a non-null fix is called before the C#
    /// code runs.
    /// </summary>
    private static LuaFunction m_Hook_ShowMatchTimer = null;
    private static LuaFunction m_Fix_ShowMatchTimer;
    private static LuaFunction m_Hook_SetModeLabel;
    private static LuaFunction m_Fix_SetModeLabel;
    private static LuaFunction m_Hook_UpdateTimer;
    private static LuaFunction m_Fix_UpdateTimer;
    private static LuaFunction m_Hook_ShowTimer;
    private static LuaFunction m_Fix_ShowTimer;
    private static LuaFunction m_Hook_CloseObj;
    private static LuaFunction m_Fix_CloseObj;
    private static LuaFunction m_Hook_CancelMatchTimer;
    private static LuaFunction m_Fix_CancelMatchTimer;
    private static LuaFunction m_Hook_HideObj;
    private static LuaFunction m_Fix_HideObj;

    //单独的匹配时间
    private bool isMatch = false;

    //组织匹配小时
    public Text timeLabel;

    //组队匹配模式
    public Text modeLabel;

    //组队最大匹配时间
    public int maxTime = 3600000;

    //定义显示时间通知
    private List<string> MessageList
    {
        get
        {
            return new List<string> {
				"Update_topmain_SecondTEXT",
				"Update_topmain_cancelMatch"	
      		};
        }
    }

    void Awake()
    {
        //清楚关键通知
        RemoveMessage(this, MessageList);
        //重新添加关键通知
        RegisterMessage(this, MessageList);
    }

    void OnDestroy()
    {
        RemoveMessage(this, MessageList);
    }

    /// <summary>
    /// 进入界面设置列表不可见
    /// </summary>
    void OnEnable()
    {
        // Enabling sends RESETLIST with true and disabling sends false, so the list follows this
        // object's visibility.
        facade.SendMessageCommand(FELIST.RESETLIST, true);
    }

    /// <summary>
    /// 离开界面设置列表可见
    /// </summary>
    void OnDisable()
    {

        facade.SendMessageCommand(FELIST.RESETLIST, false);
    }

    /// <summary>
    /// 拦截关键通知，变更时间
    /// </summary>
    /// <param name="message"></param>
    public override void OnMessage(IMessage message)
    {
        var name = message.Name;
        var body = message.Body;

        switch (name)
        {
            case "Update_topmain_SecondTEXT":
                {
                    if (timeLabel != null)
                    {
                        // The message body is shown through ToString with no formatting here.
                        timeLabel.text = body.ToString();
                    }
                    break;
                }
            case "Update_topmain_cancelMatch":
                {
                    CloseObj();
                }
                break;
        }
    }

    /// <summary>
    /// 显示界面显示匹配时间
    /// </summary>
    /// <param name="type">Type.</param>
    public IEnumerator ShowMatchTimer(uint type)
    {
        if (m_Hook_ShowMatchTimer != null)
        {
            m_Hook_ShowMatchTimer.Call(this, type);
            yield break;
        }
        if (m_Fix_ShowMatchTimer != null)
        {
            m_Fix_ShowMatchTimer.Call(this, type);
        }

        // As an iterator, this body runs only when the enumerator is iterated, for example through
        // StartCoroutine.
        this.gameObject.SetActive(true);

        isMatch = true;

        SetModeLabel(type);
    }

    //设置匹配标签
    void SetModeLabel(uint type)
    {
        if (m_Hook_SetModeLabel != null)
        {
            m_Hook_SetModeLabel.Call(this, type);
            return;
        }
        if (m_Fix_SetModeLabel != null)
        {
            m_Fix_SetModeLabel.Call(this, type);
        }

        // The translation key is "GameModel" plus the numeric mode type, so type 2 looks up
        // GameModel2, and the text is wrapped in square brackets.
        modeLabel.text = "[" + I2.Loc.LocalizationManager.GetTranslation("GameModel" + type) + "]";
        facade.SendMessageCommand("Update_topmain_TitleTEXT", modeLabel.text);
    }

    /// <summary>
    /// Static, so the count is shared by every FE_MatchTimer and survives this object being
    /// disabled; CancelMatchTimer sets it back to 0.
    /// </summary>
    static int _seconds = 0;

    IEnumerator UpdateTimer()
    {
        if (m_Hook_UpdateTimer != null)
        {
            m_Hook_UpdateTimer.Call(this);
            // Unlike the other hooks, this one does not end the method: after one frame the C#
            // loop also runs.
            yield return 0;
        }
        if (m_Fix_UpdateTimer != null)
        {
            m_Fix_UpdateTimer.Call(this);
        }

        // Shows the current count, then adds one each second until maxTime is reached.
        while (_seconds < maxTime)
        {
            timeLabel.text = ShowTimer(_seconds);
            _seconds++;
            yield return new WaitForSeconds(1);
        }
    }

    #region timer
    /*计算时间*/
    string ShowTimer(int seconds)
    {
        if (m_Hook_ShowTimer != null)
        {
            return System.Convert.ToString(m_Hook_ShowTimer.Call(this)[0]);
        }
        if (m_Fix_ShowTimer != null)
        {
            m_Fix_ShowTimer.Call(this);
        }

        string time = string.Empty;
        int remainTime = seconds;
        // 3725 seconds gives h = 1, m = (3725 - 3600) / 60 = 2 and s = 5, shown as 01:02:05; below
        // 3600 the hours are dropped, so 125 shows 02:05.
        int h = remainTime / 60 / 60;
        int m = (remainTime - h * 60 * 60) / 60;
        int s = remainTime % 60;

        if (remainTime >= 3600)
        {

            time = string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
        }
        else
        {
            time = string.Format("{0:00}:{1:00}", m, s);
        }
        return time;
    }

    #endregion

    /// <summary>
    /// 取消并关闭时间
    /// </summary>
    public void CloseObj()
    {
        if (m_Hook_CloseObj != null)
        {
            m_Hook_CloseObj.Call(this);
            return;
        }
        if (m_Fix_CloseObj != null)
        {
            m_Fix_CloseObj.Call(this);
        }

        CancelMatchTimer();

        MatchManager.instance.CancelMatch();

    }

    //操作匹配计算时间
    public void CancelMatchTimer()
    {
        if (m_Hook_CancelMatchTimer != null)
        {
            m_Hook_CancelMatchTimer.Call(this);
            return;
        }
        if (m_Fix_CancelMatchTimer != null)
        {
            m_Fix_CancelMatchTimer.Call(this);
        }

        if (FE_GameTeamReady.instance != null)
        {
            FE_GameTeamReady.instance.ShowReturnBtn();
        }
        // Resets shared match state as well: the remaining-time stamp is set to now and the 3v3
        // rank flag is cleared, along with the local counter and label.
        PublicGameData.matchRemainTime = System.DateTime.Now;
        _seconds = 0;
        isMatch = false;
        this.timeLabel.text = "00:00";
        PublicGameData.is3v3RankMode = false;
        // Deactivating also fires OnDisable, which sends RESETLIST with false.
        this.gameObject.SetActive(false);
    }

    public void HideObj()
    {
        if (m_Hook_HideObj != null)
        {
            m_Hook_HideObj.Call(this);
            return;
        }
        if (m_Fix_HideObj != null)
        {
            m_Fix_HideObj.Call(this);
        }

        // Hides without touching match state or the counter, unlike CancelMatchTimer; OnDisable
        // still sends RESETLIST.
        this.gameObject.SetActive(false);
    }
}
