/// <summary>
/// Two topic types at 0 and 1, with Max at 2 equal to their count.
/// </summary>
public enum ENUM_TopicType
{
    ENUM_TopicType_0 = 0,
    ENUM_TopicType_1 = 1,
    ENUM_TopicType_Max = 2,
}
