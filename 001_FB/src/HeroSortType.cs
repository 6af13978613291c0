/// <summary>
/// All is explicitly 0; Center, Forward and Guard follow as 1, 2 and 3.
/// </summary>
public enum HeroSortType
{
	All=0,
	Center,
	Forward,
	Guard
}
