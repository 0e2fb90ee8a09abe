/// <summary>
/// 【消息】充值积分数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateOperationalRewardData : JSONPG_ResultBase
{
    /// <summary>
    /// Reward type and group, with a flag, a value and today's received count.
    /// </summary>
    public ENUM_OperationalRewardType emType;
    public int iGroup;
    public uint OperationalRewardFlag;                 //获得的奖励专用标识32位二进制位数。
    public int iValue;
    /// <summary>
    /// Count received today, sent apart from the running value.
    /// </summary>
    public int iToDayGet;


    public JSONPG_MtoC_RoleSync_UpdateOperationalRewardData()
        : base()
    {

    }
}
