/// <summary>
/// 【消息】限时奖励数据:同步
/// </summary>
public class JSONPG_MtoC_RoleSync_TargetAwards : JSONPG_ResultBase
{
    /// <summary>
    /// Pairs one award ID with its count in each sync message.
    /// </summary>
    public int iDBFID;
    public int iCount;  

    public JSONPG_MtoC_RoleSync_TargetAwards()
        : base()
    {

    }
}
