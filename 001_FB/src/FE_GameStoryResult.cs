/*
 * Story-mode result panel: Open and Reopen forward to Lua through luaTarget, while the private
 * helpers read wcontext's FEGameResultDataLoader and the story state in CommonData. A home score
 * at or above the away score counts as a win for both the effect shown and the star-state updates.
 * SetStoryFightingState and SetStoryStageState advance CommonData's part and stage states, and
 * ShowRewardResult and ShowGameState pick labels from whatever state was last set. The exit
 * buttons leave by removing UI contexts and popping the stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 故事模式结束面板
/// </summary>
public class FE_GameStoryResult : FEUIBehaviour {

	FE_GameStoryResultContext wcontext;

	public static FE_GameStoryResult instance;

	public Transform resultTran;
	/// <summary>首通或通关奖励文本</summary>
	public Text txt_rewardTitle;
	/// <summary>首通或通关奖励数目描述</summary>
	public Text txt_rewardDes;
	///<summary>第二个按钮文字</summary>
	public Text txt_button_2;

	/// <summary>
	/// Reads the star count from wcontext, so it needs wcontext assigned.
	/// </summary>
	private int m_StarCount {

		get { 
			return wcontext.star;
		}

	}
	public Story.Story_Stage m_Stage
	{
		get {
			return CommonData.story_stage;
		}
	}
	///<summary>奖励容器</summary>
	public Transform m_Transform_reward;
	///<summary>奖励预制体</summary>
	public NewRewardItem m_RewardItem;
	public LuaTarget luaTarget;
	public override void UIAwake()
	{
		base.UIAwake();
	}

	public override void Open() {
		base.Open ();
		luaTarget.InvokeLuaMethod ("Open");
	}

	public override void Reopen ()
	{
		base.Reopen ();
		luaTarget.InvokeLuaMethod ("Reopen");
	}


	IEnumerator ResultDataInit() {
		Debug.Log ("Data ready...");
		// Polls once per frame and calls UpdateUI only when the loader reports ready.
		while (!wcontext.resultDataLoader.DataIsReady) {
			yield return 0;
		}
		Debug.Log ("Data ready Finshed...: "+wcontext.resultDataLoader);
		UpdateUI();
	}
	public override void Recovery ()
	{
		base.Recovery ();
	}

	public override void Close () {
		base.Close ();
	}

	public override void Stop () {
		base.Stop ();
	}
	public override void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}


	/// <summary>
	/// 游戏结算界面显示及数据填充
	/// </summary>
	public void UpdateUI() {
	}

	/// <summary>
	/// 胜败UI效果显示
	/// </summary>
	private void ShowGameResult() {     
		string path = string.Empty;
		// A tie counts as a win: 20 to 20 loads the win effect and plays BattleWin.
		if (wcontext.resultDataLoader.homeScore >= wcontext.resultDataLoader.awayScore) {

			path = "assets/fblobby/res/effect/Result_Win.prefab";	
			SingletonMono<AudioManager>.Instance.PlayClip ("BattleWin");
		}
		else {
			path = "assets/fblobby/res/effect/Result_Failed.prefab";
			SingletonMono<AudioManager>.Instance.PlayClip ("BattleLose");

		}


		// The prefab loads asynchronously. A null or empty result instantiates nothing; otherwise
		// the copy is parented under resultTran with unit scale at the container's origin.
		AssetBundleLoader.LoadPrefab (path, delegate(UnityEngine.Object[] obj) {

			if(obj != null && obj.Length > 0) {
			
				GameObject resultGo = Instantiate (obj[0]) as GameObject;
				resultGo.transform.SetParent(resultTran);
				resultGo.transform.localScale = Vector3.one;
				resultGo.transform.localPosition = Vector3.zero;
			}
		});
	}
	/// <summary>
	/// 星级UI显示
	/// </summary>
	private void ShowStarResult() {   
	}



	/// <summary>
	/// 奖励UI显示
	/// </summary>
	private void ShowRewardResult(){
		// Only the two first-pass stage states show the description text and the first-clear
		// title.
		if (CommonData.StoryStageState == StoryStageState.FirstlyPassEnd || CommonData.StoryStageState == StoryStageState.FirstlyPerfectEnd) {
			txt_rewardDes.gameObject.SetActive (true);
			txt_rewardTitle.text = "首次通关奖励";
		} else {
			txt_rewardDes.gameObject.SetActive (false);
			txt_rewardTitle.text = "挑战奖励";
		}
        // Adds one NewRewardItem per reward in the loader's list and fills each through the
        // callback.
        m_Transform_reward.AddChild<RewardData, NewRewardItem>(m_RewardItem.gameObject, wcontext.resultDataLoader.gameResultRewardList, (RewardData rewardData, NewRewardItem slot) => {
            slot.SetData(rewardData, NewRewardItem.EnumRewardType.None);
        });

    }
	private void ShowGameState(){
		if (GetPerfectEnd ()){
			txt_button_2.text = "下一关";
		}
		else {
			txt_button_2.text = "再来一局";
		}
	}
	private bool GetPerfectEnd(){
		// Three perfect-end states make the second button read "next stage"; every other state
		// makes it read "play again".
		if (CommonData.storyPartState == StoryPartState.FirstlyPerfectEnd || CommonData.storyPartState == StoryPartState.ModifyFirstlyPerfectEnd || CommonData.storyPartState == StoryPartState.RepeatPerfectPassEnd) {
			return true;
		} 
		return false;
	}

	public void OnClickOnExit(){
		this.gameObject.SetActive(false);
		UIContextMgr.RemoveCurrentContxt ();
		// Removes two contexts before popping.
		UIContextMgr.RemoveCurrentContxt ();
		UIContextMgr.Pop ();  //退回故事模式主界面
	}

	//再来一局
	public void OnClickGetOnceMore(){
		// The stage's game_mode is cast back to the story game mode before popping, so the replay
		// uses the same mode.
		CommonData.storyGameMode = (FBLobby2Game.StoryGameMode)CommonData.story_stage.game_mode;
		UIContextMgr.RemoveCurrentContxt ();
		UIContextMgr.Pop ();  //退回故事模式界面
	}
	/// <summary>SetStoryFightingState
	///		设置战斗状态
	/// </summary>
	private void SetStoryFightingState(){


		Debug.Log (CommonData.storyPartState.ToString());
		// The story game mode is reset to None before the new part state is chosen.
		CommonData.storyGameMode = FBLobby2Game.StoryGameMode.None;
		// Example: state Start, FinishedStar 3 of MaxStoryStar 3 and home 21 to away 18 give
		// FirstlyPerfectEnd; with 2 of 3 stars the same score gives FirstlyPassEnd. A story not
		// yet passed always ends as NoPassEnd, and states other than Start, PerfectRepeat and
		// Repeat are left unchanged.
		if (CommonData.story_stage.Story.IsPassed) {
			//在part界面打
			if (CommonData.storyPartState == StoryPartState.Start ) {
				//完美
				if (CommonData.story_stage.Story.FinishedStar >= CommonData.story_stage.Story.MaxStoryStar && wcontext.resultDataLoader.homeScore >= wcontext.resultDataLoader.awayScore) {
					CommonData.storyPartState = StoryPartState.FirstlyPerfectEnd;
				} else if (CommonData.story_stage.Story.FinishedStar < CommonData.story_stage.Story.MaxStoryStar && wcontext.resultDataLoader.homeScore >= wcontext.resultDataLoader.awayScore){
					//档次提示
					CommonData.storyPartState = StoryPartState.FirstlyPassEnd;
				} else {
					//档次提示
					CommonData.storyPartState = StoryPartState.RepeatPassEnd;
				}
			} else if (CommonData.storyPartState == StoryPartState.PerfectRepeat) {
				//已通关，完成刷星任务
				if (CommonData.story_stage.Story.FinishedStar >= CommonData.story_stage.Story.MaxStoryStar && wcontext.resultDataLoader.homeScore >= wcontext.resultDataLoader.awayScore) {
					CommonData.storyPartState = StoryPartState.RepeatPerfectPassEnd;
				} else {
					CommonData.storyPartState = StoryPartState.RepeatPassEnd;
				}
			} else if (CommonData.storyPartState == StoryPartState.Repeat) {
				if (CommonData.story_stage.Story.FinishedStar >= CommonData.story_stage.Story.MaxStoryStar && wcontext.resultDataLoader.homeScore >= wcontext.resultDataLoader.awayScore) {
					//膜拜
					CommonData.storyPartState = StoryPartState.ModifyFirstlyPerfectEnd;
				} else if (CommonData.story_stage.Story.FinishedStar < CommonData.story_stage.Story.MaxStoryStar && wcontext.resultDataLoader.homeScore >= wcontext.resultDataLoader.awayScore) {
					//档次提示
					CommonData.storyPartState = StoryPartState.RepeatPassEnd;
				} else {
					//浪费时间
					CommonData.storyPartState = StoryPartState.NoPassEnd;
				} 
			}	
		} else {
			//未通关 战败
			CommonData.storyPartState = StoryPartState.NoPassEnd;
		}
		Debug.Log (CommonData.storyPartState.ToString());
	}

	/// <summary>
	/// Runs only for a passed stage: Start becomes FirstlyPassEnd, Repeat becomes RepeatPassEnd,
	/// and any other state is kept.
	/// </summary>
	private void SetStoryStageState(){
		if (CommonData.story_stage.IsPass) {
			if (CommonData.StoryStageState == StoryStageState.Start) {
				CommonData.StoryStageState = StoryStageState.FirstlyPassEnd;
			} else if (CommonData.StoryStageState == StoryStageState.Repeat) {
				CommonData.StoryStageState = StoryStageState.RepeatPassEnd;
			}
		}
	}
}
