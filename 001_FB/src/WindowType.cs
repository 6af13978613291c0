/// <summary>
/// Explicit values from 0 to 3; None is 3, so the default value is Normal.
/// </summary>
public enum WindowType
{
	Normal = 0,
	Fixed = 1,
	Popup = 2,
	None = 3,
}
