/// <summary>
/// Quest completion types: two negative values, All at -2 and ServerEvent at -1, then a contiguous
/// run from Scene at 0 to CheckEventFlag at 8.
/// </summary>
public enum ENUM_QuestCompleteType
{
    ENUM_QuestCompleteType_All = -2,
    ENUM_QuestCompleteType_ServerEvent = -1,
    ENUM_QuestCompleteType_Scene = 0,
    ENUM_QuestCompleteType_Custom = 1,
    ENUM_QuestCompleteType_WageEarners = 2,
    ENUM_QuestCompleteType_Ability = 3,
    ENUM_QuestCompleteType_NoticeTarget = 4,
    ENUM_QuestCompleteType_NoticeTargetGroup = 5,
    ENUM_QuestCompleteType_RoleLevel = 6,
    ENUM_QuestCompleteType_TitleType = 7,
    ENUM_QuestCompleteType_CheckEventFlag = 8,
}
