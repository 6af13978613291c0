/*
 * Context for the story result panel. Both constructors pass the same panel id, prefab path, name
 * array and 0.5 value to UIContext; the second also stores the result loader.
 */
using System.Collections.Generic;
using UnityEngine;

public class FE_GameStoryResultContext : UIContext {

	/// <summary>我方得分</summary>
	public int myscore = 0;
	/// <summary>敌方得分</summary>
	public int enemyscore = 0;
	/// <summary>获得的星数</summary>
	public int star = 0;
	/// <summary>奖励的数据集合</summary>
	public List<RewardData> list;
	/// <summary>得到的星索引</summary>
	public List<int> starIndexList = new List<int> ();

	public FEGameResultDataLoader resultDataLoader;

	public FE_GameStoryResultContext () : base ((int)FunctionUGUIPanelConfig.FunctionUIName.FE_GameStoryResult,
		"assets/fblobby/res/prefab/functionpanel/gameresult/storygameresult.prefab",
		new string[]{"FE_GameResult/WIN", "FBGame_Main/BP"},
		0.5f)
	{

	}
    /// <summary>
    /// The parameterless constructor leaves resultDataLoader null, so code that waits on the loader
    /// needs this one.
    /// </summary>
    public FE_GameStoryResultContext(FEGameResultDataLoader _resultDataLoader) : base((int)FunctionUGUIPanelConfig.FunctionUIName.FE_GameStoryResult,
        "assets/fblobby/res/prefab/functionpanel/gameresult/storygameresult.prefab",
        new string[] { "FE_GameResult/WIN", "FBGame_Main/BP" },
        0.5f) {
        resultDataLoader = _resultDataLoader;
    }

}
