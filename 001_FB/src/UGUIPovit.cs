/// <summary>
/// Two explicit values; BottomToTop, at 0, is the default.
/// </summary>
public enum UGUIPovit
{
	BottomToTop = 0,
	TopToBottom = 1,
}
