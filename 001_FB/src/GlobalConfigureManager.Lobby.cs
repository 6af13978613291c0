/// <summary>The settings that order the lobby's hero lists.</summary>
public static partial class GlobalConfigureManager
{
    /// <summary>Orders heroes by position, then by id.</summary>
    public static System.Comparison<CharacterData> PLAYER_SORT_FUNC = (a, b) => a.position != b.position ? a.position.CompareTo(b.position) : a.characterID.CompareTo(b.characterID);
}
