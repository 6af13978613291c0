/// <summary>
/// Same shape as the day box: the shared quest fields plus one reward-claim value.
/// </summary>
public class FBQuestWeekBOX : FBQuestBase
{
	public int getreward;
}
