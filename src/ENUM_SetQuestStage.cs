/// <summary>
/// Quest stage changes New, Accomplish and Delete, numbered 0 to 2.
/// </summary>
public enum ENUM_SetQuestStage
{
    ENUM_SetQuestStage_New = 0,
    ENUM_SetQuestStage_Accomplish = 1,
    ENUM_SetQuestStage_Delete = 2,
}
