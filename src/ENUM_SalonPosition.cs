/// <summary>
/// Seven salon positions numbered 0 to 6, with None at -1 below them and Max at 7 equal to their
/// count.
/// </summary>
public enum ENUM_SalonPosition
{
    ENUM_SalonPosition_None = -1,
    ENUM_SalonPosition_0 = 0,
    ENUM_SalonPosition_1 = 1,
    ENUM_SalonPosition_2 = 2,
    ENUM_SalonPosition_3 = 3,
    ENUM_SalonPosition_4 = 4,
    ENUM_SalonPosition_5 = 5,
    ENUM_SalonPosition_6 = 6,
    ENUM_SalonPosition_Max = 7,
}
