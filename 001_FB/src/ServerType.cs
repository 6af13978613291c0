/// <summary>
/// Three explicit values from 0, so Recemmend is the default.
/// </summary>
public enum ServerType
{
	Recemmend = 0,
	Login = 1,
	ServerArea = 2,
}
