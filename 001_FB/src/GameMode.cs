/// <summary>
/// The explicit codes have gaps: 0, 4 and 7 to 9 have no member.
/// </summary>
public enum GameMode
{
	BATTLE_1V1 = 1,
	BATTLE_3V3_WITH_AI = 2,
	BATTLE_3V3 = 3,
	BATTLE_2V2 = 5,
	BATTLE_RANK = 6,
	BATTLE_COMPUTER = 10,
	BATTLE_MULTI = 999,
}
