/// <summary>
/// Daily quest types: None at -1 lies outside the range, and twenty numbered values run
/// contiguously from 0 to 19.
/// </summary>
public enum ENUM_QuestDailyType
{
    ENUM_QuestDailyType_None = -1,
    ENUM_QuestDailyType_0 = 0,
    ENUM_QuestDailyType_1 = 1,
    ENUM_QuestDailyType_2 = 2,
    ENUM_QuestDailyType_3 = 3,
    ENUM_QuestDailyType_4 = 4,
    ENUM_QuestDailyType_5 = 5,
    ENUM_QuestDailyType_6 = 6,
    ENUM_QuestDailyType_7 = 7,
    ENUM_QuestDailyType_8 = 8,
    ENUM_QuestDailyType_9 = 9,
    ENUM_QuestDailyType_10 = 10,
    ENUM_QuestDailyType_11 = 11,
    ENUM_QuestDailyType_12 = 12,
    ENUM_QuestDailyType_13 = 13,
    ENUM_QuestDailyType_14 = 14,
    ENUM_QuestDailyType_15 = 15,
    ENUM_QuestDailyType_16 = 16,
    ENUM_QuestDailyType_17 = 17,
    ENUM_QuestDailyType_18 = 18,
    ENUM_QuestDailyType_19 = 19,
    /// <summary>
    /// Max is 20, one past the last numbered value, so it equals the count of numbered types; a new
    /// type added after 19 would take the value Max now holds.
    /// </summary>
    ENUM_QuestDailyType_Max = 20,
}
