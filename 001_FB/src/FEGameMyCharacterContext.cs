/// <summary>
/// 我的球员界面；heroID 小于1000为球员ID，否则为皮肤ID，0为不指定
/// </summary>
public class FEGameMyCharacterContext : UIContext
{
    public int heroID;
    public float scroll_normalize = 1f;

    public FEGameMyCharacterContext() : base(36, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/FBGame_MyCharacter.prefab", new string[] { "FBGame_Main/BP" }) { }

    /// <summary>
    /// Chains to the parameterless constructor so the prefab and layer setup stays in one place,
    /// then records the hero to show.
    /// </summary>
    public FEGameMyCharacterContext(int _heroID) : this()
    {
        heroID = _heroID;
    }
}
