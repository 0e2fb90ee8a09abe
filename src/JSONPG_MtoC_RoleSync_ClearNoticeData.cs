/// <summary>
/// 【消息】工作状态:清除
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearNoticeData : JSONPG_ResultBase
{
    /// <summary>
    /// Only runs the base constructor, so the message type is the payload.
    /// </summary>
    public JSONPG_MtoC_RoleSync_ClearNoticeData()
        : base()
    {

    }
}
