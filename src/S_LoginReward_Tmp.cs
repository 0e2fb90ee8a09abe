// 登录奖励
public class S_LoginReward_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    /// <summary>
    /// Key into the reward table.
    /// </summary>
    public int RewardGUID;//报酬GUID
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
