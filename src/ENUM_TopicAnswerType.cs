/// <summary>
/// Four topic answer types at 0 to 3, with Max at 4 equal to their count.
/// </summary>
public enum ENUM_TopicAnswerType
{
    ENUM_TopicAnswerType_0 = 0,
    ENUM_TopicAnswerType_1 = 1,
    ENUM_TopicAnswerType_2 = 2,
    ENUM_TopicAnswerType_3 = 3,
    ENUM_TopicAnswerType_Max = 4,
}
