/// <summary>
/// None is 1, so default(StoryPartState) is 0, which names no member.
/// </summary>
public enum StoryPartState
{
	None = 1,
	Start = 2,
	Repeat = 3,
	PerfectRepeat = 4,
	FirstlyPassEnd = 5,
	FirstlyPerfectEnd = 6,
	ModifyFirstlyPerfectEnd = 7,
	RepeatPerfectPassEnd = 8,
	RepeatPassEnd = 9,
	NoPassEnd = 10,
}
