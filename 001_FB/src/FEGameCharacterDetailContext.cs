/// <summary>
/// Describes a UI panel context with fixed id 31, the CharacterDetail prefab and one
/// "FBGame_Main/BP" entry; the int constructor also records the character to show in charID.
/// </summary>
public class FEGameCharacterDetailContext : UIContext
{
    public int charID;

    public FEGameCharacterDetailContext()
        : base(31, "assets/fblobby/res/prefab/functionpanel/gamesecondui/CharacterDetail.prefab", new string[]
        {
            "FBGame_Main/BP"
        }, 0f, null)
    {
    }

    public FEGameCharacterDetailContext(int id)
        : base(31, "assets/fblobby/res/prefab/functionpanel/gamesecondui/CharacterDetail.prefab", new string[]
    {
            "FBGame_Main/BP"
    }, 0f, null)
    {
        this.charID = id;
    }
}
