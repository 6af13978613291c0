/// <summary>
/// Adds only a reward-claim value to the shared quest fields.
/// </summary>
public class FBQuestDayBox : FBQuestBase
{
	public int getreward;
}
