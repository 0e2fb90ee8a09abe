/// <summary>
/// 【消息】通告服服务器投票数:选票数据
/// </summary>
public class JSONPG_MtoC_RoleSync_MastersVoter : JSONPG_ResultBase
{

    /// <summary>
    /// Sent together with the remaining vote count, so that count belongs to this schedule entry.
    /// </summary>
    public int iWeeklyScheduleDBFID; //竞赛活动时间表ID
    public int iCorrectCount;        //可继续投票的次数

    public JSONPG_MtoC_RoleSync_MastersVoter()
        : base()
    {

    }
}
