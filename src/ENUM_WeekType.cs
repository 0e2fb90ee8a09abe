/// <summary>
/// Seven week types at 0 to 6, bracketed by None at -1 and Max at 7.
/// </summary>
public enum ENUM_WeekType
{
    ENUM_WeekType_None = -1,
    ENUM_WeekType_0 = 0,
    ENUM_WeekType_1 = 1,
    ENUM_WeekType_2 = 2,
    ENUM_WeekType_3 = 3,
    ENUM_WeekType_4 = 4,
    ENUM_WeekType_5 = 5,
    ENUM_WeekType_6 = 6,
    ENUM_WeekType_Max = 7,
}
