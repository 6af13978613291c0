/// <summary>
/// 球员训练项目进度
/// </summary>
public class PlayerTrainData
{
    public int projectID;
    public int level;
    public int progress;
}
