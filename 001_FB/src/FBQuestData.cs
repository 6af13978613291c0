/// <summary>
/// Adds progress, completion, reward-claim and point values to the shared quest fields.
/// </summary>
public class FBQuestData : FBQuestBase
{
	public int schedul;

	public int cond_value;

	public int complete;

	public int getreward;

	public int point;
}
