/// <summary>
/// Normal_StroyMode 为普通（非剧情）比赛
/// </summary>
public static class StroyGameModeState
{
    public const FBLobby2Game.StoryGameMode Normal_StroyMode = FBLobby2Game.StoryGameMode.None;
}
