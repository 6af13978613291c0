/*
 * Runs a quest panel whose behaviour lives in a Lua script. Open, Reopen, Stop and Close each run
 * the base UI logic first, then call the Lua method of the same name on target with no arguments.
 * Open, Reopen and Stop re-read the context as FBGameQuestContext before that call. A static
 * instance is set in Awake and cleared in OnDestroy, so other code can reach the live panel, and
 * the open and stop animations restart HOTween tweens by id.
 */
using Holoville.HOTween;
using UnityEngine;

public class FBGameQuest : FEUIBehaviour
{
	private void Awake()
	{
		FBGameQuest.instance = this;
	}

	public override void UIAwake()
	{
		base.UIAwake();
	}

	public override void UIStart()
	{
		base.UIStart();
		this.wcontext = (base.context as FBGameQuestContext);
	}

	private void OnEnable()
	{
	}

	public override void Open()
	{
		base.Open();
		this.wcontext = (base.context as FBGameQuestContext);
		this.target.InvokeLuaMethod("Open", new object[0]);
	}

	public override void Reopen()
	{
		base.Reopen();
		this.wcontext = (base.context as FBGameQuestContext);
		this.target.InvokeLuaMethod("Reopen", new object[0]);
	}

	public override void Stop()
	{
		base.Stop();
		this.wcontext = (base.context as FBGameQuestContext);
		this.target.InvokeLuaMethod("Stop", new object[0]);
	}

	public override void Close()
	{
		base.Close();
		this.target.InvokeLuaMethod("Close", new object[0]);
	}

	protected override void PlayOpenAni()
	{
		base.PlayOpenAni();
		HOTween.Restart("quest_left_in");
		HOTween.Restart("quest_right_in");
		HOTween.Restart("quest_daily_in");
		HOTween.Restart("quest_achiev_in");
		HOTween.Restart("quest_level_in");
	}

	protected override void PlayStopAni()
	{
		base.PlayStopAni();
		HOTween.Restart("quest_left_out");
		HOTween.Restart("quest_right_out");
		HOTween.Restart("quest_daily_out");
		HOTween.Restart("quest_achiev_out");
		HOTween.Restart("quest_Level_out");
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		FBGameQuest.instance = null;
	}

	public void Guide_PreloadRewardWin()
	{
		// Loads the reward popup ahead of time, built with the Activity reward type, so it is
		// ready before it is shown.
		FEPOPWINMgr.PreLoad(new PopRewardsWindowWContext(GetRewardType.Activity));
	}

	public static FBGameQuest instance;

	public LuaTarget target;

	private FBGameQuestContext wcontext;
}
