/// <summary>
/// Declares the first-charge popup context with its prefab and layer path.
/// </summary>
public class FirstChargeContext : WUIContext
{
    public FirstChargeContext() : base("assets/fblobby/res/prefab/popwin/popwiniii/FirstCharge.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
}
