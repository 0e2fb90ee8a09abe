/// <summary>
/// 【消息】通告服返回给玩家的可视化数据统计里程碑详情。
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateActivityNpgReport : JSONPG_ResultBase
{
    /// <summary>
    /// Row ID for the report entry, separate from the player's role ID.
    /// </summary>
    public int iID;
    public int iRoleID;                 //玩家的ROLEID
    public string strRoleName;                 //玩家的名字
    /// <summary>
    /// Spent and rewarded diamond amounts arrive as separate ints.
    /// </summary>
    public int iPayDiamond;  //消费的钻石
    public int iRewardDiamond;  //领取的奖励

    public JSONPG_MtoC_RoleSync_UpdateActivityNpgReport()
        : base()
    {

    }
}
