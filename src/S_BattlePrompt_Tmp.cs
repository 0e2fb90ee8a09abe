// 战斗品质提示
public class S_BattlePrompt_Tmp : I_BaseDBF
{
    #region 表头
    /// <summary>
    /// Exposed through GetGUID, which every table row class in these files implements for the
    /// I_BaseDBF interface.
    /// </summary>
    public int GUID;          // 唯一流水号
    ENUM_BattleCardType CardType;
    public int Percentage;
    public string Content;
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
