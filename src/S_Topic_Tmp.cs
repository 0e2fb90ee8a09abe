// topic
public class S_Topic_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    /// <summary>
    /// Type values: 1 for notice questions, 2 for room questions.
    /// </summary>
    public ENUM_TopicType Type;           // 问题类别：1：通告问题；2：房间问题
    /// <summary>
    /// The question type chooses the category; the answer type chooses the text pool.
    /// </summary>
    public ENUM_TopicQuestionsType QuestionsType;     // 问题类型：1表演；2本职；3好感；4银行；5自选
    public ENUM_TopicAnswerType AnswerType;       // 答案类型：1文本通告问题；2文本房间问题
    public string Subject;            // 主题
    public string Content;            // 内容
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
