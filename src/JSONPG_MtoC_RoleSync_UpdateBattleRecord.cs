/// <summary>
/// 【消息】竞技场记录
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateBattleRecord : JSONPG_ResultBase
{
    /// <summary>
    /// One record per message: outcome, resulting rank, opponent name and event time.
    /// </summary>
    public int iID;
    public ENUM_BattleRecord emBattleRecord;
    public int iNewRank;
    public string strTargetName;
    public int iEventTime;

    public JSONPG_MtoC_RoleSync_UpdateBattleRecord()
        : base()
    {

    }
}
