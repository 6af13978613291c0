/// <summary>
/// Explicit values from 0 to 3; DoNothing, at 0, is the default.
/// </summary>
public enum WindowMode
{
	DoNothing = 0,
	HideOther = 1,
	NeedBack = 2,
	NoNeedBack = 3,
}
