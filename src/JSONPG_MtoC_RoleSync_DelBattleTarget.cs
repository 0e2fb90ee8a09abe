/// <summary>
/// 【消息】竞技场:删除
/// </summary>
public class JSONPG_MtoC_RoleSync_DelBattleTarget : JSONPG_ResultBase
{
    /// <summary>
    /// Battle targets are removed by role ID rather than by a DBFID.
    /// </summary>
    public int iRoleID;

    public JSONPG_MtoC_RoleSync_DelBattleTarget()
        : base()
    {
    }
}
