/// <summary>
/// 【消息】工作状态：删除
/// </summary>
public class JSONPG_MtoC_RoleSync_DelNoticeData : JSONPG_ResultBase
{
    /// <summary>
    /// The message carries nothing else, so deletion is keyed by this value alone.
    /// </summary>
    public int iDBFID;                  //公告ID

    public JSONPG_MtoC_RoleSync_DelNoticeData()
        : base()
    {

    }
}
