/// <summary>
/// 【消息】奖状数据:清除
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearAwardsData : JSONPG_ResultBase
{
   
    /// <summary>
    /// Adds nothing to the base, so the type alone carries the clear.
    /// </summary>
    public JSONPG_MtoC_RoleSync_ClearAwardsData()
        : base()
    {

    }
}
