// 成就
public class S_Achievement_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public string Name;               // 成就名
    /// <summary>
    /// Condition holds the threshold, read according to Type.
    /// </summary>
    public ENUM_AchievementType Type;     // 类型，看Enum_AchievementType
    public int Condition;             // 数值
    public string Note;               // 描述
    public int RewardScore;           // 成就点数
    /// <summary>
    /// Achievement points and the reward are both granted.
    /// </summary>
    public int RewardGUID;            // 报酬GUID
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
