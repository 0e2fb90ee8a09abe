/// <summary>
/// Two quest states: InProgress at 0 and Accomplish at 1, so a zero-initialised value reads as
/// InProgress.
/// </summary>
public enum ENUM_QuestState
{
    ENUM_QuestState_InProgress = 0,
    ENUM_QuestState_Accomplish = 1,
}
