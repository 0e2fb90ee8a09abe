/// <summary>
/// Eight topic question types numbered 0 to 7 without gaps; Max at 8 is one past the last and
/// equals their count.
/// </summary>
public enum ENUM_TopicQuestionsType
{
    ENUM_TopicQuestionsType_0 = 0,
    ENUM_TopicQuestionsType_1 = 1,
    ENUM_TopicQuestionsType_2 = 2,
    ENUM_TopicQuestionsType_3 = 3,
    ENUM_TopicQuestionsType_4 = 4,
    ENUM_TopicQuestionsType_5 = 5,
    ENUM_TopicQuestionsType_6 = 6,
    ENUM_TopicQuestionsType_7 = 7,
    ENUM_TopicQuestionsType_Max = 8,
}
