/*
 * Configures the game-result panel for the UI system: layer 81, the GameResult prefab path, two
 * dependency resources released manually, a lifetime of 0 and no end callback, optionally carrying
 * a result loader.
 */
using UnityEngine;

public class FE_GameResultContext : UIContext {
	public FEGameResultDataLoader resultDataLoader;
	
	public FE_GameResultContext() : base(
		81,//UI层级
        "assets/fblobby/res/prefab/functionpanel/gameresult/GameResult.prefab",//路径
        new string[] { "FE_GameResult/WIN", "FBGame_Main/BP" },//手动释放的内存依赖资源
        0,//生存周期
        null//生命周期结束回调
        )
    {
	
	}
    public FE_GameResultContext(FEGameResultDataLoader _resultDataLoader) : base(
        81,//UI层级
        "assets/fblobby/res/prefab/functionpanel/gameresult/GameResult.prefab",//路径
        new string[] { "FE_GameResult/WIN", "FBGame_Main/BP" },//手动释放的内存依赖资源
        0,//生存周期
        null//生命周期结束回调
        )
    {
        resultDataLoader = _resultDataLoader;
    }
}
