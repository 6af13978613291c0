/// <summary>
/// Explicit values from 0 to 2; None, at 0, is the default.
/// </summary>
public enum WindowCollider
{
	None = 0,
	Normal = 1,
	WithBg = 2,
}
