/// <summary>
/// Eight personal best types numbered 0 to 7 without gaps; Max at 8 is one past the last and equals
/// their count.
/// </summary>
public enum ENUM_WorkPersonalBestType
{
    ENUM_WorkPersonalBestType_0 = 0,
    ENUM_WorkPersonalBestType_1 = 1,
    ENUM_WorkPersonalBestType_2 = 2,
    ENUM_WorkPersonalBestType_3 = 3,
    ENUM_WorkPersonalBestType_4 = 4,
    ENUM_WorkPersonalBestType_5 = 5,
    ENUM_WorkPersonalBestType_6 = 6,
    ENUM_WorkPersonalBestType_7 = 7,
    ENUM_WorkPersonalBestType_Max = 8,
}
