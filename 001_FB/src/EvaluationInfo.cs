/// <summary>
/// 球员评价
/// </summary>
public class EvaluationInfo
{
    public string playerName;
    public string content;
}
