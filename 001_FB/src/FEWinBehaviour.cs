/// <summary>
/// Four members, implicitly numbered 0 to 3; None, at 0, is the default.
/// </summary>
public enum FEWinBehaviour
{
	None,
	Open,
	Close,
	Hide
}
