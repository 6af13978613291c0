/*
 * A UI panel that shows one story stage's rewards and description and starts its match. The
 * context carries the Story_Stage together with the fixed panel id 58 and prefab path. The panel
 * reads its context back in Recovery, Close and Stop. OnClickStoryStart writes the stage and game
 * mode into shared CommonData and FBLobby2Game state, then pushes the training-mode context. Lua
 * methods on luaTarget play the enter and exit animations.
 */
using CHSocket;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FBGameStoryStageDetailInfoContext : UIContext
{
    public Story.Story_Stage stage;

    public FBGameStoryStageDetailInfoContext(Story.Story_Stage _stage) : base(58, "assets/fblobby/res/prefab/functionpanel/story/GameStoryStageDetailInfo.prefab", new string[] { "FBGame_Main/BP" }, 0, null)
    {
        this.stage = _stage;
    }

    /// <summary>
    /// This constructor leaves stage null, so the methods that read wcontext.stage need the other
    /// constructor.
    /// </summary>
    public FBGameStoryStageDetailInfoContext() : base(58, "assets/fblobby/res/prefab/functionpanel/story/GameStoryStageDetailInfo.prefab", new string[] { "FBGame_Main/BP" }, 0, null)
    {
        
    }
}
public class FBGameStoryStageDetailInfo :  FEUIBehaviour {

    /// <summary>
    /// Set in UIAwake and cleared in OnDestroy, so it points at the most recently awakened panel.
    /// </summary>
    public static FBGameStoryStageDetailInfo intance;
    FBGameStoryStageDetailInfoContext wcontext;
    
   
    public NewRewardItem m_RewardItem;
    public Text txt_Description;
    public GameObject obj_StartGame;
    public ScrollRect m_ScrollRect_Reward;
    public Transform Content_textDescription;
    public Text txt_rewardTitle;
    public Image img_Pos;

    public LuaTarget luaTarget;
    public override void UIAwake()
    {
        base.UIAwake();
        intance = this;
    }

    public override void UIStart()
    {
        base.UIStart();
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Reopen()
    {
        base.Reopen();
    }

    public override void Recovery()
    {
        base.Recovery();
        // wcontext is assigned only in Recovery, Close and Stop. The reward, description and start
        // methods dereference it, so they need one of these to have run.
        wcontext = context as FBGameStoryStageDetailInfoContext;
    }

    public override void Close()
    {
        base.Close();
        wcontext = context as FBGameStoryStageDetailInfoContext;
    }

    public override void Stop()
    {
        base.Stop();
        wcontext = context as FBGameStoryStageDetailInfoContext;
    }

    public override void OnDestroy()
    {
        Close();
        base.OnDestroy();
        intance = null;
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("PlayEnterAnimation");
        }
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        // On exit, Lua is initialized on demand if it has never been initialized. The enter path
        // only invokes Lua if luaTarget exists.
        if (luaTarget && !luaTarget.EverInit)
        {
            luaTarget.ManualInitLua();
        }
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("PlayExitAnimation");
        }

    }
    /// <summary>
    /// 设置非通关和通关奖励
    /// </summary>
    private void SetFirstlyReward()
    {
        // isFirstReward chooses between the first-clear list and the repeat-clear list. Each
        // reward fills a clone of m_RewardItem.
        if (wcontext.stage.isFirstReward)
        {
            txt_rewardTitle.text = "首次通关奖励";

            Utile.AddChild(m_ScrollRect_Reward.content, m_RewardItem.gameObject, wcontext.stage.first_pass_reward, (data, slot) =>
            {
                slot.SetData(data, NewRewardItem.EnumRewardType.None, 45, true);
            });
        }
        else
        {
            txt_rewardTitle.text = "挑战奖励";

            Utile.AddChild(m_ScrollRect_Reward.content, m_RewardItem.gameObject, wcontext.stage.common_pass_reward, (data, slot) =>
            {
                slot.SetData(data, NewRewardItem.EnumRewardType.None, 45, true);
            });
        }
    }

    private void SetStoryAbstract()
    {
        // The key is built as "storyPartAbstract_{map}_{part}_{ID}". For example, map 1, part 2
        // and stage 5 give "storyPartAbstract_1_2_5".
        string mstring = LocalizationManager.GetTranslation(string.Format("storyPartAbstract_{0}_{1}_{2}",wcontext.stage.map,wcontext.stage.part,(wcontext.stage.ID)));
        txt_Description.text = CommonFunc.AddTextIntent (CommonFunc.ReadStringHandle (mstring));
        StartCoroutine(SetDesLength());

    }
    IEnumerator SetDesLength()
    {
        // Waits until the end of the frame so preferredHeight reflects the new text before the
        // layout element and the content are resized to it.
        yield return new WaitForEndOfFrame();
        txt_Description.transform.GetComponent<LayoutElement>().preferredHeight = txt_Description.preferredHeight;
        Content_textDescription.GetComponent<RectTransform>().sizeDelta = new Vector2(0, txt_Description.preferredHeight);
    }
    public void OnClickStoryStart()
    {
        // The game mode is set before the push, so the next context sees the new state.
        SetFightState(wcontext.stage.game_mode);

        UIContextMgr.Push(new FE_GameThreeTrainingModeContext(wcontext.stage));

    }

    void SetFightState(int gamemode)
    {
        CommonData.story_stage = wcontext.stage;
        Debug.Log("选择了： " + gamemode);

        // Modes 1 to 3 select 1v1, 2v2 or 3v3. Other values leave gameMode unchanged, but
        // storyGameMode is still cast from the raw integer.
        if (gamemode == 1)
        {
            FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
        }
        else if (gamemode == 2)
        {
            FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_2ON2;
        }
        else if (gamemode == 3)
        {
            FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
        }

        CommonData.storyGameMode = (FBLobby2Game.StoryGameMode)(gamemode);
    }

    /// <summary>
    /// Sets the story game mode, part state and stage state in CommonData back to None.
    /// </summary>
    void ResetFightState()
    {
        CommonData.storyGameMode = FBLobby2Game.StoryGameMode.None;
        CommonData.storyPartState = StoryPartState.None;
        CommonData.StoryStageState = StoryStageState.None;
    }
}
