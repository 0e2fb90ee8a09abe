// 名师拉票
public class S_MastersCanvassing_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public int CostDiamond;           // 消耗钻石
    public int CostMoney;             // 消耗金钱
    /// <summary>
    /// Vote quota bought for the diamond or money cost.
    /// </summary>
    public int Quota;                 // 拉票额度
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
