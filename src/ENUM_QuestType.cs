/// <summary>
/// Quest categories Main through Cyclic at 0 to 3, with None at -1 lying outside them.
/// </summary>
public enum ENUM_QuestType
{
    ENUM_QuestType_None = -1,
    ENUM_QuestType_Main = 0,
    ENUM_QuestType_Branch = 1,
    ENUM_QuestType_Daily = 2,
    ENUM_QuestType_Cyclic = 3,
}
