/// <summary>
/// Twelve members, implicitly numbered: the Mul_ ones are 0 to 4, and Single_1V1 through
/// Single_1V1_SG are 5 to 11.
/// </summary>
public enum FE_GameReplayMode
{
	Mul_1V1,
	Mul_2V2,
	Mul_3V3,
	Mul_3V3_Rank,
	Mul_3V3_AI,

	Single_1V1,
	Singele_3V3,
	Single_1V1_C,
	Single_1V1_PF,
	Single_1V1_SF,
	Single_1V1_PG,
	Single_1V1_SG
}
