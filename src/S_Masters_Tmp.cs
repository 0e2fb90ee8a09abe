// 名师典藏
public class S_Masters_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public string Name;               // 名师姓名 
    public int RewardGUID;        // 报酬GUID
    /// <summary>
    /// StoreType values follow the field note: 1, 2 or 3.
    /// </summary>
    public int StoreType;             // 店铺类型 1：脱口秀；2：数码科技；3：潮流穿搭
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
