/*
 * Handles the rookie mode panel, whose buttons start or prepare matches for several team modes,
 * open custom mode or go back. Most match handlers follow one pattern. When CommonData.FindFunTag
 * reports the mode's tag, a localized floating tip is shown and nothing else happens. Otherwise
 * shared match flags are reset, SceneData.LayoutOperation gets a mode-specific code, and either
 * MatchManager starts the match or a team-ready context is pushed. Guide methods rebind button
 * listeners to robot-match handlers and preload contexts. The static instance is set from Open
 * until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FE_GameRookieMode : FEUIBehaviour
{
    public Button btn;
    public Button btn_3V3Mutlty;
    public Button btn_3V3Single;
    public Button btn_1V1Single;
    public Button btn_2v2Multy;
    public ActivityTip activityTip;

    public static FE_GameRookieMode instance = null;

    private void Awake()
    {

    }
    
    private void OnEnable()
    {

    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// The button must have a direct child named mask; passing true shows that mask and false hides
    /// it.
    /// </summary>
    public void ChangeBtnStatus(Button btn, bool active)
    {
        GameObject mask = btn.transform.FindChild("mask").gameObject;
        mask.SetActive(active);
    }

    public override void OnDestroy ()
    {
        base.OnDestroy ();
		instance = null;
    }

    
    /// <summary>
    /// instance is assigned here and not in Awake, so it stays null until the panel is first
    /// opened.
    /// </summary>
    public override void Open ()
    {
        base.Open ();
        instance = this;
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        CommonFunc.HOTweenRestartById("RookieModeIn");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        CommonFunc.HOTweenRestartById("RookieModeOut");
    }

    /// <summary>
    /// On reopening, a non-zero PublicGameData.teamId is passed to ExitRankTeam; with a teamId of
    /// 0, ResetMatchStatus(1) is called instead.
    /// </summary>
    public override void Reopen ()
    {
        base.Reopen ();

        if (PublicGameData.teamId != 0)
        {
            HttpModule.instance.ExitRankTeam(PublicGameData.teamId);
        }
        else
        {
            HttpModule.instance.ResetMatchStatus(1);
        }
        

    }
    
    public override void Stop ()
    {
        base.Stop ();
        
        
    }

    
    
    public override void Close ()
    {
        base.Close ();
		FEPOPWINMgr.ShowRecoverPOPWin ();
    }
    
    public void OnMatch3VS3Mode()
    {
		// A true result blocks this mode: the TipInfo44 floating tip is shown and the method
		// returns before any match state changes.
		if(CommonData.FindFunTag(FunTag.Battle_3v3)){

			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TipInfo44"), 0.5f);
			return;
		}
        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        PublicGameData.IsStrongestMode = false;

        // The layout code is set here before OnStart3v3, while OnMatch1VS1Mode sets its code after
        // starting the match.
        SceneData.LayoutOperation = 2008002.ToString();

        MatchManager.instance.OnStart3v3();      
    }

    /// <summary>
    /// Unlike the 3v3 handler, this does not start a match itself. It marks a non-ranked 2v2 multi
    /// team and pushes the team-ready context.
    /// </summary>
    public void OnMatch2VS2Mode()
    {
		if(CommonData.FindFunTag(FunTag.Battle_2v2)){
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TipInfo44"), 0.5f);
			return;
		}
        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        PublicGameData.IsStrongestMode = false;
        PublicGameData.IsRankTeamMatch = false;

        PublicMatchData.TeamMode = PublicMatchData.TeamMatchMode.Multi_2v2;
        UIContextMgr.Push(new FE_GameTeamReadyContext(false));

        SceneData.LayoutOperation = 3003001.ToString();
        
    }

    /// <summary>
    /// Starts a 2v2 match directly, with no function-tag check and no reset of IsStrongestMode.
    /// </summary>
    public void OnMatch2V2()
    {
        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        MatchManager.instance.OnStart2v2();
        
    }
    public void OnMatchSingle3V3()
    {
        if (CommonData.FindFunTag(FunTag.Battle_3v3Single))
        {
            FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TipInfo44"), 0.5f);
            return;
        }
        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        PublicGameData.IsStrongestMode = false;

        SceneData.LayoutOperation = 2008005.ToString();

        MatchManager.instance.OnStartSingle3v3();
    }
    
    public void OnMatch1VS1Mode()
    {
		if(CommonData.FindFunTag(FunTag.Battle_1v1)){
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TipInfo44"), 0.5f);
			return;
		}

        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        PublicGameData.IsStrongestMode = false;
        MatchManager.instance.OnStart1v1();

        SceneData.LayoutOperation = 2008004.ToString();
    }

    /// <summary>
    /// While a match is in progress only the matching tip is shown; otherwise this context is
    /// popped before the gameCustomMode scene is loaded.
    /// </summary>
    public void OnEnterCustomMode()
    {
        if(CommonData.IsMathching)
        {
            if(FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("fe_PopWindows_isMatching"), 0.5f);//正在匹配,请稍后操作
            }
            return;
        }
        else
        {
            UIContextMgr.Pop();
            UISceneMgr.instance.LoadSceneAsync("gameCustomMode", SceneLoading.LoadingType.FadeInOut);
        }
    }

    /// <summary>
    /// Three gates are checked in order, each returning early. The first is the 3v3 function tag.
    /// The second is CanPlayPvp3v3Game, whose failure shows an OK popup with the CreditTip text
    /// formatted with CreditTip2. The third is a match already in progress. Only after all three
    /// pass is a non-ranked 3v3 multi team-ready context pushed.
    /// </summary>
    public void OnEnterTeamMatch()
    {
		if(CommonData.FindFunTag(FunTag.Battle_3v3)){
			FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TipInfo44"), 0.5f);
			return;
		}
        if (!UsersDataManager.instance.CanPlayPvp3v3Game())
        {
            string content = string.Format(I2.Loc.LocalizationManager.GetTranslation("CreditTip"), I2.Loc.LocalizationManager.GetTranslation("CreditTip2"));
            FEPOPWindowUI.instance.ShowOk(content);
            return;
        }

        if (CommonData.IsMathching)
        {
            if(FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("fe_PopWindows_isMatching"), 0.5f);
            }
            return;
        }
        else
        {
            PublicGameData.IsRankTeamMatch = false;
            PublicMatchData.TeamMode = PublicMatchData.TeamMatchMode.Multi_3v3;
            Debug.Log(" 111-------------- " + PublicGameData.teamId);
            
            UIContextMgr.Push(new FE_GameTeamReadyContext(false));
            SceneData.LayoutOperation = 3003001.ToString();
            
        }

    }

    public void OnChooseAIMode()
    {
        if (CommonData.IsMathching)
        {
            if (FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("fe_PopWindows_isMatching"), 0.5f);
            }
            return;
        }
        
    }
	/// <summary>
	/// Pops this context and records the return layout code.
	/// </summary>
	public void ReturnMain()
    {
        UIContextMgr.Pop();
        SceneData.LayoutOperation = 1001008.ToString();
    }

    /// <summary>
    /// RemoveAllListeners drops only listeners added from script, so persistent listeners set in
    /// the Inspector still fire alongside the new one.
    /// </summary>
    public void ChangeBtn3V3MultyFunRobot()
    {
        ClearButtonListen(btn_3V3Mutlty);
        AddButtonListen(btn_3V3Mutlty, () => Open3V3MultyRobotMatch());
    }
    /// <summary>
    /// Restores the normal OnMatch3VS3Mode handler after a guide rebinding.
    /// </summary>
    public void Guide_RevertBtn3V3MultyFun()
    {
        ClearButtonListen(btn_3V3Mutlty);
        AddButtonListen(btn_3V3Mutlty, () => OnMatch3VS3Mode());
    }

    /// <summary>
    /// Preloads the training mode context and loads the 3v3 training formation data, passing null
    /// as the first argument.
    /// </summary>
    public void Guide_PreLoadTrainingMode()
    {
        UIContextMgr.PreLoad(new FE_GameThreeTrainingModeContext());
        SingletonNoMono<TrainFormationManager>.instance.LoadData(null, TrainFormationManager.EnumTrainDataType.Three_VS_Three);
    }

    public void Guide_PreLoadTeam()
    {
        UIContextMgr.PreLoad(new FE_GameTeamReadyContext(false));
    }

    /// <summary>
    /// Rebinds btn to Open3V3SingleRobotMatch; AddRobotMatchReadyFun binds the same button to the
    /// same call through GotoSingle3.
    /// </summary>
    public void ChangeBtn3V3SingleFunRobot()
    {
        ClearButtonListen(btn);
        AddButtonListen(btn, () => Open3V3SingleRobotMatch());
    }

    public void ChangeBtn2v2MultyFunRobot()
    {
        ClearButtonListen(btn_2v2Multy);
        AddButtonListen(btn_2v2Multy, () => Open2V2MultyRobotMatch());
    }

    public void ChangeBtn1v1SingleFunRobot()
    {
        Debug.Log("改变监听");
        ClearButtonListen(btn_1V1Single);
        AddButtonListen(btn_1V1Single, () => Open1V1SingleRobotMatch());
    }

    /// <summary>
    /// isMatchRobot is true only while these MatchManager calls run and is set back to false before
    /// returning.
    /// </summary>
    public void Open3V3SingleRobotMatch()
    {
        MatchManager.instance.isMatchRobot = true;
        MatchManager.instance.SetRobotMatchObjActiveTure();
        MatchManager.instance.Guide_Set1V1RobotState();
        MatchManager.instance.AddRobotMatchReadyFun();
        MatchManager.instance.isMatchRobot = false;        
    }

    public void Open3V3MultyRobotMatch()
    {
        MatchManager.instance.isMatchRobot = true;
        MatchManager.instance.Set3V3MultyRobotMatchObjActiveTure();
        MatchManager.instance.AddRobot3V3MultyMatchReadyFun();
        MatchManager.instance.isMatchRobot = false;        
    }

    /// <summary>
    /// Unlike the other robot handlers, this calls no MatchManager method. It only sets the 2v2
    /// game mode and the guide fight mode, and clears the selection and strongest-mode flags.
    /// </summary>
    public void Open2V2MultyRobotMatch()
    {
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_2ON2;
        CommonData.guideMode = GuideFightMode.GuideSingle2V2;
        CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
        PublicGameData.IsStrongestMode = false;
    }

    public void Open1V1SingleRobotMatch()
    {
        Debug.Log("Open 1V1 Single Robot Match...");
        MatchManager.instance.isMatchRobot = true;
        MatchManager.instance.SetRobotMatchObjActiveTure();
        MatchManager.instance.Guide_Set1V1RobotState();
        MatchManager.instance.AddRobot1V1SingleMatchReadyFun();
        MatchManager.instance.isMatchRobot = false;        
    }

    public void AddRobotMatchReadyFun()
    {
        ClearButtonListen(btn);
        AddButtonListen(btn, () => GotoSingle3());
    }

    public void GotoSingle3()
    {
        Open3V3SingleRobotMatch();
    }


    public void ClearButtonListen(Button btn)
    {
        btn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Removes one specific listener, so the caller must pass the same delegate instance that was
    /// added.
    /// </summary>
    public void RemoveButtonListen(Button btn, UnityEngine.Events.UnityAction action)
    {
        btn.onClick.RemoveListener(action);
    }

    public void AddButtonListen(Button btn, UnityEngine.Events.UnityAction action)
    {
        btn.onClick.AddListener(action);
    }

    public void OnClickClose()
    {
        UIContextMgr.Pop();
    }
}
