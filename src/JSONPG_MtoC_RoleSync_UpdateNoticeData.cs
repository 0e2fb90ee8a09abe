/// <summary>
/// 【消息】工作状态：更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateNoticeData : JSONPG_ResultBase
{
    /// <summary>
    /// One notice entry per message: state, end time, total and hourly counts, refresh date and
    /// timeout count.
    /// </summary>
    public int iDBFID;                  //公告ID
    public ENUM_NoticeState emState;    //状态
    public int iEndTime;                //完成时间（秒）
    public int iTotalCount;             //总数
    public int iCountPerHour;           //每小时数量
    public int iDayAndHour;             //刷新日期
    public int iFailureCount;           //超时解聘数
    /// <summary>
    /// Sync kind for this notice entry, held in a field named Item.
    /// </summary>
    public ENUM_SyncNoticeDataType Item;

    public JSONPG_MtoC_RoleSync_UpdateNoticeData()
        : base()
    {

    }
}
