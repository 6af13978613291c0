/// <summary>
/// Five explicit values from 0 to 4; TOP_MAIN_Right, at 0, is the default.
/// </summary>
public enum TIPAREA
{
	TOP_MAIN_Right = 0,
	TOP_MAIN_Left = 1,
	TOP_RIGHT = 2,
	TOP_LEFT = 3,
	BOTTUON = 4,
}
