/// <summary>
/// Five stage levels whose values run zero through four, one below their names.
/// </summary>
public enum EGameStageLevel
{
	StageLevel_1,
	StageLevel_2,
	StageLevel_3,
	StageLevel_4,
	StageLevel_5
}
