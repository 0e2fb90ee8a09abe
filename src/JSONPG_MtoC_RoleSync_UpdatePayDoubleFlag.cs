/// <summary>
/// 【消息】充值翻倍信息:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag : JSONPG_ResultBase
{
    /// <summary>
    /// Array of 32-bit flag words rather than the single flag OperationalRewardData sends.
    /// </summary>
    public uint[] sFlag;                 //获得的奖励专用标识32位二进制位数。

    public JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag()
        : base()
    {

    }
}
