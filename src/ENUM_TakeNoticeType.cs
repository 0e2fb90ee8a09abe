/// <summary>
/// Notice taking modes at 0 to 4; the name at 4 ends in a bare underscore.
/// </summary>
public enum ENUM_TakeNoticeType
{
    ENUM_TakeNoticeType_Free = 0,
    ENUM_TakeNoticeType_CostItem = 1,
    ENUM_TakeNoticeType_CostDiamond = 2,
    ENUM_TakeNoticeType_StarAgency = 3,
    ENUM_TakeNoticeType_ = 4,
}
