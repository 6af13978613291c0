/// <summary>
/// Names the GamePromotion popup prefab and the FBGame_Main/POP path for WUIContext.
/// </summary>
public class GamePromotionContext : WUIContext
{
    public GamePromotionContext() : base("assets/fblobby/res/prefab/popwin/popwiniii/GamePromotion.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
}
