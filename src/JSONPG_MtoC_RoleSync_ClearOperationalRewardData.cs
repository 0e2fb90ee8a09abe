/// <summary>
/// 【消息】充值积分数据:清除
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearOperationalRewardData : JSONPG_ResultBase
{
    /// <summary>
    /// Adds nothing to the base, so the type alone carries the clear.
    /// </summary>
    public JSONPG_MtoC_RoleSync_ClearOperationalRewardData()
        : base()
    {

    }
}
