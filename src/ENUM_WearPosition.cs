/// <summary>
/// Twenty wear positions numbered 0 to 19, with None at -1 below them. A zero-initialised value
/// reads as position 0, not as None.
/// </summary>
public enum ENUM_WearPosition
{
    ENUM_WearPosition_None = -1,
    ENUM_WearPosition_0 = 0,
    ENUM_WearPosition_1 = 1,
    ENUM_WearPosition_2 = 2,
    ENUM_WearPosition_3 = 3,
    ENUM_WearPosition_4 = 4,
    ENUM_WearPosition_5 = 5,
    ENUM_WearPosition_6 = 6,
    ENUM_WearPosition_7 = 7,
    ENUM_WearPosition_8 = 8,
    ENUM_WearPosition_9 = 9,
    ENUM_WearPosition_10 = 10,
    ENUM_WearPosition_11 = 11,
    ENUM_WearPosition_12 = 12,
    ENUM_WearPosition_13 = 13,
    ENUM_WearPosition_14 = 14,
    ENUM_WearPosition_15 = 15,
    ENUM_WearPosition_16 = 16,
    ENUM_WearPosition_17 = 17,
    ENUM_WearPosition_18 = 18,
    ENUM_WearPosition_19 = 19,
    /// <summary>
    /// Max at 20 is one past position 19 and equals the count of numbered positions.
    /// </summary>
    ENUM_WearPosition_Max = 20,
}
