/// <summary>
/// 游戏战报context
/// </summary>
public class FE_GameReplayContext : UIContext {
    /// <summary>
    /// Binds the replay panel prefab to UIContext, passing 40 and one additional path.
    /// </summary>
    public FE_GameReplayContext() : base(40, "assets/fblobby/res/prefab/functionpanel/gamesecondui/GameReplay.prefab", new string[] { "FBGame_Main/BP" }) { }
}
