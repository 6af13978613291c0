/*
 * Drives the advanced-training panel: it subscribes to two message names when it wakes, refreshes
 * three training slots from UsersDataManager.advancelist when told to, and on a reward message
 * waits briefly before asking GameAdvancedTrainingContext to claim that section's reward. Opening
 * and reopening are forwarded to the Lua target, and the open and close animations restart tweens
 * by id. GameAdvancedTrainingContext raises both messages after a progress response, so the two
 * classes form a loop: progress response, delayed reward claim, reward popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameAdvancedTraining : FEUIBehaviour {

    #region 引用到的对象


    public Button baseBtn;
    public Button normalBtn;
    public Button highBtn;

    public AdvanceTrainningSlot baseTrainSlot;
    public AdvanceTrainningSlot normalTrainSlot;
    public AdvanceTrainningSlot highTrainSlot;

    public LuaTarget luatarget;

    #endregion

    # region 其他内部变量
    /// <summary>
    /// Builds a new list on every read, so Awake and OnDestroy each get their own copy holding the
    /// same two names.
    /// </summary>
    List<string> MessageList
    {
        get
        {
            return new List<string>()
            {
                "AdvanceTrain_GetReward",
                "AdvanceTrain_ReUpdateUI",
            };
        }
    }
    #endregion

    #region override Method
    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        string eventName = message.Name;
        object eventBody = message.Body;
        switch (eventName)
        {
            case "AdvanceTrain_GetReward":
                if (gameObject.activeSelf)
                {
                    // The body must be a boxed int (the context sends the 1-based slot position)
                    // or the unboxing cast throws; the activeSelf check skips the coroutine on an
                    // inactive panel, since Unity does not start coroutines on an inactive
                    // GameObject.
                    StartCoroutine(YieldGetReward((int)eventBody));
                }
                break;
            case "AdvanceTrain_ReUpdateUI":
                ReUpdateUI();
                break;

        }
    }
    IEnumerator YieldGetReward(int section)
    {
        // The claim request goes out only after this pause, not when the message arrives.
        yield return Yielders.Get(1.8f);

        GameAdvancedTrainingContext.GetAdvanceTrainingInfo(section);
    }


    void Awake()
    {
        RegisterMessage(this, MessageList);
    }

    public override void Open()
    {
        base.Open();
        luatarget.InvokeLuaMethod("Open");
    }

    public override void Reopen()
    {
        base.Reopen();
        luatarget.InvokeLuaMethod("ReOpen");
    }

    public override void Recovery()
    {
        base.Recovery();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveMessage(this, MessageList);
    }

    public override void Close()
    {
        base.Close();
    }
    #endregion

    #region 自定义方法
    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        CommonFunc.HOTweenRestartById("GameAdvancedTrainingIn");
    }
    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        CommonFunc.HOTweenRestartById("GameAdvancedTrainingOut");
    }

    private void InitUI()
    {
        if (UsersDataManager.advancelist.Count >= 1)
        {
            baseTrainSlot.SetData(UsersDataManager.advancelist[0]);
        }
        if (UsersDataManager.advancelist.Count >= 2)
        {
            normalTrainSlot.SetData(UsersDataManager.advancelist[1]);
        }
        if (UsersDataManager.advancelist.Count >= 3)
        {
            highTrainSlot.SetData(UsersDataManager.advancelist[2]);
        }
    }

    /// <summary>
    /// Each slot is filled only when the list reaches its position, so with two entries the high
    /// slot keeps whatever it showed before.
    /// </summary>
    private void ReUpdateUI()
    {
        if (UsersDataManager.advancelist.Count >= 1)
        {
            baseTrainSlot.SetData(UsersDataManager.advancelist[0]);
        }
        if (UsersDataManager.advancelist.Count >= 2)
        {
            normalTrainSlot.SetData(UsersDataManager.advancelist[1]);
        }
        if (UsersDataManager.advancelist.Count >= 3)
        {
            highTrainSlot.SetData(UsersDataManager.advancelist[2]);
        }
    }


    private void EnterGame()
    {
        List<SkinData> data = new List<SkinData>();
        // Find returns null when no skin has skinIndex 2 and playerID 2, and that null is still
        // added to the list.
        SkinData _skinData = CharacterDataManager.skinList.Find(x => x.skinIndex == 2 && x.playerID == 2);
        data.Add(_skinData);

        Utile.LobbyGameComputerDataSaveReady();
        Utile.LobbyGameDataAddComputerMyself(data, 0);

        //角色
        Utile.LobbyGameDataSave(6);
    }
    #endregion
}
