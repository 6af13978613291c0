/// <summary>
/// New is 1, so Hot, Maintain and Hide become 2, 3 and 4.
/// </summary>
public enum GameServerStatus
{
	New = 1,//新服，热服，维护，隐藏
	Hot,
	Maintain,
	Hide,
}
