/// <summary>
/// UIContext 的 ID
/// </summary>
public static class UIType
{
    public const int FBGameQuest = 10;
    public const int UIType_GameThreTrainingModeFram = 16;
    public const int RankPanel = 18;
}
