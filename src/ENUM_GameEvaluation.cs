/// <summary>
/// 评分
/// </summary>
public enum ENUM_GameEvaluation
{
    /// <summary>
    /// Quit is -1, so the ratings _0 to _3 take the values 0 to 3.
    /// </summary>
    ENUM_GameEvaluation_Quit = -1,
    ENUM_GameEvaluation_0,
    ENUM_GameEvaluation_1,
    ENUM_GameEvaluation_2,
    ENUM_GameEvaluation_3,
}
