/// <summary>
/// Effect values start at one, so zero names no member, and NULL is nine.
/// </summary>
public enum EGameEffectType
{
	Posttive_1_AddSec = 1,
	Posttive_2_AddScore,
	Posttive_3_ScoreDouble,
	Posttive_4_Clear,
	Negative_1_LessSec,
	Negative_2_LessScore,
	Negative_3_ScoreHalf,
	Negative_4_Clear,
	NULL
}
